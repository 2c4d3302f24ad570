/*
 * Reads model objects back from parsed Xsb entities, with one Visit overload per model type. Each
 * overload receives an already created item and runs ReadCommonAttributes on the current node;
 * record types also run ReadObsoletAttributes. It then passes ReadAttributes a map from field name
 * to a setter that converts the matching XsbEntity and stores it. Nested objects go through
 * ReadAttributeAsComplexChild, and collections go through ReadAttributeAsChildrenCollection or a
 * dedicated converter. Gift subtypes first read the shared gift fields, then the embedded property
 * from the same ParsingObject. Every overload returns the item it was given, and arg is only
 * passed along.
 */
using System;
using System.Collections.Generic;
using Norrivio.Xsb.Internal.Model;

namespace Norrivio.Xsb.Model.Visitors;

internal partial class DeserializeVisitor : IModelNodeVisitor<object, object>
{
    /// <summary>
    /// Версия and Программа are plain XML attributes of the package; the ИмеетсяСправкаНа… flags
    /// are derived from the statements and are not read back.
    /// </summary>
    public object Visit(Пакет item, object arg)
    {
        ReadCommonAttributes(item);
        // There are two ReadAttributes calls because the maps differ in value type: Action<string>
        // for the package's own values and Action<XsbEntity> for the Справки container.
        ReadAttributes(new Dictionary<string, Action<string>>
        {
            { "Версия", value => item.Версия = value },
            { "Программа", value => item.Программа = value },
        });
        ReadAttributes(new Dictionary<string, Action<XsbEntity>>
        {
            { "Справки", entity => ReadAttributeAsChildrenCollection(item.Справки, entity, "Справки") },
        });

        return item;
    }

    /// <summary>
    /// The title-page fields lie flat in the Справка object and are read into ТитульныйЛист first;
    /// every section is a separate container read by its own converter.
    /// </summary>
    public object Visit(Справка item, object arg)
    {
        ReadCommonAttributes(item);
        // The title section is filled by calling its overload directly, not through Accept, and
        // before the section map. That overload skips ReadCommonAttributes, so only its own field
        // map is applied.
        Visit(item.ТитульныйЛист, arg);
        // Sections are read three ways. Most go through ReadAttributeAsChildrenCollection.
        // Расходы, Доходы, both ownership sections and the financial digital assets go through
        // dedicated Convert methods, and Подарки goes through Accept. Keys and properties differ
        // in places: ЦенныеБумаги fills Акции, ИныеЦенныеБумаги fills ЦенныеБумаги, and
        // НедвижимоеИмущество fills Недвижимость. The third argument repeats the key;
        // ConvertСобственности throws XsbParserException when the element's name differs from it.
        ReadAttributes(new Dictionary<string, Action<XsbEntity>>
        {
            { "МеткаВремени", entity => item.МеткаВремени = entity.ConvertToDateTime() },
            { "Счета", entity => ReadAttributeAsChildrenCollection(item.Счета, entity, "Счета") },
            { "Расходы", entity => ConvertРасходы(item.Расходы, entity, "Расходы") },
            { "Доходы", entity => ConvertДоходы(item.Доходы, entity, "Доходы") },
            { "НедвижимоеИмущество", entity => ConvertСобственности(item.Недвижимость, entity, "НедвижимоеИмущество") },
            { "НедвижимоеИмуществоВПользовании", entity => ReadAttributeAsChildrenCollection(item.Пользование, entity, "НедвижимоеИмуществоВПользовании") },
            { "ТранспортныеСредства", entity => ConvertСобственности(item.ТранспортныеСредства, entity, "ТранспортныеСредства") },
            { "Цифровые_финансовые_активы_цифровые_права", entity => ConvertЦифровыеАктивы(item.ЦифровыеАктивы, entity, "Цифровые_финансовые_активы_цифровые_права") },
            { "Утилитарные_цифровые_права", entity => ReadAttributeAsChildrenCollection(item.ЦифровыеУтилитарныеПрава, entity, "Утилитарные_цифровые_права") },
            { "Цифровая_валюта", entity => ReadAttributeAsChildrenCollection(item.ЦифроваяВалюта, entity, "Цифровая_валюта") },
            { "ЦенныеБумаги", entity => ReadAttributeAsChildrenCollection(item.Акции, entity, "ЦенныеБумаги") },
            { "ИныеЦенныеБумаги", entity => ReadAttributeAsChildrenCollection(item.ЦенныеБумаги, entity, "ИныеЦенныеБумаги") },
            { "СрочныеОбязательства", entity => ReadAttributeAsChildrenCollection(item.СрочныеОбязательства, entity, "СрочныеОбязательства") },
            { "Приложения", entity => ReadAttributeAsChildrenCollection(item.Приложения, entity, "Приложения") },
            { "Подарки", entity => Accept(item.Подарки, entity, "Подарки") },
        });

