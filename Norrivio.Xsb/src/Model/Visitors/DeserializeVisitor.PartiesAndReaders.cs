/*
 * Fills model objects from a parsed XsbEntity tree: each Visit overload first reads the "ИД"
 * value, then gives ReadAttributes a map from child name to a setter that converts that child and
 * stores it on the item, and returns the same item. Nested values are read by creating a fresh
 * DeserializeVisitor bound to the child entity and calling Accept on a new or already chosen model
 * object, so each level of the tree has its own visitor. Where the concrete class depends on data,
 * a kind value such as ВидДохода or ВидНедвижимогоИмущества picks the subclass first, and only
 * then is that object filled. Collection readers first check that the element carries the expected
 * name and throw XsbParserException otherwise.
 */
using System.Collections.Generic;
using System.Linq;
using System;

using Norrivio.Xsb.Internal.Model;

namespace Norrivio.Xsb.Model.Visitors;

internal partial class DeserializeVisitor : IModelNodeVisitor<object, object>
{
    /// <summary>
    /// Reads a commercial organization: the charter capital is converted to decimal, the
    /// joint-stock flag to bool, and the legal address is built as a nested Адрес from the single
    /// child of the "ЮридическийАдрес" entity.
    /// </summary>
    public object Visit(КоммерческаяОрганизация item, object arg)
    {
        this.ReadCommonAttributes(item);
        this.ReadAttributes(new Dictionary<string, Action<XsbEntity>>
        {
            { "УставнойКапитал", entity => item.УставнойКапитал = entity.ConvertToDecimal() },
            { "Имя", entity => item.Имя = entity.ConvertToString() },
            { "ОрганизационноПравоваяФорма", entity => item.ОрганизационноПравоваяФорма = entity.ConvertToString() },
            { "АкционерноеОбщество", entity => item.АкционерноеОбщество = entity.ConvertToBool() },
            { "ЮридическийАдрес", entity => item.ЮридическийАдрес = ReadAttributeAsComplexChild<Адрес>(entity, "ЮридическийАдрес") },
        }
        );

        return item;
    }

    public object Visit(КредитнаяОрганизация item, object arg)
    {
        this.ReadCommonAttributes(item);
        this.ReadAttributes(new Dictionary<string, Action<XsbEntity>>
        {
            { "Имя", entity => item.Имя = entity.ConvertToString() },
            { "ОрганизационноПравоваяФорма", entity => item.ОрганизационноПравоваяФорма = entity.ConvertToString() },
            { "АкционерноеОбщество", entity => item.АкционерноеОбщество = entity.ConvertToString() },
            { "ЮридическийАдрес", entity => item.ЮридическийАдрес = ReadAttributeAsComplexChild<Адрес>(entity, "ЮридическийАдрес") },
        }
        );

        return item;
    }

    /// <summary>
    /// The source name "Наименование" is stored into Имя, so a legal entity's name arrives under a
    /// different key than for the organization overloads above.
    /// </summary>
    public object Visit(ЮридическоеЛицо item, object arg)
    {
        this.ReadCommonAttributes(item);
        this.ReadAttributes(new Dictionary<string, Action<XsbEntity>>
        {
            { "Наименование", entity => item.Имя = entity.ConvertToString() },
            { "ОрганизационноПравоваяФорма", entity => item.ОрганизационноПравоваяФорма = entity.ConvertToString() },
            { "АкционерноеОбщество", entity => item.АкционерноеОбщество = entity.ConvertToString() },
            { "ЮридическийАдрес", entity => item.ЮридическийАдрес = ReadAttributeAsComplexChild<Адрес>(entity, "ЮридическийАдрес") },
        }
        );

        return item;
    }

    public object Visit(ФизическоеЛицо item, object arg)
    {
        this.ReadCommonAttributes(item);
        this.ReadAttributes(new Dictionary<string, Action<XsbEntity>>
        {
            { "Имя", entity => item.Имя = entity.ConvertToString() },
            { "ДатаРождения", entity => item.ДатаРождения = entity.ConvertToDateTime() },
        }
        );

        return item;
    }

