/*
 * Fills property model nodes from serialized attributes as one part of the deserializing visitor.
 * Each Visit overload first calls ReadCommonAttributes on the node. It then gives ReadAttributes a
 * dictionary that maps attribute names to lambdas, each converting an XsbEntity and storing the
 * result on that same node. Scalar values go through the ConvertTo extension methods, and nested
 * values are passed to ReadAttributeAsComplexChild2, ConvertИмущество or
 * ReadИныеЛицаAsChildrenCollection. Every overload ignores arg and returns the node it received.
 */
using System;
using System.Collections.Generic;
using Norrivio.Xsb.Internal.Model;

namespace Norrivio.Xsb.Model.Visitors
{
    internal partial class DeserializeUIVisitor : IModelNodeVisitor<object, object>
    {
        /// <summary>
        /// ЖилойДомИлиДача, ЗемельныйУчасток, Квартира and ИноеНедвижимоеИмущество build the same
        /// eight-entry map, so the four copies stay consistent only if they are edited together.
        /// </summary>
        public object Visit(ЖилойДомИлиДача item, object arg)
        {
            // Common attributes are handled by ReadCommonAttributes before the type-specific map
            // is passed to ReadAttributes.
            ReadCommonAttributes(item);

            // The collection initializer calls Dictionary.Add for each pair, so a repeated key
            // such as a second "Площадь" throws ArgumentException while the map is being built,
            // before any attribute is read.
            ReadAttributes(new Dictionary<string, Action<XsbEntity>>
            {
                { "ВидНедвижимогоИмущества", e => item.ВидНедвижимогоИмущества = e.ConvertToString() },
                { "Площадь", e => item.Площадь = e.ConvertToDecimal() },
                { "НаименованиеНедвижимогоИмущества", e => item.НаименованиеНедвижимогоИмущества = e.ConvertToString() },
                { "ВидАктива", e => item.ВидАктива = e.ConvertToString() },
                { "НеПредусмотреноУказаниеПлощади", e => item.НеПредусмотреноУказаниеПлощади = e.ConvertToBool() },
                { "ВидИмущества", e => item.ВидИмущества = e.ConvertToString() },
                { "Пояснения", e => item.Пояснения = e.ConvertToString() },
                { "МестонахождениеИмущества", e => item.МестонахождениеИмущества = ReadAttributeAsComplexChild2(e, "МестонахождениеИмущества", item.МестонахождениеИмущества) }
            });

            // The same instance that came in is returned, so the caller's reference and the result
            // are one object.
            return item;
        }

        /// <summary>
        /// Same eight-entry map as the other three real-estate overloads, applied to
        /// ЗемельныйУчасток.
        /// </summary>
        public object Visit(ЗемельныйУчасток item, object arg)
        {
            //НедвижимоеИмущество
            ReadCommonAttributes(item);

            // The МестонахождениеИмущества entry passes the entity, the attribute name and the
            // node's current value to ReadAttributeAsComplexChild2, and whatever it returns
            // replaces the property.
            ReadAttributes(new Dictionary<string, Action<XsbEntity>>
            {
                { "ВидНедвижимогоИмущества", e => item.ВидНедвижимогоИмущества = e.ConvertToString() },
                { "Площадь", e => item.Площадь = e.ConvertToDecimal() },
                { "НаименованиеНедвижимогоИмущества", e => item.НаименованиеНедвижимогоИмущества = e.ConvertToString() },

                { "ВидАктива", e => item.ВидАктива = e.ConvertToString() },
                { "НеПредусмотреноУказаниеПлощади", e => item.НеПредусмотреноУказаниеПлощади = e.ConvertToBool() },
                { "ВидИмущества", e => item.ВидИмущества = e.ConvertToString() },
                { "Пояснения", e => item.Пояснения = e.ConvertToString() },
                { "МестонахождениеИмущества", e => item.МестонахождениеИмущества = ReadAttributeAsComplexChild2(e, "МестонахождениеИмущества", item.МестонахождениеИмущества) }
            });

