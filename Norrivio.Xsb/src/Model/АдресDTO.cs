/*
 * Plain XML-serializable address in which every part is an optional string. Each part maps to an
 * element of the same name, and parts left null are omitted when written by XmlSerializer.
 */
using System.Xml.Serialization;

namespace Norrivio.Xsb.Model;

public class АдресDTO
{
    /// <summary>
    /// ElementName is spelled out, so renaming a property does not change the XML element it binds
    /// to.
    /// </summary>
    [XmlElement(ElementName = "Город")]
    public string Город { get; set; }

    [XmlElement(ElementName = "Дом")]
    public string Дом { get; set; }

    [XmlElement(ElementName = "ДополнительнаяИнформация")]
    public string ДополнительнаяИнформация { get; set; }

    [XmlElement(ElementName = "Индекс")]
    public string Индекс { get; set; }

    [XmlElement(ElementName = "Квартира")]
    public string Квартира { get; set; }

    [XmlElement(ElementName = "Корпус")]
    public string Корпус { get; set; }

    [XmlElement(ElementName = "Район")]
    public string Район { get; set; }

    [XmlElement(ElementName = "Регион")]
    public string Регион { get; set; }

    [XmlElement(ElementName = "Страна")]
    public string Страна { get; set; }

    [XmlElement(ElementName = "Строение")]
    public string Строение { get; set; }

    [XmlElement(ElementName = "Улица")]
    public string Улица { get; set; }
}
