/*
 * Turns rule-matched differences between two compared declarations into reminder messages. It
 * covers amount thresholds, floor-area gaps and acquisitions that nothing accounts for.
 * MakeSolution is the entry point: it skips pairs marked as current person or analysis, calls
 * FillPersonData with the second result person, and selects rules by section number, class name
 * and, when present, item name. Each rule then runs through an else-if chain that calls
 * IsValueExceedsThreshold and IsValueExceedsMoreThenNTimes for amounts, CheckAkm12 for area gaps,
 * and CheckAkm11 and CheckAkm13 for items present only on the second side. A message reaches the
 * solution only when a branch flags the rule and its formatted text is non-empty. _author is
 * rewritten on each processed call and kept in the instance.
 */
using Norrivio.Xsb.Model;
using Norrivio.Xsb.Providers;
using System;
using System.Collections.Generic;
using System.Linq;

using Доход = Norrivio.Xsb.Model.Доход;
using ТранспортноеСредство = Norrivio.Xsb.Model.ТранспортноеСредство;
using ДоходПолученныйОтПродажиТранспортногоСредства = Norrivio.Xsb.Model.ДоходПолученныйОтПродажиТранспортногоСредства;
using ПодарокТранспортноеСредство = Norrivio.Xsb.Model.ПодарокТранспортноеСредство;
using УчастиеВКоммерческихОрганизацияхИФондах = Norrivio.Xsb.Model.УчастиеВКоммерческихОрганизацияхИФондах;
using ДоходПолученныйОтПродажиДолиВУставномКапитале = Norrivio.Xsb.Model.ДоходПолученныйОтПродажиДолиВУставномКапитале;
using ЦифроваяВалюта = Norrivio.Xsb.Model.ЦифроваяВалюта;
using ДоходПолученныйОтПродажиЦифровойВалюты = Norrivio.Xsb.Model.ДоходПолученныйОтПродажиЦифровойВалюты;
using static Norrivio.Xsb.Providers.PackageComparer;
using ПодарокЦифровыеУтилитарныеПрава = Norrivio.Xsb.Model.ПодарокЦифровыеУтилитарныеПрава;
using ПодарокЦифровыеИныеПрава = Norrivio.Xsb.Model.ПодарокЦифровыеИныеПрава;
using ПодарокЦифроваяВалюта = Norrivio.Xsb.Model.ПодарокЦифроваяВалюта;
using ПодарокЦифровыеФинансовыеАктивы = Norrivio.Xsb.Model.ПодарокЦифровыеФинансовыеАктивы;
using ДоходПолученныйОтПродажиУтилитарныхЦифровыхПрав = Norrivio.Xsb.Model.ДоходПолученныйОтПродажиУтилитарныхЦифровыхПрав;
using ДоходПолученныйОтПродажиЦифровыхФинансовыхАктивов = Norrivio.Xsb.Model.ДоходПолученныйОтПродажиЦифровыхФинансовыхАктивов;
using ДоходПолученныйОтПродажиЦифровыхПрав = Norrivio.Xsb.Model.ДоходПолученныйОтПродажиЦифровыхПрав;
using ПодарокЦенныеБумаги = Norrivio.Xsb.Model.ПодарокЦенныеБумаги;
using ДоходПолученныйОтПродажиЦенныхБумаг = Norrivio.Xsb.Model.ДоходПолученныйОтПродажиЦенныхБумаг;

namespace Norrivio.Xsb.Observers
{
    /// <summary>
    /// Observer с имплементированными правилами АКМ11/12.
    /// </summary>
    public class ComplexP1LogicalControlService : BaseLogicalControlService
    {
        /// <summary>
        /// Правило АКМ11
        /// </summary>
        private bool IsValueExceedsThreshold(string id, decimal? value, decimal threshold)
        {
            // Returns true when the amount is present, the rule id is one of the exact strings in
            // AmountCheckIds (trailing dot included) and the amount is strictly above threshold.
            // Example: id "1.2.1.", value 1500, threshold 1000 gives true; value 1000 gives false;
            // id "1.2.1" without the dot gives false for any value, and a null value gives false
            // before the id is looked up.
            return value.HasValue &&
                    AmountCheckIds.Contains(id) &&
                    value > threshold;
        }

        /// <summary>
        /// Правило АКМ12/1
        /// </summary>
        private bool IsValueExceedsMoreThenNTimes(string id, decimal? value1, decimal? value2, decimal multiplier)
        {
            // Floor on the base value: value2 must exceed 1000 before any ratio is tested, so
            // small base amounts never trigger the rule however large value1 is.
            decimal minForCheck = 1000;

            // Both values must be present and the id listed; then value1 must be strictly greater
            // than value2 times multiplier. Example with multiplier 50: value2 = 2000 needs value1
            // above 100000, so 100001 gives true and 100000 gives false; value2 = 1000 gives false
            // whatever value1 is, because the floor test is strict.
            return value1 != null &&
                   value2 != null &&
                   AmountCheckIds.Contains(id) &&
                   value2 > minForCheck &&
                   value1 > (value2 * multiplier);
        }

