namespace ECommunication.VZP.XSD.b2bwssadapter
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.gem.com/b2b")]
    [System.Xml.Serialization.XmlRootAttribute("message", Namespace="http://www.gem.com/b2b", IsNullable=false)]
    public partial class b2bMessageType {

        /// <remarks/>
        public string subject { get; set; }

        /// <remarks/>
        public string from { get; set; }

        /// <remarks/>
        public string to { get; set; }

        /// <remarks/>
        public string requestId { get; set; }

        /// <remarks/>
        public string messageId { get; set; }

        /// <remarks/>
        public System.DateTime? created { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] payload { get; set; }
    }
}
