/*
 * Decides whether two model trees hold the same values by double dispatch. Each Visit overload
 * takes the left node with its concrete type and the right node as EntityModel, and casts the
 * right node to the same type with as. It then joins field comparisons with short-circuit &&.
 * Nested model nodes go through ComplexEquals, which settles null and identity with
 * PrepareEquality and otherwise calls Accept on the left node, so the overload for its runtime
 * type runs next. Lists of ИсточникСредств and СубъектПрава go to the comparer built in the
 * constructor, which is given this same visitor. The comparer field is the only state, and no
 * overload changes either tree.
 */
using System.Collections.Generic;
using Norrivio.Xsb.Utils;

namespace Norrivio.Xsb.Model.Visitors;

/// <summary>
/// An overload returns true only when the right operand, cast to the left operand's type, matches
/// it on each field named in that overload's expression. Properties not named there play no part,
/// so a property added to a model type is ignored here until its expression is extended. Because
/// the overload is chosen by the left operand's type, a right operand of a derived type passes the
/// as cast and is compared only on the left type's fields.
/// </summary>
public class EqualityVisitor : IModelNodeVisitor<EntityModel, bool>
{
    /// <summary>
    /// Sequence comparer used by both AreEqual overloads; its element checks come back into this
    /// visitor because the constructor hands it this instance. It is typed over
    /// IEnumerable&lt;EntityModel&gt;, which accepts IEnumerable&lt;ИсточникСредств&gt; and
    /// IEnumerable&lt;СубъектПрава&gt; through the covariance of IEnumerable&lt;out T&gt;. That
    /// conversion only compiles when those element types are reference types assignable to
    /// EntityModel.
    /// </summary>
    private readonly IEqualityComparer<IEnumerable<EntityModel>> _comparer;

    public EqualityVisitor()
    {
        // Passing this ties the comparer to this instance, so checks inside sequence comparisons
        // use the same overloads as the rest of the walk. The field is assigned before the
        // constructor returns, so every Visit call sees it set.
        _comparer = new EntityMultiSetComparer(this);
    }

    /// <summary>
    /// Most overloads below share this shape. The as cast turns a right operand of an unrelated
    /// type into null, PrepareEquality settles null and same-reference pairs, and only a null
    /// answer leads to the field-by-field check. For example, if other is a node whose type is not
    /// ДругойДокумент or derived from it, element2 is null, PrepareEquality returns false for a
    /// non-null element1, and no field is read.
    /// </summary>
    public bool Visit(ДругойДокумент element1, EntityModel other)
    {
        var element2 = other as ДругойДокумент;
        // A non-null answer ends the method. True means both sides are null or are one object;
        // false means exactly one side is null, which includes the case where the cast of other
        // failed.
        var answer = PrepareEquality(element1, element2);
        if (answer != null)
        {
            return answer.Value;
        }

        // string.Equals on two strings compares ordinally and case-sensitively, treats two nulls
        // as equal and one null as unequal, so "abc" and "ABC" differ while two absent Отчество
        // values match. The static object.Equals used for the non-string fields has the same null
        // rules and otherwise calls the left value's own Equals. A value-type field is boxed for
        // that call.
        return string.Equals(element1.Фамилия, element2.Фамилия) &&
               string.Equals(element1.Имя, element2.Имя) &&
               string.Equals(element1.Отчество, element2.Отчество) &&
               Equals(element1.ДатаРождения, element2.ДатаРождения) &&
               Equals(element1.Пол, element2.Пол) && Equals(element1.ДокументId, element2.ДокументId) &&
               string.Equals(element1.Тип, element2.Тип) &&
               Equals(element1.ОтчествоОтсутствует, element2.ОтчествоОтсутствует) &&
               string.Equals(element1.Серия, element2.Серия) &&
               string.Equals(element1.Номер, element2.Номер) && Equals(element1.ДатаВыдачи, element2.ДатаВыдачи) &&
               string.Equals(element1.ОрганВыдавшийДокумент, element2.ОрганВыдавшийДокумент) &&
               string.Equals(element1.Примечание, element2.Примечание);
    }

    /// <summary>
    /// Паспорт is checked on the same fields as ДругойДокумент, in the same order, except
    /// Примечание, which this expression does not read.
    /// </summary>
    public bool Visit(Паспорт element1, EntityModel other)
    {
        var element2 = other as Паспорт;
        var answer = PrepareEquality(element1, element2);
        if (answer != null)
        {
            return answer.Value;
        }

        // The && chain stops at the first field that differs. If Фамилия differs, Имя and every
        // later field are never read, and the result is false.
        return string.Equals(element1.Фамилия, element2.Фамилия) &&
               string.Equals(element1.Имя, element2.Имя) &&
               string.Equals(element1.Отчество, element2.Отчество) &&
               Equals(element1.ДатаРождения, element2.ДатаРождения) &&
               Equals(element1.Пол, element2.Пол) && Equals(element1.ДокументId, element2.ДокументId) &&
               string.Equals(element1.Тип, element2.Тип) &&
               Equals(element1.ОтчествоОтсутствует, element2.ОтчествоОтсутствует) &&
               string.Equals(element1.Серия, element2.Серия) &&
               string.Equals(element1.Номер, element2.Номер) && Equals(element1.ДатаВыдачи, element2.ДатаВыдачи) &&
               string.Equals(element1.ОрганВыдавшийДокумент, element2.ОрганВыдавшийДокумент);
    }

    /// <summary>
    /// ИностранныйДокумент uses the ДругойДокумент field list and appends Страна, so two nodes that
    /// differ only in Страна compare as unequal here.
    /// </summary>
    public bool Visit(ИностранныйДокумент element1, EntityModel other)
    {
        var element2 = other as ИностранныйДокумент;
        var answer = PrepareEquality(element1, element2);
        if (answer != null)
        {
            return answer.Value;
        }

        return string.Equals(element1.Фамилия, element2.Фамилия) &&
               string.Equals(element1.Имя, element2.Имя) &&
               string.Equals(element1.Отчество, element2.Отчество) &&
               Equals(element1.ДатаРождения, element2.ДатаРождения) &&
               Equals(element1.Пол, element2.Пол) && Equals(element1.ДокументId, element2.ДокументId) &&
               string.Equals(element1.Тип, element2.Тип) &&
               Equals(element1.ОтчествоОтсутствует, element2.ОтчествоОтсутствует) &&
               string.Equals(element1.Серия, element2.Серия) &&
               string.Equals(element1.Номер, element2.Номер) && Equals(element1.ДатаВыдачи, element2.ДатаВыдачи) &&
               string.Equals(element1.ОрганВыдавшийДокумент, element2.ОрганВыдавшийДокумент) &&
               string.Equals(element1.Примечание, element2.Примечание) && string.Equals(element1.Страна, element2.Страна);
    }

    /// <summary>
    /// СвидетельствоОРождении is checked on the same field list as Паспорт, without Примечание.
    /// </summary>
    public bool Visit(СвидетельствоОРождении element1, EntityModel other)
    {
        var element2 = other as СвидетельствоОРождении;
        var answer = PrepareEquality(element1, element2);
        if (answer != null)
        {
            return answer.Value;
        }

        return string.Equals(element1.Фамилия, element2.Фамилия) &&
               string.Equals(element1.Имя, element2.Имя) &&
               string.Equals(element1.Отчество, element2.Отчество) &&
               Equals(element1.ДатаРождения, element2.ДатаРождения) &&
               Equals(element1.Пол, element2.Пол) && Equals(element1.ДокументId, element2.ДокументId) &&
               string.Equals(element1.Тип, element2.Тип) &&
               Equals(element1.ОтчествоОтсутствует, element2.ОтчествоОтсутствует) &&
               string.Equals(element1.Серия, element2.Серия) &&
               string.Equals(element1.Номер, element2.Номер) && Equals(element1.ДатаВыдачи, element2.ДатаВыдачи) &&
               string.Equals(element1.ОрганВыдавшийДокумент, element2.ОрганВыдавшийДокумент);
    }

    /// <summary>
    /// Регистрация, ФактическоеПроживание and МестоРаботы are passed straight to Visit rather than
    /// through ComplexEquals. For those three, the overload is picked at compile time from the
    /// declared property types instead of from the runtime type of the values. Each such overload
    /// handles its own null cases.
    /// </summary>
    public bool Visit(ЛичныеДанные element1, EntityModel other)
    {
        var element2 = other as ЛичныеДанные;
        var answer = PrepareEquality(element1, element2);
        if (answer != null)
        {
            return answer.Value;
        }

        // The document is compared through ComplexEquals, so the overload follows the runtime type of
        // the first entry's document. Nulls are settled there first: two missing documents match,
        // and a document missing on only one side yields false.
        return ComplexEquals(element1.ДокументУдостоверяющийЛичность, element2.ДокументУдостоверяющийЛичность) &&
               Visit(element1.Регистрация, element2.Регистрация) &&
               Visit(element1.ФактическоеПроживание, element2.ФактическоеПроживание) &&
               Visit(element1.МестоРаботы, element2.МестоРаботы) &&
               string.Equals(element1.СНИЛС, element2.СНИЛС);
    }

    /// <summary>
    /// Five fields are compared with ordinal string.Equals. Reached from ЛичныеДанные with two null
    /// МестоРаботы values, PrepareEquality answers true and none of these fields is read.
    /// </summary>
    public bool Visit(МестоРаботы element1, EntityModel other)
    {
        var element2 = other as МестоРаботы;
        var answer = PrepareEquality(element1, element2);
        if (answer != null)
        {
            return answer.Value;
        }

        return string.Equals(element1.Имеется, element2.Имеется) &&
               string.Equals(element1.НазваниеОрганизации, element2.НазваниеОрганизации) &&
               string.Equals(element1.Должность, element2.Должность) &&
               string.Equals(element1.ДолжностьПретендуемая, element2.ДолжностьПретендуемая) &&
               string.Equals(element1.РодЗанятий, element2.РодЗанятий);
    }

    /// <summary>
    /// ВеличинаДохода goes through object.Equals, while ДатаРождения uses ==. If ДатаРождения is a
    /// nullable value, == gives true for two nulls and false when only one side has a value, which
    /// matches the null rule of the other checks.
    /// </summary>
    public bool Visit(ДоходПолученныйВПорядкеДарения item1, EntityModel other)
    {
        var item2 = other as ДоходПолученныйВПорядкеДарения;
        var answer = PrepareEquality(item1, item2);
        if (answer != null)
        {
            return answer.Value;
        }

        return Equals(item1.ВеличинаДохода, item2.ВеличинаДохода) && string.Equals(item1.Наименование, item2.Наименование) && string.Equals(item1.КатегорияДохода, item2.КатегорияДохода) && string.Equals(item1.ТипДохода, item2.ТипДохода) && string.Equals(item1.Имя, item2.Имя) && item1.ДатаРождения == item2.ДатаРождения && string.Equals(item1.Пояснения, item2.Пояснения);
    }

