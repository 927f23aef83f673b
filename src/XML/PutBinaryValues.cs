/*
 * Defines XML-serialization models in which each class stands for one named element that carries
 * its value in a single child element. XmlSerializer from System.Xml.Serialization reads and
 * writes them by matching element names exactly, case included, so each class binds to its XmlRoot
 * name and its property to a child called Data (or DATA for three classes). The property's
 * declared type decides how the child is read: int children must hold integer text, string
 * children are taken as raw text, and object children are kept without conversion. No class holds
 * shared state or calls another, so any grouping or order comes from the code that serializes
 * them.
 */
using System.Xml.Serialization;

namespace Fuddy.XML
{		
	/// <summary>
	/// XmlRoot sets the tag only when this class is the top object given to an XmlSerializer. When
	/// it is a property of another serialized class, that property's own element name decides the
	/// tag.
	/// </summary>
	[XmlRoot(ElementName="BINARY_BYTE_SIZE")]
	public class BINARYBYTESIZE
	{
		/// <summary>
		/// A string child is copied from the element's text. A missing Data child leaves the
		/// property null, and an empty &lt;Data/&gt; gives an empty string. On writing, a null
		/// value drops the Data child entirely.
		/// </summary>
		[XmlElement(ElementName="Data")]
		public string Data { get; set; }
	}

	[XmlRoot(ElementName="BINARY_NAME")]
	public class BINARYNAME
	{
		/// <summary>
		/// Same string mapping as above: nothing here checks the name's content, length or
		/// characters.
		/// </summary>
		[XmlElement(ElementName="Data")]
		public string Data { get; set; }
	}

	[XmlRoot(ElementName="DESCRIPTION")]
	public class DESCRIPTION
	{
		[XmlElement(ElementName="Data")]
		public string Data { get; set; }
	}

	[XmlRoot(ElementName="DESCRIPTION_FLAG")]
	public class DESCRIPTIONFLAG
	{
		/// <summary>
		/// An int child must hold text that parses as an integer, such as "1" or "0". Text such as
		/// "yes", or an empty &lt;Data/&gt;, makes deserialization throw InvalidOperationException.
		/// A missing child leaves the default 0, so after reading, an absent value and an explicit
		/// 0 look the same.
		/// </summary>
		[XmlElement(ElementName="Data")]
		public int Data { get; set; }
	}

	[XmlRoot(ElementName="SUPPORT_HIDDEN")]
	public class SUPPORTHIDDEN
	{
		/// <summary>
		/// On writing, an int is always emitted, so a value of 0 still produces
		/// &lt;Data&gt;0&lt;/Data&gt; and never drops the child.
		/// </summary>
		[XmlElement(ElementName="Data")]
		public int Data { get; set; }
	}

	[XmlRoot(ElementName="FW_INDEX")]
	public class FWINDEX
	{
		/// <summary>
		/// Typed int here, while FW_INDEX_BD_20 further down holds object, so the two indexes are
		/// read in different ways.
		/// </summary>
		[XmlElement(ElementName="Data")]
		public int Data { get; set; }
	}

	[XmlRoot(ElementName="DEVICE_MODEL_NAME")]
	public class DEVICEMODELNAME
	{
		[XmlElement(ElementName="Data")]
		public string Data { get; set; }
	}

	[XmlRoot(ElementName="DEVICE_MODEL_TYPE")]
	public class DEVICEMODELTYPE
	{
		/// <summary>
		/// Integer code read as described above; no range or allowed-value check is made here.
		/// </summary>
		[XmlElement(ElementName="Data")]
		public int Data { get; set; }
	}

	[XmlRoot(ElementName="MODEL_PATH")]
	public class MODELPATH
	{
		[XmlElement(ElementName="Data")]
		public string Data { get; set; }
	}

	[XmlRoot(ElementName="DEVICE_BUYER_CODE")]
	public class DEVICEBUYERCODE
	{
		[XmlElement(ElementName="Data")]
		public string Data { get; set; }
	}

	[XmlRoot(ElementName="DEVICE_LOCAL_CODE")]
	public class DEVICELOCALCODE
	{
		[XmlElement(ElementName="Data")]
		public string Data { get; set; }
	}