            // Returns the populated input node unchanged in identity.
            return item;
        }

        /// <summary>
        /// Квартира is read with the same eight-entry map as the other real-estate overloads.
        /// </summary>
        public object Visit(Квартира item, object arg)
        {
            //НедвижимоеИмущество
            ReadCommonAttributes(item);

            // Площадь goes through ConvertToDecimal and НеПредусмотреноУказаниеПлощади through
            // ConvertToBool, so these two attributes are stored as typed values, not text.
            ReadAttributes(new Dictionary<string, Action<XsbEntity>>
            {
                { "ВидНедвижимогоИмущества", e => item.ВидНедвижимогоИмущества = e.ConvertToString() },
                { "Площадь", e => item.Площадь = e.ConvertToDecimal() },
                { "НаименованиеНедвижимогоИмущества", e => item.НаименованиеНедвижимогоИмущества = e.ConvertToString() },

                { "ВидАктива", e => item.ВидАктива = e.ConvertToString() },
                { "НеПредусмотреноУказаниеПлощади", e => item.НеПредусмотреноУказаниеПлощади = e.ConvertToBool() },
                { "ВидИмущества", e => item.ВидИмущества = e.ConvertToString() },
                { "Пояснения", e => item.Пояснения = e.ConvertToString() },
                { "МестонахождениеИмущества", e => item.МестонахождениеИмущества = ReadAttributeAsComplexChild2(e, "МестонахождениеИмущества", item.МестонахождениеИмущества) }
            });

            return item;
        }

        /// <summary>
        /// ИноеНедвижимоеИмущество uses the same eight-entry map as the other three real-estate
        /// overloads.
        /// </summary>
        public object Visit(ИноеНедвижимоеИмущество item, object arg)
        {
            //НедвижимоеИмущество
            ReadCommonAttributes(item);

            // The map is created anew on each call, and its lambdas capture this item, so a map
            // cannot be reused for another node.
            ReadAttributes(new Dictionary<string, Action<XsbEntity>>
            {
                { "ВидНедвижимогоИмущества", e => item.ВидНедвижимогоИмущества = e.ConvertToString() },
                { "Площадь", e => item.Площадь = e.ConvertToDecimal() },
                { "НаименованиеНедвижимогоИмущества", e => item.НаименованиеНедвижимогоИмущества = e.ConvertToString() },

                { "ВидАктива", e => item.ВидАктива = e.ConvertToString() },
                { "НеПредусмотреноУказаниеПлощади", e => item.НеПредусмотреноУказаниеПлощади = e.ConvertToBool() },
                { "ВидИмущества", e => item.ВидИмущества = e.ConvertToString() },
                { "Пояснения", e => item.Пояснения = e.ConvertToString() },
                { "МестонахождениеИмущества", e => item.МестонахождениеИмущества = ReadAttributeAsComplexChild2(e, "МестонахождениеИмущества", item.МестонахождениеИмущества) }
            });

            return item;
        }

        /// <summary>
        /// ТранспортноеСредство has its own ten-entry map with no МестонахождениеИмущества or
        /// Пояснения entry.
        /// </summary>
        public object Visit(ТранспортноеСредство item, object arg)
        {
            ReadCommonAttributes(item);

            // ГодВыпуска is the only entry here converted with ConvertToUint, so it ends up as an
            // unsigned integer. The other nine entries are stored as strings.
            ReadAttributes(new Dictionary<string, Action<XsbEntity>>
            {
                { "ВидТранспортногоСредства", e => item.ВидТранспортногоСредства = e.ConvertToString() },
                { "ВидСобственности", e => item.ВидСобственности = e.ConvertToString() },
                { "НаименованиеТранспортногоСредства", e => item.НаименованиеТранспортногоСредства = e.ConvertToString() },
                { "МодельТранспортногоСредства", e => item.МодельТранспортногоСредства = e.ConvertToString() },
                { "МаркаТранспортногоСредства", e => item.МаркаТранспортногоСредства = e.ConvertToString() },
                { "ГодВыпуска", e => item.ГодВыпуска = e.ConvertToUint() },
                { "ВидИмущества", e => item.ВидИмущества = e.ConvertToString() },
                { "МестоРегистрации", e => item.МестоРегистрации = e.ConvertToString() },
                { "ВидАктива", e => item.ВидАктива = e.ConvertToString() },
                { "РегистрационныйНомер", e => item.РегистрационныйНомер = e.ConvertToString() },
            });