        /// <summary>
        /// Правило АКМ11
        /// </summary>
        private bool CheckAkm11(Справка person, string itemTypeDetails, Собственность property)
        {
            // With no person or no property there is nothing to compare, so the rule is not
            // raised.
            if (person == null || property == null)
            {
                return false;
            }

            // Looks for an ИнойДоход income with an Id that is the sale counterpart of the
            // property kind named by itemTypeDetails (Квартира, ЗемельныйУчасток, ЖилойДом, Дача,
            // Гараж, ЖилойДомИлиДача) and has the same full address and area; the ЖилойДомИлиДача
            // case also needs the same name. All comparisons are on nullable values, so an income
            // and a property that both lack address and area count as a match. Any other
            // itemTypeDetails value matches no income. A null Доходы list yields true, treating
            // the acquisition as explained, while an empty list yields false.
            var allowByIncomes = person.Доходы?.Any(t => t.Id != null && t.ВидДохода == ВидыДоходов.ИнойДоход && (
                            (t is ДоходПолученныйОтПродажиКвартиры && itemTypeDetails == "Квартира"
                            && ((t as ДоходПолученныйОтПродажиКвартиры)?.МестонахождениеИмущества?.ПолныйАдрес == (property.Имущество as Квартира)?.МестонахождениеИмущества?.ПолныйАдрес
                            && (t as ДоходПолученныйОтПродажиКвартиры)?.Площадь == (property.Имущество as Квартира)?.Площадь))
                            || (t is ДоходПолученныйОтПродажиЗемельногоУчастка && itemTypeDetails == "ЗемельныйУчасток"
                            && ((t as ДоходПолученныйОтПродажиЗемельногоУчастка)?.МестонахождениеИмущества?.ПолныйАдрес == (property.Имущество as ЗемельныйУчасток)?.МестонахождениеИмущества?.ПолныйАдрес
                            && (t as ДоходПолученныйОтПродажиЗемельногоУчастка)?.Площадь == (property.Имущество as ЗемельныйУчасток)?.Площадь))
                            || (t is ДоходПолученныйОтПродажиЖилогоДома && itemTypeDetails == "ЖилойДом"
                            && ((t as ДоходПолученныйОтПродажиЖилогоДома)?.МестонахождениеИмущества?.ПолныйАдрес == (property.Имущество as ЖилойДом)?.МестонахождениеИмущества?.ПолныйАдрес
                            && (t as ДоходПолученныйОтПродажиЖилогоДома)?.Площадь == (property.Имущество as ЖилойДом)?.Площадь))
                            || (t is ДоходПолученныйОтПродажиЖилогоДомаСУчастком && itemTypeDetails == "Дача"
                            && ((t as ДоходПолученныйОтПродажиЖилогоДомаСУчастком)?.МестонахождениеИмущества?.ПолныйАдрес == (property.Имущество as Дача)?.МестонахождениеИмущества?.ПолныйАдрес
                            && (t as ДоходПолученныйОтПродажиЖилогоДомаСУчастком)?.Площадь == (property.Имущество as Дача)?.Площадь))
                            || (t is ДоходПолученныйОтПродажиГаража && itemTypeDetails == "Гараж"
                            && ((t as ДоходПолученныйОтПродажиГаража)?.МестонахождениеИмущества?.ПолныйАдрес == (property.Имущество as Гараж)?.МестонахождениеИмущества?.ПолныйАдрес
                            && (t as ДоходПолученныйОтПродажиГаража)?.Площадь == (property.Имущество as Гараж)?.Площадь))
                            || (t is ДоходПолученныйОтПродажиИногоНедвижимогоИмущества && itemTypeDetails == "ЖилойДомИлиДача"
                            && ((t as ДоходПолученныйОтПродажиИногоНедвижимогоИмущества)?.НаименованиеНедвижимогоИмущества == (property.Имущество as ЖилойДомИлиДача)?.НаименованиеНедвижимогоИмущества
                            && (t as ДоходПолученныйОтПродажиИногоНедвижимогоИмущества)?.МестонахождениеИмущества?.ПолныйАдрес == (property.Имущество as ЖилойДомИлиДача)?.МестонахождениеИмущества?.ПолныйАдрес
                            && (t as ДоходПолученныйОтПродажиИногоНедвижимогоИмущества)?.Площадь == (property.Имущество as ЖилойДомИлиДача)?.Площадь))
            )) ?? true;
            // Any gift with an Id in the category "Земельные участки" or "Иное недвижимое
            // имущество" counts as an explanation; the gift is not compared with the property
            // itself, so one such gift covers every property checked. A null Подарки list also
            // counts as explained.
            var allowByGifts = person.Подарки?.Any(t => t.Id != null && t.КатегорияПодарка != null && (t.КатегорияПодарка == "Земельные участки" || t.КатегорияПодарка == "Иное недвижимое имущество")) ?? true;

            // Flags the property only when neither a matching sale income nor such a gift was
            // found.
            return !allowByIncomes && !allowByGifts;
        }

        private bool CheckAkm13(Справка person, EntityModel secondItem, string title)
        {
            // Starts as false so that titles without a case below leave the rule unraised.
            bool result = false;
            // Picks the per-section check by the compared pair's title, written as section/class;
            // each title maps to exactly one asset kind and its own income and gift types.
            switch (title)
            {
                case "СекцияТранспортныеСредства/Собственность":
                    result = CheckAkm13Vehicles(person, secondItem);
                    break;
                case "СекцияЦифровыеАктивы/ЦифровыеФинансовыеАктивы":
                    result = CheckAkm13DigitalAssetsFinancialAssets(person, secondItem);
                    break;
                case "СекцияЦифровыеАктивы/ЦифровыеИныеПрава":
                    result = CheckAkm13DigitalAssetsDigitalRights(person, secondItem);
                    break;
                case "СекцияЦифровыеУтилитарныеПрава/ЦифровыеУтилитарныеПрава":
                    result = CheckAkm13UtilityDigitalRights(person, secondItem);
                    break;
                case "СекцияЦифроваяВалюта/ЦифроваяВалюта":
                    result = CheckAkm13DigitalCurrency(person, secondItem);
                    break;
                case "СекцияУчастиеВКоммерческихОрганизацияхИФондах/УчастиеВКоммерческихОрганизацияхИФондах":
                    result = CheckAkm13Stocks(person, secondItem);
                    break;
                case "СекцияЦенныеБумаги/ЦеннаяБумага":
                    result = CheckAkm13Securities(person, secondItem);
                    break;
                    
            }
            return result;
        }