    /// <summary>
    /// Same seven fields, in the same order, as the ДоходПолученныйВПорядкеДарения overload.
    /// </summary>
    public bool Visit(ДоходПолученныйВПорядкеНаследования item1, EntityModel other)
    {
        var item2 = other as ДоходПолученныйВПорядкеНаследования;
        var answer = PrepareEquality(item1, item2);
        if (answer != null)
        {
            return answer.Value;
        }

        return Equals(item1.ВеличинаДохода, item2.ВеличинаДохода) && string.Equals(item1.Наименование, item2.Наименование) && string.Equals(item1.КатегорияДохода, item2.КатегорияДохода) && string.Equals(item1.ТипДохода, item2.ТипДохода) && string.Equals(item1.Имя, item2.Имя) && item1.ДатаРождения == item2.ДатаРождения && string.Equals(item1.Пояснения, item2.Пояснения);
    }

    /// <summary>
    /// Extends the seven-field list with ВидДохода, compared through object.Equals and placed after
    /// ТипДохода.
    /// </summary>
    public bool Visit(ДоходПолученныйОтФизическогоЛицаИной item1, EntityModel other)
    {
        var item2 = other as ДоходПолученныйОтФизическогоЛицаИной;
        var answer = PrepareEquality(item1, item2);
        if (answer != null)
        {
            return answer.Value;
        }

        return Equals(item1.ВеличинаДохода, item2.ВеличинаДохода) && string.Equals(item1.Наименование, item2.Наименование) && string.Equals(item1.КатегорияДохода, item2.КатегорияДохода) && string.Equals(item1.ТипДохода, item2.ТипДохода) && Equals(item1.ВидДохода, item2.ВидДохода) && string.Equals(item1.Имя, item2.Имя) && item1.ДатаРождения == item2.ДатаРождения && string.Equals(item1.Пояснения, item2.Пояснения);
    }

    /// <summary>
    /// Same eight fields, in the same order, as the ДоходПолученныйОтФизическогоЛицаИной overload.
    /// </summary>
    public bool Visit(ДоходИнойПрочее item1, EntityModel other)
    {
        var item2 = other as ДоходИнойПрочее;
        var answer = PrepareEquality(item1, item2);
        if (answer != null)
        {
            return answer.Value;
        }

        return Equals(item1.ВеличинаДохода, item2.ВеличинаДохода) && string.Equals(item1.Наименование, item2.Наименование) && string.Equals(item1.КатегорияДохода, item2.КатегорияДохода) && string.Equals(item1.ТипДохода, item2.ТипДохода) && Equals(item1.ВидДохода, item2.ВидДохода) && string.Equals(item1.Имя, item2.Имя) && item1.ДатаРождения == item2.ДатаРождения && string.Equals(item1.Пояснения, item2.Пояснения);

    }

    /// <summary>
    /// Собственность goes through ComplexEquals. Once nulls are settled, the overload for the
    /// value's runtime type runs and continues into that node's own nested Имущество and ИныеЛица
    /// checks. Because it is the last operand, that deeper walk runs only after all four base
    /// fields and НаименованиеИмущества match.
    /// </summary>
    public bool Visit(ДоходПолученныйОтСдачиИмуществаВАренду item1, EntityModel other)
    {
        var item2 = other as ДоходПолученныйОтСдачиИмуществаВАренду;
        var answer = PrepareEquality(item1, item2);
        if (answer != null)
        {
            return answer.Value;
        }

        return Equals(item1.ВеличинаДохода, item2.ВеличинаДохода) && string.Equals(item1.Наименование, item2.Наименование) && string.Equals(item1.КатегорияДохода, item2.КатегорияДохода) && string.Equals(item1.ТипДохода, item2.ТипДохода) && string.Equals(item1.НаименованиеИмущества, item2.НаименованиеИмущества) && ComplexEquals(item1.Собственность, item2.Собственность);
    }

    /// <summary>
    /// Two nested nodes go through ComplexEquals, and then Площадь is compared with ==. If both
    /// Собственность values are null, ComplexEquals gives true and the chain moves on to
    /// МестонахождениеИмущества. If only one is null, the result is false at that point and Площадь
    /// is never compared.
    /// </summary>
    public bool Visit(ДоходПолученныйОтСдачиКвартирыВАренду item1, EntityModel other)
    {
        var item2 = other as ДоходПолученныйОтСдачиКвартирыВАренду;
        var answer = PrepareEquality(item1, item2);
        if (answer != null)
        {
            return answer.Value;
        }

        return Equals(item1.ВеличинаДохода, item2.ВеличинаДохода) && string.Equals(item1.Наименование, item2.Наименование) && string.Equals(item1.КатегорияДохода, item2.КатегорияДохода) && string.Equals(item1.ТипДохода, item2.ТипДохода) && string.Equals(item1.Пояснения, item2.Пояснения) && string.Equals(item1.НаименованиеНедвижимогоИмущества, item2.НаименованиеНедвижимогоИмущества) && ComplexEquals(item1.Собственность, item2.Собственность) && ComplexEquals(item1.МестонахождениеИмущества, item2.МестонахождениеИмущества) && item1.Площадь == item2.Площадь;
    }

    /// <summary>
    /// Same fields as the ДоходПолученныйОтСдачиКвартирыВАренду overload, with Пояснения moved to
    /// the end. The order only changes where evaluation stops on a mismatch, not the result.
    /// </summary>
    public bool Visit(ДоходПолученныйОтСдачиНедвижимогоИмуществаВАренду item1, EntityModel other)
    {
        var item2 = other as ДоходПолученныйОтСдачиНедвижимогоИмуществаВАренду;
        var answer = PrepareEquality(item1, item2);
        if (answer != null)
        {
            return answer.Value;
        }

        return Equals(item1.ВеличинаДохода, item2.ВеличинаДохода) && string.Equals(item1.Наименование, item2.Наименование) && string.Equals(item1.КатегорияДохода, item2.КатегорияДохода) && string.Equals(item1.ТипДохода, item2.ТипДохода) && string.Equals(item1.НаименованиеНедвижимогоИмущества, item2.НаименованиеНедвижимогоИмущества) && ComplexEquals(item1.Собственность, item2.Собственность) && ComplexEquals(item1.МестонахождениеИмущества, item2.МестонахождениеИмущества) && item1.Площадь == item2.Площадь && string.Equals(item1.Пояснения, item2.Пояснения);
    }

    /// <summary>
    /// After the four base fields, both the Собственность node and the ТранспортноеСредство node
    /// are compared through ComplexEquals. Each is dispatched by its runtime type via Accept.
    /// </summary>
    public bool Visit(ДоходПолученныйОтСдачиТранспортногоСредстваВАренду item1, EntityModel other)
    {
        var item2 = other as ДоходПолученныйОтСдачиТранспортногоСредстваВАренду;
        var answer = PrepareEquality(item1, item2);
        if (answer != null)
        {
            return answer.Value;
        }

        return Equals(item1.ВеличинаДохода, item2.ВеличинаДохода) && string.Equals(item1.Наименование, item2.Наименование) && string.Equals(item1.КатегорияДохода, item2.КатегорияДохода) && string.Equals(item1.ТипДохода, item2.ТипДохода) && ComplexEquals(item1.Собственность, item2.Собственность) && ComplexEquals(item1.ТранспортноеСредство, item2.ТранспортноеСредство);
    }

    /// <summary>
    /// Same nine fields, in the same order, as the ДоходПолученныйОтСдачиКвартирыВАренду overload.
    /// </summary>
    public bool Visit(ДоходПолученныйОтПродажиГаража item1, EntityModel other)
    {
        var item2 = other as ДоходПолученныйОтПродажиГаража;
        var answer = PrepareEquality(item1, item2);
        if (answer != null)
        {
            return answer.Value;
        }

        return Equals(item1.ВеличинаДохода, item2.ВеличинаДохода) && string.Equals(item1.Наименование, item2.Наименование) && string.Equals(item1.КатегорияДохода, item2.КатегорияДохода) && string.Equals(item1.ТипДохода, item2.ТипДохода) && string.Equals(item1.Пояснения, item2.Пояснения) && string.Equals(item1.НаименованиеНедвижимогоИмущества, item2.НаименованиеНедвижимогоИмущества) && ComplexEquals(item1.Собственность, item2.Собственность) && ComplexEquals(item1.МестонахождениеИмущества, item2.МестонахождениеИмущества) && item1.Площадь == item2.Площадь;
    }

    /// <summary>
    /// Two nested nodes take part: Собственность and ЮридическийАдрес, both through ComplexEquals.
    /// РазмерДолиВУставномКапитале is the last check and is reached only when everything before it
    /// matches.
    /// </summary>
    public bool Visit(ДоходПолученныйОтПродажиДолиВУставномКапитале item1, EntityModel other)
    {
        var item2 = other as ДоходПолученныйОтПродажиДолиВУставномКапитале;
        var answer = PrepareEquality(item1, item2);
        if (answer != null)
        {
            return answer.Value;
        }

        return Equals(item1.ВеличинаДохода, item2.ВеличинаДохода) && string.Equals(item1.Наименование, item2.Наименование) && string.Equals(item1.ТипДохода, item2.ТипДохода) && string.Equals(item1.КатегорияДохода, item2.КатегорияДохода) && string.Equals(item1.НаименованиеОрганизации, item2.НаименованиеОрганизации) && ComplexEquals(item1.Собственность, item2.Собственность) && ComplexEquals(item1.ЮридическийАдрес, item2.ЮридическийАдрес) && string.Equals(item1.РазмерДолиВУставномКапитале, item2.РазмерДолиВУставномКапитале);
    }

    /// <summary>
    /// Same nine fields, in the same order, as the ДоходПолученныйОтПродажиГаража overload.
    /// </summary>
    public bool Visit(ДоходПолученныйОтПродажиЖилогоДома item1, EntityModel other)
    {
        var item2 = other as ДоходПолученныйОтПродажиЖилогоДома;
        var answer = PrepareEquality(item1, item2);
        if (answer != null)
        {
            return answer.Value;
        }

        return Equals(item1.ВеличинаДохода, item2.ВеличинаДохода) && string.Equals(item1.Наименование, item2.Наименование) && string.Equals(item1.КатегорияДохода, item2.КатегорияДохода) && string.Equals(item1.ТипДохода, item2.ТипДохода) && string.Equals(item1.Пояснения, item2.Пояснения) && string.Equals(item1.НаименованиеНедвижимогоИмущества, item2.НаименованиеНедвижимогоИмущества) && ComplexEquals(item1.Собственность, item2.Собственность) && ComplexEquals(item1.МестонахождениеИмущества, item2.МестонахождениеИмущества) && item1.Площадь == item2.Площадь;
    }

    /// <summary>
    /// Same set of fields as ДоходПолученныйОтПродажиЖилогоДома, but the nested Собственность and
    /// МестонахождениеИмущества checks come before Пояснения and НаименованиеНедвижимогоИмущества.
    /// On a mismatch, the deeper walks have already run by the time the trailing strings are read.
    /// </summary>
    public bool Visit(ДоходПолученныйОтПродажиЖилогоДомаСУчастком item1, EntityModel other)
    {
        var item2 = other as ДоходПолученныйОтПродажиЖилогоДомаСУчастком;
        var answer = PrepareEquality(item1, item2);
        if (answer != null)
        {
            return answer.Value;
        }

        return Equals(item1.ВеличинаДохода, item2.ВеличинаДохода) && string.Equals(item1.Наименование, item2.Наименование) && string.Equals(item1.КатегорияДохода, item2.КатегорияДохода) && string.Equals(item1.ТипДохода, item2.ТипДохода) && ComplexEquals(item1.Собственность, item2.Собственность) && ComplexEquals(item1.МестонахождениеИмущества, item2.МестонахождениеИмущества) && item1.Площадь == item2.Площадь && string.Equals(item1.Пояснения, item2.Пояснения) && string.Equals(item1.НаименованиеНедвижимогоИмущества, item2.НаименованиеНедвижимогоИмущества);
    }

