/*
 * Fills income model nodes from XSB entities. Each Visit overload takes a node that already exists
 * and runs ReadCommonAttributes and ReadObsoletAttributes on it. It then passes ReadAttributes a
 * table that maps attribute names to lambdas, and each lambda writes a converted value into that
 * node's properties. The node is changed in place and returned as object, since
 * IModelNodeVisitor<object, object> requires that return type for every overload. The conversions
 * (decimal, string, uint, Собственность) and the nested Адрес or ТранспортноеСредство values come
 * from helpers on the visitor or on XsbEntity. The arg parameter is only used once, where it is
 * forwarded to the nested ТранспортноеСредство visit.
 */
using System;
using System.Collections.Generic;
using Norrivio.Xsb.Internal.Model;

namespace Norrivio.Xsb.Model.Visitors;

internal partial class DeserializeVisitor : IModelNodeVisitor<object, object>
{
    #region IModelNodeVisitor<object,object> Members

    /// <summary>
    /// Reads six type-specific attributes of ДоходПолученныйОтСдачиНедвижимогоИмуществаВАренду
    /// after the shared ones. Every overload below follows the same three steps and differs only in
    /// the entries of its table.
    /// </summary>
    public object Visit(ДоходПолученныйОтСдачиНедвижимогоИмуществаВАренду item, object arg)
    {
        // The two shared readers run before the type-specific table, in the same order in every
        // overload. A new income type should follow the same sequence.
        ReadCommonAttributes(item);
        ReadObsoletAttributes(item);
        // The collection initializer calls Add for each entry, so a repeated key throws
        // ArgumentException when the method runs, not when it compiles. A fresh table is built on
        // every call, and its lambdas capture item. For nested values the key is passed again as a
        // string to ReadAttributeAsComplexChild, so the key and that argument must change
        // together.
        ReadAttributes(new Dictionary<string, Action<XsbEntity>>
        {
            { "ВеличинаДохода", entity => { item.ВеличинаДохода = entity.ConvertToDecimal(); } },
            { "МестонахождениеИмущества", entity => item.МестонахождениеИмущества = ReadAttributeAsComplexChild<Адрес>(entity, "МестонахождениеИмущества") },
            { "Собственность", entity => { item.Собственность = ConvertСобственность(entity); } },
            { "Площадь", entity => { item.Площадь = entity.ConvertToDecimal(); } },
            { "НаименованиеНедвижимогоИмущества", entity => { item.НаименованиеНедвижимогоИмущества = entity.ConvertToString(); } },
            { "Пояснения", entity => { item.Пояснения = entity.ConvertToString(); } }
        });

        // Returns the same instance it received, now populated. A caller that ignores the result
        // still sees the changes.
        return item;
    }

    /// <summary>
    /// This table writes the usual income fields into item and also writes five attributes into
    /// item.ТранспортноеСредство instead of item itself. The key КатегорияДохода is mapped to the
    /// property ИнаяКатегорияДохода, not to a property with the same name.
    /// </summary>
    public object Visit(ДоходПолученныйОтСдачиТранспортногоСредстваВАренду item, object arg)
    {
        ReadCommonAttributes(item);
        ReadObsoletAttributes(item);
        // The five vehicle entries dereference item.ТранспортноеСредство when they run, so that
        // object must already exist. It can come from the item itself or from the
        // ТранспортноеСредство entry, which assigns a child read by ReadAttributeAsComplexChild.
        // ГодВыпуска goes through ConvertToUint, so the year is held unsigned.
        ReadAttributes(new Dictionary<string, Action<XsbEntity>>
        {
            { "ВеличинаДохода", entity => { item.ВеличинаДохода = entity.ConvertToDecimal(); } },
            { "Собственность", entity => { item.Собственность = ConvertСобственность(entity); } },
            { "КатегорияДохода", entity => { item.ИнаяКатегорияДохода = entity.ConvertToString(); } },
            { "ТранспортноеСредство", entity => item.ТранспортноеСредство = ReadAttributeAsComplexChild<ТранспортноеСредство>(entity, "ТранспортноеСредство") },
            { "НаименованиеТранспортногоСредства", entity => { item.ТранспортноеСредство.НаименованиеТранспортногоСредства = entity.ConvertToString(); } },
            { "МодельТранспортногоСредства", entity => { item.ТранспортноеСредство.МодельТранспортногоСредства = entity.ConvertToString(); } },
            { "МаркаТранспортногоСредства", entity => { item.ТранспортноеСредство.МаркаТранспортногоСредства = entity.ConvertToString(); } },
            { "ГодВыпуска", entity => { item.ТранспортноеСредство.ГодВыпуска = entity.ConvertToUint(); } },
            { "ВидТранспортногоСредства", entity => { item.ТранспортноеСредство.ВидТранспортногоСредства = entity.ConvertToString(); } }
        });