        private bool CheckAkm13Securities(Справка person, EntityModel secondItem)
        {
            // Each АКМ13 check has the same shape: a null person or a second item of the wrong
            // type gives false, a sale income or a gift matching the item suppresses the flag, and
            // a null income or gift list is treated as a match, so only present but non-matching
            // lists can raise the rule.
            if (person == null)
            {
                return false;
            }

            var current = secondItem as ЦеннаяБумага;
            if (current == null)
            {
                return false;
            }

            // An income matches when it is a ДоходПолученныйОтПродажиЦенныхБумаг with an Id, of
            // kind ИнойДоход, whose organization name equals the security's issuer; the kind of
            // security is not compared on the income side.
            var allowByIncomes = person.Доходы?.Any(t => t.Id != null && t.ВидДохода == ВидыДоходов.ИнойДоход && (t is ДоходПолученныйОтПродажиЦенныхБумаг && (t as ДоходПолученныйОтПродажиЦенныхБумаг)?.НаименованиеОрганизации == current.Эмитент)
                                                                       ) ?? true;

            // A gift matches only when its category is "Ценные бумаги", it is a
            // ПодарокЦенныеБумаги and the wrapped item is a ЦеннаяБумага with the same kind and
            // issuer; a wrapped share in an organization never matches here.
            var allowByGifts = person.Подарки?.Any(t => t.Id != null && t.КатегорияПодарка != null && t.КатегорияПодарка == "Ценные бумаги" && (t is ПодарокЦенныеБумаги) && ((t as ПодарокЦенныеБумаги).ЦенныеБумагиИлиУчастиеВКоммерческихОрганизацияхИФондах is ЦеннаяБумага) && ((t as ПодарокЦенныеБумаги).ЦенныеБумагиИлиУчастиеВКоммерческихОрганизацияхИФондах as ЦеннаяБумага)?.ВидЦеннойБумаги == current.ВидЦеннойБумаги && ((t as ПодарокЦенныеБумаги).ЦенныеБумагиИлиУчастиеВКоммерческихОрганизацияхИФондах as ЦеннаяБумага)?.Эмитент == current.Эмитент) ?? true;

            // True only when no income and no gift explains the security.
            return !allowByIncomes && !allowByGifts;
        }

        private bool CheckAkm13Stocks(Справка person, EntityModel secondItem)
        {
            if (person == null)
            {
                return false;
            }

            // Only shares in commercial organizations and funds are handled; any other second item
            // gives false.
            var current = secondItem as УчастиеВКоммерческихОрганизацияхИФондах;
            if (current == null)
            {
                return false;
            }

            // Sale income for a share in charter capital matches on its organization name against
            // the printable name-and-legal-form text of the organization, which is a different
            // field from the one compared for gifts below.
            var allowByIncomes = person.Доходы?.Any(t => t.Id != null && t.ВидДохода == ВидыДоходов.ИнойДоход && (t is ДоходПолученныйОтПродажиДолиВУставномКапитале && (t as ДоходПолученныйОтПродажиДолиВУставномКапитале)?.НаименованиеОрганизации == current.КоммерческаяОрганизация?.НаименованиеИОрганизационноПравоваяФормаДляПечати)
                                                                       ) ?? true;

            // Gifts share the "Ценные бумаги" category with securities, so the wrapped item's type
            // decides; only a wrapped share whose organization Имя equals the current one matches,
            // and two missing organizations compare equal.
            var allowByGifts = person.Подарки?.Any(t => t.Id != null && t.КатегорияПодарка != null && t.КатегорияПодарка == "Ценные бумаги" && (t is ПодарокЦенныеБумаги) && ((t as ПодарокЦенныеБумаги).ЦенныеБумагиИлиУчастиеВКоммерческихОрганизацияхИФондах is УчастиеВКоммерческихОрганизацияхИФондах) && ((t as ПодарокЦенныеБумаги).ЦенныеБумагиИлиУчастиеВКоммерческихОрганизацияхИФондах as УчастиеВКоммерческихОрганизацияхИФондах)?.КоммерческаяОрганизация?.Имя == current.КоммерческаяОрганизация?.Имя) ?? true;

            return !allowByIncomes && !allowByGifts;
        }

        private bool CheckAkm13DigitalCurrency(Справка person, EntityModel secondItem)
        {
            if (person == null)
            {
                return false;
            }

            // Digital currency is matched by its name alone; no operator is involved.
            var current = secondItem as ЦифроваяВалюта;
            if (current == null)
            {
                return false;
            }

            // The income's currency kind field is compared with the currency name of the declared
            // holding.
            var allowByIncomes = person.Доходы?.Any(t => t.Id != null && t.ВидДохода == ВидыДоходов.ИнойДоход && (t is ДоходПолученныйОтПродажиЦифровойВалюты && (t as ДоходПолученныйОтПродажиЦифровойВалюты)?.ВидЦифровойВалюты == current.НаименованиеЦифровойВалюты)
                                                                       ) ?? true;

            // A gift matches when it is in the category "Цифровая валюта" and carries a currency
            // with the same name.
            var allowByGifts = person.Подарки?.Any(t => t.Id != null && t.КатегорияПодарка != null && t.КатегорияПодарка == "Цифровая валюта" && (t is ПодарокЦифроваяВалюта) && (t as ПодарокЦифроваяВалюта)?.ЦифроваяВалюта?.НаименованиеЦифровойВалюты == current.НаименованиеЦифровойВалюты) ?? true;

            return !allowByIncomes && !allowByGifts;
        }

