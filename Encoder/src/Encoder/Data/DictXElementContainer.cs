/*
 * Holds the name dictionary and the value dictionary as XML elements.
 */
using System.Xml.Linq;

namespace Encoder.Data
{
    public class DictXElementContainer
    {
        public XElement NameDictionary { get; set; }
        public XElement ValueDictionary { get; set; }
    }
}