    /// <summary>
    /// Same nine fields, in the same order, as the ДоходПолученныйОтПродажиЖилогоДома overload.
    /// </summary>
    public bool Visit(ДоходПолученныйОтПродажиЗемельногоУчастка item1, EntityModel other)
    {
        var item2 = other as ДоходПолученныйОтПродажиЗемельногоУчастка;
        var answer = PrepareEquality(item1, item2);
        if (answer != null)
        {
            return answer.Value;
        }

        return Equals(item1.ВеличинаДохода, item2.ВеличинаДохода) && string.Equals(item1.Наименование, item2.Наименование) && string.Equals(item1.КатегорияДохода, item2.КатегорияДохода) && string.Equals(item1.ТипДохода, item2.ТипДохода) && string.Equals(item1.Пояснения, item2.Пояснения) && string.Equals(item1.НаименованиеНедвижимогоИмущества, item2.НаименованиеНедвижимогоИмущества) && ComplexEquals(item1.Собственность, item2.Собственность) && ComplexEquals(item1.МестонахождениеИмущества, item2.МестонахождениеИмущества) && item1.Площадь == item2.Площадь;
    }

    /// <summary>
    /// Same six fields as the ДоходПолученныйОтСдачиИмуществаВАренду overload: the four base
    /// fields, НаименованиеИмущества and the Собственность node.
    /// </summary>
    public bool Visit(ДоходПолученныйОтПродажиИногоИмущества item1, EntityModel other)
    {
        var item2 = other as ДоходПолученныйОтПродажиИногоИмущества;
        var answer = PrepareEquality(item1, item2);
        if (answer != null)
        {
            return answer.Value;
        }

        return Equals(item1.ВеличинаДохода, item2.ВеличинаДохода) && string.Equals(item1.Наименование, item2.Наименование) && string.Equals(item1.КатегорияДохода, item2.КатегорияДохода) && string.Equals(item1.ТипДохода, item2.ТипДохода) && string.Equals(item1.НаименованиеИмущества, item2.НаименованиеИмущества) && ComplexEquals(item1.Собственность, item2.Собственность);
    }

    /// <summary>
    /// Same fields as ДоходПолученныйОтСдачиНедвижимогоИмуществаВАренду, with Пояснения read last,
    /// after Площадь.
    /// </summary>
    public bool Visit(ДоходПолученныйОтПродажиИногоНедвижимогоИмущества item1, EntityModel other)
    {
        var item2 = other as ДоходПолученныйОтПродажиИногоНедвижимогоИмущества;
        var answer = PrepareEquality(item1, item2);
        if (answer != null)
        {
            return answer.Value;
        }

        return Equals(item1.ВеличинаДохода, item2.ВеличинаДохода) && string.Equals(item1.Наименование, item2.Наименование) && string.Equals(item1.КатегорияДохода, item2.КатегорияДохода) && string.Equals(item1.ТипДохода, item2.ТипДохода) && string.Equals(item1.НаименованиеНедвижимогоИмущества, item2.НаименованиеНедвижимогоИмущества) && ComplexEquals(item1.Собственность, item2.Собственность) && ComplexEquals(item1.МестонахождениеИмущества, item2.МестонахождениеИмущества) && item1.Площадь == item2.Площадь && string.Equals(item1.Пояснения, item2.Пояснения);
    }

    /// <summary>
    /// Here НаименованиеНедвижимогоИмущества and Пояснения are both read before the two nested
    /// nodes and Площадь.
    /// </summary>
    public bool Visit(ДоходПолученныйОтПродажиКвартиры item1, EntityModel other)
    {
        var item2 = other as ДоходПолученныйОтПродажиКвартиры;
        var answer = PrepareEquality(item1, item2);
        if (answer != null)
        {
            return answer.Value;
        }

        return Equals(item1.ВеличинаДохода, item2.ВеличинаДохода) && string.Equals(item1.Наименование, item2.Наименование) && string.Equals(item1.КатегорияДохода, item2.КатегорияДохода) && string.Equals(item1.ТипДохода, item2.ТипДохода) && string.Equals(item1.НаименованиеНедвижимогоИмущества, item2.НаименованиеНедвижимогоИмущества) && string.Equals(item1.Пояснения, item2.Пояснения) && ComplexEquals(item1.Собственность, item2.Собственность) && ComplexEquals(item1.МестонахождениеИмущества, item2.МестонахождениеИмущества) && item1.Площадь == item2.Площадь;
    }

    /// <summary>
    /// Same six fields as the ДоходПолученныйОтСдачиТранспортногоСредстваВАренду overload, ending
    /// with the Собственность and ТранспортноеСредство nodes.
    /// </summary>
    public bool Visit(ДоходПолученныйОтПродажиТранспортногоСредства item1, EntityModel other)
    {
        var item2 = other as ДоходПолученныйОтПродажиТранспортногоСредства;
        var answer = PrepareEquality(item1, item2);
        if (answer != null)
        {
            return answer.Value;
        }

        return Equals(item1.ВеличинаДохода, item2.ВеличинаДохода) && string.Equals(item1.Наименование, item2.Наименование) && string.Equals(item1.КатегорияДохода, item2.КатегорияДохода) && string.Equals(item1.ТипДохода, item2.ТипДохода) && ComplexEquals(item1.Собственность, item2.Собственность) && ComplexEquals(item1.ТранспортноеСредство, item2.ТранспортноеСредство);
    }

    /// <summary>
    /// Like the share-sale overload, the node's ЮридическийАдрес goes through ComplexEquals. Here
    /// it is checked before НаименованиеЦенныхБумаг, and Собственность is the last operand.
    /// </summary>
    public bool Visit(ДоходПолученныйОтПродажиЦенныхБумаг item1, EntityModel other)
    {
        var item2 = other as ДоходПолученныйОтПродажиЦенныхБумаг;
        var answer = PrepareEquality(item1, item2);
        if (answer != null)
        {
            return answer.Value;
        }

        return Equals(item1.ВеличинаДохода, item2.ВеличинаДохода) && string.Equals(item1.Наименование, item2.Наименование) && string.Equals(item1.ТипДохода, item2.ТипДохода) && string.Equals(item1.КатегорияДохода, item2.КатегорияДохода) && string.Equals(item1.НаименованиеОрганизации, item2.НаименованиеОрганизации) && ComplexEquals(item1.ЮридическийАдрес, item2.ЮридическийАдрес) && string.Equals(item1.НаименованиеЦенныхБумаг, item2.НаименованиеЦенныхБумаг) && ComplexEquals(item1.Собственность, item2.Собственность);
    }

    /// <summary>
    /// Only the four base fields take part: ВеличинаДохода, Наименование, ТипДохода and
    /// КатегорияДохода. Two nodes of this type that differ in any other property compare as equal.
    /// </summary>
    public bool Visit(ДоходОтВкладовВБанкахИИныхКредитныхОрганизациях item1, EntityModel other)
    {
        var item2 = other as ДоходОтВкладовВБанкахИИныхКредитныхОрганизациях;
        var answer = PrepareEquality(item1, item2);
        if (answer != null)
        {
            return answer.Value;
        }

        return Equals(item1.ВеличинаДохода, item2.ВеличинаДохода) && string.Equals(item1.Наименование, item2.Наименование) && string.Equals(item1.ТипДохода, item2.ТипДохода) && string.Equals(item1.КатегорияДохода, item2.КатегорияДохода);
    }

    /// <summary>
    /// Same four base fields as the ДоходОтВкладовВБанкахИИныхКредитныхОрганизациях overload, and
    /// nothing else.
    /// </summary>
    public bool Visit(ДоходОтИнойТворческойДеятельности item1, EntityModel other)
    {
        var item2 = other as ДоходОтИнойТворческойДеятельности;
        var answer = PrepareEquality(item1, item2);
        if (answer != null)
        {
            return answer.Value;
        }

        return Equals(item1.ВеличинаДохода, item2.ВеличинаДохода) && string.Equals(item1.Наименование, item2.Наименование) && string.Equals(item1.ТипДохода, item2.ТипДохода) && string.Equals(item1.КатегорияДохода, item2.КатегорияДохода);
    }

    /// <summary>
    /// Same four base fields, with nothing nested.
    /// </summary>
    public bool Visit(ДоходОтПедагогическойИНаучнойДеятельности item1, EntityModel other)
    {
        var item2 = other as ДоходОтПедагогическойИНаучнойДеятельности;
        var answer = PrepareEquality(item1, item2);
        if (answer != null)
        {
            return answer.Value;
        }

        return Equals(item1.ВеличинаДохода, item2.ВеличинаДохода) && string.Equals(item1.Наименование, item2.Наименование) && string.Equals(item1.ТипДохода, item2.ТипДохода) && string.Equals(item1.КатегорияДохода, item2.КатегорияДохода);
    }

    /// <summary>
    /// Same four base fields, with nothing nested.
    /// </summary>
    public bool Visit(ДоходОтЦенныхБумагИДолейУчастияВКоммерческихОрганизациях item1, EntityModel other)
    {
        var item2 = other as ДоходОтЦенныхБумагИДолейУчастияВКоммерческихОрганизациях;
        var answer = PrepareEquality(item1, item2);
        if (answer != null)
        {
            return answer.Value;
        }

        return Equals(item1.ВеличинаДохода, item2.ВеличинаДохода) && string.Equals(item1.Наименование, item2.Наименование) && string.Equals(item1.ТипДохода, item2.ТипДохода) && string.Equals(item1.КатегорияДохода, item2.КатегорияДохода);

    }

    /// <summary>
    /// Same four base fields, with nothing nested.
    /// </summary>
    public bool Visit(ДоходПоОсновномуМестуРаботы item1, EntityModel other)
    {
        var item2 = other as ДоходПоОсновномуМестуРаботы;
        var answer = PrepareEquality(item1, item2);
        if (answer != null)
        {
            return answer.Value;
        }

        return Equals(item1.ВеличинаДохода, item2.ВеличинаДохода) && string.Equals(item1.Наименование, item2.Наименование) && string.Equals(item1.ТипДохода, item2.ТипДохода) && string.Equals(item1.КатегорияДохода, item2.КатегорияДохода);
    }

    /// <summary>
    /// Same four base fields. This overload, ДоходИнойПрочее and
    /// ДоходПолученныйОтФизическогоЛицаИной are separate overloads, so a pair is checked on
    /// whichever field list belongs to the left operand's type.
    /// </summary>
    public bool Visit(ДоходИной item1, EntityModel other)
    {
        var item2 = other as ДоходИной;
        var answer = PrepareEquality(item1, item2);
        if (answer != null)
        {
            return answer.Value;
        }

        return Equals(item1.ВеличинаДохода, item2.ВеличинаДохода) && string.Equals(item1.Наименование, item2.Наименование) && string.Equals(item1.ТипДохода, item2.ТипДохода) && string.Equals(item1.КатегорияДохода, item2.КатегорияДохода);
    }

