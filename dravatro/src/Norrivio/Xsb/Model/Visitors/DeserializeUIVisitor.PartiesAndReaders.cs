/*
 * Copies values from an XsbEntity tree onto model objects, covering the party, appendix, КЛАДР and
 * certificate-account nodes, plus the shared helpers for nested objects and lists. Each Visit
 * overload first reads the common attributes, then passes ReadAttributes a map from element name
 * to an action that converts the entity and stores it on the item, and returns that same item.
 * Nested objects and list rows are read by creating a new DeserializeUIVisitor over the matching
 * sub-entity, with _packet and _indexСправка passed along. List edits are driven by an integer
 * "operation" attribute on each row, and the row index comes from the row element's name. Two
 * factory helpers pick a concrete asset or real-estate class from a kind value.
 */
namespace Norrivio.Xsb.Model.Visitors
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using Norrivio.Xsb.Internal.Model;
    using Norrivio.Xsb.Model;
    using Norrivio.Xsb.Utils;

    internal partial class DeserializeUIVisitor : IModelNodeVisitor<object, object>
    {
        /// <summary>
        /// Fills the four code properties as strings and returns the same instance; arg is not
        /// used.
        /// </summary>
        public object Visit(КЛАДР item, object arg)
        {
            ReadCommonAttributes(item);
            ReadAttributes(new Dictionary<string, Action<XsbEntity>>
            {
                {nameof(КЛАДР.Код4), (entity) => item.Код4 = entity.ConvertToString()},
                {nameof(КЛАДР.Код8), (entity) => item.Код8 = entity.ConvertToString()},
                {nameof(КЛАДР.Код16), (entity) => item.Код16 = entity.ConvertToString()},
                {nameof(КЛАДР.Код32), (entity) => item.Код32 = entity.ConvertToString()},
            });

            return item;
        }

        /// <summary>
        /// Reads an appendix's name, file name, sheet count and account, and returns the same
        /// instance.
        /// </summary>
        public object Visit(Приложение item, object arg)
        {
            ReadCommonAttributes(item);
            ReadAttributes(new Dictionary<string, Action<XsbEntity>>
            {
                {nameof(Приложение.Наименование), (entity) => item.Наименование = entity.ConvertToString()},
                {nameof(Приложение.ИмяФайла), (entity) => item.ИмяФайла = entity.ConvertToString()},
                {"ПутьКФайлу", (entity) => entity.CopyFileAppendix()},
                {nameof(Приложение.КоличествоЛистов), (entity) => item.КоличествоЛистов = entity.ConvertToUint()},
                {nameof(Приложение.Счет), (entity) => item.Счет = entity.ConvertToString()}
            });
            return item;
        }

        /// <summary>
        /// Reads a commercial organisation's capital as a decimal, its joint-stock flag as a bool
        /// and its legal address as a nested object.
        /// </summary>
        public object Visit(КоммерческаяОрганизация item, object arg)
        {
            ReadCommonAttributes(item);
            ReadAttributes(new Dictionary<string, Action<XsbEntity>>
            {
                {nameof(КоммерческаяОрганизация.УставнойКапитал), (entity) => item.УставнойКапитал = entity.ConvertToDecimal()},
                {nameof(КоммерческаяОрганизация.Имя), (entity) => item.Имя = entity.ConvertToString()},
                {nameof(КоммерческаяОрганизация.ОрганизационноПравоваяФорма), (entity) => item.ОрганизационноПравоваяФорма = entity.ConvertToString()},
                {nameof(КоммерческаяОрганизация.АкционерноеОбщество), (entity) => item.АкционерноеОбщество = entity.ConvertToBool()},
                {nameof(КоммерческаяОрганизация.ЮридическийАдрес), (entity) => item.ЮридическийАдрес = ReadAttributeAsComplexChild2(entity, nameof(КоммерческаяОрганизация.ЮридическийАдрес), item.ЮридическийАдрес)},
            });
            return item;
        }

        /// <summary>
        /// Same shape as the commercial organisation reader, without the capital field.
        /// </summary>
        public object Visit(КредитнаяОрганизация item, object arg)
        {
            ReadCommonAttributes(item);
            ReadAttributes(new Dictionary<string, Action<XsbEntity>>
            {
                {nameof(КредитнаяОрганизация.Имя), (entity) => item.Имя = entity.ConvertToString()},
                {nameof(КредитнаяОрганизация.ОрганизационноПравоваяФорма), (entity) => item.ОрганизационноПравоваяФорма = entity.ConvertToString()},
                {nameof(КредитнаяОрганизация.АкционерноеОбщество), (entity) => item.АкционерноеОбщество = entity.ConvertToString()},
                {nameof(КредитнаяОрганизация.ЮридическийАдрес), (entity) => item.ЮридическийАдрес = ReadAttributeAsComplexChild2(entity, nameof(КредитнаяОрганизация.ЮридическийАдрес), item.ЮридическийАдрес)},
            });
            return item;
        }

        /// <summary>
        /// Reads a legal entity's name, legal form, joint-stock value and nested legal address.
        /// </summary>
        public object Visit(ЮридическоеЛицо item, object arg)
        {
            ReadCommonAttributes(item);
            ReadAttributes(new Dictionary<string, Action<XsbEntity>>
            {
                {nameof(ЮридическоеЛицо.Имя), (entity) => item.Имя = entity.ConvertToString()},
                {nameof(ЮридическоеЛицо.ОрганизационноПравоваяФорма), (entity) => item.ОрганизационноПравоваяФорма = entity.ConvertToString()},
                {nameof(ЮридическоеЛицо.АкционерноеОбщество), (entity) => item.АкционерноеОбщество = entity.ConvertToString()},
                {nameof(ЮридическоеЛицо.ЮридическийАдрес), (entity) => item.ЮридическийАдрес = ReadAttributeAsComplexChild2(entity, nameof(ЮридическоеЛицо.ЮридическийАдрес), item.ЮридическийАдрес)},
            });
            return item;
        }

        /// <summary>
        /// Reads an individual's name and birth date.
        /// </summary>
        public object Visit(ФизическоеЛицо item, object arg)
        {
            ReadCommonAttributes(item);
            ReadAttributes(new Dictionary<string, Action<XsbEntity>>
            {
                {nameof(ФизическоеЛицо.Имя), (entity) => item.Имя = entity.ConvertToString()},
                {nameof(ФизическоеЛицо.ДатаРождения), (entity) => item.ДатаРождения = entity.ConvertToDateTime()},
            });
            return item;
        }

        /// <summary>
        /// Reads the tax and registration numbers of a legal-entity donation subject, plus one
        /// field keyed by the ЮрЛицо value rather than by a nameof.
        /// </summary>
        public object Visit(ЮридическоеЛицоСубъектДарения item, object arg)
        {
            ReadCommonAttributes(item);
            ReadAttributes(new Dictionary<string, Action<XsbEntity>>
            {
                {nameof(ЮридическоеЛицоСубъектДарения.ИНН), (entity) => item.ИНН = entity.ConvertToString()},
                {nameof(ЮридическоеЛицоСубъектДарения.ОГРН), (entity) => item.ОГРН = entity.ConvertToString()},
                {ЮрЛицо, (entity) => item.ЮрЛицо = entity.ConvertToString()},
            });
            return item;
        }

        /// <summary>
        /// Reads an individual donation subject's identity document fields and registration
        /// address.
        /// </summary>
        public object Visit(ФизическоеЛицоСубъектДарения item, object arg)
        {
            ReadCommonAttributes(item);
            ReadAttributes(new Dictionary<string, Action<XsbEntity>>
            {
                {nameof(ФизическоеЛицоСубъектДарения.ФИО), (entity) => item.ФИО = entity.ConvertToString()},
                {nameof(ФизическоеЛицоСубъектДарения.ДатаРождения), (entity) => item.ДатаРождения = entity.ConvertToDateTime()},
                {nameof(ФизическоеЛицоСубъектДарения.ТипДокумента), (entity) => item.ТипДокумента = entity.ConvertToString()},
                {nameof(ФизическоеЛицоСубъектДарения.Серия), (entity) => item.Серия = entity.ConvertToStringNoSpace()},
                {nameof(ФизическоеЛицоСубъектДарения.Номер), (entity) => item.Номер = entity.ConvertToString()},
                {nameof(ФизическоеЛицоСубъектДарения.ДатаВыдачи), (entity) => item.ДатаВыдачи = entity.ConvertToDateTime()},
                {nameof(ФизическоеЛицоСубъектДарения.КемВыдан), (entity) => item.КемВыдан = entity.ConvertToString()},
                {nameof(ФизическоеЛицоСубъектДарения.АдресРегистрации), (entity) => item.АдресРегистрации = ReadAttributeAsComplexChild2(entity, nameof(ФизическоеЛицоСубъектДарения.АдресРегистрации), item.АдресРегистрации)},
            });
            return item;
        }

        /// <summary>
        /// Reads the single flag of this certificate-account node.
        /// </summary>
        public object Visit(СправкаСчетаCollectionObj item, object arg)
        {
            ReadCommonAttributes(item);

            ReadAttributes(new Dictionary<string, Action<XsbEntity>>
            {
                {nameof(СправкаСчетаCollectionObj.СуммаНеПревышаетОбщийДоход), (entity) => item.СуммаНеПревышаетОбщийДоход = entity.ConvertToBool()},
            });

            return item;
        }

        /// <summary>
        /// Chooses the asset class from the "ВидАктива" child element.
        /// </summary>
        private static EntityModel DefineActiveKind(XsbEntity element)
        {
            // The null-conditional lets a null element reach the default branch and throw, rather
            // than fail with a NullReferenceException.
            var elementAttribute = element?.Items.FirstOrDefault(p => p.Name == "ВидАктива");

            // A missing attribute, a null element or any value other than the two listed falls
            // through to the exception. For example, "ЦеннаяБумага" yields a new ЦеннаяБумага.
            switch (elementAttribute?.Value)
            {
                case "ЦеннаяБумага":
                    return new ЦеннаяБумага();
                case "УчастиеВКоммерческихОрганизацияхИФондах":
                    return new УчастиеВКоммерческихОрганизацияхИФондах();
                default:
                    throw new XsbParserException($"{nameof(РасходНаПриобретениеЦенныхБумаг)} не содержит поля ВидАктива");
            }
        }

        /// <summary>
        /// Chooses the real-estate class from the "ВидНедвижимогоИмущества" child element. Unlike
        /// DefineActiveKind, element itself is not null-checked.
        /// </summary>
        private static НедвижимоеИмущество DefineRealEstate(XsbEntity element)
        {
            var elementAttribute = element.Items.FirstOrDefault(p => p.Name == "ВидНедвижимогоИмущества");
            // A missing kind element is not an error here; the fallback class is used instead.
            if (elementAttribute == null)
                return new ИноеНедвижимоеИмущество();

            return DefineНедвижимоеИмущество(elementAttribute.Value);
        }

        /// <summary>
        /// Case labels use nameof, so each matches the exact class name. "Иное",
        /// "НедвижимоеИмущество", null and any unknown text all produce ИноеНедвижимоеИмущество, so
        /// this switch never throws.
        /// </summary>
        private static НедвижимоеИмущество DefineНедвижимоеИмущество(string realEstateTypeName)
        {
            return realEstateTypeName switch
            {
                nameof(Гараж) => new Гараж(),
                nameof(Дача) => new Дача(),
                nameof(ДачныйДом) => new ДачныйДом(),
                nameof(ЖилойДом) => new ЖилойДом(),
                nameof(ЖилойДомИлиДача) => new ЖилойДомИлиДача(),
                nameof(ЗемельныйУчасток) => new ЗемельныйУчасток(),
                nameof(Квартира) => new Квартира(),
                "Иное" => new ИноеНедвижимоеИмущество(),
                "НедвижимоеИмущество" => new ИноеНедвижимоеИмущество(),
                _ => new ИноеНедвижимоеИмущество(),
            };
        }

        /// <summary>
        /// Applies row-level edits to collection by replacing changed rows with freshly read
        /// objects. Rows are processed in document order, and each index refers to the list as
        /// already changed by earlier rows. For example, REMOVE 0 followed by REMOVE 1 removes the
        /// original rows 0 and 2.
        /// </summary>
        private void ReadAttributeAsChildrenCollection1<T>(IList<T> collection, XsbEntity xsbEntity, string name)
            where T : EntityModel, new()
        {
            // Guards against being handed the wrong sub-element.
            if (xsbEntity.Name != name)
                throw new XsbParserException($"Ожидался элемент: {name}, фактическое значение: {xsbEntity.Name}");

            if (xsbEntity.Items.Count > 0)
            {
                // When the container has rows but no "operation" attribute, nothing in the
                // collection changes.
                if (xsbEntity.ElementAttributes.ContainsKey("operation"))
                {
                    int operationXmlAttrb = int.Parse(xsbEntity.ElementAttributes["operation"]);

                    // A path of 3 combined with operation 0 empties the list before the rows are
                    // applied, so the NEW rows then rebuild it from scratch.
                    if (xsbEntity.ElementAttributes.ContainsKey("path") && int.Parse(xsbEntity.ElementAttributes["path"]) == 3 && operationXmlAttrb == 0)
                    {
                        collection?.Clear();
                    }

                    foreach (var item in xsbEntity.Items)
                    {
                        // Rows without an "operation" attribute are skipped.
                        if (item.ElementAttributes.ContainsKey("operation"))
                        {
                            // The row element's name must be a numeric index; int.Parse throws on
                            // anything else.
                            int index = int.Parse(item.Name);
                            T element;
                            var operation = (OperationType)int.Parse(item.ElementAttributes["operation"]);
                            switch (operation)
                            {
                                case OperationType.NEW:
                                    {
                                        // The row index is passed as the visitor argument.
                                        // SetModel gets null because there is no previous object.
                                        element = new T();
                                        ((EntityModel)element).Accept(new DeserializeUIVisitor(item, _packet, _indexСправка), index);
                                        SetModel(element, null);
                                        collection.Insert(index, element);
                                        break;
                                    }
                                // IsReview can decide to leave the existing row untouched, and the
                                // loop then moves to the next row.
                                case OperationType.CHANGE:
                                    {
                                        var reviewStatus = IsReview(collection[index], item);
                                        if (reviewStatus)
                                            continue;

                                        // The row is marked NEW before a new object is read from
                                        // it. SetModel then receives the replaced object so it can
                                        // relate the new one to the old.
                                        item.SetOperation(OperationType.NEW);
                                        element = new T();
                                        ((EntityModel)element).Accept(new DeserializeUIVisitor(item, _packet, _indexСправка), index);
                                        SetModel(element, collection[index]);
                                        collection[index] = element;
                                        break;
                                    }
                                case OperationType.REMOVE:
                                    {
                                        collection.RemoveAt(index);
                                        // After a removal the row's operation is overwritten with
                                        // "100", the same value written by the other helpers here.
                                        item.ElementAttributes["operation"] = "100";
                                        break;
                                    }
                                default:
                                    break;
                            }
                        }
                    }
                }
            }
            else
            {
                // An empty container clears the whole list, whatever its operation value.
                collection.Clear();
                if (xsbEntity.ElementAttributes.ContainsKey("operation"))
                {
                    xsbEntity.ElementAttributes["operation"] = "100";
                }
            }
        }

        /// <summary>
        /// Same row protocol as ReadAttributeAsChildrenCollection1, but changed rows are updated in
        /// place instead of replaced, and IsReview is not consulted.
        /// </summary>
        private void ReadAttributeAsChildrenCollection2<T>(IList<T> collection, XsbEntity xsbEntity, string name)
            where T : EntityModel, new()
        {
            if (xsbEntity.Name != name)
                throw new XsbParserException($"Ожидался элемент: {name}, фактическое значение: {xsbEntity.Name}");

            if (xsbEntity.Items.Count > 0)
            {
                if (xsbEntity.ElementAttributes.ContainsKey("operation"))
                {
                    int operationXmlAttrb = int.Parse(xsbEntity.ElementAttributes["operation"]);

                    if (xsbEntity.ElementAttributes.ContainsKey("path") && int.Parse(xsbEntity.ElementAttributes["path"]) == 3 && operationXmlAttrb == 0)
                    {
                        collection?.Clear();
                    }

                    foreach (var item in xsbEntity.Items)
                    {
                        if (item.ElementAttributes.ContainsKey("operation"))
                        {
                            int index = int.Parse(item.Name);
                            int operationXmlAttrbRow = int.Parse(item.ElementAttributes["operation"]);

                            // Shared state: _indexСправка holds the current row index only while
                            // Справка rows are read, and -1 otherwise. Every visitor created
                            // afterwards receives it, and the field keeps its last value after the
                            // loop ends.
                            _indexСправка = typeof(T) == typeof(Справка) ? index : -1;

                            switch ((OperationType)operationXmlAttrbRow)
                            {
                                case OperationType.NEW:
                                    {
                                        T element = new T();
                                        // The element is inserted before it is read, so it is
                                        // already in the list while its own data is deserialized.
                                        collection.Insert(index, element);
                                        ((EntityModel)element).Accept(new DeserializeUIVisitor(item, _packet, _indexСправка), index);

                                        // After reading, a new Справка always gets today's date as
                                        // its ДатаУтвержденияДолжности, replacing any value read
                                        // from the row.
                                        if (typeof(T) == typeof(Справка))
                                        {
                                            (element as Справка).ТитульныйЛист.ДатаУтвержденияДолжности = DateTime.Now.Date;
                                        }
                                        SetModel(element, null);
                                        break;
                                    }
                                // Existing rows keep their identity: the visitor writes straight
                                // into collection[index], and SetModel is not called.
                                case OperationType.CHANGE:
                                    {
                                        ((EntityModel)collection[index]).Accept(new DeserializeUIVisitor(item, _packet, _indexСправка), index);
                                        break;
                                    }
                                case OperationType.REMOVE:
                                    {
                                        collection.RemoveAt(index);
                                        item.ElementAttributes["operation"] = "100";
                                        break;
                                    }
                                default:
                                    break;
                            }
                        }
                    }
                }
            }
            else
            {
                collection.Clear();
                if (xsbEntity.ElementAttributes.ContainsKey("operation"))
                {
                    xsbEntity.ElementAttributes["operation"] = "100";
                }
            }
        }

        /// <summary>
        /// Reads one nested object and returns the instance to assign, which is either element
        /// itself or a new T.
        /// </summary>
        private T ReadAttributeAsComplexChild2<T>(XsbEntity entity, string name, T element) where T : EntityModel, new()
        {
            if (entity.Name != name)
                throw new XsbParserException($"Ожидался элемент: {name}, фактическое значение: {entity.Name}");

            // An element without the "operation" attribute keeps its current value unless that
            // value is null.
            if (element == null || (entity.ElementAttributes.ContainsKey("operation") && int.Parse(entity.ElementAttributes["operation"]) == 0))
                element = new T();

            ((EntityModel)element).Accept(new DeserializeUIVisitor(entity, _packet, _indexСправка), null);
            // Once read, the element's operation is rewritten to "100".
            if (entity.ElementAttributes.ContainsKey("operation"))
            {
                entity.ElementAttributes["operation"] = "100";
            }

            return element;
        }

        /// <summary>
        /// Reads entity into element, creating a new T first when none is given, and returns it.
        /// Unlike ReadAttributeAsComplexChild2, it checks no name and leaves the operation
        /// attribute as it is.
        /// </summary>
        private T VisitAs<T>(XsbEntity entity, T element = null) where T : EntityModel, new()
        {
            if (element == null)
                element = new T();

            ((EntityModel)element).Accept(new DeserializeUIVisitor(entity, _packet, _indexСправка), null);

            return element;
        }

        /// <summary>
        /// Reads entity into an existing element. No instance is created and nothing is returned,
        /// so element must not be null.
        /// </summary>
        private void VisitInternal<T>(T element, XsbEntity entity) where T : EntityModel
        {
            element.Accept(new DeserializeUIVisitor(entity, _packet, _indexСправка), null);
        }

        /// <summary>
        /// Called first by each Visit method in this file. It reads the import flag and merges
        /// review data through SetРецензии, starting from the item's current reviews.
        /// </summary>
        protected void ReadCommonAttributes(EntityModel item)
        {
            ReadAttributes(new Dictionary<string, Action<XsbEntity>>
            {
                {nameof(EntityModel.isImported), (entity) => item.isImported = entity.ConvertToBool()},
                {nameof(EntityModel.reviews), (entity) => item.reviews = SetРецензии(item.reviews, entity) },

            });
        }
    }
}