            return item;
        }

        /// <summary>
        /// Собственность and ИнаяСобственность build identical six-entry maps, so they stay
        /// consistent only if both are changed together.
        /// </summary>
        public object Visit(Собственность item, object arg)
        {
            ReadCommonAttributes(item);

            // The ИныеЛица entry assigns nothing and passes the collection the node already holds
            // to ReadИныеЛицаAsChildrenCollection. Имущество, by contrast, is replaced by the
            // value that ConvertИмущество returns when given the entity and the current value.
            ReadAttributes(new Dictionary<string, Action<XsbEntity>>
            {
                { "ОснованиеПриобретенияИИсточникСредств", e => item.ОснованиеПриобретенияИИсточникСредств = e.ConvertToString() },
                { "ВидСобственности", e => item.ВидСобственности = e.ConvertToString() },
                { "РазмерДоли", e => item.РазмерДоли = e.ConvertToString() },
                { "Пояснения", e => item.Пояснения = e.ConvertToString() },
                { "Имущество", e => item.Имущество = ConvertИмущество(e, item.Имущество) },
                { "ИныеЛица", e => ReadИныеЛицаAsChildrenCollection(item.ИныеЛица, e) }
            });

            return item;
        }

        /// <summary>
        /// ИнаяСобственность is read with the same six-entry map as Собственность.
        /// </summary>
        public object Visit(ИнаяСобственность item, object arg)
        {
            ReadCommonAttributes(item);

            // РазмерДоли is kept as a string through ConvertToString, not as a number.
            ReadAttributes(new Dictionary<string, Action<XsbEntity>>
            {
                { "ОснованиеПриобретенияИИсточникСредств", e => item.ОснованиеПриобретенияИИсточникСредств = e.ConvertToString() },
                { "ВидСобственности", e => item.ВидСобственности = e.ConvertToString() },
                { "РазмерДоли", e => item.РазмерДоли = e.ConvertToString() },
                { "Пояснения", e => item.Пояснения = e.ConvertToString() },
                { "Имущество", e => item.Имущество = ConvertИмущество(e, item.Имущество) },
                { "ИныеЛица", e => ReadИныеЛицаAsChildrenCollection(item.ИныеЛица, e) }
            });

            return item;
        }

        /// <summary>
        /// ЦифроваяВалюта is read with a six-entry map and has no shared map with the other
        /// overloads.
        /// </summary>
        public object Visit(ЦифроваяВалюта item, object arg)
        {
            ReadCommonAttributes(item);

            // ДатаПриобретения, ДатаОтчуждения and ДатаТранзакции each go through
            // ConvertToDateTime, and ОбщееКоличество goes through ConvertToDecimal. The remaining
            // two entries are stored as strings.
            ReadAttributes(new Dictionary<string, Action<XsbEntity>>
            {
                { "НаименованиеЦифровойВалюты", e => item.НаименованиеЦифровойВалюты = e.ConvertToString() },
                { "ДатаПриобретения", e => item.ДатаПриобретения = e.ConvertToDateTime() },
                { "ДатаОтчуждения", e => item.ДатаОтчуждения = e.ConvertToDateTime() },
                { "ОбщееКоличество", e => item.ОбщееКоличество = e.ConvertToDecimal() },
                { "ИдентификационныйНомер", e => item.ИдентификационныйНомер = e.ConvertToString() },
                { "ДатаТранзакции", e => item.ДатаТранзакции = e.ConvertToDateTime() },
            });

            // As in every overload here, the node passed in is the object returned.
            return item;
        }
    }
}
