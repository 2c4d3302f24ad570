/*
 * Fills model objects that are already constructed (ДачныйДом, Квартира, ТранспортноеСредство,
 * Собственность, ЦифроваяВалюта and others) from XsbEntity data, with one Visit overload per model
 * type. Each overload first calls ReadCommonAttributes on the item, in two cases also
 * ReadObsoletAttributes, and then gives ReadAttributes a dictionary that maps an attribute name to
 * a lambda. Each lambda converts the matching XsbEntity and stores the result on the item. The
 * lambdas capture item, so every write goes to the instance the caller passed in, and that same
 * instance is returned as the visit result. No overload here reads the arg parameter.
 */
using System;
using System.Collections.Generic;
using Norrivio.Xsb.Internal.Model;

namespace Norrivio.Xsb.Model.Visitors;

internal partial class DeserializeVisitor
{
    /// <summary>
    /// Populates a ДачныйДом. It uses the same eight-entry table as the other real-estate overloads
    /// below, so a change to one of those tables usually has to be repeated in all six.
    /// </summary>
    public object Visit(ДачныйДом item, object arg)
    {
        // The shared attributes are read before the type-specific table is handed over, and every
        // overload in this file keeps that order.
        ReadCommonAttributes(item);
        // Keys come from nameof, which yields only the member name. For example,
        // nameof(ДачныйДом.Площадь) is "Площадь", not the qualified name. Renaming a property
        // therefore also changes the attribute name it is read from. Площадь is converted with
        // ConvertToDecimal, НеПредусмотреноУказаниеПлощади with ConvertToBool, and the text fields
        // with ConvertToString.
        ReadAttributes(new Dictionary<string, Action<XsbEntity>>
        {
            [nameof(ДачныйДом.ВидНедвижимогоИмущества)] = (entity) => item.ВидНедвижимогоИмущества = entity.ConvertToString(),
            [nameof(ДачныйДом.Площадь)] = (entity) => item.Площадь = entity.ConvertToDecimal(),
            [nameof(ДачныйДом.НаименованиеНедвижимогоИмущества)] = (entity) => item.НаименованиеНедвижимогоИмущества = entity.ConvertToString(),
            [nameof(ДачныйДом.ВидАктива)] = (entity) => item.ВидАктива = entity.ConvertToString(),
            [nameof(ДачныйДом.НеПредусмотреноУказаниеПлощади)] = (entity) => item.НеПредусмотреноУказаниеПлощади = entity.ConvertToBool(),
            [nameof(ДачныйДом.ВидИмущества)] = (entity) => item.ВидИмущества = entity.ConvertToString(),
            [nameof(ДачныйДом.Пояснения)] = (entity) => item.Пояснения = entity.ConvertToString(),
            [nameof(ДачныйДом.МестонахождениеИмущества)] = (entity) => item.МестонахождениеИмущества = ReadAttributeAsComplexChild<Адрес>(entity, nameof(ДачныйДом.МестонахождениеИмущества))
        });
        // Returns the input instance itself rather than a copy, so the caller's reference and the
        // visit result are the same object.
        return item;
    }

    /// <summary>
    /// Populates a ЖилойДом with the same keys and converters as the ДачныйДом overload.
    /// </summary>
    public object Visit(ЖилойДом item, object arg)
    {
        ReadCommonAttributes(item);
        ReadAttributes(new Dictionary<string, Action<XsbEntity>>
        {
            [nameof(ЖилойДом.ВидНедвижимогоИмущества)] = (entity) => item.ВидНедвижимогоИмущества = entity.ConvertToString(),
            [nameof(ЖилойДом.Площадь)] = (entity) => item.Площадь = entity.ConvertToDecimal(),
            [nameof(ЖилойДом.НаименованиеНедвижимогоИмущества)] = (entity) => item.НаименованиеНедвижимогоИмущества = entity.ConvertToString(),
            [nameof(ЖилойДом.ВидАктива)] = (entity) => item.ВидАктива = entity.ConvertToString(),
            [nameof(ЖилойДом.НеПредусмотреноУказаниеПлощади)] = (entity) => item.НеПредусмотреноУказаниеПлощади = entity.ConvertToBool(),
            [nameof(ЖилойДом.ВидИмущества)] = (entity) => item.ВидИмущества = entity.ConvertToString(),
            [nameof(ЖилойДом.Пояснения)] = (entity) => item.Пояснения = entity.ConvertToString(),
            [nameof(ЖилойДом.МестонахождениеИмущества)] = (entity) => item.МестонахождениеИмущества = ReadAttributeAsComplexChild<Адрес>(entity, nameof(ЖилойДом.МестонахождениеИмущества))
        });
        return item;
    }

