/*
 * Fills asset and account model nodes from parsed data as one part of a visitor that implements
 * IModelNodeVisitor<Object, Object>. Each of the seven Visit overloads follows the same steps:
 * ReadCommonAttributes on the node, then ReadAttributes with a table from attribute name to a
 * setter lambda, then it returns the node it was given. The lambdas capture the node, convert the
 * XsbEntity with the matching ConvertTo method, and write the result straight onto it. Nested
 * values go through ReadAttributeAsComplexChild2, or through DefineRealEstate on the class's
 * ParsingObject member followed by VisitInternal. The arg parameter is never read here.
 */
using System;
using System.Collections.Generic;
using Norrivio.Xsb.Internal.Model;
using Norrivio.Xsb.Model;

namespace Norrivio.Xsb.Model.Visitors
{
    internal partial class DeserializeUIVisitor : IModelNodeVisitor<Object, Object>
    {
        

        /// <summary>
        /// Digital financial assets; the table has nine keys, and quantity is read as a decimal.
        /// </summary>
        public Object Visit(ЦифровыеФинансовыеАктивы item, Object arg)
        {
// Every overload calls this on the node before its own table is read.
ReadCommonAttributes(item);
			// The dictionary is rebuilt on every call, and its keys are the attribute names as
			// they appear in the source. A collection initializer that adds the same key twice
			// throws ArgumentException before ReadAttributes runs, so keys in each table must stay
			// unique.
			ReadAttributes(
				new Dictionary<String, Action<XsbEntity>>
				{
                    {
                    "НаименованиеЦифровогоАктива", entity => {item.НаименованиеЦифровогоАктива = entity.ConvertToString();}},
                    {
                    "ДатаПриобретения", entity => {item.ДатаПриобретения = entity.ConvertToDateTime();}},
                    {
                    "ДатаОтчуждения", entity => {item.ДатаОтчуждения = entity.ConvertToDateTime();}},
                    {
                    "НаименованиеОператора", entity => {item.НаименованиеОператора = entity.ConvertToString();}},
                    {
                    "СтранаРегистрации", entity => {item.СтранаРегистрации = entity.ConvertToString();}},
                    {
                    "РегистрационныйНомер", entity => {item.РегистрационныйНомер = entity.ConvertToString();}},
                    {
                    "ИННОператора", entity => {item.ИННОператора = entity.ConvertToString();}},
                    {
                    "ОГРНОператора", entity => {item.ОГРНОператора = entity.ConvertToString();}},
                    {
                    "ОбщееКоличество", entity => {item.ОбщееКоличество = entity.ConvertToDecimal();}},
                });
			// The node comes back as the result object, filled in place rather than copied.
			return item;
        }

        /// <summary>
        /// This table has the same nine keys as the financial-asset overload, listed in a different
        /// order, and each key maps to the same conversion.
        /// </summary>
        public Object Visit(ЦифровыеИныеПрава item, Object arg)
        {
ReadCommonAttributes(item);
			ReadAttributes(
				new Dictionary<String, Action<XsbEntity>>
				{
                    {
                    "НаименованиеЦифровогоАктива", entity => {item.НаименованиеЦифровогоАктива = entity.ConvertToString();}},
                    {
                    "ДатаПриобретения", entity => {item.ДатаПриобретения = entity.ConvertToDateTime();}},
                    {
                    "ДатаОтчуждения", entity => {item.ДатаОтчуждения = entity.ConvertToDateTime();}},
                    {
                    "ОбщееКоличество", entity => {item.ОбщееКоличество = entity.ConvertToDecimal();}},
                    {
                    "НаименованиеОператора", entity => {item.НаименованиеОператора = entity.ConvertToString();}},
                    {
                    "СтранаРегистрации", entity => {item.СтранаРегистрации = entity.ConvertToString();}},
                    {
                    "РегистрационныйНомер", entity => {item.РегистрационныйНомер = entity.ConvertToString();}},
                    {
                    "ИННОператора", entity => {item.ИННОператора = entity.ConvertToString();}},
                    {
                    "ОГРНОператора", entity => {item.ОГРНОператора = entity.ConvertToString();}},
                });
			// Returns the same instance that came in.
			return item;
        }