    /// <summary>
    /// Same six fields as the ДоходПолученныйОтПродажиИногоИмущества overload: the four base
    /// fields, НаименованиеИмущества and the Собственность node.
    /// </summary>
    public bool Visit(ДоходПолученныйОтПродажиИмущества item1, EntityModel other)
    {
        var item2 = other as ДоходПолученныйОтПродажиИмущества;
        var answer = PrepareEquality(item1, item2);
        if (answer != null)
        {
            return answer.Value;
        }

        return Equals(item1.ВеличинаДохода, item2.ВеличинаДохода) && string.Equals(item1.Наименование, item2.Наименование) && string.Equals(item1.КатегорияДохода, item2.КатегорияДохода) && string.Equals(item1.ТипДохода, item2.ТипДохода) && string.Equals(item1.НаименованиеИмущества, item2.НаименованиеИмущества) && ComplexEquals(item1.Собственность, item2.Собственность);
    }

    /// <summary>
    /// Uses its own null checks instead of PrepareEquality, so a direct call with both sides null
    /// returns false, not true. Through ComplexEquals that case never arrives here, because
    /// PrepareEquality answers first. An unrelated type in other gives false through the failed
    /// cast.
    /// </summary>
    public bool Visit(ДоходПолученныйОтПродажиЦифровыхФинансовыхАктивов element1, EntityModel other)
    {
        var element2 = other as ДоходПолученныйОтПродажиЦифровыхФинансовыхАктивов;
        if (element1 == null || element2 == null)
        {
            return false;
        }
        // The == here is the operator for the declared type; unless that type overloads it, this
        // is a reference comparison like the ReferenceEquals in PrepareEquality.
        if (element1 == element2)
        {
            return true;
        }
        // Eight fields, all through object.Equals. None of the four base fields used by the other
        // Доход overloads (Наименование, КатегорияДохода, ТипДохода) is read; only ВеличинаДохода
        // is shared with them.
        return Equals(element1.НаименованиеЦифровогоФинансовогоАктиваИлиЦифровогоПрава, element2.НаименованиеЦифровогоФинансовогоАктиваИлиЦифровогоПрава) && Equals(element1.ДатаОтчуждения, element2.ДатаОтчуждения) && Equals(element1.НаименованиеОператора, element2.НаименованиеОператора) && Equals(element1.СтранаРегистрации, element2.СтранаРегистрации) && Equals(element1.РегистрационныйНомер, element2.РегистрационныйНомер) && Equals(element1.ИННОператора, element2.ИННОператора) && Equals(element1.ОГРНОператора, element2.ОГРНОператора) && Equals(element1.ВеличинаДохода, element2.ВеличинаДохода);
    }

    /// <summary>
    /// Same null handling and same eight fields as the
    /// ДоходПолученныйОтПродажиЦифровыхФинансовыхАктивов overload.
    /// </summary>
    public bool Visit(ДоходПолученныйОтПродажиЦифровыхПрав element1, EntityModel other)

    {
        var element2 = other as ДоходПолученныйОтПродажиЦифровыхПрав;
        if (element1 == null || element2 == null)
        {
            return false;
        }

        if (element1 == element2)
        {
            return true;
        }
        return Equals(element1.НаименованиеЦифровогоФинансовогоАктиваИлиЦифровогоПрава, element2.НаименованиеЦифровогоФинансовогоАктиваИлиЦифровогоПрава) && Equals(element1.ДатаОтчуждения, element2.ДатаОтчуждения) && Equals(element1.НаименованиеОператора, element2.НаименованиеОператора) && Equals(element1.СтранаРегистрации, element2.СтранаРегистрации) && Equals(element1.РегистрационныйНомер, element2.РегистрационныйНомер) && Equals(element1.ИННОператора, element2.ИННОператора) && Equals(element1.ОГРНОператора, element2.ОГРНОператора) && Equals(element1.ВеличинаДохода, element2.ВеличинаДохода);
    }

    /// <summary>
    /// Same null handling as the other digital-sale overloads, but УникальноеУсловноеОбозначение
    /// takes the place of the asset name. СтранаРегистрации and РегистрационныйНомер are not read.
    /// </summary>
    public bool Visit(ДоходПолученныйОтПродажиУтилитарныхЦифровыхПрав element1, EntityModel other)
    {
        var element2 = other as ДоходПолученныйОтПродажиУтилитарныхЦифровыхПрав;
        if (element1 == null || element2 == null)
        {
            return false;
        }

        if (element1 == element2)
        {
            return true;
        }
        return Equals(element1.УникальноеУсловноеОбозначение, element2.УникальноеУсловноеОбозначение) && Equals(element1.ДатаОтчуждения, element2.ДатаОтчуждения) && Equals(element1.НаименованиеОператора, element2.НаименованиеОператора) && Equals(element1.ИННОператора, element2.ИННОператора) && Equals(element1.ОГРНОператора, element2.ОГРНОператора) && Equals(element1.ВеличинаДохода, element2.ВеличинаДохода);
    }

    /// <summary>
    /// The shortest digital-sale check: ВидЦифровойВалюты, ДатаОтчуждения and ВеличинаДохода. Two
    /// sales that match on these three count as equal, whatever else they hold.
    /// </summary>
    public bool Visit(ДоходПолученныйОтПродажиЦифровойВалюты element1, EntityModel other)
    {
        var element2 = other as ДоходПолученныйОтПродажиЦифровойВалюты;
        if (element1 == null || element2 == null)
        {
            return false;
        }
        if (element1 == element2)
        {
            return true;
        }
        return Equals(element1.ВидЦифровойВалюты, element2.ВидЦифровойВалюты) && Equals(element1.ДатаОтчуждения, element2.ДатаОтчуждения) && Equals(element1.ВеличинаДохода, element2.ВеличинаДохода);
    }

    /// <summary>
    /// The nested Источник is settled in three steps, and then СуммаСредств is compared. Example:
    /// with element1.Источник null and element2.Источник set, the first branch sets equals to false
    /// and the result is false. With both null, equals stays true and the sums decide. With both
    /// set, Accept dispatches on the left Источник.
    /// </summary>
    public bool Visit(ИсточникСредств element1, EntityModel other)
    {
        var element2 = other as ИсточникСредств;
        var answer = PrepareEquality(element1, element2);
        if (answer != null)
        {
            return answer.Value;
        }

        // Starts at true, so a pair with both Источник values set reaches the Accept step unless
        // one of the two null branches has already cleared it.
        var equals = true;
        if (element1.Источник == null)
        {
            equals = element2.Источник == null;
        }

        // Mirrors the previous branch for a null right side. When both sides are null, both
        // branches leave equals true.
        if (element2.Источник == null)
        {
            equals = element1.Источник == null;
        }

        // Reached with both values non-null. Accept runs the overload for the left Источник's
        // runtime type, which casts the right one in turn.
        if (equals && element1.Источник != null && element2.Источник != null)
        {
            equals = element1.Источник.Accept(this, element2.Источник);
        }

        // СуммаСредств is compared with == only after the Источник check passes, so a mismatch in
        // Источник means the sums are never read.
        if (equals)
        {
            return element1.СуммаСредств == element2.СуммаСредств;
        }

        return equals;
    }

    /// <summary>
    /// Two fields, both through string.Equals. This overload is separate from ИсточникСредств, so
    /// the field list used depends on the left operand's type.
    /// </summary>
    public bool Visit(ИсточникСредствБазовый element1, EntityModel other)
    {
        var element2 = other as ИсточникСредствБазовый;
        var answer = PrepareEquality(element1, element2);
        if (answer != null)
        {
            return answer.Value;
        }

        return string.Equals(element1.Источник, element2.Источник) &&
               string.Equals(element1.СуммаСредств, element2.СуммаСредств);
    }

    /// <summary>
    /// Three fields: Категория and Наименование with ordinal string.Equals, and СуммаСделки with
    /// ==.
    /// </summary>
    public bool Visit(Расход element1, EntityModel other)
    {
        var element2 = other as Расход;
        var answer = PrepareEquality(element1, element2);
        if (answer != null)
        {
            return answer.Value;
        }

        return string.Equals(element1.Категория, element2.Категория) &&
               string.Equals(element1.Наименование, element2.Наименование) &&
               element1.СуммаСделки == element2.СуммаСделки;
    }

    /// <summary>
    /// Extends the Расход fields with ОснованиеПриобретения, the ИсточникиСредств list and the
    /// ЗемельныйУчасток node. The list goes to the shared comparer through AreEqual, and its
    /// elements are compared with this visitor. The node goes through ComplexEquals.
    /// </summary>
    public bool Visit(РасходНаПриобретениеЗемельногоУчастка element1, EntityModel other)
    {
        var element2 = other as РасходНаПриобретениеЗемельногоУчастка;
        var answer = PrepareEquality(element1, element2);
        if (answer != null)
        {
            return answer.Value;
        }

        return string.Equals(element1.Категория, element2.Категория) &&
               string.Equals(element1.Наименование, element2.Наименование) &&
               element1.СуммаСделки == element2.СуммаСделки &&
               string.Equals(element1.ОснованиеПриобретения, element2.ОснованиеПриобретения) &&
               AreEqual(element1.ИсточникиСредств, element2.ИсточникиСредств) &&
               ComplexEquals(element1.ЗемельныйУчасток, element2.ЗемельныйУчасток);
    }

    /// <summary>
    /// Same shape as the ЗемельныйУчасток acquisition, with ИноеНедвижимоеИмущество as the final
    /// nested node.
    /// </summary>
    public bool Visit(РасходНаПриобретениеИногоНедвижимогоИмущества element1, EntityModel other)
    {
        var element2 = other as РасходНаПриобретениеИногоНедвижимогоИмущества;
        var answer = PrepareEquality(element1, element2);
        if (answer != null)
        {
            return answer.Value;
        }

        return string.Equals(element1.Категория, element2.Категория) &&
               string.Equals(element1.Наименование, element2.Наименование) &&
               element1.СуммаСделки == element2.СуммаСделки &&
               string.Equals(element1.ОснованиеПриобретения, element2.ОснованиеПриобретения) &&
               AreEqual(element1.ИсточникиСредств, element2.ИсточникиСредств) &&
               ComplexEquals(element1.ИноеНедвижимоеИмущество, element2.ИноеНедвижимоеИмущество);
    }

    /// <summary>
    /// Same shape, ending with the ТранспортноеСредство node through ComplexEquals. For a non-null
    /// pair, that node is compared by its runtime-type overload via Accept.
    /// </summary>
    public bool Visit(РасходНаПриобретениеТранспортногоСредства element1, EntityModel other)
    {
        var element2 = other as РасходНаПриобретениеТранспортногоСредства;
        var answer = PrepareEquality(element1, element2);
        if (answer != null)
        {
            return answer.Value;
        }

        return string.Equals(element1.Категория, element2.Категория) &&
               string.Equals(element1.Наименование, element2.Наименование) &&
               element1.СуммаСделки == element2.СуммаСделки &&
               string.Equals(element1.ОснованиеПриобретения, element2.ОснованиеПриобретения) &&
               AreEqual(element1.ИсточникиСредств, element2.ИсточникиСредств) &&
               ComplexEquals(element1.ТранспортноеСредство, element2.ТранспортноеСредство);
    }