        return item;
    }

    /// <summary>
    /// Four entries: ВеличинаДохода and Площадь as decimals, МестонахождениеИмущества as a nested
    /// Адрес, and Собственность through ConvertСобственность. The overloads for
    /// ДоходПолученныйОтПродажиЖилогоДома and ДоходПолученныйОтПродажиЗемельногоУчастка repeat this
    /// table.
    /// </summary>
    public object Visit(ДоходПолученныйОтПродажиГаража item, object arg)
    {
        ReadCommonAttributes(item);
        ReadObsoletAttributes(item);
        ReadAttributes(new Dictionary<string, Action<XsbEntity>>
        {
            { "ВеличинаДохода", entity => { item.ВеличинаДохода = entity.ConvertToDecimal(); } },
            { "МестонахождениеИмущества", entity => item.МестонахождениеИмущества = ReadAttributeAsComplexChild<Адрес>(entity, "МестонахождениеИмущества") },
            { "Собственность", entity => { item.Собственность = ConvertСобственность(entity); } },
            { "Площадь", entity => { item.Площадь = entity.ConvertToDecimal(); } }
        });

        return item;
    }

    /// <summary>
    /// РазмерДолиВУставномКапитале is read with ConvertToString, so the share size stays as text
    /// rather than a number. ЮридическийАдрес is read as a nested Адрес under its own key.
    /// </summary>
    public object Visit(ДоходПолученныйОтПродажиДолиВУставномКапитале item, object arg)
    {
        ReadCommonAttributes(item);
        ReadObsoletAttributes(item);
        ReadAttributes(new Dictionary<string, Action<XsbEntity>>
        {
            { "ВеличинаДохода", entity => { item.ВеличинаДохода = entity.ConvertToDecimal(); } },
            { "НаименованиеОрганизации", entity => { item.НаименованиеОрганизации = entity.ConvertToString(); } },
            { "ЮридическийАдрес", entity => item.ЮридическийАдрес = ReadAttributeAsComplexChild<Адрес>(entity, "ЮридическийАдрес") },
            { "РазмерДолиВУставномКапитале", entity => { item.РазмерДолиВУставномКапитале = entity.ConvertToString(); } },
            { "Собственность", entity => { item.Собственность = ConvertСобственность(entity); } }
        });

        return item;
    }

    /// <summary>
    /// Has the same entries as the ДоходПолученныйОтПродажиГаража overload. Each table is a
    /// separate literal, so editing one does not change the others.
    /// </summary>
    public object Visit(ДоходПолученныйОтПродажиЖилогоДома item, object arg)
    {
        ReadCommonAttributes(item);
        ReadObsoletAttributes(item);
        ReadAttributes(new Dictionary<string, Action<XsbEntity>>
        {
            { "ВеличинаДохода", entity => { item.ВеличинаДохода = entity.ConvertToDecimal(); } },
            { "МестонахождениеИмущества", entity => item.МестонахождениеИмущества = ReadAttributeAsComplexChild<Адрес>(entity, "МестонахождениеИмущества") },
            { "Собственность", entity => { item.Собственность = ConvertСобственность(entity); } },
            { "Площадь", entity => { item.Площадь = entity.ConvertToDecimal(); } }
        });