        private bool CheckAkm13UtilityDigitalRights(Справка person, EntityModel secondItem)
        {
            if (person == null)
            {
                return false;
            }

            var current = secondItem as ЦифровыеУтилитарныеПрава;
            if (current == null)
            {
                return false;
            }
            // Utility digital rights need both the unique code and the operator name to agree, for
            // the sale income here and for the gift below alike.
            var allowByIncomes = person.Доходы?.Any(t => t.Id != null && t.ВидДохода == ВидыДоходов.ИнойДоход && (t is ДоходПолученныйОтПродажиУтилитарныхЦифровыхПрав) &&
                                                         ((t as ДоходПолученныйОтПродажиУтилитарныхЦифровыхПрав)?.УникальноеУсловноеОбозначение == current.УникальноеУсловноеОбозначение
                                                         && (t as ДоходПолученныйОтПродажиУтилитарныхЦифровыхПрав)?.НаименованиеОператора == current.НаименованиеОператора)) ?? true;

            // Gifts must be in the category "Утилитарные цифровые права" and wrap rights with the
            // same code and operator.
            var allowByGifts = person.Подарки?.Any(t => t.Id != null && t.КатегорияПодарка != null && t.КатегорияПодарка == "Утилитарные цифровые права" && (t is ПодарокЦифровыеУтилитарныеПрава) &&
                                                        ((t as ПодарокЦифровыеУтилитарныеПрава)?.ЦифровыеУтилитарныеПрава?.УникальноеУсловноеОбозначение == current.УникальноеУсловноеОбозначение
                                                        && (t as ПодарокЦифровыеУтилитарныеПрава)?.ЦифровыеУтилитарныеПрава?.НаименованиеОператора == current.НаименованиеОператора)) ?? true;

            return !allowByIncomes && !allowByGifts;
        }

        private bool CheckAkm13DigitalAssetsFinancialAssets(Справка person, EntityModel secondItem)
        {
            if (person == null)
            {
                return false;
            }

            var current = secondItem as ЦифровыеФинансовыеАктивы;
            if (current == null)
            {
                return false;
            }

            // The sale income's combined asset-or-right name is compared with the asset name,
            // together with the operator name.
            var allowByIncomes = person.Доходы?.Any(t => t.Id != null && t.ВидДохода == ВидыДоходов.ИнойДоход && (t is ДоходПолученныйОтПродажиЦифровыхФинансовыхАктивов) && ((t as ДоходПолученныйОтПродажиЦифровыхФинансовыхАктивов)?.НаименованиеЦифровогоФинансовогоАктиваИлиЦифровогоПрава == current.НаименованиеЦифровогоАктива
                                                                       && (t as ДоходПолученныйОтПродажиЦифровыхФинансовыхАктивов)?.НаименованиеОператора == current.НаименованиеОператора)) ?? true;

            // Gifts in the category "Цифровые финансовые активы" match on the same two fields of
            // the wrapped assets.
            var allowByGifts = person.Подарки?.Any(t => t.Id != null && t.КатегорияПодарка != null && t.КатегорияПодарка == "Цифровые финансовые активы" && (t is ПодарокЦифровыеФинансовыеАктивы) && ((t as ПодарокЦифровыеФинансовыеАктивы)?.ЦифровыеФинансовыеАктивы?.НаименованиеЦифровогоАктива == current.НаименованиеЦифровогоАктива
                                                                       && (t as ПодарокЦифровыеФинансовыеАктивы)?.ЦифровыеФинансовыеАктивы?.НаименованиеОператора == current.НаименованиеОператора)) ?? true;

            return !allowByIncomes && !allowByGifts;
        }

        private bool CheckAkm13DigitalAssetsDigitalRights(Справка person, EntityModel secondItem)
        {
            if (person == null)
            {
                return false;
            }

            // Uses the same name-and-operator test as financial assets, but against sale income
            // for digital rights and gifts of mixed digital rights, so the two sections never take
            // each other's records as explanations.
            var current = secondItem as ЦифровыеИныеПрава;
            if (current == null)
            {
                return false;
            }

            var allowByIncomes = person.Доходы?.Any(t => t.Id != null && t.ВидДохода == ВидыДоходов.ИнойДоход && (t is ДоходПолученныйОтПродажиЦифровыхПрав) && ((t as ДоходПолученныйОтПродажиЦифровыхПрав)?.НаименованиеЦифровогоФинансовогоАктиваИлиЦифровогоПрава == current.НаименованиеЦифровогоАктива
                                                                       && (t as ДоходПолученныйОтПродажиЦифровыхПрав)?.НаименованиеОператора == current.НаименованиеОператора)) ?? true;

            // The gift category string must equal the full mixed-rights category text exactly; a
            // shorter or differently worded category does not match.
            var allowByGifts = person.Подарки?.Any(t => t.Id != null && t.КатегорияПодарка != null && t.КатегорияПодарка == "Цифровые права, включающие одновременно цифровые финансовые активы и иные цифровые права" && (t is ПодарокЦифровыеИныеПрава) && ((t as ПодарокЦифровыеИныеПрава)?.ЦифровыеИныеПрава?.НаименованиеЦифровогоАктива == current.НаименованиеЦифровогоАктива
                                                                       && (t as ПодарокЦифровыеИныеПрава)?.ЦифровыеИныеПрава?.НаименованиеОператора == current.НаименованиеОператора)) ?? true;

            return !allowByIncomes && !allowByGifts;
        }

