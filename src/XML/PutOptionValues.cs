/*
 * Defines XML shapes in which each class maps one named root element to a single child element
 * called Data, read and written through XmlSerializer attributes. The classes share no state and
 * call nothing. Each differs only in its root element name and in the CLR type of Data. That type
 * decides whether the element text must be an integer, is kept as text, or is left as raw XML
 * nodes.
 */
using System.Xml.Serialization;
namespace Fuddy.XML
{
    /// <summary>
    /// XmlRoot names the element only when an instance is the top-level object serialized; when a
    /// class is nested as a property elsewhere, that property's own attribute chooses the element
    /// name.
    /// </summary>
    [XmlRoot(ElementName="ADD_DESCRIPTION_FLAG")]
    public class ADDDESCRIPTIONFLAG
    {

            /// <summary>
            /// An int Data must hold integer text such as 1 or 0; text like "yes" makes
            /// XmlSerializer throw during deserialization, while an absent Data element leaves the
            /// default 0.
            /// </summary>
            [XmlElement(ElementName="Data")]
            public int Data { get; set; }
    }
    [XmlRoot(ElementName="ADD_DESCRIPTION")]
    public class ADDDESCRIPTION
{

            /// <summary>
            /// String Data keeps the element text as written; a missing Data element leaves it
            /// null.
            /// </summary>
            [XmlElement(ElementName="Data")]
            public string Data { get; set; }
}
    [XmlRoot(ElementName="ADD_ANNOUNCE_FLAG")]
    public class ADDANNOUNCEFLAG
{

            [XmlElement(ElementName="Data")]
            public int Data { get; set; }
}
    [XmlRoot(ElementName="ADD_ANNOUNCE")]
    public class ADDANNOUNCE
{

        /// <summary>
        /// Object Data has no declared type, so without an xsi:type attribute XmlSerializer reads
        /// the element's content as an XmlNode array rather than a string, and readers must pull
        /// the text out of those nodes.
        /// </summary>
        [XmlElement(ElementName="Data")]
        public object Data { get; set; }
    }
    [XmlRoot(ElementName="ADD_LATEST_DISPLAY_VERSION")]
    public class ADDLATESTDISPLAYVERSION
{

            [XmlElement(ElementName="Data")]
            public string Data { get; set; }
}
    [XmlRoot(ElementName="ADD_LATEST_FW_VERSION")]
    public class ADDLATESTFWVERSION
{

            [XmlElement(ElementName="Data")]
            public string Data { get; set; }
}
    [XmlRoot(ElementName="CURRENT_OS_VERSION")]
    public class CURRENTOSVERSION
{

            [XmlElement(ElementName="Data")]
            public string Data { get; set; }
}
    [XmlRoot(ElementName="LATEST_OS_VERSION")]
    public class LATESTOSVERSION
{

            [XmlElement(ElementName="Data")]
            public string Data { get; set; }
}
    [XmlRoot(ElementName="ADD_OS_VERSION")]
    public class ADDOSVERSION
{

            [XmlElement(ElementName="Data")]
            public string Data { get; set; }
}
    [XmlRoot(ElementName="ADD_NOTICE_URL_FIRST")]
    public class ADDNOTICEURLFIRST
{

            /// <summary>
            /// Untyped as in ADD_ANNOUNCE; assigning a string before serializing writes an xsi:type
            /// attribute, which lets the value deserialize back as a string.
            /// </summary>
            [XmlElement(ElementName="Data")]
            public object Data { get; set; }
}
    [XmlRoot(ElementName="ADD_NOTICE_URL_LAST")]
    public class ADDNOTICEURLLAST
{

    [XmlElement(ElementName="Data")]
    public object Data { get; set; }
}
    [XmlRoot(ElementName="OBEX_SUPPORT")]
    public class OBEXSUPPORT
{

    [XmlElement(ElementName="Data")]
    public object Data { get; set; }
}
    [XmlRoot(ElementName="ABSOLUTE_SUPPORT")]
    public class ABSOLUTESUPPORT
    {

            /// <summary>
            /// Parsed with the XML Schema int rules, so a value outside the 32-bit signed range
            /// fails to deserialize.
            /// </summary>
            [XmlElement(ElementName="Data")]
            public int Data { get; set; }
    }
    [XmlRoot(ElementName="COMMON_PLUGIN")]
    public class COMMONPLUGIN
    {