        return item;
    }

    /// <summary>
    /// Reached only from Visit(Справка): the fields are read from the Справка object itself, so
    /// the section takes no ИД of its own.
    /// </summary>
    public object Visit(СекцияТитульныйЛист item, object arg)
    {
        // Each setter converts by target type: dates through ConvertToDateTime, flags through
        // ConvertToBool and ЗаполняетсяНа through ConvertToEnum, while КоличествоЛистовПриложения
        // is kept as a string. Both personal-data fields are built as ЛичныеДанные from their own
        // containers.
        ReadAttributes(new Dictionary<string, Action<XsbEntity>>
        {
            { "ЛичныеДанные", entity => item.ЛичныеДанные = ReadAttributeAsComplexChild<ЛичныеДанные>(entity, "ЛичныеДанные") },
            { "ЛичныеДанныеЗаявителя", entity => item.ЛичныеДанныеЗаявителя = ReadAttributeAsComplexChild<ЛичныеДанные>(entity, "ЛичныеДанныеЗаявителя") },
            { "ДатаОтчета", entity => item.ДатаОтчета = entity.ConvertToDateTime() },
            { "ДатаПодписи", entity => item.ДатаПодписи = entity.ConvertToDateTime() },
            { "ДатаУтвержденияДолжности", entity => item.ДатаУтвержденияДолжности = entity.ConvertToDateTime() },
            { "ДостоверностьИПолнотуНастоящихСведенийПодтверждаю", entity => item.ДостоверностьИПолнотуНастоящихСведенийПодтверждаю = entity.ConvertToString() },
            { "КоличествоЛистовПриложения", entity => item.КоличествоЛистовПриложения = entity.ConvertToString() },
            { "НазваниеПринтера", entity => item.НазваниеПринтера = entity.ConvertToString() },
            { "НаименованиеКадровогоПодразделения", entity => item.НаименованиеКадровогоПодразделения = entity.ConvertToString() },
            { "ОснованиеПодачиСправки", entity => item.ОснованиеПодачиСправки = entity.ConvertToString() },
            { "ОтчетныйПериодКонец", entity => item.ОтчетныйПериодКонец = entity.ConvertToDateTime() },
            { "ОтчетныйПериодНачало", entity => item.ОтчетныйПериодНачало = entity.ConvertToDateTime() },
            { "ПравовыеОснованияДляПредоставленияСведенийОРасходахОтсутствуют", entity => item.ПравовыеОснованияДляПредоставленияСведенийОРасходахОтсутствуют = entity.ConvertToBool() },
            { "Уточнение", entity => item.Уточнение = entity.ConvertToBool() },
            { "ЗаполняетсяНа", entity => item.ЗаполняетсяНа = entity.ConvertToEnum<ЗаполняетсяНа>() },
            { "ТипДолжностиЗаявителя", entity => item.ТипДолжностиЗаявителя = entity.ConvertToString() },
            { "ПризнакЗаполненияОсновныхДанных", entity => item.ПризнакЗаполненияОсновныхДанных = entity.ConvertToBool() },
            { "ИноеОснованиеПодачиСправки", entity => item.ИноеОснованиеПодачиСправки = entity.ConvertToString() },
        });