	[XmlRoot(ElementName="DEVICE_AID_CODE")]
	public class DEVICEAIDCODE
	{
		/// <summary>
		/// With an object property, XmlSerializer has no concrete type to convert into. On reading,
		/// it keeps the child's content as raw XML nodes (an XmlNode array) rather than a string or
		/// number, so callers must pull out the text themselves.
		/// </summary>
		[XmlElement(ElementName="Data")]
		public object Data { get; set; }
	}

	[XmlRoot(ElementName="DEVICE_CC_CODE")]
	public class DEVICECCCODE
	{
		/// <summary>
		/// Writing an object property works only when the runtime value is a type the serializer
		/// knows, such as string or int. Any other type throws when serializing.
		/// </summary>
		[XmlElement(ElementName="Data")]
		public object Data { get; set; }
	}

	[XmlRoot(ElementName="ANNOUNCE_FLAG")]
	public class ANNOUNCEFLAG
	{
		[XmlElement(ElementName="Data")]
		public int Data { get; set; }
	}

	[XmlRoot(ElementName="ANNOUNCE")]
	public class ANNOUNCE
	{
		/// <summary>
		/// When a string is stored in an object property and then serialized, an xsi:type attribute
		/// is added to the Data child so that the value can be typed again on reading.
		/// </summary>
		[XmlElement(ElementName="Data")]
		public object Data { get; set; }
	}

	[XmlRoot(ElementName="NOTIFY")]
	public class NOTIFY
	{
		[XmlElement(ElementName="Data")]
		public int Data { get; set; }
	}

	[XmlRoot(ElementName="LAST_MODIFIED")]
	public class LASTMODIFIED
	{
		/// <summary>
		/// Held as plain text; it is not parsed as a date, so whatever format arrives is kept
		/// unchanged.
		/// </summary>
		[XmlElement(ElementName="Data")]
		public string Data { get; set; }
	}

	[XmlRoot(ElementName="DEVICE_PLATFORM")]
	public class DEVICEPLATFORM
	{
		[XmlElement(ElementName="Data")]
		public string Data { get; set; }
	}

	[XmlRoot(ElementName="PLATFORM_SUPPORT")]
	public class PLATFORMSUPPORT
	{
		[XmlElement(ElementName="Data")]
		public int Data { get; set; }
	}

	[XmlRoot(ElementName="DEVICE_BOOT_FILE")]
	public class DEVICEBOOTFILE
	{
		[XmlElement(ElementName="Data")]
		public string Data { get; set; }
	}

	[XmlRoot(ElementName="DEVICE_PDA_CODE1_FILE")]
	public class DEVICEPDACODE1FILE
	{
		[XmlElement(ElementName="Data")]
		public string Data { get; set; }
	}

	[XmlRoot(ElementName="DEVICE_CSC_CODE2_FILE")]
	public class DEVICECSCCODE2FILE
	{
		/// <summary>
		/// Typed object, although the neighbouring DEVICE_PDA_CODE1_FILE is a string, so its value
		/// needs node handling on read.
		/// </summary>
		[XmlElement(ElementName="Data")]
		public object Data { get; set; }
	}

	[XmlRoot(ElementName="DEVICE_PHONE_FONT_FILE")]
	public class DEVICEPHONEFONTFILE
	{
		[XmlElement(ElementName="Data")]
		public string Data { get; set; }
	}

	[XmlRoot(ElementName="DEVICE_CONTENTS_DATA_FILE")]
	public class DEVICECONTENTSDATAFILE
	{
		[XmlElement(ElementName="Data")]
		public object Data { get; set; }
	}

	[XmlRoot(ElementName="DEVICE_LANGUAGE_FILE")]
	public class DEVICELANGUAGEFILE
	{
		[XmlElement(ElementName="Data")]
		public object Data { get; set; }
	}

	[XmlRoot(ElementName="DEVICE_BINARY_FOLDER")]
	public class DEVICEBINARYFOLDER
	{
		[XmlElement(ElementName="Data")]
		public object Data { get; set; }
	}

	[XmlRoot(ElementName="DEVICE_AMSS_FILE")]
	public class DEVICEAMSSFILE
	{
		[XmlElement(ElementName="Data")]
		public object Data { get; set; }
	}