        private bool CheckAkm13Vehicles(Справка person, EntityModel secondItem)
        {
            if (person == null)
            {
                return false;
            }

            // The vehicle is read from the ownership record's Имущество; if that holds something
            // other than a vehicle, current is null and the check returns false.
            var current = ((secondItem as Собственность).Имущество as ТранспортноеСредство);
            if (current == null)
            {
                return false;
            }

            // A sale income matches on vehicle kind, year of manufacture and make, three fields in
            // all.
            var allowByIncomes = person.Доходы?.Any(t => t.Id != null && t.ВидДохода == ВидыДоходов.ИнойДоход && (t is ДоходПолученныйОтПродажиТранспортногоСредства) && ((t as ДоходПолученныйОтПродажиТранспортногоСредства)!.ТранспортноеСредство.ВидТранспортногоСредства == current.ВидТранспортногоСредства
                                                                       && (t as ДоходПолученныйОтПродажиТранспортногоСредства)!.ТранспортноеСредство.ГодВыпуска == current.ГодВыпуска
                                                                       && (t as ДоходПолученныйОтПродажиТранспортногоСредства)!.ТранспортноеСредство.МаркаТранспортногоСредства == current.МаркаТранспортногоСредства)) ?? true;

            // A gift in the category "Транспортные средства" must match on those three fields and
            // also on the registration place, so a gifted vehicle registered elsewhere does not
            // explain the declared one.
            var allowByGifts = person.Подарки?.Any(t => t.Id != null && t.КатегорияПодарка != null && t.КатегорияПодарка == "Транспортные средства" && (t as ПодарокТранспортноеСредство)!.ТранспортноеСредство.ВидТранспортногоСредства == current.ВидТранспортногоСредства
                                                                       && (t as ПодарокТранспортноеСредство)!.ТранспортноеСредство.ГодВыпуска == current.ГодВыпуска
                                                                       && (t as ПодарокТранспортноеСредство)!.ТранспортноеСредство.МестоРегистрации == current.МестоРегистрации
                                                                       && (t as ПодарокТранспортноеСредство)!.ТранспортноеСредство.МаркаТранспортногоСредства == current.МаркаТранспортногоСредства) ?? true;

            return !allowByIncomes && !allowByGifts;
        }

        /// <summary>
        /// Вычисляет площадь недвижимого имущества с проверкой флага НеПредусмотреноУказаниеПлощади
        /// </summary>
        /// <param name="item">Недвижимое имущество</param>
        /// <returns>Площадь</returns>
        private decimal? GetRealEstateSquare(НедвижимоеИмущество item)
        {
            // An area counts only when it is present and the flag saying no area is required is
            // not set; otherwise null is returned, which makes the АКМ12 checks pass over the
            // entry.
            return (item?.Площадь == null || item.НеПредусмотреноУказаниеПлощади)
                   ? null
                   : item!.Площадь!.Value;
        }

        /// <summary>
        /// Правило АКМ12, имо секц. 1,2,3,5
        /// При условии, что один объект имущества указан однократно,
        /// сравнивается его фактическая площадь по сравниваемым записям в одной и той же секции отчетов;
        /// при расхождении более чем на 10 кв. м выделяется группа из двух сравниваемых записей.
        /// Для транспортных средств сравнивается год выпуска – при условии, что указана одна и та же марка;
        /// при расхождении более чем за 10 лет выделяется группа из двух сравниваемых записей.
        /// </summary>
        private (bool result, decimal? first, decimal? second, decimal? diff) CheckAkm12(Справка person, EntityModel firstItem)
        {
            (bool, decimal?, decimal?, decimal?) result = (false, default, default, default);
            // Without a person or an item there is nothing to match, so the result is false with
            // no areas.
            if (person == null || firstItem == null)
            {
                return (false, default, default, default);
            }
            
            // Dispatches on the exact runtime type name, so only objects whose class is exactly
            // Собственность or Пользование are checked; any other type keeps the default (false,
            // null, null, null).
            switch 
            ( firstItem.GetType().Name )
            {
                case "Собственность": result = CheckAkm12Property(person, firstItem); break;
                case "Пользование":   result = CheckAkm12Usage   (person, firstItem); break;
            }
            return result;
        }

        private (bool result, decimal? first, decimal? second, decimal? diff) CheckAkm12Property(Справка person, EntityModel firstItem)
        {
            decimal? first, second, diff;
            first = default;
            second = default;
            diff = default;

            if (person == null || firstItem == null || !(firstItem is Собственность))
            {
                return (false, default, default, default);
            }

            // Only ownership of real estate is checked; movable property or a missing item gives
            // no result.
            var realEstate = (firstItem as Собственность)?.Имущество as НедвижимоеИмущество;
            if (realEstate == null)
            {
                return (false, default, default, default);
            }

            // Searches the person's real estate for an entry of the same kind, category and name;
            // the first one where both areas are known decides the outcome and ends the loop, even
            // when its gap is within the limit. A null list returns false with no areas.
            var results = person.Недвижимость;
            bool result = false;
            if (results != null)
            {
                foreach (var o in results)
                {
                    if (o.Имущество != null &&
                        realEstate.ВидИмущества == o.Имущество.ВидИмущества &&
                        realEstate.КатегорияИмущества == o.Имущество.КатегорияИмущества &&
                        realEstate.НаименованиеИмущества == (o.Имущество as НедвижимоеИмущество)?.НаименованиеИмущества)
                    {
                        // If a matching entry lacks an area, the loop moves on, but first and
                        // second keep that entry's values, so they can be returned with diff null
                        // and result false.
                        first = GetRealEstateSquare(realEstate);
                        second = GetRealEstateSquare(o.Имущество as НедвижимоеИмущество);
                        diff = default;

                        if (first.HasValue && second.HasValue)
                        {
                            // Example: areas 54.3 and 66.0 give diff 11.7 and a flag; 60 and 70
                            // give diff 10, which is not above the limit, so no flag.
                            diff = Math.Abs(second.Value - first.Value);
                            result = diff.Value > 10;
                            break;
                        }
                    }
                }
            }
            return (result, first, second, diff);
        }

