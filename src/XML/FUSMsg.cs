using System.Xml.Serialization;

namespace Fuddy.XML
{
	/// <summary>
	/// A FUS reply: FUSMsg/FUSBody holds Results/Status (200 on success) and, for the inform
	/// request, the Put values the download needs.
	/// </summary>
	[XmlRoot(ElementName="FUSMsg")]
	public class FUSMsg
	{
		[XmlElement(ElementName="FUSBody")]
		public FUSBody FUSBody { get; set; }
	}

	[XmlRoot(ElementName="FUSBody")]
	public class FUSBody
	{
		[XmlElement(ElementName="Results")]
		public Results Results { get; set; }

		[XmlElement(ElementName="Put")]
		public Put Put { get; set; }
	}

	[XmlRoot(ElementName="Results")]
	public class Results
	{
		[XmlElement(ElementName="Status")]
		public int Status { get; set; }
	}

	[XmlRoot(ElementName="Put")]
	public class Put
	{
		[XmlElement(ElementName="BINARY_NAME")]
		public BINARYNAME BINARY_NAME { get; set; }

		[XmlElement(ElementName="BINARY_BYTE_SIZE")]
		public BINARYBYTESIZE BINARY_BYTE_SIZE { get; set; }

		[XmlElement(ElementName="MODEL_PATH")]
		public MODELPATH MODEL_PATH { get; set; }

		[XmlElement(ElementName="LOGIC_VALUE_FACTORY")]
		public LOGICVALUEFACTORY LOGIC_VALUE_FACTORY { get; set; }
	}
}