    /// <summary>
    /// Same shape, ending with ЦенныеБумагиИлиУчастиеВКоммерческихОрганизацияхИФондах. The overload
    /// that runs is chosen by that value's runtime type.
    /// </summary>
    public bool Visit(РасходНаПриобретениеЦенныхБумаг element1, EntityModel other)
    {
        var element2 = other as РасходНаПриобретениеЦенныхБумаг;
        var answer = PrepareEquality(element1, element2);
        if (answer != null)
        {
            return answer.Value;
        }

        return string.Equals(element1.Категория, element2.Категория) &&
               string.Equals(element1.Наименование, element2.Наименование) &&
               element1.СуммаСделки == element2.СуммаСделки &&
               string.Equals(element1.ОснованиеПриобретения, element2.ОснованиеПриобретения) &&
               AreEqual(element1.ИсточникиСредств, element2.ИсточникиСредств) &&
               ComplexEquals(element1.ЦенныеБумагиИлиУчастиеВКоммерческихОрганизацияхИФондах, element2.ЦенныеБумагиИлиУчастиеВКоммерческихОрганизацияхИФондах);
    }

    /// <summary>
    /// Same shape, ending with the ЦифроваяВалюта node.
    /// </summary>
    public bool Visit(РасходНаПриобретениеЦифровойВалюты element1, EntityModel other)
    {
        var element2 = other as РасходНаПриобретениеЦифровойВалюты;
        var answer = PrepareEquality(element1, element2);
        if (answer != null)
        {
            return answer.Value;
        }

        return string.Equals(element1.Категория, element2.Категория) &&
               string.Equals(element1.Наименование, element2.Наименование) &&
               element1.СуммаСделки == element2.СуммаСделки &&
               string.Equals(element1.ОснованиеПриобретения, element2.ОснованиеПриобретения) &&
               AreEqual(element1.ИсточникиСредств, element2.ИсточникиСредств) &&
               ComplexEquals(element1.ЦифроваяВалюта, element2.ЦифроваяВалюта);
    }

    /// <summary>
    /// Same shape, ending with the ЦифровыеФинансовыеАктивы node.
    /// </summary>
    public bool Visit(РасходНаПриобретениеЦифровогоФинансовогоАктива element1, EntityModel other)
    {
        var element2 = other as РасходНаПриобретениеЦифровогоФинансовогоАктива;
        var answer = PrepareEquality(element1, element2);
        if (answer != null)
        {
            return answer.Value;
        }

        return string.Equals(element1.Категория, element2.Категория) &&
               string.Equals(element1.Наименование, element2.Наименование) &&
               element1.СуммаСделки == element2.СуммаСделки &&
               string.Equals(element1.ОснованиеПриобретения, element2.ОснованиеПриобретения) &&
               AreEqual(element1.ИсточникиСредств, element2.ИсточникиСредств) &&
               ComplexEquals(element1.ЦифровыеФинансовыеАктивы, element2.ЦифровыеФинансовыеАктивы);
    }

    /// <summary>
    /// Four string fields come first, then the Имущество node through ComplexEquals, then the
    /// ИныеЛица list through the shared comparer. The list step is last, so it runs only when
    /// everything else already matches.
    /// </summary>
    public bool Visit(Собственность element1, EntityModel other)
    {
        var element2 = other as Собственность;
        var answer = PrepareEquality(element1, element2);
        if (answer != null)
        {
            return answer.Value;
        }

        return string.Equals(element1.ОснованиеПриобретенияИИсточникСредств, element2.ОснованиеПриобретенияИИсточникСредств) &&
               string.Equals(element1.ВидСобственности, element2.ВидСобственности) &&
               string.Equals(element1.Пояснения, element2.Пояснения) &&
               string.Equals(element1.РазмерДоли, element2.РазмерДоли) &&
               ComplexEquals(element1.Имущество, element2.Имущество) &&
               AreEqual(element1.ИныеЛица, element2.ИныеЛица);
    }

    public bool Visit(ИнаяСобственность item, EntityModel arg)
    {
        // The cast picks Visit(Собственность) at compile time, so an ИнаяСобственность pair is
        // checked on exactly the Собственность field list. Inside that overload, arg is cast to
        // Собственность.
        return Visit((Собственность)item, arg);
    }

    /// <summary>
    /// Explicit null checks: a direct call with two nulls returns false. Nulls only reach this
    /// overload on a direct call, because ComplexEquals settles them first. Four fields are
    /// compared through object.Equals.
    /// </summary>
    public bool Visit(Имущество element1, EntityModel other)
    {
        var element2 = other as Имущество;
        if (element1 == null || element2 == null)
        {
            return false;
        }
        if (element1 == element2)
        {
            return true;
        }
        return Equals(element1.ВидАктива, element2.ВидАктива) && Equals(element1.Наименование, element2.Наименование) && Equals(element1.ВидИмущества, element2.ВидИмущества) && Equals(element1.КатегорияИмущества, element2.КатегорияИмущества);
    }

    /// <summary>
    /// Ten fields, all through object.Equals, with nothing nested. ГодВыпуска, for example, is
    /// boxed if it is a value type, and compared with its own Equals.
    /// </summary>
    public bool Visit(ТранспортноеСредство element1, EntityModel other)
    {
        var element2 = other as ТранспортноеСредство;
        if (element1 == null || element2 == null)
        {
            return false;
        }
        if (element1 == element2)
        {
            return true;
        }
        return Equals(element1.ВидТранспортногоСредства, element2.ВидТранспортногоСредства) && Equals(element1.ВидСобственности, element2.ВидСобственности) && Equals(element1.МодельТранспортногоСредства, element2.МодельТранспортногоСредства) && Equals(element1.МаркаТранспортногоСредства, element2.МаркаТранспортногоСредства) && Equals(element1.НаименованиеТранспортногоСредства, element2.НаименованиеТранспортногоСредства) && Equals(element1.ГодВыпуска, element2.ГодВыпуска) && Equals(element1.МестоРегистрации, element2.МестоРегистрации) && Equals(element1.РегистрационныйНомер, element2.РегистрационныйНомер) && Equals(element1.ВидИмущества, element2.ВидИмущества) && Equals(element1.ВидАктива, element2.ВидАктива);
    }

    /// <summary>
    /// Nine scalar fields, then МестонахождениеИмущества through ComplexEquals as the last operand.
    /// The nested walk runs only after all scalars match.
    /// </summary>
    public bool Visit(Гараж element1, EntityModel other)
    {
        var element2 = other as Гараж;
        if (element1 == null || element2 == null)
        {
            return false;
        }
        if (element1 == element2)
        {
            return true;
        }
        return Equals(element1.Площадь, element2.Площадь) && Equals(element1.ВидНедвижимогоИмущества, element2.ВидНедвижимогоИмущества) && Equals(element1.НаименованиеНедвижимогоИмущества, element2.НаименованиеНедвижимогоИмущества) && Equals(element1.Пояснения, element2.Пояснения) && Equals(element1.НеПредусмотреноУказаниеПлощади, element2.НеПредусмотреноУказаниеПлощади) && Equals(element1.КатегорияИмущества, element2.КатегорияИмущества) && Equals(element1.ВидИмущества, element2.ВидИмущества) && Equals(element1.ВидАктива, element2.ВидАктива) && ComplexEquals(element1.МестонахождениеИмущества, element2.МестонахождениеИмущества);
    }

    /// <summary>
    /// Same null handling and field list as the other real-estate overloads, ending with
    /// МестонахождениеИмущества through ComplexEquals.
    /// </summary>
    public bool Visit(Дача element1, EntityModel other)
    {
        var element2 = other as Дача;
        if (element1 == null || element2 == null)
        {
            return false;
        }
        if (element1 == element2)
        {
            return true;
        }
        return Equals(element1.КатегорияИмущества, element2.КатегорияИмущества) && Equals(element1.Площадь, element2.Площадь) && Equals(element1.ВидНедвижимогоИмущества, element2.ВидНедвижимогоИмущества) && Equals(element1.НаименованиеНедвижимогоИмущества, element2.НаименованиеНедвижимогоИмущества) && Equals(element1.Пояснения, element2.Пояснения) && Equals(element1.НеПредусмотреноУказаниеПлощади, element2.НеПредусмотреноУказаниеПлощади) && Equals(element1.КатегорияИмущества, element2.КатегорияИмущества) && Equals(element1.ВидИмущества, element2.ВидИмущества) && Equals(element1.ВидАктива, element2.ВидАктива) && ComplexEquals(element1.МестонахождениеИмущества, element2.МестонахождениеИмущества);
    }

    /// <summary>
    /// Same null handling and field list as Дача, ending with the МестонахождениеИмущества node.
    /// </summary>
    public bool Visit(ДачныйДом element1, EntityModel other)
    {
        var element2 = other as ДачныйДом;
        if (element1 == null || element2 == null)
        {
            return false;
        }
        if (element1 == element2)
        {
            return true;
        }
        return Equals(element1.КатегорияИмущества, element2.КатегорияИмущества) && Equals(element1.Площадь, element2.Площадь) && Equals(element1.ВидНедвижимогоИмущества, element2.ВидНедвижимогоИмущества) && Equals(element1.НаименованиеНедвижимогоИмущества, element2.НаименованиеНедвижимогоИмущества) && Equals(element1.Пояснения, element2.Пояснения) && Equals(element1.НеПредусмотреноУказаниеПлощади, element2.НеПредусмотреноУказаниеПлощади) && Equals(element1.КатегорияИмущества, element2.КатегорияИмущества) && Equals(element1.ВидИмущества, element2.ВидИмущества) && Equals(element1.ВидАктива, element2.ВидАктива) && ComplexEquals(element1.МестонахождениеИмущества, element2.МестонахождениеИмущества);
    }

    /// <summary>
    /// Same null handling and field list as Дача, ending with the МестонахождениеИмущества node.
    /// </summary>
    public bool Visit(ЖилойДом element1, EntityModel other)
    {
        var element2 = other as ЖилойДом;
        if (element1 == null || element2 == null)
        {
            return false;
        }
        if (element1 == element2)
        {
            return true;
        }
        return Equals(element1.КатегорияИмущества, element2.КатегорияИмущества) && Equals(element1.Площадь, element2.Площадь) && Equals(element1.ВидНедвижимогоИмущества, element2.ВидНедвижимогоИмущества) && Equals(element1.НаименованиеНедвижимогоИмущества, element2.НаименованиеНедвижимогоИмущества) && Equals(element1.Пояснения, element2.Пояснения) && Equals(element1.НеПредусмотреноУказаниеПлощади, element2.НеПредусмотреноУказаниеПлощади) && Equals(element1.КатегорияИмущества, element2.КатегорияИмущества) && Equals(element1.ВидИмущества, element2.ВидИмущества) && Equals(element1.ВидАктива, element2.ВидАктива) && ComplexEquals(element1.МестонахождениеИмущества, element2.МестонахождениеИмущества);
    }