        private (bool result, decimal? first, decimal? second, decimal? diff) CheckAkm12Usage(Справка person, EntityModel firstItem)
        {
            decimal? first, second, diff;
            first = default;
            second = default;
            diff = default;

            if (person == null || firstItem == null || !(firstItem is Пользование))
            {
                return (false, default, default, default);
            }

            // Same search as CheckAkm12Property, but over the person's Пользование records, where
            // the real estate sits directly in НедвижимоеИмущество.
            var realEstate = (firstItem as Пользование)?.НедвижимоеИмущество;
            if (realEstate == null)
            {
                return (false, default, default, default);
            }

            var results = person.Пользование;
            bool result = false;
            if (results != null)
            {
                foreach (var o in results)
                {
                    // An entry matches on kind, category and name; the same first-decides and
                    // carried-over-area rules as for owned property apply.
                    if (o.НедвижимоеИмущество != null &&
                        realEstate.ВидИмущества == o.НедвижимоеИмущество.ВидИмущества &&
                        realEstate.КатегорияИмущества == o.НедвижимоеИмущество.КатегорияИмущества &&
                        realEstate.НаименованиеИмущества == o.НедвижимоеИмущество?.НаименованиеИмущества)
                    {
                        first = GetRealEstateSquare(realEstate);
                        second = GetRealEstateSquare(o.НедвижимоеИмущество);
                        diff = default;

                        if (first.HasValue && second.HasValue)
                        {
                            // The gap is absolute, so the order of the two areas does not change
                            // the outcome.
                            diff = Math.Abs(second.Value - first.Value);
                            result = diff.Value > 10;
                            break;
                        }
                    }
                }
            }
            return (result, first, second, diff);
        }

        /// <summary>
        /// Author label for added solutions; MakeSolution passes it through ValidateAuthor on each
        /// processed call and keeps the returned value for later calls.
        /// </summary>
        private string _author = "Результат сравнения справок";
        /// <summary>
        /// Solution type passed unchanged to every AddSolution call.
        /// </summary>
        private string _type = "Напоминание";

        public override string RuleFile { get; set; } = "SimpleRules";

        public override string RuleTypeFilter { get; set; } = "complexP1"; //имя правила

        /// <summary>
        /// Rule ids for which the amount checks apply; matching is exact string equality, trailing
        /// dots included, covering items 1 and 2 of groups 1.1 to 1.5.
        /// </summary>
        private static readonly string[] AmountCheckIds = new string[] {  "1.1.1.", "1.1.2.", "1.2.1.", "1.2.2.", "1.3.1.", "1.3.2.", "1.4.1.", "1.4.2.", "1.5.1.", "1.5.2." };