        return item;
    }

    public object Visit(Адрес item, object arg)
    {
        ReadCommonAttributes(item);
        // Every field is a string except КЛАДР, which is read as a nested object whose own Visit
        // sorts the codes. The maps use Add-style initializers, so a duplicated key would throw
        // ArgumentException as soon as the Visit runs.
        ReadAttributes(new Dictionary<string, Action<XsbEntity>>
        {
            { "Страна", entity => item.Страна = entity.ConvertToString() },
            { "Индекс", entity => item.Индекс = entity.ConvertToString() },
            { "Регион", entity => item.Регион = entity.ConvertToString() },
            { "Район", entity => item.Район = entity.ConvertToString() },
            { "Город", entity => item.Город = entity.ConvertToString() },
            { "Улица", entity => item.Улица = entity.ConvertToString() },
            { "Дом", entity => item.Дом = entity.ConvertToString() },
            { "Корпус", entity => item.Корпус = entity.ConvertToString() },
            { "Строение", entity => item.Строение = entity.ConvertToString() },
            { "Квартира", entity => item.Квартира = entity.ConvertToString() },
            { "ДополнительнаяИнформация", entity => item.ДополнительнаяИнформация = entity.ConvertToString() },
            { "КЛАДР", entity => item.Кладр = ReadAttributeAsComplexChild<КЛАДР>(entity, "КЛАДР") },
        });

        return item;
    }

    /// <summary>
    /// The four codes are fields all named "Поле"; the Код attribute tells which code each holds.
    /// </summary>
    public object Visit(КЛАДР item, object arg)
    {
        ReadCommonAttributes(item);
        ReadAttributes(new Dictionary<string, Action<XsbEntity>>
        {
            {
                "Поле", entity =>
                {
                    // A Поле with Код="16" sets Код16. TryGetValue's result is not checked: a
                    // missing Код leaves код null. Like any value other than 4, 8, 16 or 32, that
                    // matches no case, so the field is dropped without error.
                    entity.ElementAttributes.TryGetValue("Код", out var код);
                    switch (код)
                    {
                        case "4": item.Код4 = entity.ConvertToString(); break;
                        case "8": item.Код8 = entity.ConvertToString(); break;
                        case "16": item.Код16 = entity.ConvertToString(); break;
                        case "32": item.Код32 = entity.ConvertToString(); break;
                    }
                }
            },
        });

        return item;
    }

    public object Visit(Счет item, object arg)
    {
        ReadCommonAttributes(item);
        // Records also run ReadObsoletAttributes, always after the common attributes and before
        // the field map; Адрес and КЛАДР do not.
        ReadObsoletAttributes(item);
        // Amounts such as ОстатокНаСчете and СуммаПоступившихСредств are decimals.
        // КоличествоЛистовВыписки is read as an unsigned integer and НомерВыписки as a string.
        ReadAttributes(new Dictionary<string, Action<XsbEntity>>
        {
            { "ВалютаСчета", entity => item.ВалютаСчета = entity.ConvertToString() },
            { "ВидСчета", entity => item.ВидСчета = entity.ConvertToString() },
            { "ДатаОткрытияСчета", entity => item.ДатаОткрытияСчета = entity.ConvertToDateTime() },
            { "КредитнаяОрганизация", entity => item.КредитнаяОрганизация = entity.ConvertToString() },
            { "ОстатокНаСчете", entity => item.ОстатокНаСчете = entity.ConvertToDecimal() },
            { "Пояснения", entity => item.Пояснения = entity.ConvertToString() },
            { "СуммаНеПревышаетОбщийДоход", entity => item.СуммаНеПревышаетОбщийДоход = entity.ConvertToBool() },
            { "СуммаПоступившихСредств", entity => item.СуммаПоступившихСредств = entity.ConvertToDecimal() },
            { "НомерВыписки", entity => item.НомерВыписки = entity.ConvertToString() },
            { "ДатаВыписки", entity => item.ДатаВыписки = entity.ConvertToDateTime() },
            { "КоличествоЛистовВыписки", entity => item.КоличествоЛистовВыписки = entity.ConvertToUint() },
        });