            [XmlElement(ElementName="Data")]
            public int Data { get; set; }
    }
    [XmlRoot(ElementName="VERSION_HELP_TEXT")]
    public class VERSIONHELPTEXT {

            [XmlElement(ElementName="Data")]
            public int Data { get; set; }
    }
    [XmlRoot(ElementName="LOGIC_OPTION_HOME")]
    public class LOGICOPTIONHOME
{

            [XmlElement(ElementName="Data")]
            public int Data { get; set; }
}
    [XmlRoot(ElementName="LOGIC_VALUE_HOME")]
    public class LOGICVALUEHOME {

            /// <summary>
            /// Its name pairs it with LOGIC_OPTION_HOME, but it is typed string, so its text is not
            /// checked as a number.
            /// </summary>
            [XmlElement(ElementName="Data")]
            public string Data {get; set;}
    }
    [XmlRoot(ElementName="LOGIC_OPTION_FACTORY")]
    public class LOGICOPTIONFACTORY {

            [XmlElement(ElementName="Data")]
            public int Data { get; set; }
    }
    [XmlRoot(ElementName="LOGIC_VALUE_FACTORY")]
    public class LOGICVALUEFACTORY {

            [XmlElement(ElementName="Data")]
            public string Data { get; set; }
    }
    [XmlRoot(ElementName="CDN_TRAFFIC")]
    public class CDNTRAFFIC {

            /// <summary>
            /// Like the other object members, both CDN_TRAFFIC elements deserialize to node arrays
            /// unless the XML carries xsi:type.
            /// </summary>
            [XmlElement(ElementName="Data")]
            public object Data { get; set; }
    }
    [XmlRoot(ElementName="CDN_TRAFFIC_OPTION")]
    public class CDNTRAFFICOPTION {

            [XmlElement(ElementName="Data")]
            public object Data { get; set; }
    }
    [XmlRoot(ElementName="BATTERY_STANDARDS")]
    public class BATTERYSTANDARDS
    {

            [XmlElement(ElementName="Data")]
            public int Data { get; set; }
    }
    [XmlRoot(ElementName="BATTERY_PERCENT")]
    public class BATTERYPERCENT {
        /// <summary>
        /// Stored as a plain int with no range check, so a value such as 150 or -5 is accepted as
        /// written.
        /// </summary>
        [XmlElement(ElementName="Data")]
            public int Data { get; set; }
    }
    [XmlRoot(ElementName="SHARING_BINARY")]
    public class SHARINGBINARY {
        [XmlElement(ElementName="Data")]
        public int Data { get; set; }
    }
    [XmlRoot(ElementName="DEVICE_CSC_HOME_FILE")]
    public class DEVICECSCHOMEFILE {

            [XmlElement(ElementName="Data")]
            public string Data { get; set; }
    }
    [XmlRoot(ElementName="USER_DATA_BINARY")]
    public class USERDATABINARY {

            [XmlElement(ElementName="Data")]
            public int Data { get; set; }
    }
    [XmlRoot(ElementName="DEVICE_USER_DATA_FILE")]
    public class DEVICEUSERDATAFILE {

            /// <summary>
            /// Unlike the string-typed DEVICE_CSC_HOME_FILE, this entry is untyped, so reading code
            /// must handle node content rather than text.
            /// </summary>
            [XmlElement(ElementName="Data")]
            public object Data { get; set; }
    }
    [XmlRoot(ElementName="DVIF_SALES_VER")]
    public class DVIFSALESVER {

        /// <summary>
        /// Although the name suggests a version, Data is an int, so dotted text such as 1.2 fails
        /// deserialization.
        /// </summary>
        [XmlElement(ElementName="Data")]
        public int Data { get; set; }
    }
    [XmlRoot(ElementName="SIZE_CHECK_PATH")]
    public class SIZECHECKPATH {

            [XmlElement(ElementName="Data")]
            public int Data { get; set; }
    }
    [XmlRoot(ElementName="SSP_DEVICE_SIZECHECK")]
    public class SSPDEVICESIZECHECK {

            /// <summary>
            /// As in every class here, the child element must be named exactly "Data"; XML names
            /// are case-sensitive, so "data" would be ignored and the int left at 0.
            /// </summary>
            [XmlElement(ElementName="Data")]
            public int Data { get; set; }
    }
}
