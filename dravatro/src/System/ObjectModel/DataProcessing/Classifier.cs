/*
 * Builds classifiers, which are lists of possibly nested items, from XML in which a root
 * Classifiers element holds Classifier elements, and caches them by id. Load(id, fileName) checks
 * the static cache first. Otherwise it finds the matching Classifier node in a shared XmlDocument,
 * set by SetSource or read from the Properties folder, and hands it to the private Load(XmlNode).
 * That method groups the Specific item lists, adds the deduplicated Item children and sorts them.
 * The document and the cache are static state shared by every caller, and ClassifierManager wraps
 * its own loads in a lock. SearchMatch and the filtering constructor derive new classifiers from
 * an existing classifier's top-level items.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml;
using dravatro.Models.Help;
namespace System.ObjectModel.DataProcessing
{
    [DebuggerDisplay("\\{{RootId}\\}")]
    public class Classifier : ClassifierItem
    {
        private static readonly string Path = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);

        /// <summary>
        /// Keyed by classifier id only; the file a classifier came from is not part of the key.
        /// </summary>
        private static readonly IDictionary<string, Classifier> Cache = new Dictionary<string, Classifier>();

        /// <summary>
        /// Shared document that Load(id) queries; SetSource replaces it, a first load with no
        /// source fills it, and loading a named file swaps it out only briefly.
        /// </summary>
        private static XmlDocument _source;

        public string RootId { get; protected set; }

        protected internal Classifier(string id)
            : base(id)
        {
        }

        private Classifier(string id, string name, List<ClassifierItem> items)
            : base(id, name, items)
        {
        }

        /// <summary>
        /// Keeps, in a new list, the source's top-level items that pass filter. The child items are
        /// the same instances, and Value and RootId stay unset.
        /// </summary>
        public Classifier(string id, Classifier source, Func<ClassifierItem, bool> filter)
            : base(id, items: source.Items.Where(filter).ToList())
        {
        }

        public override string ToString()
        {
            return RootId ?? string.Empty;
        }

        /// <summary>
        /// Turns one Classifier node into a Classifier. It requires an Id attribute and returns
        /// null only when SelectNodes yields no Item list.
        /// </summary>
        private static Classifier Load(XmlNode source)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }
            if (source.Attributes == null)
            {
                throw new ArgumentOutOfRangeException("source");
            }
            if (source.Attributes["Id"] == null)
            {
                throw new ArgumentOutOfRangeException("source");
            }
            // Maps each Specific group Id to its items; groups that share an Id are merged in
            // document order.
            Dictionary<string, List<ClassifierItem>> dictionary = new Dictionary<string, List<ClassifierItem>>();
            XmlNodeList xmlNodeList = source.SelectNodes("Specific");
            if (xmlNodeList != null)
            {
                foreach (XmlNode item in xmlNodeList)
                {
                    XmlNodeList xmlNodeList2 = item.SelectNodes("Item");
                    string value = item.Attributes["Id"].Value;
                    if (!dictionary.ContainsKey(value))
                    {
                        dictionary.Add(value, new List<ClassifierItem>());
                    }
                    dictionary[value].AddRange(from XmlNode node in xmlNodeList2 select new ClassifierItem(node));
                }
            }
            XmlNodeList xmlNodeList3 = source.SelectNodes("Item");
            if (xmlNodeList3 != null)
            {
                Classifier classifier = new Classifier(source.Attributes["Id"].Value);
                if (source.Attributes["Watermark"] != null)
                {
                    classifier.Watermark = source.Attributes["Watermark"].Value;
                }
                List<string> list = new List<string>();
                for (int i = 0; i < xmlNodeList3.Count; i++)
                {
                    XmlNode xmlNode = xmlNodeList3[i];
                    // Deduplicates by inner XML: a later Item whose content matches an earlier one
                    // is skipped, even if its attributes differ.
                    if (!list.Contains(xmlNode.InnerXml))
                    {
                        classifier.Add(new ClassifierItem(xmlNode, dictionary));
                        list.Add(xmlNode.InnerXml);
                    }
                }

                // This id gets a generated year list instead of the usual sort. The item valued
                // "Иное" is held aside, and it and every item with Id "1" are removed. Years are
                // then appended from the current year down to 1994, and the held item goes last.
                // The method returns before sorting, so this order is kept.
                if (classifier.Id == "ГодИзготовления")                {

                    var otherItem = classifier.Items.Where(x => x.Value == "Иное").FirstOrDefault();
                    var itemsToRemove = classifier.Items.Where(x => x.Id == "1" || x.Value == otherItem.Value).ToList();
                    foreach(var item in itemsToRemove)
                    {
                        // List.Remove goes through ClassifierItem.Equals, so it removes the first
                        // item whose Value matches ignoring case.
                        classifier.Items.Remove(item);
                    }

                    for(var year = DateTime.Now.Year; year >= 1994; year--)
                    {
                        // чтобы по стандартному пути добавлять итемы обязательно создаем XML-узел и его атрибуты
                        XmlElement elem = source.OwnerDocument.CreateElement("Item");
                        XmlAttribute IdAttr = source.OwnerDocument.CreateAttribute("Id");
                        XmlAttribute orderAttr = source.OwnerDocument.CreateAttribute("Order");
                        IdAttr.Value = (1).ToString();
                        orderAttr.Value = year.ToString();
                        elem.Attributes.Append(orderAttr);
                        elem.Attributes.Append(IdAttr);
                        elem.InnerText = year.ToString();

                        classifier.Add(new ClassifierItem(elem, dictionary));
                    }
                    classifier.Add(otherItem);
                    return classifier;
                }
                // Sorted by ClassifierItem.Compare. Because every XML item has Order 1, this puts
                // items with an empty Id last and orders the rest by Value, ignoring case.
                classifier.Items.Sort();
                return classifier;
            }
            return null;
        }

        public static void SetSource(XmlDocument source)
        {
            Classifier._source = source;
        }

        public static Classifier Load(string id, string fileName = null)
        {
            if (id == null)
            {
                throw new ArgumentNullException("id");
            }
            Classifier classifier;
            XmlDocument _sourceCopy = null;
            // A cached classifier is returned as is, whatever fileName is passed.
            if (Cache.TryGetValue(id, out classifier))
            {
                return classifier;
            }
            // When a file name is given, the shared document is saved, replaced by that file while
            // the node is looked up, and then restored. If no shared document was saved, the
            // shared source is set back to none.
            if (_source == null || fileName != null)
            {
                if (_source != null)
                    _sourceCopy = _source;
                // With no fileName, Classifiers.xml is read and stays as the shared source for
                // later calls. A missing file returns null and leaves _source as it was.
                string path = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Properties", fileName ?? "Classifiers.xml");
                if (!System.IO.File.Exists(path))
                {
                    return null;
                }
                _source = new XmlDocument();
                using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        _source.Load(reader);
                    }
                }
            }
            // Only a Classifier directly under the root Classifiers element with a matching Id
            // attribute is found, and the first match wins.
            XmlNode xmlNode = _source.SelectSingleNode(string.Format("/Classifiers/Classifier[@Id=\"{0}\"]", id));
            if (fileName != null)
                _source = _sourceCopy;
            if (xmlNode != null)
            {
                classifier = Classifier.Load(xmlNode);
                // The instance stored in the cache is the one returned, and RootId is set on it
                // after caching.
                Cache[id] = classifier;
                classifier.RootId = id;
                return classifier;
            }
            return null;
        }

        /// <summary>
        /// Filters top-level items only, lowercasing both sides. A query containing a space must
        /// appear as a substring of an item's Value; a query without one must start some
        /// space-separated word. Example: "new y" matches "Happy New Year", "yea" matches it
        /// through the word "year", and "ear" does not.
        /// </summary>
        public Classifier SearchMatch(string value)
        {
            // With a null or empty value, the result shares this Items list, so changes to one
            // show in the other.
            List<ClassifierItem> items = base.Items;
            if (!string.IsNullOrEmpty(value))
            {
                string valLow = value.ToLower();
                if (valLow.Contains(" "))
                {
                    items = (from i in base.Items
                             where i.Value.ToLower().Contains(valLow)
                             select i).ToList();
                }
                else
                {
                    items = (from i in base.Items
                             where i.Value.ToLower().Split(" ".ToCharArray()).Any((string w) => w.StartsWith(valLow))
                             select i).ToList();
                }
            }

            // The result carries this Id and Value but no RootId.
            return new Classifier(base.Id, base.Value, items);
        }
    }
}