        return item;
    }

    public object Visit(ЦеннаяБумага item, object arg)
    {
        ReadCommonAttributes(item);
        ReadObsoletAttributes(item);
        // ВидАктива is stored as a plain string on both ЦеннаяБумага and
        // УчастиеВКоммерческихОрганизацияхИФондах.
        ReadAttributes(new Dictionary<string, Action<XsbEntity>>
        {
            { "ВидЦеннойБумаги", entity => item.ВидЦеннойБумаги = entity.ConvertToString() },
            { "НоминальнаяВеличинаОбязательства", entity => item.НоминальнаяВеличинаОбязательства = entity.ConvertToDecimal() },
            { "ОбщееКоличество", entity => item.ОбщееКоличество = entity.ConvertToDecimal() },
            { "ОбщаяСтоимость", entity => item.ОбщаяСтоимость = entity.ConvertToDecimal() },
            { "Эмитент", entity => item.Эмитент = entity.ConvertToString() },
            { "ВидАктива", entity => item.ВидАктива = entity.ConvertToString() },
        });

        return item;
    }

    /// <summary>
    /// The organisation is read from its КоммерческаяОрганизация container; its flat copy written
    /// after КС is not read again.
    /// </summary>
    public object Visit(УчастиеВКоммерческихОрганизацияхИФондах item, object arg)
    {
        ReadCommonAttributes(item);
        ReadObsoletAttributes(item);
        // КоммерческаяОрганизация is built from its container through ReadAttributeAsComplexChild.
        // ДоляУчастия, КоличествоАкций and the two value fields are decimals.
        ReadAttributes(new Dictionary<string, Action<XsbEntity>>
        {
            { "КоммерческаяОрганизация", entity => item.КоммерческаяОрганизация = ReadAttributeAsComplexChild<КоммерческаяОрганизация>(entity, "КоммерческаяОрганизация") },
            { "ДоляУчастия", entity => item.ДоляУчастия = entity.ConvertToDecimal() },
            { "ВидАкции", entity => item.ВидАкции = entity.ConvertToString() },
            { "КоличествоАкций", entity => item.КоличествоАкций = entity.ConvertToDecimal() },
            { "НоминальнаяСтоимостьАкции", entity => item.НоминальнаяСтоимостьАкции = entity.ConvertToDecimal() },
            { "ОбщаяСтоимость", entity => item.ОбщаяСтоимость = entity.ConvertToDecimal() },
            { "ОснованиеУчастия", entity => item.ОснованиеУчастия = entity.ConvertToString() },
            { "ВидАктива", entity => item.ВидАктива = entity.ConvertToString() },
        });

        return item;
    }

    /// <summary>
    /// The property in use is written flat into the same object, so its kind is taken from
    /// ВидНедвижимогоИмущества and it is read from this node.
    /// </summary>
    public object Visit(Пользование item, object arg)
    {
        ReadCommonAttributes(item);
        // The concrete real-estate object must exist before VisitInternal reads it, so
        // DefineRealEstate runs first on the same ParsingObject. Both steps run before
        // ReadObsoletAttributes and the usage fields.
        item.НедвижимоеИмущество = DefineRealEstate(ParsingObject);
        // VisitInternal is given ParsingObject, the node currently being read, not a child
        // container.
        VisitInternal(item.НедвижимоеИмущество, ParsingObject);
        ReadObsoletAttributes(item);
        // Начало is converted with ConvertToUint, while Конец uses ConvertToString.
        ReadAttributes(new Dictionary<string, Action<XsbEntity>>
        {
            { "ВидПользования", entity => item.ВидПользования = entity.ConvertToString() },
            { "Конец", entity => item.Конец = entity.ConvertToString() },
            { "Начало", entity => item.Начало = entity.ConvertToUint() },
            { "ОснованиеПользования", entity => item.ОснованиеПользования = entity.ConvertToString() },
            { "ТипПредоставившейСтороны", entity => item.ТипПредоставившейСтороны = entity.ConvertToString() },
            { "ФИО", entity => item.ФИО = entity.ConvertToString() },
            { "ДатаРождения", entity => item.ДатаРождения = entity.ConvertToDateTime() },
            { "НаименованиеЮрЛица", entity => item.НаименованиеЮрЛица = entity.ConvertToString() },
            { "ИНН", entity => item.ИНН = entity.ConvertToString() },
            { "ОГРН", entity => item.ОГРН = entity.ConvertToString() },
            { "СторонаПредоставившаяИмущество", entity => item.СторонаПредоставившаяИмущество = entity.ConvertToString() },
        });

