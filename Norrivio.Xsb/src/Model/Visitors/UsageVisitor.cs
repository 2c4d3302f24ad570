/*
 * Writes the fields of one asset or gift party into the object the shared XsbWriter already has
 * open, with one override per model type. The eight real-estate kinds all go through one helper,
 * while vehicles, holdings, securities, persons and the digital assets each chain their own
 * attribute list. Nested values such as addresses, organisations and locations are not written
 * here: each is handed back to the parent SerializeVisitor through VisitInternal along with its
 * element name, so recursion runs from the parent to this visitor and back. Every override ignores
 * arg and returns the visited item unchanged.
 */
using Norrivio.Xsb.Internal;

namespace Norrivio.Xsb.Model.Visitors
{
    /// <summary>
    /// Класс записи полей используемого объекта
    /// </summary>
    internal class UsageVisitor : BaseVisitor<object, object>
    {
        /// <summary>
        /// Receives each nested value together with the element name it should be written under, so
        /// this visitor never serializes a nested object itself.
        /// </summary>
        private readonly SerializeVisitor _parent;
        /// <summary>
        /// Every attribute is added to whatever object this writer has open when a Visit runs;
        /// nothing here opens or closes an object.
        /// </summary>
        private readonly XsbWriter _writer;

        /// <summary>
        /// Fields are written flat into the object the shared writer has open, and nested objects
        /// are passed back to the parent visitor, so both must be the ones used for the current
        /// export.
        /// </summary>
        public UsageVisitor(SerializeVisitor parent, XsbWriter writer)
        {
            _parent = parent;
            _writer = writer;
        }

        /// <summary>
        /// Гараж
        /// </summary>
        public override object Visit(Гараж item, object arg)
        {
            // All eight real-estate overrides delegate to the same helper, so a field added or
            // reordered there changes the output for every kind at once.
            WriteНедвижимоеИмущество(item);
            return item;
        }

        /// <summary>
        /// Дача
        /// </summary>
        public override object Visit(Дача item, object arg)
        {
            WriteНедвижимоеИмущество(item);
            return item;
        }

        /// <summary>
        /// Дачный дом
        /// </summary>
        public override object Visit(ДачныйДом item, object arg)
        {
            WriteНедвижимоеИмущество(item);
            return item;
        }

        /// <summary>
        /// Жилой дом
        /// </summary>
        public override object Visit(ЖилойДом item, object arg)
        {
            WriteНедвижимоеИмущество(item);
            return item;
        }

        /// <summary>
        /// Жилой дом или дача
        /// </summary>
        public override object Visit(ЖилойДомИлиДача item, object arg)
        {
            WriteНедвижимоеИмущество(item);
            return item;
        }

        /// <summary>
        /// Земельный участок
        /// </summary>
        public override object Visit(ЗемельныйУчасток item, object arg)
        {
            WriteНедвижимоеИмущество(item);
            return item;
        }

        /// <summary>
        /// Квартира
        /// </summary>
        public override object Visit(Квартира item, object arg)
        {
            WriteНедвижимоеИмущество(item);
            return item;
        }

        /// <summary>
        /// Иное недвижимое имущество
        /// </summary>
        public override object Visit(ИноеНедвижимоеИмущество item, object arg)
        {
            // The catch-all real-estate kind gets no extra fields, so anything that sets it apart
            // from the named kinds can only come from its ВидНедвижимогоИмущества or Пояснения
            // values.
            WriteНедвижимоеИмущество(item);
            return item;
        }

        /// <summary>
        /// Транспортное средство
        /// </summary>
        public override object Visit(ТранспортноеСредство item, object arg)
        {
            // ВидТранспортногоСредства is not repeated here: every caller writes it itself at the
            // head of its object.
            _writer
                .AddXsbAttribute("НаименованиеТранспортногоСредства", item.НаименованиеТранспортногоСредства, XsbOptions.StoreOn)
                .AddXsbAttribute("МодельТранспортногоСредства", item.МодельТранспортногоСредства, XsbOptions.StoreOn)
                .AddXsbAttribute("МаркаТранспортногоСредства", item.МаркаТранспортногоСредства, XsbOptions.StoreOn)
                .AddXsbAttribute("ГодВыпуска", item.ГодВыпуска, XsbOptions.StoreOn)
                .AddXsbAttribute("ВидИмущества", item.ВидИмущества)
                .AddXsbAttribute("МестоРегистрации", item.МестоРегистрации)
                .AddXsbAttribute("РегистрационныйНомер", item.РегистрационныйНомер)
                .AddXsbAttribute("ВидАктива", item.ВидАктива);
            // Only the name, model, make and year above are passed StoreOn; the other four
            // attributes use AddXsbAttribute's default options, so moving a field between the two
            // groups changes how it is written.
            return item;
        }