    /// <summary>
    /// Same null handling and field list as Дача. It is a separate overload, so the left operand's
    /// runtime type decides whether this one or ЖилойДом/Дача runs.
    /// </summary>
    public bool Visit(ЖилойДомИлиДача element1, EntityModel other)
    {
        var element2 = other as ЖилойДомИлиДача;
        if (element1 == null || element2 == null)
        {
            return false;
        }
        if (element1 == element2)
        {
            return true;
        }
        return Equals(element1.КатегорияИмущества, element2.КатегорияИмущества) && Equals(element1.Площадь, element2.Площадь) && Equals(element1.ВидНедвижимогоИмущества, element2.ВидНедвижимогоИмущества) && Equals(element1.НаименованиеНедвижимогоИмущества, element2.НаименованиеНедвижимогоИмущества) && Equals(element1.Пояснения, element2.Пояснения) && Equals(element1.НеПредусмотреноУказаниеПлощади, element2.НеПредусмотреноУказаниеПлощади) && Equals(element1.КатегорияИмущества, element2.КатегорияИмущества) && Equals(element1.ВидИмущества, element2.ВидИмущества) && Equals(element1.ВидАктива, element2.ВидАктива) && ComplexEquals(element1.МестонахождениеИмущества, element2.МестонахождениеИмущества);
    }

    /// <summary>
    /// Same null handling and field list as Дача, ending with the МестонахождениеИмущества node.
    /// </summary>
    public bool Visit(ЗемельныйУчасток element1, EntityModel other)
    {
        var element2 = other as ЗемельныйУчасток;
        if (element1 == null || element2 == null)
        {
            return false;
        }
        if (element1 == element2)
        {
            return true;
        }
        return Equals(element1.КатегорияИмущества, element2.КатегорияИмущества) && Equals(element1.Площадь, element2.Площадь) && Equals(element1.ВидНедвижимогоИмущества, element2.ВидНедвижимогоИмущества) && Equals(element1.НаименованиеНедвижимогоИмущества, element2.НаименованиеНедвижимогоИмущества) && Equals(element1.Пояснения, element2.Пояснения) && Equals(element1.НеПредусмотреноУказаниеПлощади, element2.НеПредусмотреноУказаниеПлощади) && Equals(element1.КатегорияИмущества, element2.КатегорияИмущества) && Equals(element1.ВидИмущества, element2.ВидИмущества) && Equals(element1.ВидАктива, element2.ВидАктива) && ComplexEquals(element1.МестонахождениеИмущества, element2.МестонахождениеИмущества);
    }

    /// <summary>
    /// Same null handling and field list as Дача, ending with the МестонахождениеИмущества node.
    /// </summary>
    public bool Visit(Квартира element1, EntityModel other)
    {
        var element2 = other as Квартира;
        if (element1 == null || element2 == null)
        {
            return false;
        }
        if (element1 == element2)
        {
            return true;
        }
        return Equals(element1.КатегорияИмущества, element2.КатегорияИмущества) && Equals(element1.Площадь, element2.Площадь) && Equals(element1.ВидНедвижимогоИмущества, element2.ВидНедвижимогоИмущества) && Equals(element1.НаименованиеНедвижимогоИмущества, element2.НаименованиеНедвижимогоИмущества) && Equals(element1.Пояснения, element2.Пояснения) && Equals(element1.НеПредусмотреноУказаниеПлощади, element2.НеПредусмотреноУказаниеПлощади) && Equals(element1.КатегорияИмущества, element2.КатегорияИмущества) && Equals(element1.ВидИмущества, element2.ВидИмущества) && Equals(element1.ВидАктива, element2.ВидАктива) && ComplexEquals(element1.МестонахождениеИмущества, element2.МестонахождениеИмущества);
    }

    /// <summary>
    /// Same null handling and field list as Дача, ending with the МестонахождениеИмущества node.
    /// </summary>
    public bool Visit(ИноеНедвижимоеИмущество element1, EntityModel other)
    {
        var element2 = other as ИноеНедвижимоеИмущество;
        if (element1 == null || element2 == null)
        {
            return false;
        }
        if (element1 == element2)
        {
            return true;
        }
        return Equals(element1.КатегорияИмущества, element2.КатегорияИмущества) && Equals(element1.Площадь, element2.Площадь) && Equals(element1.ВидНедвижимогоИмущества, element2.ВидНедвижимогоИмущества) && Equals(element1.НаименованиеНедвижимогоИмущества, element2.НаименованиеНедвижимогоИмущества) && Equals(element1.Пояснения, element2.Пояснения) && Equals(element1.НеПредусмотреноУказаниеПлощади, element2.НеПредусмотреноУказаниеПлощади) && Equals(element1.КатегорияИмущества, element2.КатегорияИмущества) && Equals(element1.ВидИмущества, element2.ВидИмущества) && Equals(element1.ВидАктива, element2.ВидАктива) && ComplexEquals(element1.МестонахождениеИмущества, element2.МестонахождениеИмущества);
    }

    /// <summary>
    /// Nine fields through object.Equals, including ДатаПриобретения, ДатаОтчуждения and
    /// ОбщееКоличество. Two nulls on a direct call give false, as in the other overloads with
    /// explicit checks.
    /// </summary>
    public bool Visit(ЦифровыеФинансовыеАктивы element1, EntityModel other)
    {
        var element2 = other as ЦифровыеФинансовыеАктивы;
        if (element1 == null || element2 == null)
        {
            return false;
        }
        if (element1 == element2)
        {
            return true;
        }
        return Equals(element1.НаименованиеЦифровогоАктива, element2.НаименованиеЦифровогоАктива) && Equals(element1.ДатаПриобретения, element2.ДатаПриобретения) && Equals(element1.ДатаОтчуждения, element2.ДатаОтчуждения) && Equals(element1.ОбщееКоличество, element2.ОбщееКоличество) && Equals(element1.НаименованиеОператора, element2.НаименованиеОператора) && Equals(element1.СтранаРегистрации, element2.СтранаРегистрации) && Equals(element1.РегистрационныйНомер, element2.РегистрационныйНомер) && Equals(element1.ИННОператора, element2.ИННОператора) && Equals(element1.ОГРНОператора, element2.ОГРНОператора);
    }

    /// <summary>
    /// Same nine fields and null handling as ЦифровыеФинансовыеАктивы.
    /// </summary>
    public bool Visit(ЦифровыеИныеПрава element1, EntityModel other)
    {
        var element2 = other as ЦифровыеИныеПрава;
        if (element1 == null || element2 == null)
        {
            return false;
        }
        if (element1 == element2)
        {
            return true;
        }
        return Equals(element1.НаименованиеЦифровогоАктива, element2.НаименованиеЦифровогоАктива) && Equals(element1.ДатаПриобретения, element2.ДатаПриобретения) && Equals(element1.ДатаОтчуждения, element2.ДатаОтчуждения) && Equals(element1.ОбщееКоличество, element2.ОбщееКоличество) && Equals(element1.НаименованиеОператора, element2.НаименованиеОператора) && Equals(element1.СтранаРегистрации, element2.СтранаРегистрации) && Equals(element1.РегистрационныйНомер, element2.РегистрационныйНомер) && Equals(element1.ИННОператора, element2.ИННОператора) && Equals(element1.ОГРНОператора, element2.ОГРНОператора);
    }

    /// <summary>
    /// УникальноеУсловноеОбозначение and ОбъемИнвестиций are used in place of the asset name and
    /// count. СтранаРегистрации and РегистрационныйНомер are not read.
    /// </summary>
    public bool Visit(ЦифровыеУтилитарныеПрава element1, EntityModel other)
    {
        var element2 = other as ЦифровыеУтилитарныеПрава;
        if (element1 == null || element2 == null)
        {
            return false;
        }
        if (element1 == element2)
        {
            return true;
        }
        return Equals(element1.УникальноеУсловноеОбозначение, element2.УникальноеУсловноеОбозначение) && Equals(element1.ДатаПриобретения, element2.ДатаПриобретения) && Equals(element1.ДатаОтчуждения, element2.ДатаОтчуждения) && Equals(element1.ОбъемИнвестиций, element2.ОбъемИнвестиций) && Equals(element1.НаименованиеОператора, element2.НаименованиеОператора) && Equals(element1.ИННОператора, element2.ИННОператора) && Equals(element1.ОГРНОператора, element2.ОГРНОператора);
    }

    /// <summary>
    /// Six fields, with ИдентификационныйНомер and ДатаТранзакции in place of the operator fields
    /// used by the other digital-asset overloads.
    /// </summary>
    public bool Visit(ЦифроваяВалюта element1, EntityModel other)
    {
        var element2 = other as ЦифроваяВалюта;
        if (element1 == null || element2 == null)
        {
            return false;
        }
        if (element1 == element2)
        {
            return true;
        }
        return Equals(element1.НаименованиеЦифровойВалюты, element2.НаименованиеЦифровойВалюты) && Equals(element1.ДатаПриобретения, element2.ДатаПриобретения) && Equals(element1.ДатаОтчуждения, element2.ДатаОтчуждения) && Equals(element1.ОбщееКоличество, element2.ОбщееКоличество) && Equals(element1.ИдентификационныйНомер, element2.ИдентификационныйНомер) && Equals(element1.ДатаТранзакции, element2.ДатаТранзакции);
    }

    /// <summary>
    /// Eleven fields with no nested node. Strings use string.Equals, and dates, sums and counts use
    /// ==. СуммаНеПревышаетОбщийДоход goes through object.Equals.
    /// </summary>
    public bool Visit(Счет element1, EntityModel other)
    {
        var element2 = other as Счет;
        var answer = PrepareEquality(element1, element2);
        if (answer != null)
        {
            return answer.Value;
        }
        return string.Equals(element1.ВалютаСчета, element2.ВалютаСчета) && string.Equals(element1.ВидСчета, element2.ВидСчета) && element1.ДатаОткрытияСчета == element2.ДатаОткрытияСчета && string.Equals(element1.КредитнаяОрганизация, element2.КредитнаяОрганизация) && element1.ОстатокНаСчете == element2.ОстатокНаСчете && string.Equals(element1.Пояснения, element2.Пояснения) && Equals(element1.СуммаНеПревышаетОбщийДоход, element2.СуммаНеПревышаетОбщийДоход) && element1.СуммаПоступившихСредств == element2.СуммаПоступившихСредств && string.Equals(element1.НомерВыписки, element2.НомерВыписки) && element1.ДатаВыписки == element2.ДатаВыписки && element1.КоличествоЛистовВыписки == element2.КоличествоЛистовВыписки;
    }

    /// <summary>
    /// Seven scalar fields, then КоммерческаяОрганизация through ComplexEquals. That in turn
    /// reaches Visit(КоммерческаяОрганизация) and its ЮридическийАдрес when the runtime types line
    /// up.
    /// </summary>
    public bool Visit(УчастиеВКоммерческихОрганизацияхИФондах element1, EntityModel other)
    {
        var element2 = other as УчастиеВКоммерческихОрганизацияхИФондах;
        var answer = PrepareEquality(element1, element2);
        if (answer != null)
        {
            return answer.Value;
        }
        return string.Equals(element1.ВидАкции, element2.ВидАкции) && string.Equals(element1.ВидАктива, element2.ВидАктива) && element1.КоличествоАкций == element2.КоличествоАкций && element1.НоминальнаяСтоимостьАкции == element2.НоминальнаяСтоимостьАкции && element1.ОбщаяСтоимость == element2.ОбщаяСтоимость && string.Equals(element1.ОснованиеУчастия, element2.ОснованиеУчастия) && Equals(element1.ДоляУчастия, element2.ДоляУчастия) && ComplexEquals(element1.КоммерческаяОрганизация, element2.КоммерческаяОрганизация);
    }