	[XmlRoot(ElementName="DEVICE_RSRC1_FILE")]
	public class DEVICERSRC1FILE
	{
		[XmlElement(ElementName="Data")]
		public object Data { get; set; }
	}

	[XmlRoot(ElementName="DEVICE_RSRC2_FILE")]
	public class DEVICERSRC2FILE
	{
		[XmlElement(ElementName="Data")]
		public object Data { get; set; }
	}

	[XmlRoot(ElementName="DEVICE_CSC_FILE")]
	public class DEVICECSCFILE
	{
		/// <summary>
		/// A string here, while DEVICE_CSC_FILE_BD_20 holds object, so code that reads both must
		/// handle the two types differently.
		/// </summary>
		[XmlElement(ElementName="Data")]
		public string Data { get; set; }
	}

	[XmlRoot(ElementName="DEVICE_X_FS_FILE")]
	public class DEVICEXFSFILE
	{
		[XmlElement(ElementName="Data")]
		public object Data { get; set; }
	}

	[XmlRoot(ElementName="DEVICE_APPS_FILE")]
	public class DEVICEAPPSFILE
	{
		[XmlElement(ElementName="Data")]
		public object Data { get; set; }
	}

	[XmlRoot(ElementName="DEVICE_SHPAPP_FILE")]
	public class DEVICESHPAPPFILE
	{
		[XmlElement(ElementName="Data")]
		public object Data { get; set; }
	}

	[XmlRoot(ElementName="DEVICE_FOTA_FILE")]
	public class DEVICEFOTAFILE
	{
		[XmlElement(ElementName="Data")]
		public object Data { get; set; }
	}

	[XmlRoot(ElementName="DEVICE_PFS_FILE")]
	public class DEVICEPFSFILE
	{
		[XmlElement(ElementName="Data")]
		public object Data { get; set; }
	}

	[XmlRoot(ElementName="DEVICE_PFS_SIZE")]
	public class DEVICEPFSSIZE
	{
		[XmlElement(ElementName="Data")]
		public object Data { get; set; }
	}

	[XmlRoot(ElementName="DEVICE_BSY_FILE")]
	public class DEVICEBSYFILE
	{
		[XmlElement(ElementName="Data")]
		public object Data { get; set; }
	}

	[XmlRoot(ElementName="DEVICE_CDS_FILE")]
	public class DEVICECDSFILE
	{
		[XmlElement(ElementName="Data")]
		public object Data { get; set; }
	}

	[XmlRoot(ElementName="DEVICE_UIIMAGE_FILE")]
	public class DEVICEUIIMAGEFILE
	{
		[XmlElement(ElementName="Data")]
		public object Data { get; set; }
	}

	[XmlRoot(ElementName="DEVICE_PSIFLASH_FILE")]
	public class DEVICEPSIFLASHFILE
	{
		[XmlElement(ElementName="Data")]
		public object Data { get; set; }
	}

	[XmlRoot(ElementName="DEVICE_INI_FILE")]
	public class DEVICEINIFILE
	{
		[XmlElement(ElementName="Data")]
		public object Data { get; set; }
	}

	[XmlRoot(ElementName="DEVICE_DSP1_FILE")]
	public class DEVICEDSP1FILE
	{
		/// <summary>
		/// This class binds a child spelled DATA in capitals. A child spelled Data, as in the other
		/// classes, would not match and would leave the property null.
		/// </summary>
		[XmlElement(ElementName="DATA")]
		public object DATA { get; set; }
	}

	[XmlRoot(ElementName="DEVICE_DSP2_FILE")]
	public class DEVICEDSP2FILE
	{
		/// <summary>
		/// Same uppercase DATA binding as DEVICE_DSP1_FILE: the child element's case must match
		/// exactly.
		/// </summary>
		[XmlElement(ElementName="DATA")]
		public object DATA { get; set; }
	}

	[XmlRoot(ElementName="DEVICE_EFS_FILE")]
	public class DEVICEEFSFILE
	{
		/// <summary>
		/// Uppercase DATA child again, kept as raw nodes because the property is object.
		/// </summary>
		[XmlElement(ElementName="DATA")]
		public object DATA { get; set; }
	}

