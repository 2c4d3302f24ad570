/*
 * Maps one XML element to an entity tree and back, in two naming forms. In the NameFirst form the
 * element is named after Name. In the AtributeFirst form the element is always "Атрибут" and the
 * name goes in an "Имя" attribute. GetXml and LoadContainingData both recurse through Items, and
 * any other XML attributes travel through ElementAttributes.
 */
using Norrivio.Xsb.UtilsImport.Sys;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Norrivio.Xsb.Internal.Model
{
    public class XsbEntity : XsbObjectCollection<XsbEntity>
    {
        public XsbEntity()
        {
            XsbEntityType = XsbObjectTypes.XsbElement;
            ElementAttributes = new Dictionary<string, string>();
        }

        private readonly string _attribute = "Атрибут";
        private readonly string _nameAttribute = "Имя";

        public IDictionary<string, string> ElementAttributes { get; }
        public XsbObjectTypes XsbEntityType { get; set; }
        public XsbNamingTypes XsbNamingType { get; set; }

        public XElement GetXml()
        {
            XElement element = null;

            // The naming type picks the element shape: AtributeFirst writes <Атрибут Имя="Name">,
            // NameFirst writes <Name>.
            if (XsbNamingType == XsbNamingTypes.AtributeFirst)
            {
                element = new XElement(_attribute);

                // Text is written only for entities without children, so a Value set on an entity
                // that has Items does not appear in the XML.
                if (!Value.IsNullOrWhiteSpace() && Items.Count == 0)
                    element.Value = Value;

                var attribute = new XAttribute(_nameAttribute, Name);
                element.Add(attribute);
            }
            else if (XsbNamingType == XsbNamingTypes.NameFirst)
            {
                element = new XElement(Name);

                if (!Value.IsNullOrWhiteSpace() && Items.Count == 0)
                    element.Value = Value;
            }

            // Attributes whose value is null are skipped rather than written empty.
            if (ElementAttributes != null && ElementAttributes.Count > 0)
            {
                foreach (var elementAttribute in ElementAttributes)
                {
                    if (elementAttribute.Value != null)
                    {
                        var attribute = new XAttribute(elementAttribute.Key, elementAttribute.Value);
                        element.Add(attribute);
                    }
                }
            }

            // Children are serialized depth-first, in Items order, under this element.
            foreach (var entity in Items)
            {
                var xElement = entity.GetXml();
                element.Add(xElement);
            }

            return element;
        }

        public void LoadContainingData(XElement element)
        {
            // Only Items is reset; ElementAttributes keeps earlier entries, and matching keys are
            // overwritten at the end.
            Items.Clear();
            string name = string.Empty;
            string value = string.Empty;

            // Any element not named "Атрибут" takes its local name as Name and gets its text only
            // when it has no child elements.
            if (element.Name.LocalName != _attribute)
            {
                name = element.Name.LocalName;
                if (!element.HasElements)
                {
                    value = element.Value;
                }

                XsbNamingType = XsbNamingTypes.NameFirst;
            }

            // An "Атрибут" element without children is a leaf attribute: its name comes from
            // "Имя", or null if that attribute is absent.
            if (element.Name == _attribute && !element.HasElements)
            {
                name = element.Attributes(_nameAttribute).FirstOrDefault()?.Value;
                value = element.Value;
                XsbEntityType = XsbObjectTypes.XsbElement;
                XsbNamingType = XsbNamingTypes.AtributeFirst;
            }
            else if (element.Name.LocalName == _attribute)
            {
                name = element.Attributes(_nameAttribute).FirstOrDefault()?.Value;
                XsbEntityType = XsbObjectTypes.XsbObject;
                XsbNamingType = XsbNamingTypes.AtributeFirst;
            }

            Name = name;
            Value = value;

            // Having child elements always makes the entity an XsbObject, overriding the leaf type
            // set above.
            if (element.HasElements)
            {
                XsbEntityType = XsbObjectTypes.XsbObject;

                foreach (var child in element.Elements())
                {
                    var childEntity = new XsbEntity();
                    Items.Add(childEntity);
                    childEntity.LoadContainingData(child);
                }
            }

            // "Имя" is excluded because it is already stored as Name; every other attribute is
            // copied by local name.
            foreach (var xAttribute in element.Attributes().Where(p => p.Name.LocalName != _nameAttribute))
            {
                ElementAttributes[xAttribute.Name.LocalName] = xAttribute.Value;
            }
        }
    }
}