        return item;
    }

    /// <summary>
    /// Starts from the same four entries as the garage and house tables and adds Пояснения and
    /// НаименованиеНедвижимогоИмущества, both read as strings.
    /// </summary>
    public object Visit(ДоходПолученныйОтПродажиЖилогоДомаСУчастком item, object arg)
    {
        ReadCommonAttributes(item);
        ReadObsoletAttributes(item);
        ReadAttributes(new Dictionary<string, Action<XsbEntity>>
        {
            { "ВеличинаДохода", entity => { item.ВеличинаДохода = entity.ConvertToDecimal(); } },
            { "МестонахождениеИмущества", entity => item.МестонахождениеИмущества = ReadAttributeAsComplexChild<Адрес>(entity, "МестонахождениеИмущества") },
            { "Собственность", entity => { item.Собственность = ConvertСобственность(entity); } },
            { "Площадь", entity => { item.Площадь = entity.ConvertToDecimal(); } },
            { "Пояснения", entity => { item.Пояснения = entity.ConvertToString(); } },
            { "НаименованиеНедвижимогоИмущества", entity => { item.НаименованиеНедвижимогоИмущества = entity.ConvertToString(); } }
        });

        return item;
    }

    /// <summary>
    /// Has the same four-entry table as the garage and house overloads.
    /// </summary>
    public object Visit(ДоходПолученныйОтПродажиЗемельногоУчастка item, object arg)
    {
        ReadCommonAttributes(item);
        ReadObsoletAttributes(item);
        ReadAttributes(new Dictionary<string, Action<XsbEntity>>
        {
            { "ВеличинаДохода", entity => { item.ВеличинаДохода = entity.ConvertToDecimal(); } },
            { "МестонахождениеИмущества", entity => item.МестонахождениеИмущества = ReadAttributeAsComplexChild<Адрес>(entity, "МестонахождениеИмущества") },
            { "Собственность", entity => { item.Собственность = ConvertСобственность(entity); } },
            { "Площадь", entity => { item.Площадь = entity.ConvertToDecimal(); } }
        });

        return item;
    }

    /// <summary>
    /// Has only three entries; no address or area is read, and НаименованиеИмущества is a plain
    /// string. The ДоходПолученныйОтПродажиИмущества overload at the end uses an identical table.
    /// </summary>
    public object Visit(ДоходПолученныйОтПродажиИногоИмущества item, object arg)
    {
        ReadCommonAttributes(item);
        ReadObsoletAttributes(item);
        ReadAttributes(new Dictionary<string, Action<XsbEntity>>
        {
            { "ВеличинаДохода", entity => { item.ВеличинаДохода = entity.ConvertToDecimal(); } },
            { "НаименованиеИмущества", entity => { item.НаименованиеИмущества = entity.ConvertToString(); } },
            { "Собственность", entity => { item.Собственность = ConvertСобственность(entity); } }
        });

        return item;
    }

    /// <summary>
    /// Has the same six entries as the property-rental table, listed in a different order. Order
    /// inside the initializer does not affect lookups by key.
    /// </summary>
    public object Visit(ДоходПолученныйОтПродажиИногоНедвижимогоИмущества item, object arg)
    {
        ReadCommonAttributes(item);
        ReadObsoletAttributes(item);
        ReadAttributes(new Dictionary<string, Action<XsbEntity>>
        {
            { "ВеличинаДохода", entity => { item.ВеличинаДохода = entity.ConvertToDecimal(); } },
            { "НаименованиеНедвижимогоИмущества", entity => { item.НаименованиеНедвижимогоИмущества = entity.ConvertToString(); } },
            { "МестонахождениеИмущества", entity => item.МестонахождениеИмущества = ReadAttributeAsComplexChild<Адрес>(entity, "МестонахождениеИмущества") },
            { "Собственность", entity => { item.Собственность = ConvertСобственность(entity); } },
            { "Площадь", entity => { item.Площадь = entity.ConvertToDecimal(); } },
            { "Пояснения", entity => { item.Пояснения = entity.ConvertToString(); } }
        });