        /// <summary>
        /// Коммерческая организация
        /// </summary>
        public override object Visit(КоммерческаяОрганизация item, object arg)
        {
            // The legal address is requested from the parent between Имя and
            // ОрганизационноПравоваяФорма, so that nested element falls in the middle of the flat
            // fields rather than after them.
            _writer
                .AddXsbAttribute("УставнойКапитал", item.УставнойКапитал)
                .AddXsbAttribute("Имя", item.Имя)
                .Execute(() => _parent.VisitInternal("ЮридическийАдрес", item.ЮридическийАдрес))
                .AddXsbAttribute("ОрганизационноПравоваяФорма", item.ОрганизационноПравоваяФорма)
                .AddXsbAttribute("АкционерноеОбщество", item.АкционерноеОбщество);
            return item;
        }

        /// <summary>
        /// Участие в коммерческих организациях и фондах
        /// </summary>
        public override object Visit(УчастиеВКоммерческихОрганизацияхИФондах item, object arg)
        {
            // The organisation goes back to the parent visitor as a nested container; ВидАктива
            // lets the reader tell the holding apart from a security.
            _writer
                .Execute(() => _parent.VisitInternal("КоммерческаяОрганизация", item.КоммерческаяОрганизация))
                .AddXsbAttribute("ДоляУчастия", item.ДоляУчастия)
                .AddXsbAttribute("ВидАкции", item.ВидАкции)
                .AddXsbAttribute("КоличествоАкций", item.КоличествоАкций)
                .AddXsbAttribute("НоминальнаяСтоимостьАкции", item.НоминальнаяСтоимостьАкции)
                .AddXsbAttribute("ОбщаяСтоимость", item.ОбщаяСтоимость)
                .AddXsbAttribute("ОснованиеУчастия", item.ОснованиеУчастия)
                .AddXsbAttribute("ВидАктива", item.ВидАктива);
            // The share fields are added unconditionally next to ДоляУчастия, whatever
            // ОснованиеУчастия says, and ОбщаяСтоимость uses the same key as in ЦеннаяБумага.
            return item;
        }

        /// <summary>
        /// Ценная бумага
        /// </summary>
        public override object Visit(ЦеннаяБумага item, object arg)
        {
            // Here the four descriptive fields pass PrintOn, whereas Эмитент and ВидАктива keep
            // the default options; this is the reverse of the vehicle, where the first group is
            // marked StoreOn.
            _writer
                .AddXsbAttribute("ВидЦеннойБумаги", item.ВидЦеннойБумаги, XsbOptions.PrintOn)
                .AddXsbAttribute("НоминальнаяВеличинаОбязательства", item.НоминальнаяВеличинаОбязательства, XsbOptions.PrintOn)
                .AddXsbAttribute("ОбщееКоличество", item.ОбщееКоличество, XsbOptions.PrintOn)
                .AddXsbAttribute("ОбщаяСтоимость", item.ОбщаяСтоимость, XsbOptions.PrintOn)
                .AddXsbAttribute("Эмитент", item.Эмитент)
                .AddXsbAttribute("ВидАктива", item.ВидАктива);
            return item;
        }

        /// <summary>
        /// Физическое лицо
        /// </summary>
        public override object Visit(ФизическоеЛицоСубъектДарения item, object arg)
        {
            // The document fields are written flat in the order listed, and the registration
            // address is nested last through the parent, after КемВыдан.
            _writer
                .AddXsbAttribute("ФИО", item.ФИО)
                .AddXsbAttribute("ДатаРождения", item.ДатаРождения)
                .AddXsbAttribute("ТипДокумента", item.ТипДокумента)
                .AddXsbAttribute("Серия", item.Серия)
                .AddXsbAttribute("Номер", item.Номер)
                .AddXsbAttribute("ДатаВыдачи", item.ДатаВыдачи)
                .AddXsbAttribute("КемВыдан", item.КемВыдан)
                .Execute(() => _parent.VisitInternal("АдресРегистрации", item.АдресРегистрации));
            return item;
        }

        /// <summary>
        /// Юридическое лицо
        /// </summary>
        public override object Visit(ЮридическоеЛицоСубъектДарения item, object arg)
        {
            // A legal entity has only its name, ИНН and ОГРН and nothing nested, so this is the
            // one party override that never calls back into the parent.
            _writer
                .AddXsbAttribute("ЮрЛицо", item.ЮрЛицо)
                .AddXsbAttribute("ИНН", item.ИНН)
                .AddXsbAttribute("ОГРН", item.ОГРН);
            return item;
        }

        /// <summary>
        /// Цифровые финансовые активы
        /// </summary>
        public override object Visit(ЦифровыеФинансовыеАктивы item, object arg)
        {
            // ВидАктива of the digital kinds is the same fixed literal SerializeVisitor writes.
            _writer
                .AddXsbAttribute("ВидАктива", "Цифровые_финансовые_активы")
                .AddXsbAttribute("Наименование_цифрового_финансового_актива", item.НаименованиеЦифровогоАктива)
                .AddXsbAttribute("Дата_приобретения", item.ДатаПриобретения)
                .AddXsbAttribute("Дата_отчуждения", item.ДатаОтчуждения)
                .AddXsbAttribute("Общее_количество", item.ОбщееКоличество)
                .AddXsbAttribute("Наименование_оператора", item.НаименованиеОператора)
                .AddXsbAttribute("Страна_регистрации", item.СтранаРегистрации)
                .AddXsbAttribute("Регистрационный_номер", item.РегистрационныйНомер)
                .AddXsbAttribute("ИНН_оператора", item.ИННОператора)
                .AddXsbAttribute("ОГРН_оператора", item.ОГРНОператора);
            return item;
        }