    /// <summary>
    /// Populates a ЖилойДомИлиДача with the same eight-entry table as the other real-estate
    /// overloads.
    /// </summary>
    public object Visit(ЖилойДомИлиДача item, object arg)
    {
        ReadCommonAttributes(item);
        ReadAttributes(new Dictionary<string, Action<XsbEntity>>
        {
            [nameof(ЖилойДомИлиДача.ВидНедвижимогоИмущества)] = (entity) => item.ВидНедвижимогоИмущества = entity.ConvertToString(),
            [nameof(ЖилойДомИлиДача.Площадь)] = (entity) => item.Площадь = entity.ConvertToDecimal(),
            [nameof(ЖилойДомИлиДача.НаименованиеНедвижимогоИмущества)] = (entity) => item.НаименованиеНедвижимогоИмущества = entity.ConvertToString(),
            [nameof(ЖилойДомИлиДача.ВидАктива)] = (entity) => item.ВидАктива = entity.ConvertToString(),
            [nameof(ЖилойДомИлиДача.НеПредусмотреноУказаниеПлощади)] = (entity) => item.НеПредусмотреноУказаниеПлощади = entity.ConvertToBool(),
            [nameof(ЖилойДомИлиДача.ВидИмущества)] = (entity) => item.ВидИмущества = entity.ConvertToString(),
            [nameof(ЖилойДомИлиДача.Пояснения)] = (entity) => item.Пояснения = entity.ConvertToString(),
            [nameof(ЖилойДомИлиДача.МестонахождениеИмущества)] = (entity) => item.МестонахождениеИмущества = ReadAttributeAsComplexChild<Адрес>(entity, nameof(ЖилойДомИлиДача.МестонахождениеИмущества))
        });
        // Returns the same ЖилойДомИлиДача instance that was passed in, now populated.
        return item;
    }

    /// <summary>
    /// Populates a ЗемельныйУчасток. Its keys and converters match the other real-estate overloads
    /// entry for entry.
    /// </summary>
    public object Visit(ЗемельныйУчасток item, object arg)
    {
        ReadCommonAttributes(item);
        ReadAttributes(new Dictionary<string, Action<XsbEntity>>
        {
            [nameof(ЗемельныйУчасток.ВидНедвижимогоИмущества)] = (entity) => item.ВидНедвижимогоИмущества = entity.ConvertToString(),
            [nameof(ЗемельныйУчасток.Площадь)] = (entity) => item.Площадь = entity.ConvertToDecimal(),
            [nameof(ЗемельныйУчасток.НаименованиеНедвижимогоИмущества)] = (entity) => item.НаименованиеНедвижимогоИмущества = entity.ConvertToString(),
            [nameof(ЗемельныйУчасток.ВидАктива)] = (entity) => item.ВидАктива = entity.ConvertToString(),
            [nameof(ЗемельныйУчасток.НеПредусмотреноУказаниеПлощади)] = (entity) => item.НеПредусмотреноУказаниеПлощади = entity.ConvertToBool(),
            [nameof(ЗемельныйУчасток.ВидИмущества)] = (entity) => item.ВидИмущества = entity.ConvertToString(),
            [nameof(ЗемельныйУчасток.Пояснения)] = (entity) => item.Пояснения = entity.ConvertToString(),
            [nameof(ЗемельныйУчасток.МестонахождениеИмущества)] = (entity) => item.МестонахождениеИмущества = ReadAttributeAsComplexChild<Адрес>(entity, nameof(ЗемельныйУчасток.МестонахождениеИмущества))
        });
        return item;
    }

    /// <summary>
    /// Populates a Квартира with the shared real-estate table.
    /// </summary>
    public object Visit(Квартира item, object arg)
    {
        ReadCommonAttributes(item);
        ReadAttributes(new Dictionary<string, Action<XsbEntity>>
        {
            [nameof(Квартира.ВидНедвижимогоИмущества)] = (entity) => item.ВидНедвижимогоИмущества = entity.ConvertToString(),
            [nameof(Квартира.Площадь)] = (entity) => item.Площадь = entity.ConvertToDecimal(),
            [nameof(Квартира.НаименованиеНедвижимогоИмущества)] = (entity) => item.НаименованиеНедвижимогоИмущества = entity.ConvertToString(),
            [nameof(Квартира.ВидАктива)] = (entity) => item.ВидАктива = entity.ConvertToString(),
            [nameof(Квартира.НеПредусмотреноУказаниеПлощади)] = (entity) => item.НеПредусмотреноУказаниеПлощади = entity.ConvertToBool(),
            [nameof(Квартира.ВидИмущества)] = (entity) => item.ВидИмущества = entity.ConvertToString(),
            [nameof(Квартира.Пояснения)] = (entity) => item.Пояснения = entity.ConvertToString(),
            [nameof(Квартира.МестонахождениеИмущества)] = (entity) => item.МестонахождениеИмущества = ReadAttributeAsComplexChild<Адрес>(entity, nameof(Квартира.МестонахождениеИмущества))
        });
        // Returns the populated Квартира instance that was passed in.
        return item;
    }

