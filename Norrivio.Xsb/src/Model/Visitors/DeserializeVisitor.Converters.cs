/*
 * Turns parsed XSB element trees into typed model objects for the deserializing visitor. Gifts,
 * expenses, property and rights holders each come in several kinds. The converters pick the kind
 * from a discriminator child or from an element name and map it to a type name.
 * ReadComplexObjectFromFactoryMethod then creates the instance from a factory map and fills it by
 * running a new DeserializeVisitor over the element. The ReadAttributes helpers send the children
 * or attributes of the shared ParsingObject to actions keyed by name, so ParsingObject must point
 * at the node being read before they run. The factory method and ConvertСубъектПрава set
 * ParsingObject and do not restore it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Norrivio.Xsb.Internal.Model;
using Norrivio.Xsb.UtilsImport.Sys;

namespace Norrivio.Xsb.Model.Visitors
{
    internal partial class DeserializeVisitor : IModelNodeVisitor<object, object>
    {
        #region InputConverters

        /// <summary>
        /// Chooses the concrete gift type from the ВидАктива child and hands the element to the
        /// overload with that type name. The checks are separate ifs, but ВидАктива holds one
        /// value, so at most one of them matches. A value that matches none returns the bare
        /// Подарок created at the start, which is never filled from element. Example: ВидАктива =
        /// "ЦенныеБумаги" yields a ПодарокЦенныеБумаги holding a ЦеннаяБумага.
        /// </summary>
        private Подарок ConvertПодарок(Xsb.Internal.Model.XsbEntity element)
        {
            Подарок result = new Подарок();           
            var subItem = element.Items.FirstOrDefault(p => p.Name == "ВидАктива");
            if (subItem == null) throw new XsbParserException("Один из элементов раздела Подарки не содержит поле ВидАктива.");
            if (subItem.Value == "НедвижимоеИмущество")
            {
                var subEntity = element.Items.FirstOrDefault(p => p.Name == "ВидНедвижимогоИмущества");
                if (subEntity == null) throw new XsbParserException("Один из элементов раздела Подарки не содержит поле ВидНедвижимогоИмущества, хотя ВидАктива = 'НедвижимоеИмущество'.");
                // Any real-estate kind other than "ЗемельныйУчасток", including an empty value,
                // maps to the other-real-estate gift type.
                result = ConvertПодарок(element, subEntity.Value == "ЗемельныйУчасток" ? "ПодарокЗемельныйУчасток" : "ПодарокИноеНедвижимоеИмущество");
            }

            if (subItem.Value == "Имущество")
            {
                var subImushestvo = element.Items.FirstOrDefault(p => p.Name == "ВидИмущества");
                if (subImushestvo == null) throw new XsbParserException("Один из элементов раздела Подарки не содержит поле ВидИмущества, хотя ВидАктива = 'Имущество'.");
                // Vehicles are the only movable property accepted here; any other ВидИмущества
                // aborts the whole parse.
                if (subImushestvo.Value == "ТранспортноеСредство")
                {
                    result = ConvertПодарок(element, "ПодарокТранспортноеСредство");
                }
                else
                {
                    throw new XsbParserException("Один из элементов раздела Подарки содержит недопустимое поле 'Вид имущества'. Ожидалось 'Транспортное Средство'.");
                }
            }

            if (subItem.Value == "УчастиеВКоммерческихОрганизацияхИФондах") result = ConvertПодарок(element, "ПодарокУчастиеВКоммерческихОрганизацияхИФондах");
            if (subItem.Value == "ЦенныеБумаги") result = ConvertПодарок(element, "ПодарокЦенныеБумаги");
            if (subItem.Value == "Цифровая_валюта") result = ConvertПодарок(element, "ПодарокЦифроваяВалюта");
            if (subItem.Value == "Утилитарные_цифровые_права") result = ConvertПодарок(element, "ПодарокЦифровыеУтилитарныеПрава");
            if (subItem.Value == "Цифровые_финансовые_активы") result = ConvertПодарок(element, "ПодарокЦифровыеФинансовыеАктивы");
            if (subItem.Value == "Цифровые_иные_права") result = ConvertПодарок(element, "ПодарокЦифровыеИныеПрава");

            return result;
        }

        /// <summary>
        /// elementTypeName, not element.Name, selects the factory, so the same element node can
        /// become any gift subtype. Securities and participation both create ПодарокЦенныеБумаги
        /// and differ only in the object placed in its securities-or-participation property. A type
        /// name that is not in the map throws.
        /// </summary>
        private Подарок ConvertПодарок(Xsb.Internal.Model.XsbEntity element, string elementTypeName)
        {
            return ReadComplexObjectFromFactoryMethod(new Dictionary<string, Func<Подарок>>
            {
                { "ПодарокЗемельныйУчасток", () => new ПодарокЗемельныйУчасток() },
                { "ПодарокИноеНедвижимоеИмущество", () => new ПодарокИноеНедвижимоеИмущество() },
                { "ПодарокТранспортноеСредство", () => new ПодарокТранспортноеСредство() },
                { "ПодарокЦенныеБумаги", () => new ПодарокЦенныеБумаги { ЦенныеБумагиИлиУчастиеВКоммерческихОрганизацияхИФондах = new ЦеннаяБумага() } },
                { "ПодарокУчастиеВКоммерческихОрганизацияхИФондах", () => new ПодарокЦенныеБумаги { ЦенныеБумагиИлиУчастиеВКоммерческихОрганизацияхИФондах = new УчастиеВКоммерческихОрганизацияхИФондах() } },
                { "ПодарокЦифроваяВалюта", () => new ПодарокЦифроваяВалюта() },
                { "ПодарокЦифровыеУтилитарныеПрава", () => new ПодарокЦифровыеУтилитарныеПрава() },
                { "ПодарокЦифровыеФинансовыеАктивы", () => new ПодарокЦифровыеФинансовыеАктивы() },
                { "ПодарокЦифровыеИныеПрава", () => new ПодарокЦифровыеИныеПрава() },
                { "Подарок", () => new Подарок() },
            }, element, elementTypeName);
        }
      
        /// <summary>
        /// Works the same way as the gift discriminator but knows fewer asset kinds. Utility
        /// digital rights and other digital rights have no branch, so they fall through to the
        /// unfilled Расход created at the start.
        /// </summary>
        private Расход ConvertРасход(Xsb.Internal.Model.XsbEntity element)
        {
            Расход result = new Расход();
            var подитем = element.Items.FirstOrDefault(p => p.Name == "ВидАктива");
            if (подитем == null) throw new XsbParserException("Один из элементов раздела Расходы не содержит поле ВидАктива.");
            if (подитем.Value == "НедвижимоеИмущество")
            {
                var подэлемент = element.Items.FirstOrDefault(p => p.Name == "ВидНедвижимогоИмущества");
                if (подэлемент == null) throw new XsbParserException("Один из элементов раздела Расходы не содержит поле ВидНедвижимогоИмущества, хотя ВидАктива = 'НедвижимоеИмущество'.");
                result = ConvertРасход(element, подэлемент.Value == "ЗемельныйУчасток" ? "РасходНаПриобретениеЗемельногоУчастка" : "РасходНаПриобретениеИногоНедвижимогоИмущества");
            }

            if (подитем.Value == "Имущество")
            {
                var subImushestvo = element.Items.FirstOrDefault(p => p.Name == "ВидИмущества");
                if (subImushestvo == null) throw new XsbParserException("Один из элементов раздела Расходы не содержит поле ВидИмущества, хотя ВидАктива = 'Имущество'.");
                if (subImushestvo.Value == "ТранспортноеСредство")
                {
                    result = ConvertРасход(element, "РасходНаПриобретениеТранспортногоСредства");
                }
                else
                {
                    throw new XsbParserException("Один из элементов раздела Расходы содержит недопустимое поле 'Вид имущества'. Ожидалось 'Транспортное Средство'.");
                }
            }

            // Participation in organisations and securities both map to the same
            // securities-purchase expense type.
            if (подитем.Value == "УчастиеВКоммерческихОрганизацияхИФондах") result = ConvertРасход(element, "РасходНаПриобретениеЦенныхБумаг");
            if (подитем.Value == "ЦенныеБумаги") result = ConvertРасход(element, "РасходНаПриобретениеЦенныхБумаг");
            if (подитем.Value == "Цифровая_валюта") result = ConvertРасход(element, "РасходНаПриобретениеЦифровойВалюты");
            if (подитем.Value == "Цифровые_финансовые_активы") result = ConvertРасход(element, "РасходНаПриобретениеЦифровыхФинансовыхАктивов");

            return result;
        }

        /// <summary>
        /// The key "РасходНаПриобретениеЦифровыхФинансовыхАктивов" creates a
        /// РасходНаПриобретениеЦифровогоФинансовогоАктива, so each key must match the string the
        /// discriminator passes, not the class name.
        /// </summary>
        private Расход ConvertРасход(Xsb.Internal.Model.XsbEntity element, string elementTypeName)
        {
            return ReadComplexObjectFromFactoryMethod(new Dictionary<string, Func<Расход>>
            {
                { "РасходНаПриобретениеЗемельногоУчастка", () => new РасходНаПриобретениеЗемельногоУчастка() },
                { "РасходНаПриобретениеИногоНедвижимогоИмущества", () => new РасходНаПриобретениеИногоНедвижимогоИмущества() },
                { "РасходНаПриобретениеТранспортногоСредства", () => new РасходНаПриобретениеТранспортногоСредства() },
                { "РасходНаПриобретениеЦенныхБумаг", () => new РасходНаПриобретениеЦенныхБумаг() },
                { "РасходНаПриобретениеЦифровойВалюты", () => new РасходНаПриобретениеЦифровойВалюты() },
                { "РасходНаПриобретениеЦифровыхФинансовыхАктивов", () => new РасходНаПриобретениеЦифровогоФинансовогоАктива() },
                { "Расход", () => new Расход() },
            }, element, elementTypeName);
        }

        /// <summary>
        /// Checks the container element's name first, then converts the children in document order.
        /// If one child throws, the children converted before it stay in collection.
        /// </summary>
        private void ConvertРасходы(IList<Расход> collection, Xsb.Internal.Model.XsbEntity element, string name)
        {
            if (element.Name != name) throw new XsbParserException("Ожидался элемент: " + name + ", фактическое значение: " + element.Name);
            foreach (var subEntity in element.Items)
            {
                var имущество = ConvertРасход(subEntity);
                collection.Add(имущество);
            }
        }

        /// <summary>
        /// Only the first child is used. Its name, not the name of element, selects the type, and
        /// that child is the node that gets read.
        /// </summary>
        private Собственность ConvertСобственность(Xsb.Internal.Model.XsbEntity element)
        {
            var subItem = element.Items.FirstOrDefault();
            if (subItem == null) throw new XsbParserException("Не удалось преобразовать объект собственности.");

            var elementTypeName = subItem.Name;
            return ReadComplexObjectFromFactoryMethod(new Dictionary<string, Func<Собственность>>
            {
                { "Собственность", () => new Собственность() },
                { "ИнаяСобственность", () => new ИнаяСобственность() }
            }, subItem, elementTypeName);
        }

        /// <summary>
        /// Points ParsingObject at element and fills the new object with this visitor rather than a
        /// fresh one, so ParsingObject still refers to element after the method returns. ЮрЛицо and
        /// ФизЛицо are compared to the ЮрФизЛицо value by string equality; any other value throws.
        /// </summary>
        private СубъектПрава ConvertСубъектПрава(Xsb.Internal.Model.XsbEntity element)
        {
            ParsingObject = element;

            // ЮрФизЛицо
            var subItem = ParsingObject.Items.FirstOrDefault(p => p.Name == "ЮрФизЛицо");
            if (subItem == null) throw new XsbParserException("Не удалось определить принадлежность субъекта дарения подарка. Текущий параметр отсутствует");

            if (subItem.Value == ЮрЛицо) // ЮрФизЛицо == ЮрЛицо
            {
                ЮридическоеЛицоСубъектДарения item = new ЮридическоеЛицоСубъектДарения();
                Visit(item, null);
                return item;
            }

            if (subItem.Value == ФизЛицо)
            {
                ФизическоеЛицоСубъектДарения item = new ФизическоеЛицоСубъектДарения();
                Visit(item, null);
                return item;
            }

            throw new XsbParserException("Не удалось определить принадлежность субъекта дарения подарка. Текущий параметр " + subItem.Value);
        }

        /// <summary>
        /// The type name is passed in and maps to ФизическоеЛицо or ЮридическоеЛицо, not to the
        /// gift-donor variants built by the one-argument overload.
        /// </summary>
        private СубъектПрава ConvertСубъектПрава(Xsb.Internal.Model.XsbEntity element, string elementTypeName)
        {
            return ReadComplexObjectFromFactoryMethod(new Dictionary<string, Func<СубъектПрава>>
            {
                { "ФизическоеЛицо", () => new ФизическоеЛицо() },
                { "ЮридическоеЛицо", () => new ЮридическоеЛицо() },
            }, element, elementTypeName);
        }

        #endregion

        #region Utils
        /// <summary>
        /// Runs the action for each child of ParsingObject whose name is in the map and skips
        /// unknown names. A repeated child name runs its action once per occurrence, so an action
        /// that assigns a value keeps the last one.
        /// </summary>
        private void ReadAttributes(IDictionary<string, Action<Xsb.Internal.Model.XsbEntity>> actionMap)
        {
            foreach (var subEntity in ParsingObject.Items)
            {
                if (!actionMap.TryGetValue(subEntity.Name, out var action)) continue;
                action(subEntity);
            }
        }

        /// <summary>
        /// Works like the child-element version but walks ParsingObject.ElementAttributes and
        /// matches on attribute names.
        /// </summary>
        private void ReadAttributes(IDictionary<string, Action<string>> actionMap)
        {
            foreach (var subEntity in ParsingObject.ElementAttributes)
            {
                if (!actionMap.TryGetValue(subEntity.Key, out var action)) continue;
                action(subEntity.Value);
            }
        }

        /// <summary>
        /// The factory is chosen by entity.Name. An unknown name throws, with a message built from
        /// the map's keys. ParsingObject on this visitor is also set to entity, while the nested
        /// visitor built around entity fills the item.
        /// </summary>
        private T ReadComplexObjectFromFactoryMethod<T>(IDictionary<string, Func<T>> factoryMap, Xsb.Internal.Model.XsbEntity entity)
            where T : EntityModel
        {
            if(!factoryMap.TryGetValue(entity.Name, out var factory)) throw new XsbParserException($"Ожидался один из элементов: {factoryMap.Keys.Join(", ")}");
            var item = factory();
            ParsingObject = entity;
            item.Accept(new DeserializeVisitor(entity), null);
            return item;
        }

        /// <summary>
        /// Takes the type name explicitly, so a node whose own name differs from the target type,
        /// such as a gift element resolved to a subtype, can still be built.
        /// </summary>
        private T ReadComplexObjectFromFactoryMethod<T>(IDictionary<string, Func<T>> factoryMap, Xsb.Internal.Model.XsbEntity entity, string entityName)
            where T : EntityModel
        {
            if (!factoryMap.TryGetValue(entityName, out var factory)) throw new XsbParserException($"Ожидался один из элементов: {factoryMap.Keys.Join(", ")}");
            var item = factory();
            ParsingObject = entity;
            item.Accept(new DeserializeVisitor(entity), null);
            return item;
        }

        /// <summary>
        /// Reads from the current ParsingObject, so ParsingObject must already be the node that
        /// corresponds to item. Фильтр comes from an attribute, while КС comes from a child element
        /// converted to a string.
        /// </summary>
        private void ReadObsoletAttributes(EntityModel item)
        {
            ReadAttributes(new Dictionary<string, Action<string>>
            {
                { "Фильтр", entity => item.Фильтр = entity },
            });
            ReadAttributes(new Dictionary<string, Action<Xsb.Internal.Model.XsbEntity>>
            {
                {
                    "КС",
                    value => item.КС = value.ConvertToString()
                }
            });
        }

        /// <summary>
        /// Each child's name must be ФизическоеЛицо or ЮридическоеЛицо. Any other name throws, and
        /// the children added before it stay in collection.
        /// </summary>
        private void ReadИныеЛицаAsChildrenCollection(ICollection<СубъектПрава> collection, Xsb.Internal.Model.XsbEntity entity)
        {
            foreach (var subEntity in entity.Items)
            {
                var answer = ConvertСубъектПрава(subEntity, subEntity.Name);
                collection.Add(answer);
            }
        }
        #endregion

    }
}