        /// <summary>
        /// Цифровые иные права
        /// </summary>
        public override object Visit(ЦифровыеИныеПрава item, object arg)
        {
            // The layout matches the financial assets above, except for the name key: it reads
            // Наименование_цифрового_права, although it comes from the same
            // НаименованиеЦифровогоАктива property. Like all the digital kinds, it uses
            // underscore-separated keys rather than the property names used elsewhere in this
            // visitor.
            _writer
                .AddXsbAttribute("ВидАктива", "Цифровые_иные_права")
                .AddXsbAttribute("Наименование_цифрового_права", item.НаименованиеЦифровогоАктива)
                .AddXsbAttribute("Дата_приобретения", item.ДатаПриобретения)
                .AddXsbAttribute("Дата_отчуждения", item.ДатаОтчуждения)
                .AddXsbAttribute("Общее_количество", item.ОбщееКоличество)
                .AddXsbAttribute("Наименование_оператора", item.НаименованиеОператора)
                .AddXsbAttribute("Страна_регистрации", item.СтранаРегистрации)
                .AddXsbAttribute("Регистрационный_номер", item.РегистрационныйНомер)
                .AddXsbAttribute("ИНН_оператора", item.ИННОператора)
                .AddXsbAttribute("ОГРН_оператора", item.ОГРНОператора);
            return item;
        }

        /// <summary>
        /// Цифровые утилитарные права
        /// </summary>
        public override object Visit(ЦифровыеУтилитарныеПрава item, object arg)
        {
            // Utilitarian rights write Объем_инвестиций in place of a quantity and carry no
            // registration country or number, which makes eight attributes counting the fixed
            // ВидАктива.
            _writer
                .AddXsbAttribute("ВидАктива", "Утилитарные_цифровые_права")
                .AddXsbAttribute("Уникальное_условное_обозначение", item.УникальноеУсловноеОбозначение)
                .AddXsbAttribute("Дата_приобретения", item.ДатаПриобретения)
                .AddXsbAttribute("Дата_отчуждения", item.ДатаОтчуждения)
                .AddXsbAttribute("Объем_инвестиций", item.ОбъемИнвестиций)
                .AddXsbAttribute("Наименование_оператора", item.НаименованиеОператора)
                .AddXsbAttribute("ИНН_оператора", item.ИННОператора)
                .AddXsbAttribute("ОГРН_оператора", item.ОГРНОператора);
            return item;
        }

        /// <summary>
        /// Цифровая валюта
        /// </summary>
        public override object Visit(ЦифроваяВалюта item, object arg)
        {
            // Digital currency has no operator name, ИНН or ОГРН; it is identified instead by
            // Идентификационный_номер and Дата_транзакции, seven attributes in all.
            _writer
                .AddXsbAttribute("ВидАктива", "Цифровая_валюта")
                .AddXsbAttribute("Наименование_цифровой_валюты", item.НаименованиеЦифровойВалюты)
                .AddXsbAttribute("Дата_приобретения", item.ДатаПриобретения)
                .AddXsbAttribute("Дата_отчуждения", item.ДатаОтчуждения)
                .AddXsbAttribute("Общее_количество", item.ОбщееКоличество)
                .AddXsbAttribute("Идентификационный_номер", item.ИдентификационныйНомер)
                .AddXsbAttribute("Дата_транзакции", item.ДатаТранзакции);
            return item;
        }

        /// <summary>
        /// All real-estate kinds carry the same stored fields; the location is nested through the
        /// parent visitor.
        /// </summary>
        private void WriteНедвижимоеИмущество(НедвижимоеИмущество item)
        {
            // ВидНедвижимогоИмущества and Площадь are the only fields passed PrintOff. The
            // location is requested from the parent second, between the kind and the name, and
            // ВидИмущества comes last, after the flag saying that no area is to be given.
            _writer
                .AddXsbAttribute("ВидНедвижимогоИмущества", item.ВидНедвижимогоИмущества, XsbOptions.PrintOff)
                .Execute(() => _parent.VisitInternal("МестонахождениеИмущества", item.МестонахождениеИмущества))
                .AddXsbAttribute("НаименованиеНедвижимогоИмущества", item.НаименованиеНедвижимогоИмущества)
                .AddXsbAttribute("Площадь", item.Площадь, XsbOptions.PrintOff)
                .AddXsbAttribute("ВидАктива", item.ВидАктива)
                .AddXsbAttribute("Пояснения", item.Пояснения)
                .AddXsbAttribute("НеПредусмотреноУказаниеПлощади", item.НеПредусмотреноУказаниеПлощади)
                .AddXsbAttribute("ВидИмущества", item.ВидИмущества);
        }
    }
}