    /// <summary>
    /// The key for the legal-entity field comes from the DeserializeVisitor.ЮрЛицо constant rather
    /// than a literal, so changing that constant changes which child entity fills ЮрЛицо.
    /// </summary>
    public object Visit(ЮридическоеЛицоСубъектДарения item, object arg)
    {
        this.ReadCommonAttributes(item);
        this.ReadAttributes(new Dictionary<string, Action<XsbEntity>>
        {
            { "ИНН", entity => item.ИНН = entity.ConvertToString() },
            { "ОГРН", entity => item.ОГРН = entity.ConvertToString() },
            { DeserializeVisitor.ЮрЛицо, entity => item.ЮрЛицо = entity.ConvertToString() },
        }
        );

        return item;
    }

    /// <summary>
    /// Reads a gift-subject person, including identity document fields; the dates go through
    /// ConvertToDateTime and the registration address is read as a nested Адрес.
    /// </summary>
    public object Visit(ФизическоеЛицоСубъектДарения item, object arg)
    {
        this.ReadCommonAttributes(item);
        this.ReadAttributes(new Dictionary<string, Action<XsbEntity>>
        {
            { "ФИО", entity => item.ФИО = entity.ConvertToString() },
            { "ДатаРождения", entity => item.ДатаРождения = entity.ConvertToDateTime() },
            { "ТипДокумента", entity => item.ТипДокумента = entity.ConvertToString() },
            { "Серия", entity => item.Серия = entity.ConvertToString() },
            { "Номер", entity => item.Номер = entity.ConvertToString() },
            { "ДатаВыдачи", entity => item.ДатаВыдачи = entity.ConvertToDateTime() },
            { "КемВыдан", entity => item.КемВыдан = entity.ConvertToString() },
            { "АдресРегистрации", entity => item.АдресРегистрации = ReadAttributeAsComplexChild<Адрес>(entity, "АдресРегистрации") },
        }
        );

        return item;
    }

    /// <summary>
    /// Chooses the asset class from the first child named "ВидАктива": "ЦенныеБумаги" gives
    /// ЦеннаяБумага and "УчастиеВКоммерческихОрганизацияхИФондах" gives the participation class;
    /// the returned object is empty and still has to be filled by a visitor.
    /// </summary>
    private static EntityModel DefineActiveKind(XsbEntity element)
    {
        var firstOrDefault = element.Items.FirstOrDefault(p => p.Name == "ВидАктива");

        if (firstOrDefault != null)
        {
            if (firstOrDefault.Value == "ЦенныеБумаги")
            {
                return new ЦеннаяБумага();
            }

            if (firstOrDefault.Value == "УчастиеВКоммерческихОрганизацияхИФондах")
            {
                return new УчастиеВКоммерческихОрганизацияхИФондах();
            }
        }

        // Reached both when "ВидАктива" is absent and when its value matches neither case, so any
        // other asset kind raises XsbParserException.
        throw new XsbParserException("Один из элементов раздела Доходы не содержит поля ВидДохода");
    }

    /// <summary>
    /// Unlike DefineActiveKind, a missing kind never throws: without a "ВидНедвижимогоИмущества"
    /// child the result is ИноеНедвижимоеИмущество.
    /// </summary>
    private static НедвижимоеИмущество DefineRealEstate(XsbEntity element)
    {
        var firstOrDefault = element.Items.FirstOrDefault(p => p.Name == "ВидНедвижимогоИмущества");

        return firstOrDefault == null ? new ИноеНедвижимоеИмущество() : DefineНедвижимоеИмущество(firstOrDefault.Value);
    }

    /// <summary>
    /// Maps a real-estate kind name to a new empty instance; for example "Квартира" gives Квартира,
    /// while "Иное", "НедвижимоеИмущество" and any unlisted name, such as "ТранспортноеСредство",
    /// all give ИноеНедвижимоеИмущество.
    /// </summary>
    private static НедвижимоеИмущество DefineНедвижимоеИмущество(string realEstateTypeName)
    {
        НедвижимоеИмущество entity;
        switch (realEstateTypeName)
        {
            case "Гараж":
                entity = new Гараж();
                break;

            case "Дача":
                entity = new Дача();
                break;

            case "ДачныйДом":
                entity = new ДачныйДом();
                break;

            case "ЖилойДом":
                entity = new ЖилойДом();
                break;

            case "ЖилойДомИлиДача":
                entity = new ЖилойДомИлиДача();
                break;

            case "ЗемельныйУчасток":
                entity = new ЗемельныйУчасток();
                break;

            case "Квартира":
                entity = new Квартира();
                break;

            case "Иное":
                entity = new ИноеНедвижимоеИмущество();
                break;

            case "НедвижимоеИмущество":
                entity = new ИноеНедвижимоеИмущество();
                break;

            default:
                entity = new ИноеНедвижимоеИмущество();
                break;
        }

        return entity;
    }