        return item;
    }

    /// <summary>
    /// Has the same six entries as the preceding overload for
    /// ДоходПолученныйОтПродажиИногоНедвижимогоИмущества.
    /// </summary>
    public object Visit(ДоходПолученныйОтПродажиКвартиры item, object arg)
    {
        ReadCommonAttributes(item);
        ReadObsoletAttributes(item);
        ReadAttributes(new Dictionary<string, Action<XsbEntity>>
        {
            { "ВеличинаДохода", entity => { item.ВеличинаДохода = entity.ConvertToDecimal(); } },
            { "НаименованиеНедвижимогоИмущества", entity => { item.НаименованиеНедвижимогоИмущества = entity.ConvertToString(); } },
            { "МестонахождениеИмущества", entity => item.МестонахождениеИмущества = ReadAttributeAsComplexChild<Адрес>(entity, "МестонахождениеИмущества") },
            { "Собственность", entity => { item.Собственность = ConvertСобственность(entity); } },
            { "Площадь", entity => { item.Площадь = entity.ConvertToDecimal(); } },
            { "Пояснения", entity => { item.Пояснения = entity.ConvertToString(); } }
        });

        return item;
    }

    /// <summary>
    /// Unlike the vehicle-rental overload, this table holds no vehicle entries. The nested
    /// ТранспортноеСредство is handed to its own Visit overload before the income attributes are
    /// read.
    /// </summary>
    public object Visit(ДоходПолученныйОтПродажиТранспортногоСредства item, object arg)
    {
        ReadCommonAttributes(item);
        ReadObsoletAttributes(item);
        // The return value of this call is discarded, so it matters only for what it does to the
        // existing item.ТранспортноеСредство object. arg is passed on unchanged.
        Visit(item.ТранспортноеСредство, arg);
        // As in the rental overload, the key КатегорияДохода writes the property
        // ИнаяКатегорияДохода.
        ReadAttributes(new Dictionary<string, Action<XsbEntity>>
        {
            { "ВеличинаДохода", entity => { item.ВеличинаДохода = entity.ConvertToDecimal(); } },
            { "КатегорияДохода", entity => item.ИнаяКатегорияДохода = entity.ConvertToString() },
            { "Собственность", entity => { item.Собственность = ConvertСобственность(entity); } }
        });

        return item;
    }

    /// <summary>
    /// Matches the table for ДоходПолученныйОтПродажиДолиВУставномКапитале, with
    /// НаименованиеЦенныхБумаг in place of РазмерДолиВУставномКапитале.
    /// </summary>
    public object Visit(ДоходПолученныйОтПродажиЦенныхБумаг item, object arg)
    {
        ReadCommonAttributes(item);
        ReadObsoletAttributes(item);
        ReadAttributes(new Dictionary<string, Action<XsbEntity>>
        {
            { "ВеличинаДохода", entity => { item.ВеличинаДохода = entity.ConvertToDecimal(); } },
            { "НаименованиеОрганизации", entity => { item.НаименованиеОрганизации = entity.ConvertToString(); } },
            { "ЮридическийАдрес", entity => item.ЮридическийАдрес = ReadAttributeAsComplexChild<Адрес>(entity, "ЮридическийАдрес") },
            { "НаименованиеЦенныхБумаг", entity => { item.НаименованиеЦенныхБумаг = entity.ConvertToString(); } },
            { "Собственность", entity => { item.Собственность = ConvertСобственность(entity); } }
        });

        return item;
    }