        /// <summary>
        /// Основной метод вычисления обработки события
        /// </summary>
        /// <param name="compareResult">Элемент результата сравнения</param>
        /// <param name="comparedPair">Собственно сравниваемый элемент</param>
        /// <param name="solution">Предлагаемое нами решение</param>
        public override void MakeSolution(CompareResultClass compareResult, ComparedPair<EntityModel> comparedPair, CompareSolution solution)
        {
            // Without loaded rules nothing can match, so the call does nothing.
            if (Rules == null)
            {
                return;
            }

            //Не обрабатываем записи которые не являются сравниваемыми
            if (compareResult.CurrentPerson || compareResult.Analyse)
            {
                return;
            }

            //Автора решения устаналиваем по типу справок
            _author = ValidateAuthor(compareResult.Analyse, _author);

            // Runs before the rule loop with the second result person, ahead of every read of
            // PersonRole, Fio, the years and the amounts below.
            FillPersonData(compareResult.ResultPerson2!);

            //Собственно сообщение подходящее под условие; если меняем сообщение в условии, то и переменную надо менять
            string? messageNew = null;

            //Вычисляем в какой секции/классе/св-ве находимся в данный момент
            int sectionNum = (int)compareResult.CurrentSection!.SectionNumber;
            var currentItemTypeName = compareResult.CurrentItemTypeName;

            (string itemTypeDetails, string? itemName, string itemNameReport) = GetTypeDetails(currentItemTypeName!, comparedPair.FirstItem, comparedPair.SecondItem);
            // Rules store section ids as strings, so the number is compared in its decimal text
            // form; section 3 matches "3".
            var sectionNumberString = sectionNum.ToString();

            //Берем правила по условию что сравнение показывает ошибку в тех классах, которые указаны в правилах под этим номером секции и классом,
            //и, при необходимости, у определённой детали класса

            IEnumerable<RuleItem>? foundItems = Rules
                    .Where(x => ((x.SrcSectionId == null && x.SectionId == sectionNum.ToString()) ||
                               (x.SrcSectionId != null && x.SrcSectionId == sectionNumberString))
                               && x.ClassName == compareResult.CurrentItemTypeName);
            
            // When GetTypeDetails yields an item name, only rules for that exact item remain; a
            // null or empty name keeps every rule of the section and class.
            if (!string.IsNullOrEmpty(itemName))
            {
                foundItems = foundItems.Where(x => x.ItemName == itemName);
            }

            if(foundItems == null)
            {
                return; 
            }

            foreach (RuleItem item in foundItems)//пробегаем по всем найденным правилам
            {
                // Reset for each rule so text from an earlier rule is never reported under the
                // next one.
                messageNew = null; //обнуляем текст сообщения для следующего правила
                //если не указан класс то имя класса игнорируем и сравниваем только имя свойства, иначе - еще и класс должен совпасть 
                if (string.IsNullOrEmpty(item.ClassDetails) ||
                    (item.ClassDetails == "-" && itemTypeDetails == "") || //для случая когда класс не ассоциирован с деталями класса
                    (item.ClassDetails != "-" && item.ClassDetails == itemTypeDetails)) //для случая когда класс ассоциирован с деталями класса
                {
                    // Each branch starts from the rule's Message; only the same-year branch
                    // switches to MessageAlt.
                    var message = item.Message;
                    // Set by whichever branch flags the rule; branches are tried in order and only
                    // the first whose condition holds runs, so an "equal" rule with RuleItemId
                    // "1.2" reaches the АКМ12 check only when neither amount branch applies.
                    bool isAkm = false;
                    //если справки не за один год и
                    //они по одному человеку и
                    //число равно и
                    //правило указывает на равенство и
                    //стояние в требуемой секции и
                    //в отчетах значения больше 1000
                    if (!IsTheSameReportingYear() &&
                        TheSamePerson &&
                        item.EqualityType == "equal" &&
                        comparedPair.Equality &&
                        IsValueExceedsThreshold(item.Id, SecondItemAmount, 1000))
                    {
                        // Different years with equal values over 1000. The template may use
                        // placeholders 0 to 22: the second amount at 10, the first at 11, the
                        // second year at 13 and the dates at 19 to 22; string.Format throws
                        // FormatException for any higher index.
                        isAkm = true;
                        message = item.Message;
                        if (!string.IsNullOrEmpty(message))
                        {
                            {
                                // This text passes through AddRuleIdSuffix with the rule, as in
                                // the other amount branches, unlike the АКМ11, АКМ12 and АКМ13
                                // branches below.
                                messageNew = AddRuleIdSuffix(string.Format(
                                    message,
                                    PersonRole,
                                    Fio,
                                    FirstReportingYear,
                                    "", //p - PropertyClassName
                                    "", //s - class details
                                    "", //r - property name
                                    item.Id,
                                    ChildRole,
                                    BirthYear,
                                    "", //FirstReportDateAlt,
                                    SecondItemAmount,
                                    FirstItemAmount,
                                    "", //id - ItemDetails,
                                    SecondReportingYear,
                                    "",
                                    "",
                                    "",
                                    "",
                                    "",
                                    FirstReportDate,
                                    SecondReportDate,
                                    FirstSignDate,
                                    SecondSignDate), item);
                            }
                        }
                    }
                    else
                    //если справки за один год и
                    //они по одному человеку и
                    //число равно и
                    //правило указывает на равенство и
                    //стояние в различных секциях и
                    //в отчетах значения больше 1000
                    if (IsTheSameReportingYear() &&
                        TheSamePerson &&
                        item.EqualityType == "equal" &&
                        !comparedPair.Equality &&
                        IsValueExceedsThreshold(item.Id, SecondItemAmount, 1000))
                    {
                        // Same year, but the compared values are reported as different, so the
                        // alternative message is used with the same argument layout.
                        isAkm = true;
                        {
                            message = item.MessageAlt;
                            if (!string.IsNullOrEmpty(message))
                            {
                                {
                                    messageNew = AddRuleIdSuffix(string.Format(
                                    message,
                                    PersonRole,
                                    Fio,
                                    FirstReportingYear,
                                    "", //p - PropertyClassName
                                    "", //s - class details
                                    "", //r - property name
                                    item.Id,
                                    ChildRole,
                                    BirthYear,
                                    "", //FirstReportDateAlt,
                                    SecondItemAmount,
                                    FirstItemAmount,
                                    "", //id - ItemDetails,
                                    SecondReportingYear,
                                    "",
                                    "",
                                    "",
                                    "",
                                    "",
                                    FirstReportDate,
                                    SecondReportDate,
                                    FirstSignDate,
                                    SecondSignDate), item);
                                }
                            }
                        }
                    }
                    //если справки не за один год и
                    //они по одному человеку и
                    //правило rx50 и
                    //в сравнениваемых записях(свойствах) указаны числа и
                    //первое число в 50 раз больше второго
                    else
                    
                    
                    if (!IsTheSameReportingYear() &&
                        TheSamePerson &&
                        item.EqualityType == "x50" &&
                        IsValueExceedsMoreThenNTimes(item.Id, FirstItemAmount, SecondItemAmount, 50))
                    {
                        // Different years with the first amount more than 50 times the second, and
                        // the second above 1000; uses the rule's main message with the amount
                        // argument layout.
                        isAkm = true;
                        if (!string.IsNullOrEmpty(message))
                        {
                                messageNew = AddRuleIdSuffix(string.Format(
                                message,
                                PersonRole,
                                Fio,
                                FirstReportingYear,
                                "", //p - PropertyClassName
                                "", //s - class details
                                "", //r - property name
                                item.Id,
                                ChildRole,
                                BirthYear,
                                "", //FirstReportDateAlt,
                                SecondItemAmount,
                                FirstItemAmount,
                                "", //id - ItemDetails,
                                SecondReportingYear,
                                "",
                                "",
                                "",
                                "",
                                "",
                                FirstReportDate,
                                SecondReportDate,
                                FirstSignDate,
                                SecondSignDate), item);
                        }
                    }
                    else
                    //АКМ12
                    if (TheSamePerson &&
                        item.EqualityType == "equal" &&
                        comparedPair.FirstItem != null &&
                        comparedPair.SecondItem == null &&
                        item.RuleItemId == "1.2")
                    {
                        // Reached for a record present only on the first side; CheckAkm12 looks in
                        // the second declaration for an entry of the same kind and returns the two
                        // areas and their gap.
                        decimal? first = default;
                        decimal? second = default;
                        decimal? diff = default;

                        (isAkm, first, second, diff) = CheckAkm12(compareResult.Spravka2!, comparedPair.FirstItem);
                        if (isAkm)
                        {
                            // Describes where the rule sits, built from item name, class details
                            // and section id, and fills placeholder 4.
                            string messageReportFormat = $"{item.ItemName} - {item.ClassDetails} раздела {item.SectionId}";

                            if (!string.IsNullOrEmpty(message))
                            {
                                // In this layout placeholder 10 is the second area, 11 the first,
                                // 12 their gap, 15 the second reporting period, 17 the second name
                                // and 18 its role. Example: areas 54.3 and 66.0 put 66.0 at 10,
                                // 54.3 at 11 and 11.7 at 12.
                                messageNew = message = string.Format(
                                                   message,
                                                   PersonRole,
                                                   Fio,
                                                   FirstReportingYear,
                                                   string.IsNullOrEmpty(item.ClassDisplayName) ? item.ItemName : item.ClassDisplayName,
                                                   messageReportFormat,
                                                   itemNameReport,
                                                   item.Id,
                                                   "", //ChildRole,
                                                   "", //BirthYear,
                                                   "", //FirstReportDateAlt,
                                                   second, //SecondItemAmount,
                                                   first, //FirstItemAmount,
                                                   diff, //ItemDetails,
                                                   "", //SecondReportingYear,
                                                   "",
                                                   SecondReportingPeriod,
                                                   "",
                                                   SecondFio,
                                                   SecondPersonRole
                                                   );
                            }
                        }
                    }
                    else
                    //АКМ11
                    if (item.EqualityType == "second_only" &&
                        comparedPair.FirstItem == null &&
                        comparedPair.SecondItem != null &&
                        item.RuleItemId == "1.1")
                    {
                        // The kind of property from the ownership record is passed as
                        // itemTypeDetails, not the local itemTypeDetails; a record that is not
                        // Собственность passes null for both, and CheckAkm11 then returns false.
                        isAkm = CheckAkm11(compareResult.ResultPerson1!, (comparedPair.SecondItem as Собственность)?.Имущество?.ВидИмущества, comparedPair.SecondItem as Собственность);

                        if (isAkm && !string.IsNullOrEmpty(message) && messageNew == null)
                        {
                            {
                                // Only placeholders 0 to 13 are supplied, with 13 the second
                                // reporting year; a template using a higher index makes
                                // string.Format throw.
                                messageNew = message = string.Format(
                                   message,
                                   PersonRole,
                                   Fio,
                                   FirstReportingYear,
                                   string.IsNullOrEmpty(item.ClassDisplayName) ? item.ItemName : item.ClassDisplayName,
                                   "", // itemTypeName,
                                   itemNameReport,
                                   item.Id,
                                   "", //ChildRole,
                                   "", //BirthYear,
                                   "", //FirstReportDateAlt,
                                   "", //SecondItemAmount,
                                   "", //FirstItemAmount,
                                   "", //ItemDetails,
                                   (SecondReportingYear));
                            }
                        }
                    }
                    else
                    //АКМ13
                    if (item.EqualityType == "second_only" &&
                        comparedPair.FirstItem == null &&
                        comparedPair.SecondItem != null &&
                        item.RuleItemId == "1.3")
                    {
                        // The pair's title selects which asset check runs; an unknown title leaves
                        // isAkm false.
                        isAkm = CheckAkm13(compareResult.ResultPerson1!, comparedPair.SecondItem, comparedPair.Title);

                        if (isAkm && !string.IsNullOrEmpty(message) && messageNew == null)
                        {
                            // Same short layout as the АКМ11 branch, placeholders 0 to 13 only.
                            messageNew = message = string.Format(
                                               message,
                                               PersonRole,
                                               Fio,
                                               FirstReportingYear,
                                               string.IsNullOrEmpty(item.ClassDisplayName) ? item.ItemName : item.ClassDisplayName,
                                               "", // itemTypeName,
                                               itemNameReport,
                                               item.Id,
                                               "", //ChildRole,
                                               "", //BirthYear,
                                               "", //FirstReportDateAlt,
                                               "", //SecondItemAmount,
                                               "", //FirstItemAmount,
                                               "", //ItemDetails,
                                               (SecondReportingYear));
                        }
                    }

                    // A solution is added only when a branch flagged the rule and produced
                    // non-empty text; a flagged rule with no message template adds nothing.
                    if (isAkm && !string.IsNullOrEmpty(messageNew))
                    {
                        solution.AddSolution(_author, _type, messageNew, null);
                    }
                }
            }
        }
    }
}