	[XmlRoot(ElementName="DEVICE_BOOT_ADDRESS")]
	public class DEVICEBOOTADDRESS
	{
		/// <summary>
		/// Address values are kept as nodes, not numbers, so text such as a hexadecimal address is
		/// not converted or checked here.
		/// </summary>
		[XmlElement(ElementName="Data")]
		public object Data { get; set; }
	}

	[XmlRoot(ElementName="DEVICE_CODE1_ADDRESS")]
	public class DEVICECODE1ADDRESS
	{
		[XmlElement(ElementName="Data")]
		public object Data { get; set; }
	}

	[XmlRoot(ElementName="DEVICE_CODE2_ADDRESS")]
	public class DEVICECODE2ADDRESS
	{
		[XmlElement(ElementName="Data")]
		public object Data { get; set; }
	}

	[XmlRoot(ElementName="DEVICE_FONT_ADDRESS")]
	public class DEVICEFONTADDRESS
	{
		[XmlElement(ElementName="Data")]
		public object Data { get; set; }
	}

	[XmlRoot(ElementName="DEVICE_DATA_ADDRESS")]
	public class DEVICEDATAADDRESS
	{
		[XmlElement(ElementName="Data")]
		public object Data { get; set; }
	}

	[XmlRoot(ElementName="DEVICE_VIA_BOOT_FILE")]
	public class DEVICEVIABOOTFILE
	{
		[XmlElement(ElementName="Data")]
		public object Data { get; set; }
	}

	[XmlRoot(ElementName="DEVICE_VIA_CODE_FILE")]
	public class DEVICEVIACODEFILE
	{
		[XmlElement(ElementName="Data")]
		public object Data { get; set; }
	}

	[XmlRoot(ElementName="DEVICE_PIT_FILE")]
	public class DEVICEPITFILE
	{
		[XmlElement(ElementName="Data")]
		public object Data { get; set; }
	}

	[XmlRoot(ElementName="CURRENT_DISPLAY_VERSION")]
	public class CURRENTDISPLAYVERSION
	{
		/// <summary>
		/// Version text is held as a string and is not parsed into numbers, so any ordering or
		/// comparison of versions is left to the caller.
		/// </summary>
		[XmlElement(ElementName="Data")]
		public string Data { get; set; }
	}

	[XmlRoot(ElementName="LATEST_DISPLAY_VERSION")]
	public class LATESTDISPLAYVERSION
	{
		[XmlElement(ElementName="Data")]
		public string Data { get; set; }
	}

	[XmlRoot(ElementName="CASH_SERVER_IP")]
	public class CASHSERVERIP
	{
		[XmlElement(ElementName="Data")]
		public object Data { get; set; }
	}

	[XmlRoot(ElementName="BLOCKING_APP")]
	public class BLOCKINGAPP
	{
		/// <summary>
		/// Integer flag: a missing child reads as 0.
		/// </summary>
		[XmlElement(ElementName="Data")]
		public int Data { get; set; }
	}

	[XmlRoot(ElementName="BINARY_EMERGENCY_OTP_RECEIVE")]
	public class BINARYEMERGENCYOTPRECEIVE
	{
		[XmlElement(ElementName="Data")]
		public object Data { get; set; }
	}

	[XmlRoot(ElementName="DEVICE_IMEI_NUMBER")]
	public class DEVICEIMEINUMBER
	{
		[XmlElement(ElementName="Data")]
		public object Data { get; set; }
	}

	[XmlRoot(ElementName="UPDATE_NOTICE")]
	public class UPDATENOTICE
	{
		[XmlElement(ElementName="Data")]
		public int Data { get; set; }
	}

	[XmlRoot(ElementName="BINARY_TYPE")]
	public class BINARYTYPE
	{
		[XmlElement(ElementName="Data")]
		public int Data { get; set; }
	}

	/// <summary>
	/// SUPPORT_BD_20 is the only BD_20 value typed int. Every BD_20 class from BINARY_CRC_BD_20
	/// through BINARY_EMERGENCY_OTP_RECEIVE_BD_20 uses object and keeps its child as raw nodes.
	/// </summary>
	[XmlRoot(ElementName="SUPPORT_BD_20")]
	public class SUPPORTBD20
	{
		[XmlElement(ElementName="Data")]
		public int Data { get; set; }
	}