    /// <summary>
    /// Appends one new T per child of the entity, each filled by its own visitor; the collection is
    /// not cleared first, and an entity with no children adds nothing.
    /// </summary>
    private static void ReadAttributeAsChildrenCollection<T>(ICollection<T> collection, XsbEntity entity, string name)
        where T : EntityModel, new()
    {
        if (entity.Name != name)
        {
            throw new XsbParserException($"Ожидался элемент: {name}, фактическое значение: {entity.Name}");
        }

        foreach (var child in entity.Items)
        {
            T item = new();
            item.Accept(new DeserializeVisitor(child), null);
            collection.Add(item);
        }
    }

    /// <summary>
    /// Reads a single nested object such as an address: the entity must carry the expected name and
    /// at least one child.
    /// </summary>
    private static T ReadAttributeAsComplexChild<T>(XsbEntity entity, string name)
        where T : EntityModel, new()
    {
        if (entity.Name != name)
        {
            throw new XsbParserException($"Ожидался элемент: {name}, фактическое значение: {entity.Name}");
        }

        // Only the first child is used; any further children of the entity are ignored.
        var child = entity.Items.FirstOrDefault();

        if (child == null)
        {
            throw new XsbParserException($"Ожидался элемент: {name}, фактическое количество внутренних элементов: {0}");
        }

        T location = new();
        location.Accept(new DeserializeVisitor(child), null);

        return location;
    }

    /// <summary>
    /// Creates a new T and fills it from the given entity, for cases where the class is fixed
    /// rather than chosen from data.
    /// </summary>
    private static T VisitAs<T>(XsbEntity entity)
        where T : EntityModel, new()
    {
        T item = new();
        item.Accept(new DeserializeVisitor(entity), null);

        return item;
    }

    /// <summary>
    /// Fills an object whose concrete class was already chosen by a factory method, so the subclass
    /// picked from the kind value is the one that receives the entity's data.
    /// </summary>
    private static void VisitInternal<T>(T element, XsbEntity entity)
        where T : EntityModel
    {
        element.Accept(new DeserializeVisitor(entity), null);
    }

    #region protected methods

    /// <summary>
    /// Every Visit overload above starts here; the setter takes a string, so the identifier is
    /// stored without conversion.
    /// </summary>
    protected void ReadCommonAttributes(EntityModel item)
    {
        this.ReadAttributes(new Dictionary<string, Action<string>>
        {
            { "ИД", value=> item.Id = value}
        }
        );
    }

    /// <summary>
    /// Reads gifts: for every child a gift object is built and then its acquirer is set from the
    /// same child, so both conversions see the same entity.
    /// </summary>
    private void Accept(IList<Подарок> collection, XsbEntity element, string name)
    {
        if (element.Name != name)
        {
            throw new XsbParserException($"Ожидался элемент: {name}, фактическое значение: {element.Name}");
        }

        foreach (var child in element.Items)
        {
            var item = ConvertПодарок(child);
            item.ПриобретательИмущества = ConvertСубъектПрава(child);

            collection.Add(item);
        }
    }

    /// <summary>
    /// Chooses the income class in two steps; for example ВидДохода "ДоходПоОсновномуМестуРаботы"
    /// yields ДоходПоОсновномуМестуРаботы, while ВидДохода "ИнойДоход" with ВидИногоДохода
    /// "ИнойДоходПрочее" yields ДоходИнойПрочее.
    /// </summary>
    private Доход ConvertДоход(XsbEntity element)
    {
        Доход entity;
        var value = element.Items.FirstOrDefault(p => p.Name == "ВидДохода");
        var value2 = element.Items.FirstOrDefault(p => p.Name == "ВидИногоДохода");

        if (value == null)
        {
            throw new XsbParserException("Один из элементов раздела Доходы не содержит поля ВидДохода");
        }

        // Any value other than "ИнойДоход" is looked up in the main-income map; only "ИнойДоход"
        // makes the secondary field required.
        if (value.Value != "ИнойДоход")
        {
            entity = ConvertОсновнойДоход(element, value.Value);
        }
        else
        {
            if (value2 == null)
            {
                throw new XsbParserException("Один из элементов раздела Доходы не содержит поля ВидИногоДохода");
            }

            entity = ConvertИнойДоход(element, value2.Value);
        }

        return entity;
    }

