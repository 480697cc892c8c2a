namespace ECommunication.VZP.XSD.b2bwssadapter
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.gem.com/b2b")]
    public partial class sendMessageResultType {

        /// <remarks/>
        public string messageId { get; set; }

        /// <remarks/>
        public int? refused { get; set; }
    }
}