    /// <summary>
    /// This overload and the next five read only ВеличинаДохода after the shared attributes. Any
    /// other property of these nodes is set here only if ReadCommonAttributes or
    /// ReadObsoletAttributes sets it.
    /// </summary>
    public object Visit(ДоходОтВкладовВБанкахИИныхКредитныхОрганизациях item, object arg)
    {
        ReadCommonAttributes(item);
        ReadObsoletAttributes(item);
        ReadAttributes(new Dictionary<string, Action<XsbEntity>>
        {
            { "ВеличинаДохода", entity => { item.ВеличинаДохода = entity.ConvertToDecimal(); } }
        });

        return item;
    }

    /// <summary>
    /// Has the same single ВеличинаДохода entry as the bank-deposit overload.
    /// </summary>
    public object Visit(ДоходОтИнойТворческойДеятельности item, object arg)
    {
        ReadCommonAttributes(item);
        ReadObsoletAttributes(item);
        ReadAttributes(new Dictionary<string, Action<XsbEntity>>
        {
            { "ВеличинаДохода", entity => { item.ВеличинаДохода = entity.ConvertToDecimal(); } }
        });

        return item;
    }

    /// <summary>
    /// Has the same single ВеличинаДохода entry; the value is converted with ConvertToDecimal.
    /// </summary>
    public object Visit(ДоходОтПедагогическойИНаучнойДеятельности item, object arg)
    {
        ReadCommonAttributes(item);
        ReadObsoletAttributes(item);
        ReadAttributes(new Dictionary<string, Action<XsbEntity>>
        {
            { "ВеличинаДохода", entity => { item.ВеличинаДохода = entity.ConvertToDecimal(); } }
        });

        return item;
    }

    /// <summary>
    /// Has the same single-entry table. The organization name and address read by the
    /// securities-sale overload are not read for this type.
    /// </summary>
    public object Visit(ДоходОтЦенныхБумагИДолейУчастияВКоммерческихОрганизациях item, object arg)
    {
        ReadCommonAttributes(item);
        ReadObsoletAttributes(item);
        ReadAttributes(new Dictionary<string, Action<XsbEntity>>
        {
            { "ВеличинаДохода", entity => { item.ВеличинаДохода = entity.ConvertToDecimal(); } }
        });

        return item;
    }

    /// <summary>
    /// Has the same single ВеличинаДохода entry as the other one-field income types.
    /// </summary>
    public object Visit(ДоходПоОсновномуМестуРаботы item, object arg)
    {
        ReadCommonAttributes(item);
        ReadObsoletAttributes(item);
        ReadAttributes(new Dictionary<string, Action<XsbEntity>>
        {
            { "ВеличинаДохода", entity => { item.ВеличинаДохода = entity.ConvertToDecimal(); } }
        });

        return item;
    }

    /// <summary>
    /// Has the same single-entry table. Apart from the shared attributes, ВеличинаДохода is the
    /// only value read here.
    /// </summary>
    public object Visit(ДоходИной item, object arg)
    {
        ReadCommonAttributes(item);
        ReadObsoletAttributes(item);
        ReadAttributes(new Dictionary<string, Action<XsbEntity>>
        {
            { "ВеличинаДохода", entity => { item.ВеличинаДохода = entity.ConvertToDecimal(); } }
        });

        return item;
    }

    /// <summary>
    /// Has the same three entries as the ДоходПолученныйОтПродажиИногоИмущества overload.
    /// </summary>
    public object Visit(ДоходПолученныйОтПродажиИмущества item, object arg)
    {
        ReadCommonAttributes(item);
        ReadObsoletAttributes(item);
        ReadAttributes(new Dictionary<string, Action<XsbEntity>>
        {
            { "ВеличинаДохода", entity => { item.ВеличинаДохода = entity.ConvertToDecimal(); } },
            { "НаименованиеИмущества", entity => { item.НаименованиеИмущества = entity.ConvertToString(); } },
            { "Собственность", entity => { item.Собственность = ConvertСобственность(entity); } }
        });

        return item;
    }

    #endregion
}