        return item;
    }

    public object Visit(СрочноеОбязательство item, object arg)
    {
        ReadCommonAttributes(item);
        ReadObsoletAttributes(item);
        // The second party is kept in flat fields (ЮрЛицо, ИНН, ОГРН, ФИО, ДатаРождения) plus a
        // nested Адрес read as a complex child. The ЮрЛицо key comes from a constant of this class
        // rather than a literal.
        ReadAttributes(new Dictionary<string, Action<XsbEntity>>
        {
            { "ВидОбязательства", entity => item.ВидОбязательства = entity.ConvertToString() },
            { "ПоясненияОбязательства", entity => item.ПоясненияОбязательства = entity.ConvertToString() },
            { "ТипВторойСтороныОбязательства", entity => item.ТипВторойСтороныОбязательства = entity.ConvertToString() },
            { "ВтораяСторонаОбязательства", entity => item.ВтораяСторонаОбязательства = entity.ConvertToString() },
            { DeserializeVisitor.ЮрЛицо, entity => item.ЮрЛицо = entity.ConvertToString() },
            { "ИНН", entity => item.ИНН = entity.ConvertToString() },
            { "ОГРН", entity => item.ОГРН = entity.ConvertToString() },
            { "ФИО", entity => item.ФИО = entity.ConvertToString() },
            { "ДатаРождения", entity => item.ДатаРождения = entity.ConvertToDateTime() },
            { "Адрес", entity => item.Адрес = ReadAttributeAsComplexChild<Адрес>(entity, "Адрес") },
            { "КредиторИлиДолжник", entity => item.КредиторИлиДолжник = entity.ConvertToString() },
            { "УточнениеСтатусаВторойСтороны", entity => item.УточнениеСтатусаВторойСтороны = entity.ConvertToString() },
            { "ОснованиеВозникновения", entity => item.ОснованиеВозникновения = entity.ConvertToString() },
            { "СуммаОбязательства", entity => item.СуммаОбязательства = entity.ConvertToDecimal() },
            { "РазмерОбязательства", entity => item.РазмерОбязательства = entity.ConvertToDecimal() },
            { "УсловиеОбязательства", entity => item.УсловиеОбязательства = entity.ConvertToString() },
        });

        return item;
    }

    public object Visit(Приложение item, object arg)
    {
        ReadCommonAttributes(item);
        ReadObsoletAttributes(item);
        // КоличествоЛистов is read as unsigned; Наименование and ИмяФайла are plain strings.
        ReadAttributes(new Dictionary<string, Action<XsbEntity>>
        {
            { "Наименование", entity => item.Наименование = entity.ConvertToString() },
            { "ИмяФайла", entity => item.ИмяФайла = entity.ConvertToString() },
            { "КоличествоЛистов", entity => item.КоличествоЛистов = entity.ConvertToUint() },
        });

        return item;
    }

