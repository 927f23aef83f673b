using System.Collections.Generic;
using System.Xml.Serialization;

namespace Fuddy.XML
{
    /// <summary>
    /// The FOTA server's firmware/&lt;region&gt;/&lt;model&gt;/version.xml, holding only what
    /// FusClient.GetFotaList reads: the latest version and the upgrade versions.
    /// </summary>
    [XmlRoot(ElementName="versioninfo")]
    public class Versioninfo
    {
        /// <summary>
        /// XmlSerializer skips elements that have no property, such as model and cc, so only this
        /// path is read.
        /// </summary>
        [XmlElement(ElementName="firmware")]
        public Firmware Firmware { get; set; }
    }

    [XmlRoot(ElementName="firmware")]
    public class Firmware
    {
        [XmlElement(ElementName="version")]
        public Version Version { get; set; }
    }

    [XmlRoot(ElementName="version")]
    public class Version
    {
        [XmlElement(ElementName="latest")]
        public Latest Latest { get; set; }

        [XmlElement(ElementName="upgrade")]
        public Upgrade Upgrade { get; set; }
    }

    [XmlRoot(ElementName="latest")]
    public class Latest
    {
        [XmlText]
        public string Text { get; set; }
    }

    [XmlRoot(ElementName="upgrade")]
    public class Upgrade
    {
        /// <summary>
        /// XmlElement on a list reads every value element directly under upgrade as one item, with
        /// no wrapping list element. A missing upgrade element leaves Upgrade null.
        /// </summary>
        [XmlElement(ElementName="value")]
        public List<Value> Value { get; set; }
    }

    [XmlRoot(ElementName="value")]
    public class Value
    {
        [XmlText]
        public string Text { get; set; }
    }
}