        /// <summary>
        /// Utilitarian rights have no registration country or number. They take a unique
        /// designation string and an investment volume read as a decimal instead.
        /// </summary>
        public Object Visit(ЦифровыеУтилитарныеПрава item, Object arg)
        {
ReadCommonAttributes(item);
			// The two dates are converted with ConvertToDateTime, the same as in the other
			// digital-asset tables.
			ReadAttributes(
				new Dictionary<String, Action<XsbEntity>>
				{
                    {
                    "УникальноеУсловноеОбозначение", entity => {item.УникальноеУсловноеОбозначение = entity.ConvertToString();}},
                    {
                    "ДатаПриобретения", entity => {item.ДатаПриобретения = entity.ConvertToDateTime();}},
                    {
                    "ДатаОтчуждения", entity => {item.ДатаОтчуждения = entity.ConvertToDateTime();}},
                    {
                    "ОбъемИнвестиций", entity => {item.ОбъемИнвестиций = entity.ConvertToDecimal();}},
                    {
                    "НаименованиеОператора", entity => {item.НаименованиеОператора = entity.ConvertToString();}},
                    {
                    "ИННОператора", entity => {item.ИННОператора = entity.ConvertToString();}},
                    {
                    "ОГРНОператора", entity => {item.ОГРНОператора = entity.ConvertToString();}},
                });
			return item;
        }

        /// <summary>
        /// Bank account node with twelve keys.
        /// </summary>
        public Object Visit(Счет item, Object arg)
        {
ReadCommonAttributes(item);
			// The conversions are mixed. The sheet count uses ConvertToUint, the flag that the
			// amount does not exceed total income uses ConvertToBool, the balance and received sum
			// use ConvertToDecimal, and the statement and opening dates use ConvertToDateTime.
			ReadAttributes(
				new Dictionary<String, Action<XsbEntity>>
				{
                    {
                    "ВалютаСчета", entity => {item.ВалютаСчета = entity.ConvertToString();}},
                    {
                    "ВидСчета", entity => {item.ВидСчета = entity.ConvertToString();}},
                    {
                    "ДатаВыписки", entity => {item.ДатаВыписки = entity.ConvertToDateTime();}},
                    {
                    "ДатаОткрытияСчета", entity => {item.ДатаОткрытияСчета = entity.ConvertToDateTime();}},
                    {
                    "КоличествоЛистовВыписки", entity => {item.КоличествоЛистовВыписки = entity.ConvertToUint();}},
                    {
                    "КредитнаяОрганизация", entity => {item.КредитнаяОрганизация = entity.ConvertToString();}},
                    {
                    "НомерВыписки", entity => {item.НомерВыписки = entity.ConvertToString();}},
                    {
                    "ОстатокНаСчете", entity => {item.ОстатокНаСчете = entity.ConvertToDecimal();}},
                    {
                    "Пояснения", entity => {item.Пояснения = entity.ConvertToString();}},
                    {
                    "СуммаНеПревышаетОбщийДоход", entity => {item.СуммаНеПревышаетОбщийДоход = entity.ConvertToBool();}},
                    {
                    "СуммаПоступившихСредств", entity => {item.СуммаПоступившихСредств = entity.ConvertToDecimal();}},
                    {
                    "Идентификатор", entity => {item.Идентификатор = entity.ConvertToString();}},
                });
			// Returns the filled account.
			return item;
        }

        /// <summary>
        /// Participation in commercial organisations and funds. One key maps to a nested object
        /// rather than a scalar.
        /// </summary>
        public Object Visit(УчастиеВКоммерческихОрганизацияхИФондах item, Object arg)
        {
ReadCommonAttributes(item);
			// For КоммерческаяОрганизация, the current property value and the attribute name are
			// passed to ReadAttributeAsComplexChild2, and whatever it returns replaces the
			// property.
			ReadAttributes(
				new Dictionary<String, Action<XsbEntity>>
				{
                    {
                    "ВидАкции", entity => {item.ВидАкции = entity.ConvertToString();}},
                    {
                    "КоличествоАкций", entity => {item.КоличествоАкций = entity.ConvertToDecimal();}},
                    {
                    "НоминальнаяСтоимостьАкции", entity => {item.НоминальнаяСтоимостьАкции = entity.ConvertToDecimal();}},
                    {
                    "ОбщаяСтоимость", entity => {item.ОбщаяСтоимость = entity.ConvertToDecimal();}},
                    {
                    "ОснованиеУчастия", entity => {item.ОснованиеУчастия = entity.ConvertToString();}},
                    {
                    "ДоляУчастия", entity => {item.ДоляУчастия = entity.ConvertToDecimal();}},
                    {
                    "КоммерческаяОрганизация", entity => {item.КоммерческаяОрганизация = ReadAttributeAsComplexChild2<КоммерческаяОрганизация>(entity, "КоммерческаяОрганизация", item.КоммерческаяОрганизация);}},
                    {
                    "ВидАктива", entity => {item.ВидАктива = entity.ConvertToString();}},
                });
			// Returns the same participation node.
			return item;
        }