	[XmlRoot(ElementName="BINARY_CRC_BD_20")]
	public class BINARYCRCBD20
	{
		/// <summary>
		/// CRC and size values stay untyped nodes, so any numeric parsing or comparison happens
		/// elsewhere.
		/// </summary>
		[XmlElement(ElementName="Data")]
		public object Data { get; set; }
	}

	[XmlRoot(ElementName="BINARY_SIZE_BD_20")]
	public class BINARYSIZEBD20
	{
		[XmlElement(ElementName="Data")]
		public object Data { get; set; }
	}

	[XmlRoot(ElementName="BINARY_NAME_BD_20")]
	public class BINARYNAMEBD20
	{
		[XmlElement(ElementName="Data")]
		public object Data { get; set; }
	}

	[XmlRoot(ElementName="LAST_MODIFIED_BD_20")]
	public class LASTMODIFIEDBD20
	{
		[XmlElement(ElementName="Data")]
		public object Data { get; set; }
	}

	[XmlRoot(ElementName="DEVICE_BINARY_FOLDER_BD_20")]
	public class DEVICEBINARYFOLDERBD20
	{
		[XmlElement(ElementName="Data")]
		public object Data { get; set; }
	}

	[XmlRoot(ElementName="DEVICE_AMSS_FILE_BD_20")]
	public class DEVICEAMSSFILEBD20
	{
		[XmlElement(ElementName="Data")]
		public object Data { get; set; }
	}

	[XmlRoot(ElementName="DEVICE_RSRC1_FILE_BD_20")]
	public class DEVICERSRC1FILEBD20
	{
		[XmlElement(ElementName="Data")]
		public object Data { get; set; }
	}

	[XmlRoot(ElementName="DEVICE_RSRC2_FILE_BD_20")]
	public class DEVICERSRC2FILEBD20
	{
		[XmlElement(ElementName="Data")]
		public object Data { get; set; }
	}

	[XmlRoot(ElementName="DEVICE_X_FS_FILE_BD_20")]
	public class DEVICEXFSFILEBD20
	{
		[XmlElement(ElementName="Data")]
		public object Data { get; set; }
	}

	[XmlRoot(ElementName="DEVICE_APPS_FILE_BD_20")]
	public class DEVICEAPPSFILEBD20
	{
		[XmlElement(ElementName="Data")]
		public object Data { get; set; }
	}

	[XmlRoot(ElementName="DEVICE_CSC_FILE_BD_20")]
	public class DEVICECSCFILEBD20
	{
		[XmlElement(ElementName="Data")]
		public object Data { get; set; }
	}

	[XmlRoot(ElementName="DEVICE_SHPAPP_FILE_BD_20")]
	public class DEVICESHPAPPFILEBD20
	{
		[XmlElement(ElementName="Data")]
		public object Data { get; set; }
	}

	[XmlRoot(ElementName="DEVICE_FOTA_FILE_BD_20")]
	public class DEVICEFOTAFILEBD20
	{
		[XmlElement(ElementName="Data")]
		public object Data { get; set; }
	}

	[XmlRoot(ElementName="DEVICE_PFS_FILE_BD_20")]
	public class DEVICEPFSFILEBD20
	{
		[XmlElement(ElementName="Data")]
		public object Data { get; set; }
	}

	[XmlRoot(ElementName="DEVICE_PFS_SIZE_BD_20")]
	public class DEVICEPFSSIZEBD20
	{
		[XmlElement(ElementName="Data")]
		public object Data { get; set; }
	}

	[XmlRoot(ElementName="FW_INDEX_BD_20")]
	public class FWINDEXBD20
	{
		/// <summary>
		/// Object-typed, unlike the int FW_INDEX, so a value of "3" comes back as nodes, not as the
		/// number 3.
		/// </summary>
		[XmlElement(ElementName="Data")]
		public object Data { get; set; }
	}

	[XmlRoot(ElementName="LATEST_DISPLAY_VERSION_BD_20")]
	public class LATESTDISPLAYVERSIONBD20
	{
		[XmlElement(ElementName="Data")]
		public object Data { get; set; }
	}

	[XmlRoot(ElementName="LATEST_FW_VERSION_BD_20")]
	public class LATESTFWVERSIONBD20
	{
		[XmlElement(ElementName="Data")]
		public object Data { get; set; }
	}