    /// <summary>
    /// Each income is typed first by ConvertДоход and then filled from the same child, so the data
    /// lands in the chosen subclass; the collection is appended to, not replaced.
    /// </summary>
    private void ConvertДоходы(ICollection<Доход> collection, XsbEntity element, string name)
    {
        if (element.Name != name)
        {
            throw new XsbParserException($"Ожидался элемент: {name}, фактическое значение: {element.Name}");
        }

        foreach (var child in element.Items)
        {
            var item = this.ConvertДоход(child);
            VisitInternal(item, child);

            collection.Add(item);
        }
    }

    /// <summary>
    /// A property section must have at least one child; a null or empty Items list throws before
    /// any lookup.
    /// </summary>
    private Имущество ConvertИмущество(XsbEntity element)
    {
        if (element.Items == null || element.Items.Count == 0)
        {
            throw new XsbParserException("Ошибка при разборе секции имущество.");
        }

        // Only the first child decides and supplies the property object; later children are not
        // read here.
        var item = element.Items.FirstOrDefault();
        return ReadComplexObjectFromFactoryMethod<Имущество>(new Dictionary<string, Func<Имущество>>
        {
            { "Гараж" , () =>  new Гараж() },
            { "Дача" , () => new Дача() },
            { "ДачныйДом", () => new ДачныйДом() },
            { "ЖилойДом", () => new ЖилойДом() },
            { "ЖилойДомИлиДача", () => new ЖилойДомИлиДача() },
            { "ЗемельныйУчасток", () => new ЗемельныйУчасток() },
            { "Квартира", () => new Квартира() },
            { "ТранспортноеСредство", () => new ТранспортноеСредство() },
            { "НедвижимоеИмущество", () => new ИноеНедвижимоеИмущество() }, // старый формат справки не знает НедвижимоеИмущество
}, item);
    }

    /// <summary>
    /// Several names share one class: "ИнойДоход" and "ИнойДоходПрочее" both give ДоходИнойПрочее,
    /// and the two "…НедвижимогоИмущества" sale names both give the other-real-estate sale class;
    /// keys must stay distinct because a repeated key in a collection initializer makes Dictionary
    /// throw ArgumentException on every call.
    /// </summary>
    private Доход ConvertИнойДоход(XsbEntity element, string incomingName) =>
            ReadComplexObjectFromFactoryMethod<Доход>(new Dictionary<string, Func<Доход>>
            {
        { "ДоходПолученныйВПорядкеДарения", () => new ДоходПолученныйВПорядкеДарения() },
        { "ДоходПолученныйВПорядкеНаследования", () => new ДоходПолученныйВПорядкеНаследования() },
        { "ИнойДоходПолученныйОтФизическогоЛица", () => new ДоходПолученныйОтФизическогоЛицаИной() },
        { "ИнойДоходПрочее", () => new ДоходИнойПрочее() },

        // заглушка для старого формата
        { "ИнойДоход", () => new ДоходИнойПрочее() },

            // новый формат
            { "ДоходПолученныйОтСдачиИмуществаВАренду", () => new ДоходПолученныйОтСдачиИмуществаВАренду() },
        { "ДоходПолученныйОтСдачиКвартирыВАренду", () => new ДоходПолученныйОтСдачиКвартирыВАренду() },
        { "ДоходПолученныйОтСдачиНедвижимогоИмуществаВАренду", () => new ДоходПолученныйОтСдачиНедвижимогоИмуществаВАренду() },
        { "ДоходПолученныйОтСдачиТранспортногоСредстваВАренду", () => new ДоходПолученныйОтСдачиТранспортногоСредстваВАренду() },
        { "ДоходПолученныйОтПродажиГаража", () => new ДоходПолученныйОтПродажиГаража() },
        { "ДоходПолученныйОтПродажиДолиВУставномКапитале", () => new ДоходПолученныйОтПродажиДолиВУставномКапитале() },
        { "ДоходПолученныйОтПродажиЖилогоДома", () => new ДоходПолученныйОтПродажиЖилогоДома() },
        { "ДоходПолученныйОтПродажиЖилогоДомаСУчастком", () => new ДоходПолученныйОтПродажиЖилогоДомаСУчастком() },
        { "ДоходПолученныйОтПродажиЗемельногоУчастка", () => new ДоходПолученныйОтПродажиЗемельногоУчастка() },

        // старый вариант
        { "ДоходПолученныйОтПродажиИногоИмущества", () => new ДоходПолученныйОтПродажиИногоИмущества() },
        { "ДоходПолученныйОтПродажиИногоНедвижимогоИмущества", () => new ДоходПолученныйОтПродажиИногоНедвижимогоИмущества() },
        { "ДоходПолученныйОтПродажиНедвижимогоИмущества", () => new ДоходПолученныйОтПродажиИногоНедвижимогоИмущества() },

        { "ДоходПолученныйОтПродажиКвартиры", () => new ДоходПолученныйОтПродажиКвартиры() },
        { "ДоходПолученныйОтПродажиТранспортногоСредства", () => new ДоходПолученныйОтПродажиТранспортногоСредства() },
        { "ДоходПолученныйОтПродажиЦенныхБумаг", () => new ДоходПолученныйОтПродажиЦенныхБумаг() },

        { "ДоходПолученныйОтПродажиИмущества", () => new ДоходПолученныйОтПродажиИмущества() },

        { "ДоходПолученныйОтПродажи_ЦифровыхФинансовыхАктивов", () => new ДоходПолученныйОтПродажиЦифровыхФинансовыхАктивов() },
        { "ДоходПолученныйОтПродажи_ЦифровыхПрав", () => new ДоходПолученныйОтПродажиЦифровыхПрав() },
        { "ДоходПолученныйОтПродажи_УтилитарныхЦифровыхПрав", () => new ДоходПолученныйОтПродажиУтилитарныхЦифровыхПрав() },
        { "ДоходПолученныйОтПродажи_ЦифровойВалюты", () => new ДоходПолученныйОтПродажиЦифровойВалюты() }
            }, element, incomingName);