        /// <summary>
        /// Security node; every field is a plain string or decimal conversion.
        /// </summary>
        public Object Visit(ЦеннаяБумага item, Object arg)
        {
ReadCommonAttributes(item);
			// Seven keys; the total count and total value are separate decimals.
			ReadAttributes(
				new Dictionary<String, Action<XsbEntity>>
				{
                    {
                    "ВидЦеннойБумаги", entity => {item.ВидЦеннойБумаги = entity.ConvertToString();}},
                    {
                    "НоминальнаяВеличинаОбязательства", entity => {item.НоминальнаяВеличинаОбязательства = entity.ConvertToDecimal();}},
                    {
                    "ОбщееКоличество", entity => {item.ОбщееКоличество = entity.ConvertToDecimal();}},
                    {
                    "ОбщаяСтоимость", entity => {item.ОбщаяСтоимость = entity.ConvertToDecimal();}},
                    {
                    "Эмитент", entity => {item.Эмитент = entity.ConvertToString();}},
                    {
                    "Наименование", entity => {item.Наименование = entity.ConvertToString();}},
                    {
                    "ВидАктива", entity => {item.ВидАктива = entity.ConvertToString();}},
                });
			// Returns the filled security.
			return item;
        }

        /// <summary>
        /// Usage of real estate. This is the only overload that prepares a nested node before
        /// reading its table.
        /// </summary>
        public Object Visit(Пользование item, Object arg)
        {
ReadCommonAttributes(item);
			// An existing real-estate object is kept and filled further; only a null one is
			// replaced.
			if (item.НедвижимоеИмущество == null)
            {
            // The real-estate object is created from the class's ParsingObject, not from the
            // entity passed to the lambda below.
            item.НедвижимоеИмущество = DefineRealEstate(ParsingObject);
            }
			// The НедвижимоеИмущество lambda reads item.НедвижимоеИмущество when it runs, not when
			// the dictionary is built, so it sees the object assigned just above and passes it
			// with the entity to VisitInternal. Начало is converted to an unsigned integer while
			// Конец is kept as a string. The table holds fields for a person (ФИО, ДатаРождения)
			// and for a legal entity (name, ИНН, ОГРН), and each one is set only through its own
			// entry.
			ReadAttributes(
				new Dictionary<String, Action<XsbEntity>>
				{
                    {
                    "НедвижимоеИмущество", entity => {VisitInternal(item.НедвижимоеИмущество, entity);}},
                    {
                    "ВидПользования", entity => {item.ВидПользования = entity.ConvertToString();}},
                    {
                    "Начало", entity => {item.Начало = entity.ConvertToUint();}},
                    {
                    "Конец", entity => {item.Конец = entity.ConvertToString();}},
                    {
                    "ОснованиеПользования", entity => {item.ОснованиеПользования = entity.ConvertToString();}},
                    {
                    "ТипПредоставившейСтороны", entity => {item.ТипПредоставившейСтороны = entity.ConvertToString();}},
                    {
                    "ФИО", entity => {item.ФИО = entity.ConvertToString();}},
                    {
                    "ДатаРождения", entity => {item.ДатаРождения = entity.ConvertToDateTime();}},
                    {
                    "НаименованиеЮрЛица", entity => {item.НаименованиеЮрЛица = entity.ConvertToString();}},
                    {
                    "ИНН", entity => {item.ИНН = entity.ConvertToString();}},
                    {
                    "ОГРН", entity => {item.ОГРН = entity.ConvertToString();}},
                    {
                    "СторонаПредоставившаяИмущество", entity => {item.СторонаПредоставившаяИмущество = entity.ConvertToString();}},
                });
			// Returns the usage node with its nested real estate attached.
			return item;
        }

        
    }

}