    /// <summary>
    /// Seven scalar fields, with no nested node. Numeric fields use == and strings use ordinal
    /// string.Equals.
    /// </summary>
    public bool Visit(ЦеннаяБумага element1, EntityModel other)
    {
        var element2 = other as ЦеннаяБумага;
        var answer = PrepareEquality(element1, element2);
        if (answer != null)
        {
            return answer.Value;
        }
        return string.Equals(element1.ВидЦеннойБумаги, element2.ВидЦеннойБумаги) && string.Equals(element1.Наименование, element2.Наименование) && string.Equals(element1.ВидАктива, element2.ВидАктива) && element1.НоминальнаяВеличинаОбязательства == element2.НоминальнаяВеличинаОбязательства && element1.ОбщееКоличество == element2.ОбщееКоличество && element1.ОбщаяСтоимость == element2.ОбщаяСтоимость && string.Equals(element1.Эмитент, element2.Эмитент);
    }

    /// <summary>
    /// Sixteen fields: the second party's name, date, tax numbers and Адрес all take part. Адрес
    /// goes through ComplexEquals, so two absent addresses match and one absent address fails the
    /// check.
    /// </summary>
    public bool Visit(СрочноеОбязательство element1, EntityModel other)
    {
        var element2 = other as СрочноеОбязательство;
        var answer = PrepareEquality(element1, element2);
        if (answer != null)
        {
            return answer.Value;
        }
        return string.Equals(element1.КредиторИлиДолжник, element2.КредиторИлиДолжник) && string.Equals(element1.УточнениеСтатусаВторойСтороны, element2.УточнениеСтатусаВторойСтороны) && string.Equals(element1.ВидОбязательства, element2.ВидОбязательства) && string.Equals(element1.ПоясненияОбязательства, element2.ПоясненияОбязательства) && string.Equals(element1.ВтораяСторонаОбязательства, element2.ВтораяСторонаОбязательства) && string.Equals(element1.ОснованиеВозникновения, element2.ОснованиеВозникновения) && element1.СуммаОбязательства == element2.СуммаОбязательства && element1.РазмерОбязательства == element2.РазмерОбязательства && string.Equals(element1.УсловиеОбязательства, element2.УсловиеОбязательства) && string.Equals(element1.ТипВторойСтороныОбязательства, element2.ТипВторойСтороныОбязательства) && string.Equals(element1.ФИО, element2.ФИО) && Equals(element1.ДатаРождения, element2.ДатаРождения) && ComplexEquals(element1.Адрес, element2.Адрес) && string.Equals(element1.ЮрЛицо, element2.ЮрЛицо) && string.Equals(element1.ИНН, element2.ИНН) && string.Equals(element1.ОГРН, element2.ОГРН);
    }

    /// <summary>
    /// Explicit null checks instead of PrepareEquality. Twelve fields, ending with
    /// НедвижимоеИмущество through ComplexEquals. Начало goes through object.Equals and Конец
    /// through string.Equals.
    /// </summary>
    public bool Visit(Пользование element1, EntityModel other)
    {
        var element2 = other as Пользование;
        if (element1 == null || element2 == null)
        {
            return false;
        }
        if (element1 == element2)
        {
            return true;
        }
        return string.Equals(element1.ВидПользования, element2.ВидПользования) && Equals(element1.Начало, element2.Начало) && string.Equals(element1.Конец, element2.Конец) && string.Equals(element1.ОснованиеПользования, element2.ОснованиеПользования) && string.Equals(element1.ТипПредоставившейСтороны, element2.ТипПредоставившейСтороны) && string.Equals(element1.ФИО, element2.ФИО) && Equals(element1.ДатаРождения, element2.ДатаРождения) && string.Equals(element1.НаименованиеЮрЛица, element2.НаименованиеЮрЛица) && string.Equals(element1.ИНН, element2.ИНН) && string.Equals(element1.ОГРН, element2.ОГРН) && string.Equals(element1.СторонаПредоставившаяИмущество, element2.СторонаПредоставившаяИмущество) && ComplexEquals(element1.НедвижимоеИмущество, element2.НедвижимоеИмущество);
    }

    public bool Visit(ПодарокЗемельныйУчасток element1, EntityModel other)
    {
        var element2 = other as ПодарокЗемельныйУчасток;
        var answer = PrepareEquality(element1, element2);
        if (answer != null)
        {
            return answer.Value;
        }

        // After КатегорияПодарка, the cast picks Visit(Подарок) at compile time, so the shared
        // Подарок fields are checked with element2 as the right side. Inside it, element2 casts to
        // Подарок only if ПодарокЗемельныйУчасток derives from it. The land node is compared last.
        return string.Equals(element1.КатегорияПодарка, element2.КатегорияПодарка) && Visit((Подарок)element1, element2) && ComplexEquals(element1.ЗемельныйУчасток, element2.ЗемельныйУчасток);
    }

    public bool Visit(ПодарокИноеНедвижимоеИмущество element1, EntityModel other)
    {
        var element2 = other as ПодарокИноеНедвижимоеИмущество;
        var answer = PrepareEquality(element1, element2);
        if (answer != null)
        {
            return answer.Value;
        }
        // Same order as the ЗемельныйУчасток gift: category, the Подарок fields, then
        // ИноеНедвижимоеИмущество through ComplexEquals.
        return string.Equals(element1.КатегорияПодарка, element2.КатегорияПодарка) && Visit((Подарок)element1, element2) && ComplexEquals(element1.ИноеНедвижимоеИмущество, element2.ИноеНедвижимоеИмущество);
    }

    public bool Visit(ПодарокТранспортноеСредство element1, EntityModel other)
    {
        var element2 = other as ПодарокТранспортноеСредство;
        var answer = PrepareEquality(element1, element2);
        if (answer != null)
        {
            return answer.Value;
        }
        // Same order, ending with the ТранспортноеСредство node.
        return string.Equals(element1.КатегорияПодарка, element2.КатегорияПодарка) && Visit((Подарок)element1, element2) &&  ComplexEquals(element1.ТранспортноеСредство, element2.ТранспортноеСредство);
    }

    public bool Visit(ПодарокЦенныеБумаги element1, EntityModel other)
    {
        var element2 = other as ПодарокЦенныеБумаги;
        var answer = PrepareEquality(element1, element2);
        if (answer != null)
        {
            return answer.Value;
        }
        // Same order, ending with the securities node, which is dispatched by its runtime type.
        return string.Equals(element1.КатегорияПодарка, element2.КатегорияПодарка) && Visit((Подарок)element1, element2) && ComplexEquals(element1.ЦенныеБумагиИлиУчастиеВКоммерческихОрганизацияхИФондах, element2.ЦенныеБумагиИлиУчастиеВКоммерческихОрганизацияхИФондах);
    }

    public bool Visit(ПодарокЦифроваяВалюта element1, EntityModel other)
    {
        var element2 = other as ПодарокЦифроваяВалюта;
        var answer = PrepareEquality(element1, element2);
        if (answer != null)
        {
            return answer.Value;
        }
        // Same order, ending with the ЦифроваяВалюта node.
        return string.Equals(element1.КатегорияПодарка, element2.КатегорияПодарка) && Visit((Подарок)element1, element2) && ComplexEquals(element1.ЦифроваяВалюта, element2.ЦифроваяВалюта);
    }

    public bool Visit(ПодарокЦифровыеУтилитарныеПрава element1, EntityModel other)
    {
        var element2 = other as ПодарокЦифровыеУтилитарныеПрава;
        var answer = PrepareEquality(element1, element2);
        if (answer != null)
        {
            return answer.Value;
        }
        // Same order, ending with the ЦифровыеУтилитарныеПрава node.
        return string.Equals(element1.КатегорияПодарка, element2.КатегорияПодарка) && Visit((Подарок)element1, element2) && ComplexEquals(element1.ЦифровыеУтилитарныеПрава, element2.ЦифровыеУтилитарныеПрава);
    }

    public bool Visit(ПодарокЦифровыеФинансовыеАктивы element1, EntityModel other)
    {
        var element2 = other as ПодарокЦифровыеФинансовыеАктивы;
        var answer = PrepareEquality(element1, element2);
        if (answer != null)
        {
            return answer.Value;
        }
        // Same order, ending with the ЦифровыеФинансовыеАктивы node.
        return string.Equals(element1.КатегорияПодарка, element2.КатегорияПодарка) && Visit((Подарок)element1, element2) && ComplexEquals(element1.ЦифровыеФинансовыеАктивы, element2.ЦифровыеФинансовыеАктивы);
    }

    public bool Visit(ПодарокЦифровыеИныеПрава element1, EntityModel other)
    {
        var element2 = other as ПодарокЦифровыеИныеПрава;
        var answer = PrepareEquality(element1, element2);
        if (answer != null)
        {
            return answer.Value;
        }
        // Same order, ending with the ЦифровыеИныеПрава node.
        return string.Equals(element1.КатегорияПодарка, element2.КатегорияПодарка) && Visit((Подарок)element1, element2) && ComplexEquals(element1.ЦифровыеИныеПрава, element2.ЦифровыеИныеПрава);
    }

    public bool Visit(Подарок element1, EntityModel other)
    {
        var element2 = other as Подарок;
        var answer = PrepareEquality(element1, element2);
        if (answer != null)
        {
            return answer.Value;
        }
        // Six fields shared by every gift overload above. ПриобретательИмущества goes through
        // ComplexEquals, so the overload for its runtime type compares it, for example a
        // ФизическоеЛицоСубъектДарения or ЮридическоеЛицоСубъектДарения if the value is one of
        // those.
        return string.Equals(element1.ОснованиеОтчуждения, element2.ОснованиеОтчуждения) && string.Equals(element1.ЮрФизЛицо, element2.ЮрФизЛицо) && string.Equals(element1.Приобретатель, element2.Приобретатель) && ComplexEquals(element1.ПриобретательИмущества, element2.ПриобретательИмущества) && string.Equals(element1.Наименование, element2.Наименование) && string.Equals(element1.КатегорияПодарка, element2.КатегорияПодарка);
    }

    public bool Visit(КоммерческаяОрганизация element1, EntityModel other)
    {
        var element2 = other as КоммерческаяОрганизация;
        var answer = PrepareEquality(element1, element2);
        if (answer != null)
        {
            return answer.Value;
        }
        // Four scalar fields, then ЮридическийАдрес through ComplexEquals. УставнойКапитал is
        // compared with ==.
        return element1.УставнойКапитал == element2.УставнойКапитал && string.Equals(element1.Имя, element2.Имя) && string.Equals(element1.ОрганизационноПравоваяФорма, element2.ОрганизационноПравоваяФорма) && Equals(element1.АкционерноеОбщество, element2.АкционерноеОбщество) && ComplexEquals(element1.ЮридическийАдрес, element2.ЮридическийАдрес);
    }

    public bool Visit(КредитнаяОрганизация element1, EntityModel other)
    {
        var element2 = other as КредитнаяОрганизация;
        var answer = PrepareEquality(element1, element2);
        if (answer != null)
        {
            return answer.Value;
        }
        // Like КоммерческаяОрганизация, but without УставнойКапитал; ЮридическийАдрес is the final
        // nested check.
        return string.Equals(element1.Имя, element2.Имя) && string.Equals(element1.ОрганизационноПравоваяФорма, element2.ОрганизационноПравоваяФорма) && string.Equals(element1.АкционерноеОбщество, element2.АкционерноеОбщество) && ComplexEquals(element1.ЮридическийАдрес, element2.ЮридическийАдрес);
    }