    public object Visit(ЦифровыеФинансовыеАктивы item, object arg)
    {
        ReadCommonAttributes(item);
        ReadObsoletAttributes(item);
        // Indexer initializers assign rather than call Add, so a repeated key here would silently
        // keep the last setter instead of throwing.
        ReadAttributes(new Dictionary<string, Action<XsbEntity>>
        {
            ["Наименование_цифрового_финансового_актива"] = (entity) => item.НаименованиеЦифровогоАктива = entity.ConvertToString(),
            ["Дата_приобретения"] = (entity) => item.ДатаПриобретения = entity.ConvertToDateTime(),
            ["Дата_отчуждения"] = (entity) => item.ДатаОтчуждения = entity.ConvertToDateTime(),
            ["Общее_количество"] = (entity) => item.ОбщееКоличество = entity.ConvertToDecimal(),
            ["Наименование_оператора"] = (entity) => item.НаименованиеОператора = entity.ConvertToString(),
            ["Страна_регистрации"] = (entity) => item.СтранаРегистрации = entity.ConvertToString(),
            ["Регистрационный_номер"] = (entity) => item.РегистрационныйНомер = entity.ConvertToString(),
            ["ИНН_оператора"] = (entity) => item.ИННОператора = entity.ConvertToString(),
            ["ОГРН_оператора"] = (entity) => item.ОГРНОператора = entity.ConvertToString(),
        });

        return item;
    }

    public object Visit(ЦифровыеИныеПрава item, object arg)
    {
        ReadCommonAttributes(item);
        ReadObsoletAttributes(item);
        // Uses the same map as the financial assets except for the name key,
        // Наименование_цифрового_права, which fills the same НаименованиеЦифровогоАктива property.
        ReadAttributes(new Dictionary<string, Action<XsbEntity>>
        {
            ["Наименование_цифрового_права"] = (entity) => item.НаименованиеЦифровогоАктива = entity.ConvertToString(),
            ["Дата_приобретения"] = (entity) => item.ДатаПриобретения = entity.ConvertToDateTime(),
            ["Дата_отчуждения"] = (entity) => item.ДатаОтчуждения = entity.ConvertToDateTime(),
            ["Общее_количество"] = (entity) => item.ОбщееКоличество = entity.ConvertToDecimal(),
            ["Наименование_оператора"] = (entity) => item.НаименованиеОператора = entity.ConvertToString(),
            ["Страна_регистрации"] = (entity) => item.СтранаРегистрации = entity.ConvertToString(),
            ["Регистрационный_номер"] = (entity) => item.РегистрационныйНомер = entity.ConvertToString(),
            ["ИНН_оператора"] = (entity) => item.ИННОператора = entity.ConvertToString(),
            ["ОГРН_оператора"] = (entity) => item.ОГРНОператора = entity.ConvertToString(),
        });

        return item;
    }

    public object Visit(ЦифровыеУтилитарныеПрава item, object arg)
    {
        ReadCommonAttributes(item);
        ReadObsoletAttributes(item);
        // Utility rights read Объем_инвестиций instead of a quantity and have no registration
        // country or number.
        ReadAttributes(new Dictionary<string, Action<XsbEntity>>
        {
            ["Уникальное_условное_обозначение"] = (entity) => item.УникальноеУсловноеОбозначение = entity.ConvertToString(),
            ["Дата_приобретения"] = (entity) => item.ДатаПриобретения = entity.ConvertToDateTime(),
            ["Дата_отчуждения"] = (entity) => item.ДатаОтчуждения = entity.ConvertToDateTime(),
            ["Объем_инвестиций"] = (entity) => item.ОбъемИнвестиций = entity.ConvertToDecimal(),
            ["Наименование_оператора"] = (entity) => item.НаименованиеОператора = entity.ConvertToString(),
            ["ИНН_оператора"] = (entity) => item.ИННОператора = entity.ConvertToString(),
            ["ОГРН_оператора"] = (entity) => item.ОГРНОператора = entity.ConvertToString(),
        });

        return item;
    }

    /// <summary>
    /// Only the common expense fields; the typed expenses read their own.
    /// </summary>
    public object Visit(Расход item, object arg)
    {
        ReadCommonAttributes(item);
        ReadObsoletAttributes(item);
        ReadAttributes(new Dictionary<string, Action<XsbEntity>>
        {
            { "СуммаСделки", entity => item.СуммаСделки = entity.ConvertToDecimal() },
        });

        return item;
    }

