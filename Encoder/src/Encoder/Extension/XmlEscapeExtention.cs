/*
 * Escapes the five XML special characters and writes an XElement tree out by hand. Attribute and
 * text values are escaped, and attribute names come from EncodeHelper.GetAttributeName.
 */
using Common;
using System.Text;
using System.Xml.Linq;

namespace Encoder.Extension
{
	public static class XmlEscapeExtention
	{
		private static Dictionary<char, string> __replaceStringValue = new Dictionary<char, string>()
		{
			 {'<', "&lt;"},
			 {'>', "&gt;"},
			 {'"', "&quot;"},
			 {'\'', "&apos;"},
			 {'&', "&amp;"},
		};

		private static object __l0 = new object();
		private static object __l1 = new object();
		private static object __l2 = new object();

		/// <summary>
		/// True when any character in data is one of the five keys in the table.
		/// </summary>
		public static bool IsContainsWrongXmlSymbols(this String data)
		{
			lock (__l0)
			{
				return data.ToCharArray().Join(__replaceStringValue.Keys, t => t, c => c, (t, c) => t).Any();
			}
		}

		/// <summary>
		/// Each special character is replaced on its own, so an existing entity has its &amp;
		/// escaped again: "&amp;lt;" becomes "&amp;amp;lt;".
		/// </summary>
		public static String ToLongXmlString(this String data)
		{
			lock (__l1)
			{
				var rebuilder = new StringBuilder();
				foreach (var c in data)
				{
					if (__replaceStringValue.Keys.Contains(c))
					{
						rebuilder.Append(__replaceStringValue[c]);
					}
					else
					{
						rebuilder.Append(c);
					}
				}
				return rebuilder.ToString();
			}
		}

		/// <summary>
		/// Writes only local names and always an explicit closing tag. An element with child
		/// elements gets just those children; otherwise it gets its own text. The lock is reentrant
		/// for the same thread, so the recursive calls don't block.
		/// </summary>
		public static string ToStringWithReplace(this XElement element)
		{
			lock (__l2)
			{
				StringBuilder strBuilder = new StringBuilder();
				strBuilder.Append(String.Format("<{0}", element.Name.LocalName));
				if (element.HasAttributes)
					foreach (XAttribute attribute in element.Attributes())
					{
						strBuilder.Append(String.Format(" {0}=\"{1}\"", EncodeHelper.GetAttributeName(attribute), attribute.Value.ToLongXmlString()));
					}
				strBuilder.Append(">");
				if (element.HasElements)
				{
					foreach (var elem in element.Elements())
					{
						strBuilder.Append(elem.ToStringWithReplace());
					}
				}
				else
					strBuilder.Append(element.Value.ToLongXmlString());
				strBuilder.Append(String.Format("</{0}>", element.Name.LocalName));
				return strBuilder.ToString();
			}
		}
	}
}