    /// <summary>
    /// Populates an ИноеНедвижимоеИмущество with the same table as the other real-estate overloads.
    /// </summary>
    public object Visit(ИноеНедвижимоеИмущество item, object arg)
    {
        ReadCommonAttributes(item);
        // МестонахождениеИмущества is the one nested entry in this table. Instead of a scalar
        // conversion, it goes through ReadAttributeAsComplexChild<Адрес>, which receives the
        // entity together with the member name.
        ReadAttributes(new Dictionary<string, Action<XsbEntity>>
        {
            [nameof(ИноеНедвижимоеИмущество.ВидНедвижимогоИмущества)] = (entity) => item.ВидНедвижимогоИмущества = entity.ConvertToString(),
            [nameof(ИноеНедвижимоеИмущество.Площадь)] = (entity) => item.Площадь = entity.ConvertToDecimal(),
            [nameof(ИноеНедвижимоеИмущество.НаименованиеНедвижимогоИмущества)] = (entity) => item.НаименованиеНедвижимогоИмущества = entity.ConvertToString(),
            [nameof(ИноеНедвижимоеИмущество.ВидАктива)] = (entity) => item.ВидАктива = entity.ConvertToString(),
            [nameof(ИноеНедвижимоеИмущество.НеПредусмотреноУказаниеПлощади)] = (entity) => item.НеПредусмотреноУказаниеПлощади = entity.ConvertToBool(),
            [nameof(ИноеНедвижимоеИмущество.ВидИмущества)] = (entity) => item.ВидИмущества = entity.ConvertToString(),
            [nameof(ИноеНедвижимоеИмущество.Пояснения)] = (entity) => item.Пояснения = entity.ConvertToString(),
            [nameof(ИноеНедвижимоеИмущество.МестонахождениеИмущества)] = (entity) => item.МестонахождениеИмущества = ReadAttributeAsComplexChild<Адрес>(entity, nameof(ИноеНедвижимоеИмущество.МестонахождениеИмущества))
        });
        return item;
    }

    /// <summary>
    /// Populates a ТранспортноеСредство with its own ten-entry table. It has no Площадь or
    /// МестонахождениеИмущества entries, and it is the only overload here that uses ConvertToUint.
    /// </summary>
    public object Visit(ТранспортноеСредство item, object arg)
    {
        ReadCommonAttributes(item);
        // ГодВыпуска is converted with ConvertToUint, so the year is stored as an unsigned
        // integer. Every other vehicle field is converted with ConvertToString.
        ReadAttributes(new Dictionary<string, Action<XsbEntity>>
        {
            [nameof(ТранспортноеСредство.ВидТранспортногоСредства)] = (entity) => item.ВидТранспортногоСредства = entity.ConvertToString(),
            [nameof(ТранспортноеСредство.ВидСобственности)] = (entity) => item.ВидСобственности = entity.ConvertToString(),
            [nameof(ТранспортноеСредство.НаименованиеТранспортногоСредства)] = (entity) => item.НаименованиеТранспортногоСредства = entity.ConvertToString(),
            [nameof(ТранспортноеСредство.МодельТранспортногоСредства)] = (entity) => item.МодельТранспортногоСредства = entity.ConvertToString(),
            [nameof(ТранспортноеСредство.МаркаТранспортногоСредства)] = (entity) => item.МаркаТранспортногоСредства = entity.ConvertToString(),
            [nameof(ТранспортноеСредство.ГодВыпуска)] = (entity) => item.ГодВыпуска = entity.ConvertToUint(),
            [nameof(ТранспортноеСредство.ВидИмущества)] = (entity) => item.ВидИмущества = entity.ConvertToString(),
            [nameof(ТранспортноеСредство.МестоРегистрации)] = (entity) => item.МестоРегистрации = entity.ConvertToString(),
            [nameof(ТранспортноеСредство.РегистрационныйНомер)] = (entity) => item.РегистрационныйНомер = entity.ConvertToString(),
            [nameof(ТранспортноеСредство.ВидАктива)] = (entity) => item.ВидАктива = entity.ConvertToString()
        });
        return item;
    }