    /// <summary>
    /// Common gift fields. The recipient (ПриобретательИмущества) is read from the same node by
    /// Accept(IList&lt;Подарок&gt;), and each gift kind reads its flat property after this.
    /// </summary>
    public object Visit(Подарок item, object arg)
    {
        ReadCommonAttributes(item);
        ReadObsoletAttributes(item);
        // ЮрФизЛицо and Приобретатель are plain strings read from the same node.
        ReadAttributes(new Dictionary<string, Action<XsbEntity>>
        {
            { "ОснованиеОтчуждения", entity => item.ОснованиеОтчуждения = entity.ConvertToString() },
            { "ЮрФизЛицо", entity => item.ЮрФизЛицо = entity.ConvertToString() },
            { "Приобретатель", entity => item.Приобретатель = entity.ConvertToString() },
        });

        return item;
    }

    public object Visit(ПодарокЗемельныйУчасток item, object arg)
    {
        // The cast makes overload resolution pick Visit(Подарок, object). Without it, the call
        // would bind to this same overload and recurse until the stack overflows. Every gift kind
        // below uses the same pattern.
        Visit((Подарок)item, arg);
        // Reads into the ЗемельныйУчасток object the gift already holds. Unlike
        // ИноеНедвижимоеИмущество, nothing is created here first.
        VisitInternal(item.ЗемельныйУчасток, ParsingObject);
        return item;
    }

    public object Visit(ПодарокИноеНедвижимоеИмущество item, object arg)
    {
        Visit((Подарок)item, arg);
        // DefineRealEstate chooses the concrete real-estate type per node and replaces any object
        // already held.
        item.ИноеНедвижимоеИмущество = DefineRealEstate(ParsingObject);
        VisitInternal(item.ИноеНедвижимоеИмущество, ParsingObject);
        return item;
    }

    public object Visit(ПодарокТранспортноеСредство item, object arg)
    {
        Visit((Подарок)item, arg);
        // The transport fields are read from the gift node itself into the existing
        // ТранспортноеСредство object.
        VisitInternal(item.ТранспортноеСредство, ParsingObject);
        return item;
    }

    /// <summary>
    /// The factory in ConvertПодарок has already chosen ЦеннаяБумага or УчастиеВ… from ВидАктива.
    /// </summary>
    public object Visit(ПодарокЦенныеБумаги item, object arg)
    {
        Visit((Подарок)item, arg);
        // ??= keeps an object the factory already set; DefineActiveKind runs on the node only when
        // the property is still null.
        item.ЦенныеБумагиИлиУчастиеВКоммерческихОрганизацияхИФондах ??= DefineActiveKind(ParsingObject);
        VisitInternal(item.ЦенныеБумагиИлиУчастиеВКоммерческихОрганизацияхИФондах, ParsingObject);
        return item;
    }

    public object Visit(ПодарокЦифроваяВалюта item, object arg)
    {
        Visit((Подарок)item, arg);
        // As with the land plot, the embedded object is not created here but filled in place from
        // the same node.
        VisitInternal(item.ЦифроваяВалюта, ParsingObject);
        return item;
    }

    public object Visit(ПодарокЦифровыеУтилитарныеПрава item, object arg)
    {
        Visit((Подарок)item, arg);
        VisitInternal(item.ЦифровыеУтилитарныеПрава, ParsingObject);
        return item;
    }

    public object Visit(ПодарокЦифровыеФинансовыеАктивы item, object arg)
    {
        Visit((Подарок)item, arg);
        // Financial digital assets, other digital rights and utility rights each have their own
        // gift type, and each fills its embedded object in place.
        VisitInternal(item.ЦифровыеФинансовыеАктивы, ParsingObject);
        return item;
    }

    public object Visit(ПодарокЦифровыеИныеПрава item, object arg)
    {
        Visit((Подарок)item, arg);
        VisitInternal(item.ЦифровыеИныеПрава, ParsingObject);
        return item;
    }

