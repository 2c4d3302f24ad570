/*
 * Fills model nodes for obligations, gifts, the report (Справка), the package (Пакет) and
 * addresses from the current parsed XsbEntity tree held in ParsingObject. Almost every Visit reads
 * the shared attributes with ReadCommonAttributes. It then hands ReadAttributes a map from element
 * name to an action that converts the matching XsbEntity and stores the value on the item. Nested
 * values go through VisitInternal, SetBaseModel, ReadAttributeAsComplexChild2 or the collection
 * readers. The gift overloads share ConvertПодарокPlus for the fields common to every gift. Every
 * method returns the same instance it received.
 */
using Norrivio.Xsb.Internal.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace Norrivio.Xsb.Model.Visitors
{
    internal partial class DeserializeUIVisitor : IModelNodeVisitor<object, object>
    {
        #region IModelNodeVisitor<object> Members
        /// <summary>
        /// Scalar fields are converted to string, decimal or DateTime. The key for the legal-entity
        /// field is the ЮрЛицо member rather than a literal, the same value ConvertПодарокPlus
        /// compares ЮрФизЛицо against.
        /// </summary>
        public object Visit(СрочноеОбязательство item, object arg)
        {
            ReadCommonAttributes(item);

            // Адрес is a nested element, so ReadAttributeAsComplexChild2 receives the current
            // item.Адрес and its result is assigned back, rather than being converted from a
            // single value.
            ReadAttributes(new Dictionary<string, Action<XsbEntity>>()
            {
                {"КредиторИлиДолжник", entity=> item.КредиторИлиДолжник = entity.ConvertToString()},
                {"УточнениеСтатусаВторойСтороны", entity => item.УточнениеСтатусаВторойСтороны = entity.ConvertToString() },
                {"ВидОбязательства", entity => item.ВидОбязательства = entity.ConvertToString() },
                {"ПоясненияОбязательства", entity=> item.ПоясненияОбязательства = entity.ConvertToString() },
                {"ВтораяСторонаОбязательства", entity => item.ВтораяСторонаОбязательства = entity.ConvertToString() },
                {"ОснованиеВозникновения", entity=> item.ОснованиеВозникновения = entity.ConvertToString() },
                {"СуммаОбязательства", entity => item.СуммаОбязательства = entity.ConvertToDecimal() },
                {"РазмерОбязательства", entity=> item.РазмерОбязательства = entity.ConvertToDecimal() },
                { "УсловиеОбязательства", entity => item.УсловиеОбязательства = entity.ConvertToString() },
                { "ФИО", entity=> item.ФИО = entity.ConvertToString()},
                {"ДатаРождения", entity => item.ДатаРождения = entity.ConvertToDateTime()},
                { "Адрес", entity => item.Адрес = ReadAttributeAsComplexChild2(entity, "Адрес", item.Адрес)},
                { "ИНН", entity=>  item.ИНН = entity.ConvertToString()},
                {"ОГРН", entity => item.ОГРН = entity.ConvertToString() },
                {ЮрЛицо, entity=>  item.ЮрЛицо = entity.ConvertToString()},
                {"ТипВторойСтороныОбязательства", entity=> item.ТипВторойСтороныОбязательства = entity.ConvertToString() }
            });

            return item;
        }


        /// <summary>
        /// A plain Подарок is always rejected with NotSupportedException. Each concrete gift
        /// subtype has its own overload below, and that overload reads the shared gift fields
        /// through ConvertПодарокPlus.
        /// </summary>
        public object Visit(Подарок item, object arg)
        {
            throw new NotSupportedException($"Невозможно установить тип подарка! Операция не поддерживается!");
        }

        /// <summary>
        /// Reads only the gift-level fields and the recipient. It does not call
        /// ReadCommonAttributes, so each caller does that first and then casts the returned
        /// instance back to its own subtype.
        /// </summary>
        public object ConvertПодарокPlus(Подарок item, object arg)
        {
            // ЮрФизЛицо is read before the recipient lookup because its value decides how the
            // recipient element is converted and which placeholder is used.
            ReadAttributes(new Dictionary<string, Action<XsbEntity>>()
            {
                {"ОснованиеОтчуждения", entity=> item.ОснованиеОтчуждения = entity.ConvertToString() },
                {"ЮрФизЛицо", entity=> item.ЮрФизЛицо = entity.ConvertToString() }
            });

            // Only the first child named ПриобретательИмущества is used, and the result is null
            // when there is none.
            XsbEntity приобретательИмущества = ParsingObject.Items.FirstOrDefault(p => p.Name == "ПриобретательИмущества");

            // When ЮрФизЛицо is null or empty, both ПриобретательИмущества and Приобретатель are
            // left as they were.
            if (!string.IsNullOrEmpty(item.ЮрФизЛицо))
            {
                // If ЮрФизЛицо matches neither ЮрЛицо nor ФизЛицо, name stays empty and
                // Приобретатель is set to "".
                string name = "";

                if (приобретательИмущества != null)
                {
                    // ConvertСубъектДарения receives the type string. The casts below expect a
                    // ЮридическоеЛицоСубъектДарения for ЮрЛицо and a ФизическоеЛицоСубъектДарения
                    // for ФизЛицо, and any other runtime type would throw InvalidCastException.
                    item.ПриобретательИмущества = ConvertСубъектДарения(приобретательИмущества, item.ЮрФизЛицо);
                    if (item.ЮрФизЛицо == ЮрЛицо)
                    {
                        name = ((ЮридическоеЛицоСубъектДарения)item.ПриобретательИмущества).Приобретатель;
                    }
                    if (item.ЮрФизЛицо == ФизЛицо)
                    {
                        name = ((ФизическоеЛицоСубъектДарения)item.ПриобретательИмущества).Приобретатель;
                    }
                }
                else
                {
                    // With no recipient element, Приобретатель gets a bracketed placeholder
                    // instead of a name. For example, ЮрФизЛицо equal to ФизЛицо yields "[ФИО не
                    // задано]".
                    if (item.ЮрФизЛицо == ЮрЛицо)
                    {
                        name = "[ЮрЛицо не задано]";
                    }
                    if (item.ЮрФизЛицо == ФизЛицо)
                    {
                        name = "[ФИО не задано]";
                    }
                }
                // Copies the recipient's name onto the gift itself, so the gift exposes it
                // directly alongside the recipient object.
                item.Приобретатель = name;
            }

            return item;
        }

        /// <summary>
        /// The order is common attributes, then the shared gift fields, then the land-plot child.
        /// VisitInternal fills that child into the existing item.ЗемельныйУчасток object.
        /// </summary>
        public object Visit(ПодарокЗемельныйУчасток item, object arg)
        {
            ReadCommonAttributes(item);
            // The cast holds because ConvertПодарокPlus returns the same instance it was given.
            item = (ПодарокЗемельныйУчасток)ConvertПодарокPlus(item, arg);

            ReadAttributes(new Dictionary<string, Action<XsbEntity>>()
            {
                {"ЗемельныйУчасток",entity=> VisitInternal(item.ЗемельныйУчасток, entity)}
            });

            return item;
        }

        /// <summary>
        /// Follows the same order as the land-plot gift, but first replaces the property object.
        /// </summary>
        public object Visit(ПодарокИноеНедвижимоеИмущество item, object arg)
        {
            ReadCommonAttributes(item);
            item = (ПодарокИноеНедвижимоеИмущество)ConvertПодарокPlus(item, arg);
            // The property object is replaced by whatever DefineRealEstate builds from the current
            // entity before the child is read. Assigning it after ReadAttributes would discard the
            // data VisitInternal had just filled in.
            item.ИноеНедвижимоеИмущество = DefineRealEstate(ParsingObject);
            ReadAttributes(new Dictionary<string, Action<XsbEntity>>()
            {
                {"ИноеНедвижимоеИмущество", entity=> VisitInternal(item.ИноеНедвижимоеИмущество, entity)}
            });

            return item;
        }

        /// <summary>
        /// Follows the same sequence as the land-plot gift, with the vehicle as the nested child.
        /// </summary>
        public object Visit(ПодарокТранспортноеСредство item, object arg)
        {
            ReadCommonAttributes(item);
            item = (ПодарокТранспортноеСредство)ConvertПодарокPlus(item, arg);

            ReadAttributes(new Dictionary<string, Action<XsbEntity>>()
            {
                {"ТранспортноеСредство",entity=> VisitInternal(item.ТранспортноеСредство, entity)}
            });
            return item;
        }

        /// <summary>
        /// Follows the same sequence, with the securities or participation child filled through
        /// VisitInternal.
        /// </summary>
        public object Visit(ПодарокЦенныеБумаги item, object arg)
        {
            ReadCommonAttributes(item);
            item = (ПодарокЦенныеБумаги)ConvertПодарокPlus(item, arg);

            ReadAttributes(new Dictionary<string, Action<XsbEntity>>()
            {
                {"ЦенныеБумагиИлиУчастиеВКоммерческихОрганизацияхИФондах",entity=> VisitInternal(item.ЦенныеБумагиИлиУчастиеВКоммерческихОрганизацияхИФондах, entity) }
            });

            return item;
        }

        /// <summary>
        /// Follows the same sequence, with the digital-currency child.
        /// </summary>
        public object Visit(ПодарокЦифроваяВалюта item, object arg)
        {
            ReadCommonAttributes(item);
            item = (ПодарокЦифроваяВалюта)ConvertПодарокPlus(item, arg);

            ReadAttributes(new Dictionary<string, Action<XsbEntity>>()
            {
                {"ЦифроваяВалюта",entity=> VisitInternal(item.ЦифроваяВалюта, entity) }
            });
            return item;
        }

        /// <summary>
        /// Follows the same sequence, with the digital utility-rights child.
        /// </summary>
        public object Visit(ПодарокЦифровыеУтилитарныеПрава item, object arg)
        {
            ReadCommonAttributes(item);
            item = (ПодарокЦифровыеУтилитарныеПрава)ConvertПодарокPlus(item, arg);

            ReadAttributes(new Dictionary<string, Action<XsbEntity>>()
            {
                {"ЦифровыеУтилитарныеПрава",entity=> VisitInternal(item.ЦифровыеУтилитарныеПрава, entity)}
            });

            return item;
        }

        /// <summary>
        /// Follows the same sequence, with the digital financial-assets child.
        /// </summary>
        public object Visit(ПодарокЦифровыеФинансовыеАктивы item, object arg)
        {
            ReadCommonAttributes(item);
            item = (ПодарокЦифровыеФинансовыеАктивы)ConvertПодарокPlus(item, arg);

            ReadAttributes(new Dictionary<string, Action<XsbEntity>>()
            {
                {"ЦифровыеФинансовыеАктивы",entity=> VisitInternal(item.ЦифровыеФинансовыеАктивы, entity)}
            });

            return item;
        }

        /// <summary>
        /// Follows the same sequence, with the other-digital-rights child.
        /// </summary>
        public object Visit(ПодарокЦифровыеИныеПрава item, object arg)
        {
            ReadCommonAttributes(item);
            item = (ПодарокЦифровыеИныеПрава)ConvertПодарокPlus(item, arg);

            ReadAttributes(new Dictionary<string, Action<XsbEntity>>()
            {
                {"ЦифровыеИныеПрава",entity=> VisitInternal(item.ЦифровыеИныеПрава, entity)}
            });
            return item;
        }

        /// <summary>
        /// arg is unboxed to int only inside the ТитульныйЛист action. A report containing that
        /// element therefore needs an int arg, and a null or non-int arg throws when the element is
        /// reached.
        /// </summary>
        public object Visit(Справка item, object arg)
        {
            ReadCommonAttributes(item);

            // The first group fills the report's section collections, each through its
            // section-specific converter or a generic collection reader with the element type
            // given explicitly. The second group is keyed by nameof of the *CollectionObj
            // properties, so the element names must match those property names exactly. Each of
            // these goes through SetBaseModel, except СчетаCollectionObj, which goes through
            // VisitInternal.
            ReadAttributes(new Dictionary<string, Action<XsbEntity>>()
            {
                {"МеткаВремени", entity=> item.МеткаВремени = entity.ConvertToDateTime()},
                { "ТитульныйЛист", entity=> SetТитульныйЛист(item.ТитульныйЛист, entity, (int) arg)},
                {"Доходы", entity=> ConvertДоходы(item.Доходы, entity, "Доходы")},
                {"Расходы", entity=> ConvertРасходы(item.Расходы, entity, "Расходы")},
                {"Недвижимость", entity=> ConvertСобственности(item.Недвижимость, entity, "Недвижимость")},
                {"ТранспортныеСредства", entity=> ConvertСобственности(item.ТранспортныеСредства, entity, "ТранспортныеСредства")},
                { "ЦифровыеАктивы", entity=> ConvertЦифровыеАктивы(item.ЦифровыеАктивы, entity, "ЦифровыеАктивы")},
                { "ЦифровыеУтилитарныеПрава", entity=> ConvertЦифровыеУтилитарныеПрава(item.ЦифровыеУтилитарныеПрава, entity, "ЦифровыеУтилитарныеПрава")},
                {"ЦифроваяВалюта", entity => ConvertЦифровыеВалюты(item.ЦифроваяВалюта, entity, "ЦифроваяВалюта") },
                {"Счета", entity=> ConvertСчета(item.Счета, entity, "Счета")},
                {"Акции", entity=> ReadAttributeAsChildrenCollection1<УчастиеВКоммерческихОрганизацияхИФондах>(item.Акции, entity, "Акции")},
                {"ЦенныеБумаги", entity=>ReadAttributeAsChildrenCollection1<ЦеннаяБумага>(item.ЦенныеБумаги, entity, "ЦенныеБумаги")},
                {"Пользование", entity=>ReadAttributeAsChildrenCollection1<Пользование>(item.Пользование, entity, "Пользование")},
                {"СрочныеОбязательства", entity =>ReadAttributeAsChildrenCollection1<СрочноеОбязательство>(item.СрочныеОбязательства, entity, "СрочныеОбязательства")},
                {"Подарки", entity => ConvertПодарки(item.Подарки, entity, "Подарки")},
                {"Приложения", entity=> ReadAttributeAsChildrenCollection1<Приложение>(item.Приложения, entity, "Приложения")},

                {nameof(item.АкцииCollectionObj), entity=> SetBaseModel(item.АкцииCollectionObj, entity)},
                {nameof(item.ДоходыCollectionObj), entity=> SetBaseModel(item.ДоходыCollectionObj, entity)},
                {nameof(item.НедвижимостьCollectionObj), entity=> SetBaseModel(item.НедвижимостьCollectionObj, entity) },
                {nameof(item.ПодаркиCollectionObj), entity=> SetBaseModel(item.ПодаркиCollectionObj, entity) },
                {nameof(item.ПользованиеCollectionObj), entity=> SetBaseModel(item.ПользованиеCollectionObj, entity) },
                {nameof(item.ПриложенияCollectionObj), entity=> SetBaseModel(item.ПриложенияCollectionObj, entity) },
                {nameof(item.РасходыCollectionObj), entity=> SetBaseModel(item.РасходыCollectionObj, entity) },
                {nameof(item.СрочныеОбязательстваCollectionObj), entity=> SetBaseModel(item.СрочныеОбязательстваCollectionObj, entity) },
                {nameof(item.СчетаCollectionObj), entity=> VisitInternal(item.СчетаCollectionObj, entity) },
                {nameof(item.ТранспортныеСредстваCollectionObj), entity=> SetBaseModel(item.ТранспортныеСредстваCollectionObj, entity) },
                {nameof(item.ЦифровыеАктивыCollectionObj), entity=> SetBaseModel(item.ЦифровыеАктивыCollectionObj, entity) },
                {nameof(item.ЦифровыеУтилитарныеПраваCollectionObj), entity=> SetBaseModel(item.ЦифровыеУтилитарныеПраваCollectionObj, entity) },
                {nameof(item.ЦифроваяВалютаCollectionObj), entity=> SetBaseModel(item.ЦифроваяВалютаCollectionObj, entity) },
                {nameof(item.ЦенныеБумагиCollectionObj), entity=> SetBaseModel(item.ЦенныеБумагиCollectionObj, entity) }
            });
            return item;
        }

        /// <summary>
        /// The package is read in two passes: first the scalar Версия and Программа, then the
        /// Справки collection. The scalars are therefore set before any report is read.
        /// </summary>
        public object Visit(Пакет item, object arg)
        {
            ReadCommonAttributes(item);
            // The keys come from nameof, so each element name must equal the property name.
            ReadAttributes(new Dictionary<string, Action<XsbEntity>>()
            {
                { nameof(item.Версия), entity=>item.Версия = entity.ConvertToString()},
                { nameof(item.Программа), entity=> item.Программа = entity.ConvertToString()}
            });

            // Reports are read with ReadAttributeAsChildrenCollection2, unlike the report's own
            // sections, which use ReadAttributeAsChildrenCollection1.
            ReadAttributes(new Dictionary<string, Action<XsbEntity>>()
            {
                {"Справки", entity => ReadAttributeAsChildrenCollection2<Справка>(item.Справки, entity, "Справки")}
            });

            return item;
        }

        /// <summary>
        /// The address fields are plain strings keyed by their property names, except validКЛАДР,
        /// which is converted to bool.
        /// </summary>
        public object Visit(Адрес item, object arg)
        {
            ReadCommonAttributes(item);
            // Кладр is a nested element. ReadAttributeAsComplexChild2 receives the current
            // item.Кладр and its result replaces the property.
            ReadAttributes(new Dictionary<string, Action<XsbEntity>>()
            {
                {"validКЛАДР", entity=> item.validКЛАДР = entity.ConvertToBool() },
                {nameof(Адрес.Страна), entity=> item.Страна = entity.ConvertToString()},
                {nameof(Адрес.Индекс), entity => item.Индекс = entity.ConvertToString() },
                {nameof(Адрес.Регион), entity => item.Регион = entity.ConvertToString() },
                {nameof(Адрес.Район), entity => item.Район = entity.ConvertToString() },
                {nameof(Адрес.Город), entity => item.Город = entity.ConvertToString() },
                {nameof(Адрес.Улица), entity => item.Улица = entity.ConvertToString() },
                {nameof(Адрес.Дом), entity => item.Дом = entity.ConvertToString() },
                {nameof(Адрес.Корпус), entity => item.Корпус = entity.ConvertToString() },
                {nameof(Адрес.Строение), entity => item.Строение = entity.ConvertToString() },
                {nameof(Адрес.Квартира), entity => item.Квартира = entity.ConvertToString() },
                {nameof(Адрес.ДополнительнаяИнформация), entity => item.ДополнительнаяИнформация = entity.ConvertToString()},
                { "Кладр", entity=> item.Кладр = ReadAttributeAsComplexChild2(entity, "Кладр", item.Кладр) }
            });
            return item;
        }
        #endregion
    }
}
