namespace ECommunication.VZP.XSD.b2bwssadapter
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.gem.com/b2b")]
    public partial class avisoMessageType {

        /// <remarks/>
        public string messageId { get; set; }

        /// <remarks/>
        public string subject { get; set; }

        /// <remarks/>
        public string requestId { get; set; }

        /// <remarks/>
        public System.DateTime created { get; set; }
    }
}
