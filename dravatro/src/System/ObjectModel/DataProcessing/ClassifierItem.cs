/*
 * A classifier tree node. Each item has an Id, a display Value, an optional Watermark and Info,
 * child Items and a shared list of specific items. The XML constructor reads one Item element and
 * recurses into nested Item elements, and Classifier.Load supplies the Specific lookup only for
 * top-level items. Equality is by Value ignoring case, ordering follows Compare, and enumerating
 * an item yields its direct children, which is how ClassifierManager walks classifiers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace System.ObjectModel.DataProcessing
{
    [DebuggerDisplay("\\{{Value}\\}")]
    public class ClassifierItem : IEnumerable<ClassifierItem>, IEnumerable, IEquatable<ClassifierItem>, IComparable<ClassifierItem>
    {
        public const string EmptyItemId = "";
        public const string OtherItemId = "0";

        public string Id { get; protected set; }

        public int Order { get; private set; }

        public string Watermark { get; set; }

        public string Value { get; set; }

        public string Info { get; private set; }

        public List<ClassifierItem> Items { get; private set; }

        public string SpecificId { get; private set; }

        public List<ClassifierItem> SpecificList { get; private set; }

        public XmlNode RawXNode { get; private set; }

        /// <summary>
        /// Parses OuterXml on every access, so each read gives a fresh XElement. It is null for
        /// items that have child items or were built without XML.
        /// </summary>
        public XElement RawXElement => RawXNode == null ? null : XElement.Parse(RawXNode.OuterXml);

        public bool IsSeparator { get; private set; }

        /// <summary>
        /// Keeps the given items list itself, not a copy.
        /// </summary>
        public ClassifierItem(string id, string name = null, List<ClassifierItem> items = null)
        {
            Items = items ?? new List<ClassifierItem>();
            Id = id;
            Value = name;
        }

        internal ClassifierItem(XmlNode source, IDictionary<string, List<ClassifierItem>> specifics = null)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }
            if (source.Attributes == null)
            {
                throw new ArgumentOutOfRangeException("source");
            }
            Items = new List<ClassifierItem>();
            XmlAttribute xmlAttribute = source.Attributes["Id"];
            Id = xmlAttribute?.Value;
            xmlAttribute = source.Attributes["IsExpanded"];
            xmlAttribute = source.Attributes["Order"];
            // Every item built from XML gets Order 1, whatever its Order attribute says, so
            // Compare among such items comes down to whether the Id is empty and to Value.
            Order = 1;
            xmlAttribute = source.Attributes["IsSeparator"];
            // bool.Parse accepts only true or false, ignoring case; any other value throws
            // FormatException.
            IsSeparator = xmlAttribute != null && bool.Parse(xmlAttribute.Value);
            if (source.Attributes["Watermark"] != null)
            {
                Watermark = source.Attributes["Watermark"].Value;
            }
            // A Sex attribute overwrites any Watermark attribute, and ClassifierManager's gender
            // filters compare against the result.
            if (source.Attributes["Sex"] != null)
            {
                Watermark = source.Attributes["Sex"].Value;
            }
            if (source.Attributes["Info"] != null)
            {
                Info = source.Attributes["Info"].Value;
            }
            XmlAttribute xmlAttribute2 = source.Attributes["Specific"];
            if (xmlAttribute2 != null && specifics != null)
            {
                SpecificId = xmlAttribute2.Value;
                // The indexer throws KeyNotFoundException when no Specific group with this Id was
                // defined. The list is shared with the group, not copied.
                SpecificList = specifics[SpecificId];
            }
            XmlNodeList xmlNodeList = source.SelectNodes("Item");
            // RawXNode is kept only for leaf items.
            if(xmlNodeList.Count == 0)
            {
                RawXNode = source;
            }
            if (xmlNodeList != null)
            {
                for (int i = 0; i < xmlNodeList.Count; i++)
                {
                    // Children get no specifics lookup, so nested items never have a SpecificList.
                    Add(new ClassifierItem(xmlNodeList[i]));
                }
            }
           
            // When text comes first, Value is the part before the first ';' after the whole text
            // is trimmed. Example: " North;N " gives "North". Text made only of ';' leaves no
            // parts, and array[0] then throws IndexOutOfRangeException.
            if (source.FirstChild != null && source.FirstChild.NodeType == XmlNodeType.Text)
            {
                string[] array = source.FirstChild.Value.Trim().Split(new char[1] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                Value = array[0];
            }
            else
            {
                // InnerText joins all descendant text, including the text of nested items.
                Value = source.InnerText;
            }
            Items.Sort();
        }

        public override string ToString()
        {
            return Value;
        }

        public int CompareTo(ClassifierItem other)
        {
            return Compare(this, other);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return Items.GetEnumerator();
        }

        IEnumerator<ClassifierItem> IEnumerable<ClassifierItem>.GetEnumerator()
        {
            return Items.GetEnumerator();
        }

        public bool Equals(ClassifierItem other)
        {
            // Two different instances are equal when their Values match ignoring case, and
            // List.Contains and List.Remove rely on this.
            return other != null && ((object)this == other || string.Equals(Value, other.Value, StringComparison.OrdinalIgnoreCase));
        }

        public ClassifierItem Add(ClassifierItem item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            Items.Add(item);
            return item;
        }

        /// <summary>
        /// Only items whose Id is null, empty or "0" are copied, taking Id, SpecificId, Value and a
        /// deep-cloned SpecificList. Children, Order, Watermark, Info and RawXNode are not copied,
        /// and every other item returns itself.
        /// </summary>
        public ClassifierItem Clone()
        {
            if (string.IsNullOrEmpty(Id) || Id == "0")
            {
                ClassifierItem classifierItem = new ClassifierItem(Id)
                {
                    SpecificId = SpecificId,
                    Value = Value
                };
                if (SpecificList != null)
                {
                    classifierItem.SpecificList = new List<ClassifierItem>();
                    foreach (ClassifierItem specific in SpecificList)
                    {
                        classifierItem.SpecificList.Add(specific.Clone());
                    }
                }
                return classifierItem;
            }
            return this;
        }

        /// <summary>
        /// Null sorts first. Items with the same Id sort by Order descending, then by Value
        /// ignoring case. Otherwise an empty Id sorts after any other Id, then Order descending,
        /// then Value. Example: Ids "2", "3" and "" with Values "C", "A" and "B" sort as A, C, B.
        /// </summary>
        public static int Compare(ClassifierItem x, ClassifierItem y)
        {
            // Reference comparison, so two nulls compare equal.
            if (x == y)
            {
                return 0;
            }
            if (x == null)
            {
                return -1;
            }
            if (y == null)
            {
                return 1;
            }
            if (x.Id == y.Id)
            {
                int num = x.Order.CompareTo(y.Order);
                if (num != 0)
                {
                    return -num;
                }
                return string.Compare(x.Value, y.Value, StringComparison.OrdinalIgnoreCase);
            }
            if (x.Id == string.Empty)
            {
                return 1;
            }
            if (y.Id == string.Empty)
            {
                return -1;
            }
            int num2 = x.Order.CompareTo(y.Order);
            if (num2 != 0)
            {
                return -num2;
            }
            return string.Compare(x.Value, y.Value, StringComparison.OrdinalIgnoreCase);
        }

        public static bool Equals(ClassifierItem x, ClassifierItem y)
        {
            if (x == y)
            {
                return true;
            }
            if (x == null || y == null)
            {
                return false;
            }
            return string.Equals(x.Value, y.Value, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Searches depth-first, this item before its children, and returns the first item whose
        /// Value matches ignoring case, or null.
        /// </summary>
        public ClassifierItem Find(string value)
        {
            if (string.Equals(Value, value, StringComparison.OrdinalIgnoreCase))
            {
                return this;
            }
            foreach (ClassifierItem item in Items)
            {
                ClassifierItem classifierItem = item.Find(value);
                if (classifierItem != null)
                {
                    return classifierItem;
                }
            }
            return null;
        }
    }
}