    /// <summary>
    /// Ownership sections hold "Собственность" and "ИнаяСобственность" objects; the object name
    /// picks the type.
    /// </summary>
    private void ConvertСобственности(ICollection<Собственность> collection, XsbEntity element, string name)
    {
        // Example: an element named Доходы passed with name "НедвижимоеИмущество" throws
        // XsbParserException before any child is read, and the collection is left untouched.
        if (element.Name != name)
        {
            throw new XsbParserException($"Ожидался элемент: {name}, фактическое значение: {element.Name}");
        }

        // An empty section adds nothing; children are added in the order element.Items yields
        // them.
        foreach (var child in element.Items)
        {
            // The factory map is rebuilt for each child. A child named ИнаяСобственность yields an
            // ИнаяСобственность, which is added to the collection as its Собственность base type.
            collection.Add(ReadComplexObjectFromFactoryMethod(new Dictionary<string, Func<Собственность>>
            {
                { "Собственность", () => new Собственность() },
                { "ИнаяСобственность", () => new ИнаяСобственность() }
            }, child));
        }
    }

    /// <summary>
    /// Base, abstract, section and review nodes below are never reached by Accept while reading a
    /// file and all throw NotImplementedException.
    /// </summary>
    public object Visit(EntityModel item, object arg)
    {
        throw new NotImplementedException();
    }
    public object Visit(BaseModel item, object arg)
    {
        throw new NotImplementedException();
    }
    public object Visit(BaseSection item, object arg)
    {
        throw new NotImplementedException();
    }
    public object Visit(SectionCollectionObjExtender item, object arg)
    {
        throw new NotImplementedException();
    }
    public object Visit(СправкаДоходыCollectionObj item, object arg)
    {
        throw new NotImplementedException();
    }
    public object Visit(СправкаНедвижимостьCollectionObj item, object arg)
    {
        throw new NotImplementedException();
    }
    public object Visit(СправкаПодаркиCollectionObj item, object arg)
    {
        throw new NotImplementedException();
    }
    public object Visit(СправкаРасходыCollectionObj item, object arg)
    {
        throw new NotImplementedException();
    }
    public object Visit(СправкаСчетаCollectionObj item, object arg)
    {
        throw new NotImplementedException();
    }
    public object Visit(СправкаТранспортныеСредстваCollectionObj item, object arg)
    {
        throw new NotImplementedException();
    }
    public object Visit(Документ item, object arg)
    {
        throw new NotImplementedException();
    }
    /// <summary>
    /// Income records are not read here; the Доходы section goes to ConvertДоходы from
    /// Visit(Справка).
    /// </summary>
    public object Visit(Доход item, object arg)
    {
        throw new NotImplementedException();
    }
    public object Visit(ДоходОсновнойБазовый item, object arg)
    {
        throw new NotImplementedException();
    }
    public object Visit(ДоходИнойБазовый item, object arg)
    {
        throw new NotImplementedException();
    }
    public object Visit(ДоходСвязанныйСНедвижимостью item, object arg)
    {
        throw new NotImplementedException();
    }
    public object Visit(ДоходПолученныйОтПродажиЦифровыхФинансовыхАктивовЦифровыхПрав item, object arg)
    {
        throw new NotImplementedException();
    }
    public object Visit(Имущество item, object arg)
    {
        throw new NotImplementedException();
    }
    public object Visit(НедвижимоеИмущество item, object arg)
    {
        throw new NotImplementedException();
    }
    public object Visit(СубъектПрава item, object arg)
    {
        throw new NotImplementedException();
    }
    public object Visit(ЦифровыеПрава item, object arg)
    {
        throw new NotImplementedException();
    }
    public object Visit(ЦифровыеАктивы item, object arg)
    {
        throw new NotImplementedException();
    }
    public object Visit(ИсточникСредствБазовый item, object arg)
    {
        throw new NotImplementedException();
    }
    public object Visit(Рецензия item, object arg)
    {
        throw new NotImplementedException();
    }
    public object Visit(КомментарийРецензии item, object arg)
    {
        throw new NotImplementedException();
    }
    public object Visit(Рецензии item, object arg)
    {
        throw new NotImplementedException();
    }
}