    public bool Visit(ФизическоеЛицо element1, EntityModel other)
    {
        var element2 = other as ФизическоеЛицо;
        var answer = PrepareEquality(element1, element2);
        if (answer != null)
        {
            return answer.Value;
        }
        // ЛичныеДанные goes through ComplexEquals, which can lead into the identity document, the
        // addresses, МестоРаботы and СНИЛС. That whole walk runs only after Имя and ДатаРождения
        // match.
        return string.Equals(element1.Имя, element2.Имя) && element1.ДатаРождения == element2.ДатаРождения && ComplexEquals(element1.ЛичныеДанные, element2.ЛичныеДанные);
    }

    public bool Visit(ЮридическоеЛицо element1, EntityModel other)
    {
        var element2 = other as ЮридическоеЛицо;
        var answer = PrepareEquality(element1, element2);
        if (answer != null)
        {
            return answer.Value;
        }
        // Six fields. ЮридическийАдрес is compared third through ComplexEquals, so its nested walk
        // runs before the АкционерноеОбщество, ИНН and ОГРН strings are read.
        return string.Equals(element1.Имя, element2.Имя) && string.Equals(element1.ОрганизационноПравоваяФорма, element2.ОрганизационноПравоваяФорма) && ComplexEquals(element1.ЮридическийАдрес, element2.ЮридическийАдрес) && string.Equals(element1.АкционерноеОбщество, element2.АкционерноеОбщество) && string.Equals(element1.ИНН, element2.ИНН) && string.Equals(element1.ОГРН, element2.ОГРН);
    }

    public bool Visit(Адрес element1, EntityModel other)
    {
        var element2 = other as Адрес;
        var answer = PrepareEquality(element1, element2);
        if (answer != null)
        {
            return answer.Value;
        }
        // Eleven string fields, all ordinal and case-sensitive. Two addresses that differ only in
        // letter case or in spacing inside Улица compare as unequal.
        return string.Equals(element1.Страна, element2.Страна) && string.Equals(element1.Индекс, element2.Индекс) && string.Equals(element1.Город, element2.Город) && string.Equals(element1.Дом, element2.Дом) && string.Equals(element1.Квартира, element2.Квартира) && string.Equals(element1.Корпус, element2.Корпус) && string.Equals(element1.Район, element2.Район) && string.Equals(element1.Регион, element2.Регион) && string.Equals(element1.Строение, element2.Строение) && string.Equals(element1.ДополнительнаяИнформация, element2.ДополнительнаяИнформация) && string.Equals(element1.Улица, element2.Улица);
    }

    public bool Visit(КЛАДР element1, EntityModel other)
    {
        var element2 = other as КЛАДР;
        var answer = PrepareEquality(element1, element2);
        if (answer != null)
        {
            return answer.Value;
        }
        // All four codes take part.
        return string.Equals(element1.Код4, element2.Код4) && string.Equals(element1.Код8, element2.Код8) && string.Equals(element1.Код16, element2.Код16) && string.Equals(element1.Код32, element2.Код32);
    }

    public bool Visit(Приложение element1, EntityModel other)
    {
        var element2 = other as Приложение;
        var answer = PrepareEquality(element1, element2);
        if (answer != null)
        {
            return answer.Value;
        }
        // Счет is compared with object.Equals rather than through this visitor. The result
        // therefore depends on the Equals of the Счет type itself, not on Visit(Счет).
        return string.Equals(element1.Наименование, element2.Наименование) && string.Equals(element1.ИмяФайла, element2.ИмяФайла) && element1.КоличествоЛистов == element2.КоличествоЛистов && Equals(element1.Счет, element2.Счет);
    }

    public bool Visit(ФизическоеЛицоСубъектДарения element1, EntityModel other)
    {
        var element2 = other as ФизическоеЛицоСубъектДарения;
        var answer = PrepareEquality(element1, element2);
        if (answer != null)
        {
            return answer.Value;
        }
        // Settles the null cases of the two registration addresses up front. Its value is used
        // only if every scalar check below passes.
        var adressRegistrationAnswer = PrepareEquality(element1.АдресРегистрации, element2.АдресРегистрации);
        // Eight scalar fields must all match before the address is considered. Any mismatch falls
        // through to the final return false.
        if (string.Equals(element1.ТипДокумента, element2.ТипДокумента) 
            && string.Equals(element1.ФИО, element2.ФИО)
            && element1.ДатаРождения == element2.ДатаРождения
            && string.Equals(element1.Серия, element2.Серия)
            && string.Equals(element1.Номер, element2.Номер)
            && element1.ДатаВыдачи == element2.ДатаВыдачи
            && string.Equals(element1.КемВыдан, element2.КемВыдан) 
            && string.Equals(element1.Приобретатель, element2.Приобретатель))
        {
            // If exactly one address is null, the stored answer is false. If both are null or they
            // are the same object, it is true. Otherwise Accept dispatches on the left address's
            // runtime type.
            return adressRegistrationAnswer ??
                   element1.АдресРегистрации.Accept(this, element2.АдресРегистрации);
        }

        return false;
    }

    /// <summary>
    /// Four string fields, with no nested node and no address.
    /// </summary>
    public bool Visit(ЮридическоеЛицоСубъектДарения element1, EntityModel other)
    {
        var element2 = other as ЮридическоеЛицоСубъектДарения;
        var answer = PrepareEquality(element1, element2);
        if (answer != null)
        {
            return answer.Value;
        }
        return string.Equals(element1.ИНН, element2.ИНН) && string.Equals(element1.ОГРН, element2.ОГРН) && string.Equals(element1.Приобретатель, element2.Приобретатель) && string.Equals(element1.ЮрЛицо, element2.ЮрЛицо);
    }

    /// <summary>
    /// The package, declarations, sections, containers, base types and reviews below are not
    /// compared and throw NotImplementedException.
    /// </summary>
    public bool Visit(Пакет element1, EntityModel other)
    {
        // Nothing in this class catches this exception. A ComplexEquals or AreEqual call whose
        // dispatch lands on one of these overloads therefore ends the whole comparison with it
        // instead of returning a value.
        throw new NotImplementedException();
    }

    public bool Visit(Справка element1, EntityModel other)
    {
        throw new NotImplementedException();
    }

    public bool Visit(EntityModel element1, EntityModel other)
    {
        throw new NotImplementedException();
    }

    public bool Visit(BaseModel element1, EntityModel other)
    {
        throw new NotImplementedException();
    }

    public bool Visit(BaseSection element1, EntityModel other)
    {
        throw new NotImplementedException();
    }

    public bool Visit(СекцияТитульныйЛист element1, EntityModel other)
    {
        throw new NotImplementedException();
    }

    public bool Visit(SectionCollectionObjExtender element1, EntityModel other)
    {
        throw new NotImplementedException();
    }

    public bool Visit(СправкаДоходыCollectionObj element1, EntityModel other)
    {
        throw new NotImplementedException();
    }

    public bool Visit(СправкаНедвижимостьCollectionObj element1, EntityModel other)
    {
        throw new NotImplementedException();
    }

    public bool Visit(СправкаПодаркиCollectionObj element1, EntityModel other)
    {
        throw new NotImplementedException();
    }

    public bool Visit(СправкаРасходыCollectionObj element1, EntityModel other)
    {
        throw new NotImplementedException();
    }

    public bool Visit(СправкаСчетаCollectionObj element1, EntityModel other)
    {
        throw new NotImplementedException();
    }

    public bool Visit(СправкаТранспортныеСредстваCollectionObj element1, EntityModel other)
    {
        throw new NotImplementedException();
    }

    public bool Visit(Документ element1, EntityModel other)
    {
        throw new NotImplementedException();
    }

    public bool Visit(Доход element1, EntityModel other)
    {
        throw new NotImplementedException();
    }

    public bool Visit(ДоходОсновнойБазовый element1, EntityModel other)
    {
        throw new NotImplementedException();
    }

    public bool Visit(ДоходИнойБазовый element1, EntityModel other)
    {
        throw new NotImplementedException();
    }

    public bool Visit(ДоходСвязанныйСНедвижимостью element1, EntityModel other)
    {
        throw new NotImplementedException();
    }

    public bool Visit(ДоходПолученныйОтПродажиЦифровыхФинансовыхАктивовЦифровыхПрав element1, EntityModel other)
    {
        throw new NotImplementedException();
    }

    public bool Visit(НедвижимоеИмущество element1, EntityModel other)
    {
        throw new NotImplementedException();
    }

    public bool Visit(СубъектПрава element1, EntityModel other)
    {
        throw new NotImplementedException();
    }

    public bool Visit(ЦифровыеПрава element1, EntityModel other)
    {
        throw new NotImplementedException();
    }

    public bool Visit(ЦифровыеАктивы element1, EntityModel other)
    {
        throw new NotImplementedException();
    }

    public bool Visit(Рецензия element1, EntityModel other)
    {
        throw new NotImplementedException();
    }

    public bool Visit(КомментарийРецензии element1, EntityModel other)
    {
        throw new NotImplementedException();
    }

    public bool Visit(Рецензии element1, EntityModel other)
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// Three-valued pre-check that the Visit overloads and ComplexEquals build on. It returns true
    /// for two nulls or one shared instance, false when exactly one side is null, and null when
    /// both are distinct non-null objects and the fields must decide. ReferenceEquals ignores any
    /// == operator the model types might declare.
    /// </summary>
    private static bool? PrepareEquality(EntityModel element1, EntityModel element2)
    {
        bool? answer = null;
        // Checked first so that two nulls count as equal. The next branch alone would treat that
        // pair as a mismatch.
        if (element1 == null && element2 == null)
        {
            answer = true;
        }
        else if (element1 == null || element2 == null)
        {
            answer = false;
        }
        else if (ReferenceEquals(element1, element2))
        {
            // Same instance on both sides: the field walk is skipped. This also spares the deeper
            // nested comparisons when two parents share one child object.
            answer = true;
        }

        return answer;
    }

    /// <summary>
    /// Hands the ИсточникСредств lists to the shared comparer. The element checks it makes come
    /// back into this visitor, because the comparer was given this instance.
    /// </summary>
    private bool AreEqual(IEnumerable<ИсточникСредств> list1, IEnumerable<ИсточникСредств> list2)
    {
        return _comparer.Equals(list1, list2);
    }

    /// <summary>
    /// Same delegation for СубъектПрава lists, used by the ИныеЛица check in Visit(Собственность).
    /// </summary>
    private bool AreEqual(IEnumerable<СубъектПрава> list1, IEnumerable<СубъектПрава> list2)
    {
        return _comparer.Equals(list1, list2);
    }

    /// <summary>
    /// Entry point for nested nodes. Nulls and identity are settled first. Then Accept on the left
    /// node runs the overload for its runtime type, which casts the right node to that type. A
    /// right node of a different, unrelated type therefore compares as false.
    /// </summary>
    private bool ComplexEquals(EntityModel element1, EntityModel element2)
    {
        var nullEquals = PrepareEquality(element1, element2);
        if (nullEquals != null)
        {
            return nullEquals.Value;
        }
        // Reached only with two distinct non-null nodes. Any exception thrown by the overload
        // chosen here, such as NotImplementedException, passes straight out.
        return element1.Accept(this, element2);
    }

}