    /// <summary>
    /// Populates a Собственность. Its scalar fields are strings, and its two nested members,
    /// Имущество and ИныеЛица, use dedicated helpers.
    /// </summary>
    public object Visit(Собственность item, object arg)
    {
        ReadCommonAttributes(item);
        // This overload and the ЦифроваяВалюта overload are the only two here that call
        // ReadObsoletAttributes. The call sits between the common attributes and the type-specific
        // table.
        ReadObsoletAttributes(item);
        // РазмерДоли is kept as text through ConvertToString, not parsed as a number. Имущество is
        // assigned whatever ConvertИмущество returns for the entity. ИныеЛица is not reassigned:
        // the existing item.ИныеЛица collection is passed to ReadИныеЛицаAsChildrenCollection
        // together with the entity.
        ReadAttributes(new Dictionary<string, Action<XsbEntity>>
        {
            [nameof(Собственность.ОснованиеПриобретенияИИсточникСредств)] = (entity) => item.ОснованиеПриобретенияИИсточникСредств = entity.ConvertToString(),
            [nameof(Собственность.ВидСобственности)] = (entity) => item.ВидСобственности = entity.ConvertToString(),
            [nameof(Собственность.РазмерДоли)] = (entity) => item.РазмерДоли = entity.ConvertToString(),
            [nameof(Собственность.Пояснения)] = (entity) => item.Пояснения = entity.ConvertToString(),
            [nameof(Собственность.Имущество)] = (entity) => item.Имущество = ConvertИмущество(entity),
            [nameof(Собственность.ИныеЛица)] = (entity) => ReadИныеЛицаAsChildrenCollection(item.ИныеЛица, entity)
        });
        return item;
    }

    /// <summary>
    /// Populates an ИнаяСобственность with the same six keys as the Собственность overload.
    /// </summary>
    public object Visit(ИнаяСобственность item, object arg)
    {
        // Unlike the Собственность overload, this one does not call ReadObsoletAttributes. Only
        // the common attributes are read before the table.
        ReadCommonAttributes(item);
        ReadAttributes(new Dictionary<string, Action<XsbEntity>>
        {
            [nameof(ИнаяСобственность.ОснованиеПриобретенияИИсточникСредств)] = (entity) => item.ОснованиеПриобретенияИИсточникСредств = entity.ConvertToString(),
            [nameof(ИнаяСобственность.ВидСобственности)] = (entity) => item.ВидСобственности = entity.ConvertToString(),
            [nameof(ИнаяСобственность.РазмерДоли)] = (entity) => item.РазмерДоли = entity.ConvertToString(),
            [nameof(ИнаяСобственность.Пояснения)] = (entity) => item.Пояснения = entity.ConvertToString(),
            [nameof(ИнаяСобственность.Имущество)] = (entity) => item.Имущество = ConvertИмущество(entity),
            [nameof(ИнаяСобственность.ИныеЛица)] = (entity) => ReadИныеЛицаAsChildrenCollection(item.ИныеЛица, entity)
        });
        return item;
    }

    /// <summary>
    /// Populates a ЦифроваяВалюта. It is the only overload in this file whose keys are string
    /// literals rather than nameof expressions.
    /// </summary>
    public object Visit(ЦифроваяВалюта item, object arg)
    {
        ReadCommonAttributes(item);
        ReadObsoletAttributes(item);
        // The literal keys use underscores and do not match the property names. For example, the
        // "Дата_приобретения" entry sets ДатаПриобретения. Renaming a property here therefore
        // leaves its attribute key unchanged. The three date fields go through ConvertToDateTime,
        // and ОбщееКоличество goes through ConvertToDecimal.
        ReadAttributes(new Dictionary<string, Action<XsbEntity>>
        {
            ["Наименование_цифровой_валюты"] = (entity) => item.НаименованиеЦифровойВалюты = entity.ConvertToString(),
            ["Дата_приобретения"] = (entity) => item.ДатаПриобретения = entity.ConvertToDateTime(),
            ["Дата_отчуждения"] = (entity) => item.ДатаОтчуждения = entity.ConvertToDateTime(),
            ["Общее_количество"] = (entity) => item.ОбщееКоличество = entity.ConvertToDecimal(),
            ["Идентификационный_номер"] = (entity) => item.ИдентификационныйНомер = entity.ConvertToString(),
            ["Дата_транзакции"] = (entity) => item.ДатаТранзакции = entity.ConvertToDateTime()
        });

        // Returns the populated ЦифроваяВалюта instance that was passed in.
        return item;
    }
}