	[XmlRoot(ElementName="BINARY_EMERGENCY_OTP_RECEIVE_BD_20")]
	public class BINARYEMERGENCYOTPRECEIVEBD20
	{
		[XmlElement(ElementName="Data")]
		public object Data { get; set; }
	}

	[XmlRoot(ElementName="BNR_SUPPORT")]
	public class BNRSUPPORT
	{
		[XmlElement(ElementName="Data")]
		public int Data { get; set; }
	}

	[XmlRoot(ElementName="CDNURL")]
	public class CDNURL
	{
		/// <summary>
		/// Kept as raw text; nothing here checks it as a URI.
		/// </summary>
		[XmlElement(ElementName="Data")]
		public string Data { get; set; }
	}

	[XmlRoot(ElementName="DEVICE_MODEL_DISPLAYNAME")]
	public class DEVICEMODELDISPLAYNAME
	{
		[XmlElement(ElementName="Data")]
		public string Data { get; set; }
	}

	[XmlRoot(ElementName="FACTORY_SUPPORT")]
	public class FACTORYSUPPORT
	{
		[XmlElement(ElementName="Data")]
		public int Data { get; set; }
	}

	[XmlRoot(ElementName="FACTORY_DO_EXIST")]
	public class FACTORYDOEXIST
	{
		[XmlElement(ElementName="Data")]
		public int Data { get; set; }
	}

	/// <summary>
	/// Integer code; text that is not a number makes reading fail.
	/// </summary>
	[XmlRoot(ElementName="BINARY_NATURE")]
	public class BINARYNATURE
	{
		[XmlElement(ElementName="Data")]
		public int Data { get; set; }
	}

	[XmlRoot(ElementName="FACTORY_KEY_TYPE")]
	public class FACTORYKEYTYPE
	{
		[XmlElement(ElementName="Data")]
		public int Data { get; set; }
	}

	[XmlRoot(ElementName="NOTICE_URL_FIRST")]
	public class NOTICEURLFIRST
	{
		/// <summary>
		/// Both notice URL classes are object-typed, unlike CDNURL, so their text has to be pulled
		/// from the returned nodes.
		/// </summary>
		[XmlElement(ElementName="Data")]
		public object Data { get; set; }
	}

	[XmlRoot(ElementName="NOTICE_URL_LAST")]
	public class NOTICEURLLAST
	{
		[XmlElement(ElementName="Data")]
		public object Data { get; set; }
	}

	[XmlRoot(ElementName="MEMORY_SIZE_CHECK")]
	public class MEMORYSIZECHECK
	{
		/// <summary>
		/// Integer flag: a missing child reads as 0, the same as an explicit 0.
		/// </summary>
		[XmlElement(ElementName="Data")]
		public int Data { get; set; }
	}

	[XmlRoot(ElementName="ROUTING_SUPPORT")]
	public class ROUTINGSUPPORT
	{
		[XmlElement(ElementName="Data")]
		public int Data { get; set; }
	}

	[XmlRoot(ElementName="SN_TYPE")]
	public class SNTYPE
	{
		/// <summary>
		/// Object-typed, so the value is not checked against any known set of types.
		/// </summary>
		[XmlElement(ElementName="Data")]
		public object Data { get; set; }
	}

	[XmlRoot(ElementName="SETTING_INFO")]
	public class SETTINGINFO
	{
		[XmlElement(ElementName="Data")]
		public object Data { get; set; }
	}

	[XmlRoot(ElementName="MEMORY_ANNOUNCE")]
	public class MEMORYANNOUNCE
	{
		[XmlElement(ElementName="Data")]
		public object Data { get; set; }
	}

	[XmlRoot(ElementName="UPGRADE_VARIABLE")]
	public class UPGRADEVARIABLE
	{
		[XmlElement(ElementName="Data")]
		public object Data { get; set; }
	}

	[XmlRoot(ElementName="BUTTON_TYPE")]
	public class BUTTONTYPE
	{
		/// <summary>
		/// The final int-typed class follows the same rules: integer text is required, and an
		/// absent child gives 0.
		/// </summary>
		[XmlElement(ElementName="Data")]
		public int Data { get; set; }
	}
}