    /// <summary>
    /// Main income kinds chosen by the ВидДохода value; the map is rebuilt on each call, so every
    /// lookup produces a fresh instance.
    /// </summary>
    private Доход ConvertОсновнойДоход(XsbEntity element, string incomingName) =>
            ReadComplexObjectFromFactoryMethod<Доход>(
            new Dictionary<string, Func<Доход>>
            {
                { "ИнойДоход", () => new ДоходИной() },
                { "ДоходПоОсновномуМестуРаботы", () => new ДоходПоОсновномуМестуРаботы() },
                { "ДоходОтПедагогическойИНаучнойДеятельности", () => new ДоходОтПедагогическойИНаучнойДеятельности() },
                { "ДоходОтИнойТворческойДеятельности", () => new ДоходОтИнойТворческойДеятельности() },
                { "ДоходОтВкладовВБанкахИИныхКредитныхОрганизациях", () => new ДоходОтВкладовВБанкахИИныхКредитныхОрганизациях() },
                { "ДоходОтЦенныхБумагИДолейУчастияВКоммерческихОрганизациях", () => new ДоходОтЦенныхБумагИДолейУчастияВКоммерческихОрганизациях()},
            }, element, incomingName);

    /// <summary>
    /// Chooses between the two digital-asset classes; unlike the income maps, no kind name is
    /// passed in, only the element itself.
    /// </summary>
    private ЦифровыеАктивы ConvertЦифровыеАктивы(XsbEntity element) =>
        this.ReadComplexObjectFromFactoryMethod<ЦифровыеАктивы>(
            new Dictionary<string, Func<ЦифровыеАктивы>>
            {
                { "Цифровые_финансовые_активы", () => new ЦифровыеФинансовыеАктивы() },
                { "Цифровые_иные_права", () => new ЦифровыеИныеПрава() },
            }, element);

    /// <summary>
    /// Overload with a collection: checks the section name, then types and fills each child in turn
    /// and appends it, in the same order as the source entities.
    /// </summary>
    private void ConvertЦифровыеАктивы(ICollection<ЦифровыеАктивы> collection, XsbEntity element, string name)
    {
        if (element.Name != name)
        {
            throw new XsbParserException($"Ожидался элемент: {name}, фактическое значение: {element.Name}");
        }

        foreach (var child in element.Items)
        {
            var item = this.ConvertЦифровыеАктивы(child);
            VisitInternal(item, child);

            collection.Add(item);
        }
    }
    #endregion
}
