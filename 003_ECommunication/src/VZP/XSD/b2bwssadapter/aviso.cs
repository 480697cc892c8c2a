namespace ECommunication.VZP.XSD.b2bwssadapter
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.gem.com/b2b")]
    [System.Xml.Serialization.XmlRootAttribute("aviso", Namespace="http://www.gem.com/b2b", IsNullable=false)]
    public partial class aviso {

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("message")]
        public avisoMessageType[] message { get; set; }
    }
}
