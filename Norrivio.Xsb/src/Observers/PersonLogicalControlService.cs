/*
 * Evaluates a rule set against the declarations (Справка) held in a CompareResultClass and turns
 * each rule whose conditions hold into a reminder note on a CompareSolution. MakePersonSolution
 * walks Rules in order and dispatches on each RuleItem.Id. Depending on the rule, it gates the
 * rule on the Analyse flag, the reporting-year and same-person checks, and the item's EqualityType
 * and RuleItemId, then calls a private check on ResultPerson1 and, where needed, ResultPerson2 or
 * Package1. Most checks return a flag, an amount or a pair of counts, and the loop formats the
 * rule's message template with these and base-class values before adding the note under the shared
 * _author and _type labels. The Т.1, Т.2 and 3.1.2.x.4 helpers instead add their own notes.
 * FillPersonData is run on the declaration before any template is formatted: once at the top of
 * MakePersonSolution and again inside each of those three helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Norrivio.Xsb.Model;
using Norrivio.Xsb.Providers;

namespace Norrivio.Xsb.Observers
{
    /// <summary>
    /// Rule evaluator for single declarations. Besides RuleFile and RuleTypeFilter, its only own
    /// state is the two note labels below; Rules, the report and sign dates, Fio, RegisteredAddress
    /// and the person flags all come from the base class.
    /// </summary>
    public class PersonLogicalControlService : BaseLogicalControlService
    {
        /// <summary>Файл правил дефолтный</summary>
        public override string RuleFile { get; set; } = "SimpleRules";

        /// <summary>Фильтр типа правил дефолтный</summary>
        public override string RuleTypeFilter { get; set; } = "person";

        /// <summary>
        /// Author label passed to every AddSolution call. MakePersonSolution replaces it with
        /// ValidateAuthor's result on each call, and the new value stays in the field for later
        /// calls on the same instance.
        /// </summary>
        private string _author = "Результат сравнения справок";
        /// <summary>
        /// Type label passed with every note; nothing in this class changes it.
        /// </summary>
        private string _type = "Напоминание";

        /// <summary>
        /// Проверка условия Т.2.
        /// </summary>
        /// <param name="person">Текущая справка</param>
        /// <returns>Результат проверки</returns>
        private bool CheckRuleT2Property(Справка person)
        {
            // Returns true only when RegisteredAddress is set and none of the three scans below
            // finds a match. A null declaration or an empty address gives false, so a check that
            // cannot run never reports.
            if (person == null || string.IsNullOrEmpty(RegisteredAddress))
            {
                return false;
            }

            // Owned property: an entry counts when it has an Id and its Имущество is a Квартира,
            // ЖилойДом or Дача whose ПолныйАдрес equals RegisteredAddress by exact string
            // equality. The as-casts give null for other subtypes, so those branches are simply
            // false.
            bool prop = false;
            if (person.Недвижимость != null && person.Недвижимость.Count > 0)
            {
                prop = person.Недвижимость.Any(t => t.Id != null && t.Имущество != null &&
                                                    ((t.Имущество as Квартира != null &&
                                                      (t.Имущество as Квартира)!.МестонахождениеИмущества !=
                                                      null &&
                                                      (t.Имущество as Квартира)!.МестонахождениеИмущества!
                                                      .ПолныйАдрес == RegisteredAddress) ||
                                                     (t.Имущество as ЖилойДом != null &&
                                                      (t.Имущество as ЖилойДом)!.МестонахождениеИмущества != null &&
                                                      (t.Имущество as ЖилойДом)!.МестонахождениеИмущества!
                                                      .ПолныйАдрес == RegisteredAddress) ||
                                                     (t.Имущество as Дача != null &&
                                                      (t.Имущество as Дача)!.МестонахождениеИмущества != null &&
                                                      (t.Имущество as Дача)!.МестонахождениеИмущества!
                                                      .ПолныйАдрес == RegisteredAddress)));
            }

            // Used property: only ИноеНедвижимоеИмущество items qualify. They must sit at
            // RegisteredAddress and also carry a ВидНедвижимогоИмущества of "Квартира", "ЖилойДом"
            // or "Дача".
            bool prop101 = false;
            if (person.Пользование != null && person.Пользование.Count > 0)
            {
                prop101 = person.Пользование.Any(t => t.Id != null && t.НедвижимоеИмущество != null &&
                                                      t.НедвижимоеИмущество is ИноеНедвижимоеИмущество &&
                                                      (t.НедвижимоеИмущество as ИноеНедвижимоеИмущество)!
                                                      .МестонахождениеИмущества != null &&
                                                      (t.НедвижимоеИмущество as ИноеНедвижимоеИмущество)!.
                                                      МестонахождениеИмущества!
                                                      .ПолныйАдрес == RegisteredAddress &&
                                                      ((t.НедвижимоеИмущество as ИноеНедвижимоеИмущество)!
                                                           .ВидНедвижимогоИмущества == "Квартира" ||
                                                       (t.НедвижимоеИмущество as ИноеНедвижимоеИмущество)!
                                                           .ВидНедвижимогоИмущества == "ЖилойДом" ||
                                                       (t.НедвижимоеИмущество as ИноеНедвижимоеИмущество)!
                                                           .ВидНедвижимогоИмущества == "Дача"));
            }

            // Gifts: any ПодарокИноеНедвижимоеИмущество whose item kind is one of the four
            // dwelling values counts, with no address comparison. A gifted dwelling anywhere
            // therefore makes this method return false.
            bool prop103 = false;
            if (person.Подарки != null && person.Подарки.Count > 0)
            {
                prop103 = person.Подарки.Any(t => t.Id != null &&
                                                  t is ПодарокИноеНедвижимоеИмущество &&
                                                  (t as ПодарокИноеНедвижимоеИмущество)!.ИноеНедвижимоеИмущество !=
                                                  null &&
                                                  ((t as ПодарокИноеНедвижимоеИмущество)!.ИноеНедвижимоеИмущество
                                                       .ВидНедвижимогоИмущества ==
                                                   "Квартира" ||
                                                   (t as ПодарокИноеНедвижимоеИмущество)!.ИноеНедвижимоеИмущество
                                                       .ВидНедвижимогоИмущества ==
                                                   "ЖилойДом" ||
                                                   (t as ПодарокИноеНедвижимоеИмущество)!.ИноеНедвижимоеИмущество
                                                       .ВидНедвижимогоИмущества ==
                                                   "Дача" ||
                                                   (t as ПодарокИноеНедвижимоеИмущество)!.ИноеНедвижимоеИмущество
                                                       .ВидНедвижимогоИмущества ==
                                                   "ЖилойДомИлиДача"));
            }

            // Negation of the three scans. For example, an owned Квартира at the registered
            // address sets prop, so the result is false; with no match in any list, the result is
            // true.
            bool rezult = !(prop || prop101 || prop103);
            return rezult;
        }

        /// <summary>
        /// Проверка условия Т.2 без учета пользования (облегченный вариант)
        /// </summary>
        /// <param name="person">Текущая справка</param>
        /// <returns>Результат проверки</returns>
        private bool CheckRuleT2PropertyWeak(Справка person)
        {
            // Справка не задана
            if (person == null || string.IsNullOrEmpty(RegisteredAddress))
            {
                // Same guard as the full variant: no declaration or no registered address means
                // false.
                return false;
            }

            // Имеются объекты недвижимости, отсутствуют объекты пользования
            bool prop = person.Недвижимость != null && person.Недвижимость.Count > 0;
            // Unlike the full variant, addresses and kinds are not compared. Any non-empty
            // Недвижимость or Пользование list makes the result false, and gifts are not looked
            // at.
            bool prop101 = person.Пользование != null && person.Пользование.Count > 0;
            // True only when both lists are null or empty; for example, an empty Недвижимость and
            // a null Пользование give true.
            bool rezult = !prop && !prop101;
            return rezult;
        }

        /// <summary>
        /// Проверка условия АКМ2.6.
        /// </summary>
        /// <param name="person">Текущая справка</param>
        /// <returns>Результат проверки</returns>
        private bool CheckAkm26(Справка person)
        {
            // Needs the income list; a null Справка or a null Доходы fails the check.
            if (person == null || person.Доходы == null)
            {
                return false;
            }

            // Заполненные доходы по основному месту работы или от педагогической и научной деятельности
            bool checkIncomeValue = person.Доходы!.Any(t => t.Id != null &&
                                                            (t.ВидДохода == ВидыДоходов.ДоходПоОсновномуМестуРаботы ||
                                                             t.ВидДохода ==
                                                             ВидыДоходов.ДоходОтПедагогическойИНаучнойДеятельности) &&
                                                            t.ВеличинаДохода != null && t.ВеличинаДохода > 0);

            // At least one entry needs a non-null Id, one of the two income kinds and a positive
            // amount. A zero or null amount does not count.
            if (!checkIncomeValue)
            {
                return false;
            }

            // Отсутствуют остатки на счетах
            if (person.Счета != null && person.Счета.Count > 0)
            {
                // Any account entry, whatever its balance, fails the check; only a null or empty
                // Счета list lets it pass.
                return false;
            }

            // Passed: qualifying income exists and no accounts are declared. MakePersonSolution
            // reports this only in Analyse mode.
            return true;
        }

        /// <summary>
        /// Проверка условия АКМ2.7.
        /// </summary>
        /// <param name="person">Текущая справка</param>
        /// <returns>Результат проверки или null</returns>
        private decimal? CheckAkm27(Справка person)
        {
            // Returns the income amount when the check passes and null otherwise, so the caller
            // treats null as "rule not triggered".
            if (person == null || person.Доходы == null)
            {
                return null;
            }

            // Заполненные доходы от вкладов в банках и иных кредитных организациях
            var incomeItem = person.Доходы!.FirstOrDefault(t => t.Id != null &&
                                                                 t.ВидДохода ==
                                                                 ВидыДоходов
                                                                     .ДоходОтВкладовВБанкахИИныхКредитныхОрганизациях &&
                                                                 t.ВеличинаДохода != null && t.ВеличинаДохода > 0);

            // FirstOrDefault takes the first matching deposit-income entry in list order. A later
            // matching entry is ignored, so its amount never reaches the note.
            if (incomeItem == null)
            {
                return null;
            }

            // Отсутствуют остатки на счетах
            if (person.Счета != null && person.Счета.Count > 0)
            {
                // Same account rule as АКМ2.6: any declared account, even one with a zero balance,
                // suppresses the result.
                return null;
            }

            // Проверка пройдена
            return incomeItem.ВеличинаДохода;
        }

        /// <summary>
        /// Проверка условия АКМ2.5.
        /// </summary>
        /// <param name="person">Текущая справка</param>
        /// <returns>Результат проверки или null и количество счетов</returns>
        private (decimal? totalValue, int count) CheckAkm25(Справка person)
        {
            // Returns the summed balance and how many accounts went into it, or (null, 0) when the
            // check does not pass; a null Счета list never passes.
            if (person == null || person.Счета == null)
            {
                return (null, 0);
            }

            // Running totals over the qualifying deposit accounts. The count also includes
            // accounts whose balance is null; those add 0 to the sum.
            int count = 0;
            decimal totalSum = 0;

            // Сумма остатков на счетах более 500 000 рублей или эквивалент в иностранной валюте
            foreach (var accountItem in person.Счета!)
            {
                // Only accounts whose ВидСчета is exactly "Депозитный" and for which
                // IsDateReached(ДатаОткрытияСчета, ReportDate, 0, 3) holds are added; the entry's
                // Id is not consulted here.
                if (accountItem.ВидСчета == "Депозитный" && IsDateReached(accountItem.ДатаОткрытияСчета, ReportDate, 0, 3))
                {
                    totalSum += accountItem.ОстатокНаСчете ?? 0;
                    count++;
                }
            }

            // The threshold is strict: exactly 500 000 fails, while two deposits of 300 000 and
            // 250 000 give 550 000 and go on to the income test.
            if (totalSum <= 500_000M)
            {
                return (null, 0);
            }

            // Отсутствуют заполненные доходы в виде процентов по вкладам по депозитному счету
            if (person.Доходы != null && person.Доходы.Any(t => t.Id != null &&
                                                    t.ВидДохода ==
                                                    ВидыДоходов
                                                        .ДоходОтВкладовВБанкахИИныхКредитныхОрганизациях &&
                                                    t.ВеличинаДохода != null && t.ВеличинаДохода > 0))
            {
                // Any positive deposit-interest income with an Id cancels the result; with none,
                // the example above returns (550 000, 2).
                return (null, 0);
            }

            // Проверка пройдена
            return (totalSum, count);
        }

        /// <summary>
        /// Проверка условия АКМ2.3.
        /// </summary>
        /// <param name="person">Текущая справка</param>
        /// <param name="packet">Текущий пакет</param>
        /// <returns>Результат проверки или null</returns>
        private decimal? CheckAkm23(Справка person, Пакет packet)
        {
            // Needs the declaration, the packet and an account list; if any is missing, the result
            // is null.
            if (person == null || packet == null || person.Счета == null)
            {
                return null;
            }

            // An escrow balance must be strictly greater than 1 000 000. The first qualifying
            // escrow account is used.
            var accountItem = person.Счета!.FirstOrDefault(t =>
                t.Id != null && t.ВидСчета == "Эскроу" &&
                t.ОстатокНаСчете != null && t.ОстатокНаСчете > 1_000_000M);

            if (accountItem == null)
            {
                return null;
            }

            // Отсутствуют кредитные обязательства
            bool fl = false;
            // Every declaration in the packet is scanned, not only the current one, so an
            // obligation declared by anyone in the packet suppresses the result. The loop stops at
            // the first non-empty СрочныеОбязательства list.
            foreach (Справка xprop in packet.Справки)
            {
                if (xprop.СрочныеОбязательства != null && xprop.СрочныеОбязательства.Count > 0)
                {
                    fl = true;
                    break;
                }
            }

            if (fl)
            {
                return null;
            }

            // Отсутствуют заемные средства
            bool fl1 = false;
            // Second scan over all declarations in the packet: any non-empty Пользование list also
            // suppresses the result.
            foreach (Справка xprop in packet.Справки)
            {
                if (xprop.Пользование != null && xprop.Пользование.Count > 0)
                {
                    fl1 = true;
                    break;
                }
            }

            // When neither scan finds anything, the balance of the first escrow account above 1
            // 000 000 is returned; for example, 1 200 000 goes into the note's amount slot.
            if (fl1)
            {
                return null;
            }

            // Проверка пройдена
            return accountItem.ОстатокНаСчете;
        }

        /// <summary>
        /// Применение условий и сравнения к Т.1.
        /// </summary>
        /// <param name="person">Проверяемое наименование справки</param>
        /// <param name="packet">Текущий пакет</param>
        /// <param name="solution">Решение</param>
        /// <param name="message">Сообщение</param>
        /// <param name="targetRule">Правило</param>
        /// <returns>Набор Items1 и Items2 для дальнейшей обработки</returns>
        private List<(string Item1, string Item2)> CheckRuleT1(Справка person, Пакет packet, CompareSolution solution,
            string message, RuleItem targetRule)
        {
            // Notes produced here are added to solution directly, so MakePersonSolution does not
            // add them again. The list returns the same notes as (note, rule id) pairs.
            List<(string, string)> itemsList = new List<(string, string)>();
            // Any missing input returns the empty list and adds nothing.
            if (person == null || packet == null || message == null || targetRule == null)
            {
                return itemsList;
            }

            // Текущие параметры ресурса
            DateTime? localSignDate = MainSignDate;
            // Заполнение дополнительных данных для справок
            FillPersonData(person);
            // MainSignDate is read before FillPersonData runs. Only when it is null is SignDate
            // used instead, and that value is read after FillPersonData.
            if (localSignDate == null)
            {
                localSignDate = SignDate;
            }

            // A note is produced only when ChildFlag is set, DocumentType is
            // "СвидетельствоОРождении", a sign date exists and IsDateReached(BirthDate,
            // localSignDate, 14, 4) holds. Otherwise the list stays empty.
            if (ChildFlag && DocumentType == "СвидетельствоОРождении" && localSignDate.HasValue &&
                IsDateReached(BirthDate, localSignDate, 14, 4))
            {
                // The sign date fills template slot 21 as zero-padded day.month.four-digit-year
                // text.
                string signDateStr = ((DateTime)localSignDate).ToString("dd.MM.yyyy");
                // Template slots: 0 PersonRole, 1 Fio, 2 ReportingYear, 6 rule id, 7 ChildRole, 8
                // BirthYear, 19 and 20 the report dates, 21 the sign date, 22 SecondSignDate; the
                // other slots up to 18 get empty strings. string.Format throws FormatException if
                // the template references an index above 22.
                string noteToPrint =
                    AddRuleIdSuffix(
                        string.Format(message, PersonRole, Fio, ReportingYear, "", "", "", targetRule.Id,
                            ChildRole, BirthYear, "", "", "", "", "", "",
                            "", "", "", "", FirstReportDate, SecondReportDate, signDateStr,
                            SecondSignDate), targetRule);
                // The pair is recorded even when the formatted note is empty; only the AddSolution
                // call below is skipped for an empty note.
                itemsList.Add((noteToPrint, targetRule.Id));
                if (!string.IsNullOrEmpty(noteToPrint))
                {
                    solution.AddSolution(_author, _type, noteToPrint, targetRule.Id);
                }
            }

            return itemsList;
        }

        /// <summary>
        /// Определяет площадь недвижимости.
        /// </summary>
        /// <param name="item">Недвижимость.</param>
        /// <returns>Строковое значение.</returns>
        private string GetRealEstateSquare(Имущество item)
        {
            // Default text returned whenever no area can be read.
            string realEstateSquare = "не указана";
            if (item == null)
            {
                return realEstateSquare;
            }

            // Only НедвижимоеИмущество carries Площадь. Any other Имущество subtype yields the
            // default text, as does a null area.
            var realEstateItem = item as НедвижимоеИмущество;
            if (realEstateItem == null || realEstateItem.Площадь == null)
            {
                return realEstateSquare;
            }

            // The area is returned as the default ToString() text of its value.
            return realEstateItem.Площадь.Value.ToString();
        }

        /// <summary>
        /// Применение условий и сравнения к АКМ2.4.
        /// </summary>
        /// <param name="currentPerson">Текущая справка</param>
        /// <param name="packet">Текущий пакет</param>
        /// <param name="solution">Решение</param>
        /// <param name="message">Сообщение</param>
        /// <param name="targetRule">Правило</param>
        /// <param name="realEstateType">Тип недвижимости для оценки</param>
        /// <returns>Набор Items1 и Items2 для дальнейшей обработки</returns>
        private List<(string Item1, string Item2)> CheckAkm24RealEstate(Справка currentPerson, Пакет packet,
            CompareSolution solution,
            string message, RuleItem targetRule, string realEstateType)
        {
            // Produces one note per matching property, so two ЖилойДом entries of the requested
            // kind give two notes, each with its own area. As in CheckRuleT1, notes are added to
            // solution here.
            List<(string, string)> itemsList = new List<(string, string)>();
            if (currentPerson == null || packet == null || message == null || targetRule == null)
            {
                return itemsList;
            }

            // A null or empty Недвижимость list skips the scan, and FillPersonData is then not
            // called here.
            if (currentPerson.Недвижимость != null && currentPerson.Недвижимость.Count > 0)
            {
                FillPersonData(currentPerson);
                // Проверка имущества
                foreach (var xproperty in currentPerson.Недвижимость!)
                {
                    // An entry needs a non-null Id and an Имущество that is НедвижимоеИмущество.
                    if (xproperty != null && xproperty.Id != null && xproperty.Имущество != null &&
                        xproperty.Имущество is НедвижимоеИмущество)
                    {
                        var prop1 = xproperty.Имущество;
                        // Only ЖилойДом and Дача objects are considered; a Квартира is skipped
                        // even if its kind string matches.
                        if (prop1 is ЖилойДом || prop1 is Дача)
                        {
                            // realEstateType is compared with the object's
                            // ВидНедвижимогоИмущества. Rule 3.1.2.1.4. passes "ЖилойДом" and rule
                            // 3.1.2.2.4. passes "Дача".
                            if ((xproperty.Имущество as НедвижимоеИмущество)!.ВидНедвижимогоИмущества ==
                                realEstateType)
                            {
                                string squareValue = GetRealEstateSquare(xproperty.Имущество);
                                // CheckAkm24 receives the same arguments on every pass of the
                                // loop, so its answer is the same for each property; the property
                                // only supplies the area.
                                if (CheckAkm24(currentPerson, packet, ""))
                                {
                                    // Slot 11 carries the area. Slots 2 and 13 carry
                                    // FirstReportingYear and SecondReportingYear, and slots 21 and
                                    // 22 the two sign dates.
                                    string noteToPrint =
                                        AddRuleIdSuffix(
                                            string.Format(message, PersonRole, Fio, FirstReportingYear, "", "",
                                                "", targetRule.Id,
                                                ChildRole, BirthYear, "", "", squareValue, "", SecondReportingYear, "",
                                                "", "",
                                                "", "", FirstReportDate, SecondReportDate, FirstSignDate,
                                                SecondSignDate), targetRule);
                                    itemsList.Add((noteToPrint, targetRule.Id));
                                    if (!string.IsNullOrEmpty(noteToPrint))
                                    {
                                        solution.AddSolution(_author, _type, noteToPrint, targetRule.Id);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return itemsList;
        }

        /// <summary>
        /// Применение условий и сравнения к Т.2.
        /// </summary>
        /// <param name="person">Проверяемое наименование справки</param>
        /// <param name="packet">Текущий пакет сравнения</param>
        /// <param name="solution">Решение</param>
        /// <param name="signDate">Дата подписания</param>
        /// <param name="message">Сообщение</param>
        /// <param name="targetRule">Правило</param>
        /// <returns>Набор Items1 и Items2 для дальнейшей обработки</returns>
        private List<(string Item1, string Item2)> CheckRuleT2(Справка person, Пакет packet, CompareSolution solution,
            DateTime? signDate,
            string message, RuleItem targetRule)
        {
            // Adds its note to solution directly and also returns it as a (note, rule id) pair.
            List<(string, string)> itemsList = new List<(string, string)>();
            // signDate must have a value for the check to run; the note itself uses FirstSignDate.
            if (person == null || packet == null || !signDate.HasValue || message == null || targetRule == null)
            {
                return itemsList;
            }

            // Заполнение дополнительных данных для справок
            FillPersonData(person);

            // Проверка условия Т.2.
            var checkT2 = CheckRuleT2PropertyWeak(person);
            // The note is produced only when the registered address is known and the declaration
            // has neither Недвижимость nor Пользование entries.
            if (!string.IsNullOrEmpty(RegisteredAddress) &&
                checkT2)
            {
                // Same slot layout as Т.1, except that slot 21 carries FirstSignDate.
                string noteToPrint =
                    AddRuleIdSuffix(
                        string.Format(message, PersonRole, Fio, ReportingYear, "", "", "",
                            targetRule.Id,
                            ChildRole, BirthYear, "", "", "", "", "", "",
                            "", "", "", "", FirstReportDate, SecondReportDate, FirstSignDate,
                            SecondSignDate), targetRule);
                itemsList.Add((noteToPrint, targetRule.Id));
                if (!string.IsNullOrEmpty(noteToPrint))
                {
                    solution.AddSolution(_author, _type, noteToPrint, targetRule.Id);
                }
            }

            return itemsList;
        }

        /// <summary>
        /// Проверка условия АКМ2.8.
        /// </summary>
        /// <param name="person">Текущая справка</param>
        /// <param name="packet">Текущий пакет</param>
        /// <returns>Результат проверки или null</returns>
        private decimal? CheckAkm28(Справка person, Пакет packet)
        {
            // Needs the declaration and its obligation list; null for either gives null.
            if (person == null || person.СрочныеОбязательства == null)
            {
                return null;
            }

            // The lender name is matched by substring on "Банк" or "банк" only, so other
            // capitalisations do not match. The first qualifying bank loan is used.
            var obligationItem = person.СрочныеОбязательства!.FirstOrDefault(t =>
                t.Id != null && t.ВидОбязательства == "Кредит" &&
                t.ТипВторойСтороныОбязательства == "ЮрЛицо" && t.ЮрЛицо != null &&
                (t.ЮрЛицо.Contains("Банк") || t.ЮрЛицо.Contains("банк")));
            if (obligationItem == null)
            {
                return null;
            }

            // Отсутствуют остатки на счетах
            if (person.Счета != null && person.Счета.Count > 0)
            {
                // Any declared account suppresses the result, as in АКМ2.6 and АКМ2.7.
                return null;
            }

            // Returns the first matching loan's СуммаОбязательства. The caller reports the rule
            // whenever this value is non-null.
            return obligationItem.СуммаОбязательства;
        }

        /// <summary>
        /// Рассчитывает сумму значений на счетах.
        /// </summary>
        /// <param name="person">Справка.</param>
        /// <param name="excludeLoan">Исключить ссудные.</param>
        /// <returns>Результат подсчета или null.</returns>
        private decimal? GetAccountsTotalValue(Справка person, bool excludeLoan = true)
        {
            // A missing, null or empty account list gives null, so callers can tell "no accounts"
            // apart from a zero total.
            if (person == null || person.Счета == null || person.Счета!.Count == 0)
            {
                return null;
            }

            decimal totalValue = 0M;
            foreach (var accountItem in person.Счета!)
            {
                // With excludeLoan true, "Ссудный" accounts are left out: balances 100, 50
                // (Ссудный) and null sum to 100, whereas with excludeLoan false the same accounts
                // give 150.
                if (!excludeLoan || accountItem.ВидСчета != "Ссудный")
                {
                    // A null balance counts as 0.
                    totalValue += accountItem.ОстатокНаСчете ?? 0M;
                }
            }

            return totalValue;
        }

        /// <summary>
        /// Проверка условия 4.0.1.
        /// </summary>
        /// <param name="person1">Текущая справка.</param>
        /// <param name="person2">Сравниваемая справка.</param>
        /// <param name="excludeLoan">Исключить ссудные.</param>
        /// <returns>Результат проверки или null.</returns>
        private decimal? CheckAccountsTotalAmount(Справка person1, Справка person2, bool excludeLoan = true)
        {
            // Both declarations must have at least one account; otherwise the result is null.
            if (person1 == null || person2 == null || person1.Счета == null ||
                person2.Счета == null || person1.Счета!.Count == 0 || person2.Счета!.Count == 0)
            {
                return null;
            }

            // Расчет первой справки
            var totalValue1 = GetAccountsTotalValue(person1, excludeLoan);

            // Расчет второй справки
            var totalValue2 = GetAccountsTotalValue(person2, excludeLoan);

            // Сравнение
            if (totalValue1 == null || totalValue2 == null || totalValue1 != totalValue2)
            {
                // Null unless both totals match exactly: 100 and 100 return 100, while 100 and 120
                // return null. Decimal equality ignores trailing zeros, so 100.0 equals 100.
                return null;
            }

            return totalValue1;
        }

        /// <summary>
        /// Проверка АКМ1.1.
        /// </summary>
        /// <param name="person">Справка.</param>
        /// <returns>Флаг.</returns>
        private bool CheckAkm11Weak(Справка person)
        {
            // Returns true only when both Доходы and Подарки are non-null and neither holds a
            // sale-type ИнойДоход entry or a gift in the two land and real-estate categories.
            if (person == null)
            {
                return false;
            }

            var incomeSource1 = person.Доходы;
            var f11 = person.Подарки;

            // A null list leaves its condition true, which makes the flag false, whereas an empty
            // list gives Any false. So a null Доходы gives false, while an empty one with an empty
            // gift list gives true.
            bool cond11 = true;
            if (incomeSource1 != null)
            {
                // An income counts only when it has an Id, its ВидДохода is ИнойДоход and its
                // runtime type is one of the six sale types.
                cond11 = incomeSource1.Any(t => t.Id != null && t.ВидДохода == ВидыДоходов.ИнойДоход &&
                                                (t is ДоходПолученныйОтПродажиКвартиры ||
                                                 t is ДоходПолученныйОтПродажиЗемельногоУчастка ||
                                                 t is ДоходПолученныйОтПродажиЖилогоДома ||
                                                 t is ДоходПолученныйОтПродажиЖилогоДомаСУчастком ||
                                                 t is ДоходПолученныйОтПродажиГаража ||
                                                 t is ДоходПолученныйОтПродажиИногоНедвижимогоИмущества));
            }

            bool cond12 = true;
            if (f11 != null)
            {
                // Gift categories are compared by exact string equality.
                cond12 = f11.Any(t => t.Id != null &&
                                      (t.КатегорияПодарка == "Земельные участки" ||
                                       t.КатегорияПодарка == "Иное недвижимое имущество"));
            }

            // Флаг АКМ для странных случаев
            bool flg = !cond11 && !cond12;
            return flg;
        }

        /// <summary>
        /// Проверка АКМ1.3.
        /// </summary>
        /// <param name="person">Справка.</param>
        /// <returns>Флаг.</returns>
        private bool CheckAkm13Weak(Справка person)
        {
            // Same shape as CheckAkm11Weak, but any ИнойДоход entry with an Id counts whatever its
            // subtype, and the gift category is "Транспортные средства".
            if (person == null)
            {
                return false;
            }

            var incomeSource1 = person.Доходы;
            var f11 = person.Подарки;

            bool cond11 = true;
            if (incomeSource1 != null)
            {
                cond11 = incomeSource1.Any(t => t.Id != null && t.ВидДохода == ВидыДоходов.ИнойДоход);
            }

            bool cond12 = true;
            if (f11 != null)
            {
                cond12 = f11.Any(t => t.Id != null &&
                                      (t.КатегорияПодарка == "Транспортные средства"));
            }

            // Флаг АКМ для странных случаев
            bool flg = !cond11 && !cond12;
            return flg;
        }

        /// <summary>
        /// Проверка АКМ1.3.
        /// </summary>
        /// <param name="person">Справка.</param>
        /// <returns>Флаг.</returns>
        private bool CheckAkm143Weak(Справка person, string presentCategory)
        {
            // Takes the gift category from presentCategory, so one method serves the
            // digital-asset, digital-right, currency, securities and stock checks.
            if (person == null)
            {
                return false;
            }

            var incomeSource1 = person.Доходы;
            var f11 = person.Подарки;

            bool cond11 = true;
            if (incomeSource1 != null)
            {
                cond11 = incomeSource1.Any(t => t.Id != null && t.ВидДохода == ВидыДоходов.ИнойДоход);
            }

            bool cond12 = true;
            if (f11 != null)
            {
                // presentCategory is compared by exact equality, so a null argument matches only
                // gifts whose category is also null.
                cond12 = f11.Any(t => t.Id != null &&
                                      (t.КатегорияПодарка == presentCategory));
            }

            // Флаг АКМ для странных случаев
            bool flg = !cond11 && !cond12;
            return flg;
        }

        /// <summary>
        /// Проверяет сравнение недвижимости.
        /// </summary>
        /// <param name="person1">Текущая справка</param>
        /// <param name="person2">Сравниваемая справка</param>
        /// <returns>Значение, если меньше предыдущего</returns>
        private (bool result, int prevCount, int currentCount) CheckAkm11RealEstateDecreasing(Справка person1,
            Справка person2)
        {
            // person1 is the current declaration and person2 the compared one. A null declaration
            // or a null list gives (false, 0, 0), so an absent section never triggers.
            if (person1 == null || person2 == null ||
                person1.Недвижимость == null || person2.Недвижимость == null)
            {
                return (false, 0, 0);
            }

            // The counts are compared in both reports, but the warning is raised only when
            // CheckAkm11Weak also finds no sale income and no real-estate gift. For example, 3
            // properties last year and 2 now, with no such income or gift, gives (true, 3, 2).
            return (person1.Недвижимость.Count < person2.Недвижимость.Count && CheckAkm11Weak(person1),
                person2.Недвижимость.Count, person1.Недвижимость.Count);
        }

        /// <summary>
        /// Проверяет сравнение транспортных средств.
        /// </summary>
        /// <param name="person1">Текущая справка</param>
        /// <param name="person2">Сравниваемая справка</param>
        /// <returns>Значение, если меньше предыдущего</returns>
        private (bool result, int prevCount, int currentCount) CheckAkm13VehicleDecreasing(Справка person1,
            Справка person2)
        {
            // True when the current report lists fewer vehicles than the compared one and
            // CheckAkm13Weak finds no ИнойДоход and no vehicle gift. The tuple carries the
            // compared count first, then the current count.
            if (person1 == null || person2 == null ||
                person1.ТранспортныеСредства == null || person2.ТранспортныеСредства == null)
            {
                return (false, 0, 0);
            }

            // The counts are returned even when result is false, but the caller reads them only
            // after result is true.
            return (person1.ТранспортныеСредства.Count < person2.ТранспортныеСредства.Count &&
                    CheckAkm13Weak(person1),
                person2.ТранспортныеСредства.Count, person1.ТранспортныеСредства.Count);
        }

        /// <summary>
        /// Проверяет сравнение цифровых активов.
        /// </summary>
        /// <param name="person1">Текущая справка</param>
        /// <param name="person2">Сравниваемая справка</param>
        /// <returns>Значение, если меньше предыдущего</returns>
        private (bool result, int prevCount, int currentCount) CheckAkm13DigitalAssetsDecreasing(Справка person1,
            Справка person2)
        {
            // A true result needs fewer ЦифровыеАктивы now than in the compared report and no gift
            // in either digital-asset category; a gift in either one keeps the result false.
            if (person1 == null || person2 == null ||
                person1.ЦифровыеАктивы == null || person2.ЦифровыеАктивы == null)
            {
                return (false, 0, 0);
            }

            return (person1.ЦифровыеАктивы.Count < person2.ЦифровыеАктивы.Count &&
                    CheckAkm143Weak(person1, "Цифровые финансовые активы") &&
                    CheckAkm143Weak(person1, "Цифровые права, включающие одновременно " +
                                             "цифровые финансовые активы и иные цифровые права"),
                person2.ЦифровыеАктивы.Count, person1.ЦифровыеАктивы.Count);
        }

        /// <summary>
        /// Проверяет сравнение цифровых активов.
        /// </summary>
        /// <param name="person1">Текущая справка</param>
        /// <param name="person2">Сравниваемая справка</param>
        /// <returns>Значение, если меньше предыдущего</returns>
        private (bool result, int prevCount, int currentCount) CheckAkm13DigitalRightsDecreasing(Справка person1,
            Справка person2)
        {
            // Same pattern for ЦифровыеУтилитарныеПрава, checked against the "Утилитарные цифровые
            // права" gift category.
            if (person1 == null || person2 == null ||
                person1.ЦифровыеУтилитарныеПрава == null || person2.ЦифровыеУтилитарныеПрава == null)
            {
                return (false, 0, 0);
            }

            return (person1.ЦифровыеУтилитарныеПрава.Count < person2.ЦифровыеУтилитарныеПрава.Count &&
                    CheckAkm143Weak(person1, "Утилитарные цифровые права"),
                person2.ЦифровыеУтилитарныеПрава.Count, person1.ЦифровыеУтилитарныеПрава.Count);
        }

        /// <summary>
        /// Проверяет сравнение цифровых активов.
        /// </summary>
        /// <param name="person1">Текущая справка</param>
        /// <param name="person2">Сравниваемая справка</param>
        /// <returns>Значение, если меньше предыдущего</returns>
        private (bool result, int prevCount, int currentCount) CheckAkm13DigitalCurrencyDecreasing(Справка person1,
            Справка person2)
        {
            // Same pattern for ЦифроваяВалюта, checked against the "Цифровая валюта" gift
            // category.
            if (person1 == null || person2 == null ||
                person1.ЦифроваяВалюта == null || person2.ЦифроваяВалюта == null)
            {
                return (false, 0, 0);
            }

            return (person1.ЦифроваяВалюта.Count < person2.ЦифроваяВалюта.Count &&
                    CheckAkm143Weak(person1, "Цифровая валюта"),
                person2.ЦифроваяВалюта.Count, person1.ЦифроваяВалюта.Count);
        }

        /// <summary>
        /// Проверяет сравнение ценных бумаг.
        /// </summary>
        /// <param name="person1">Текущая справка</param>
        /// <param name="person2">Сравниваемая справка</param>
        /// <returns>Значение, если меньше предыдущего</returns>
        private (bool result, int prevCount, int currentCount) CheckAkm13SecuritiesDecreasing(Справка person1,
            Справка person2)
        {
            // Same pattern for ЦенныеБумаги, checked against the "Ценные бумаги" gift category.
            if (person1 == null || person2 == null ||
                person1.ЦенныеБумаги == null || person2.ЦенныеБумаги == null)
            {
                return (false, 0, 0);
            }

            return (person1.ЦенныеБумаги.Count < person2.ЦенныеБумаги.Count &&
                    CheckAkm143Weak(person1, "Ценные бумаги"),
                person2.ЦенныеБумаги.Count, person1.ЦенныеБумаги.Count);
        }

        /// <summary>
        /// Проверяет сравнение акций.
        /// </summary>
        /// <param name="person1">Текущая справка</param>
        /// <param name="person2">Сравниваемая справка</param>
        /// <returns>Значение, если меньше предыдущего</returns>
        private (bool result, int prevCount, int currentCount) CheckAkm13StocksDecreasing(Справка person1,
            Справка person2)
        {
            // Same pattern for Акции, also checked against the "Ценные бумаги" gift category.
            if (person1 == null || person2 == null ||
                person1.Акции == null || person2.Акции == null)
            {
                return (false, 0, 0);
            }

            return (person1.Акции.Count < person2.Акции.Count &&
                    CheckAkm143Weak(person1, "Ценные бумаги"),
                person2.Акции.Count, person1.Акции.Count);
        }

        /// <summary>
        /// Создание рекомендации.
        /// </summary>
        /// <param name="compareResult">Сравниваемая справка</param>
        /// <param name="solution">Решение</param>
        public override void MakePersonSolution(CompareResultClass compareResult, CompareSolution solution)
        {
            // Without a loaded rule set nothing is produced.
            if (Rules == null)
            {
                return;
            }

            // Если текущая проверка отсутствует, то рекомендации не выводятся
            if (compareResult.CurrentPerson == true)
            {
                // A CurrentPerson value of true ends the call before any rule runs.
                return;
            }

            // ValidateAuthor receives the Analyse flag and the current label. Its result is used
            // for every note below, including those added inside the helpers.
            _author = ValidateAuthor(compareResult.Analyse, _author);

            // Rules are processed in their stored order, so notes reach solution in that order.
            var ruleSetCheck = Rules;

            // Заполнение дополнительных данных для справок
            FillPersonData(compareResult.ResultPerson1);

            foreach (RuleItem i in ruleSetCheck)
            {
                // Per-rule state reset on each pass. A branch that sets ruleCheckResult and
                // noteToPrint hands the note to the shared AddSolution after the switch; branches
                // that leave them unset either added their notes themselves or were skipped.
                bool ruleCheckResult = false;
                string? noteToPrint = null;
                string? ruleId = null;

                // Rule ids not listed below fall through the switch with ruleCheckResult false and
                // add nothing.
                switch (i.Id)
                {
                    // 1. Существует несколько ветвей
                    // Условия Т.1.
                    case "Т.1.":
                        // Данные для проверки
                        if (!compareResult.Analyse)
                        {
                            // Не относится к этой рекомендации
                            continue;
                        }

                        // Т.1 and Т.2 use MessageAltAnalyse and run only in Analyse mode. The
                        // helper adds its own note, and ruleCheckResult stays false so the tail
                        // does not add it a second time.
                        var t1List = CheckRuleT1(compareResult.ResultPerson1, compareResult.Package1, solution,
                            i.MessageAltAnalyse, i);
                        break;
                    // Условия Т.2.
                    case "Т.2.":
                        // Данные для проверки
                        if (!compareResult.Analyse)
                        {
                            // Не относится к этой рекомендации
                            continue;
                        }

                        // SignDate from the base class is passed as the date that must be present.
                        var t2Check = CheckRuleT2(compareResult.ResultPerson1, compareResult.Package1, solution,
                            SignDate,
                            i.MessageAltAnalyse, i);
                        break;
                    // Л-лт-1. Сравнение с периодом, предшествующим отчетному
                    // sravnenie_item_v_razdele_nedvigimoe_imushestvo
                    case "3.1.0.1.":
                        // Не относится к текущей рекомендации
                        if (compareResult.Analyse || IsTheSameReportingYear() || !TheSamePerson ||
                            i.EqualityType != "lt_gt" || i.RuleItemId != "1.1")
                        {
                            // This year-over-year rule runs only outside Analyse mode, when the
                            // two reports cover different years and belong to the same person, and
                            // when the rule item is marked lt_gt with RuleItemId "1.1".
                            continue;
                        }

                        // Данные для проверки
                        // Проверка на флаг АКМ для странных случаев
                        var akm11Data = CheckAkm11RealEstateDecreasing(compareResult.ResultPerson1,
                            compareResult.ResultPerson2);
                        ruleCheckResult = akm11Data.result;
                        int prevCountRealEstate = akm11Data.prevCount;
                        int currentCountRealEstate = akm11Data.currentCount;

                        // A missing Message template skips the rule even when the check passed.
                        if (!ruleCheckResult || i.Message == null)
                        {
                            continue;
                        }

                        ruleId = i.Id;
                        // Slot 14 takes the compared report's count and slot 23 the current count,
                        // with the item amounts in slots 10 and 11; a template for this rule may
                        // use indexes up to 23.
                        noteToPrint =
                            AddRuleIdSuffix(
                                string.Format(i.Message, PersonRole, Fio, FirstReportingYear, "", "",
                                    "", i.Id, ChildRole, BirthYear, "",
                                    SecondItemAmount, FirstItemAmount, "", SecondReportingYear,
                                    prevCountRealEstate, "", "", "", "", FirstReportDate,
                                    SecondReportDate, FirstSignDate, SecondSignDate, currentCountRealEstate),
                                i);
                        break;
                    // АКМ2.4.1
                    case "3.1.2.1.4.":
                        // Не относится к текущей рекомендации
                        if (!compareResult.Analyse || i.EqualityType != "first" || i.RuleItemId != "2.4")
                        {
                            // АКМ2.4 rules need Analyse mode, EqualityType "first" and RuleItemId
                            // "2.4". The helper adds one note per matching ЖилойДом.
                            continue;
                        }

                        // Данные для проверки
                        var akm241List =
                            CheckAkm24RealEstate(compareResult.ResultPerson1, compareResult.Package1, solution,
                                i.MessageAltAnalyse, i, "ЖилойДом");
                        break;
                    // АКМ2.4.2
                    case "3.1.2.2.4.":
                        // Не относится к текущей рекомендации
                        if (!compareResult.Analyse || i.EqualityType != "first" || i.RuleItemId != "2.4")
                        {
                            // Same gate as above; this rule looks for Дача objects instead.
                            continue;
                        }

                        // Данные для проверки
                        var akm242List =
                            CheckAkm24RealEstate(compareResult.ResultPerson1, compareResult.Package1, solution,
                                i.MessageAltAnalyse, i, "Дача");
                        break;
                    // Л-лт-2. Сравнение с периодом, предшествующим отчетному
                    // sravnenie_item_v_razdele_transportnye_sredstva
                    case "3.2.0.1.":
                        // Не относится к текущей рекомендации
                        if (compareResult.Analyse || IsTheSameReportingYear() || !TheSamePerson ||
                            i.EqualityType != "lt_gt" || i.RuleItemId != "1.3")
                        {
                            // Vehicle comparison, gated like 3.1.0.1. but with RuleItemId "1.3".
                            continue;
                        }

                        // Данные для проверки
                        // Проверка на флаг АКМ для странных случаев
                        var akm13Data = CheckAkm13VehicleDecreasing(compareResult.ResultPerson1,
                            compareResult.ResultPerson2);
                        ruleCheckResult = akm13Data.result;
                        int prevCountVehicles = akm13Data.prevCount;
                        int currentCountVehicles = akm13Data.currentCount;

                        if (!ruleCheckResult || i.Message == null)
                        {
                            continue;
                        }

                        ruleId = i.Id;
                        // Same slot layout as 3.1.0.1., with the vehicle counts in slots 14 and
                        // 23.
                        noteToPrint =
                            AddRuleIdSuffix(
                                string.Format(i.Message, PersonRole, Fio, FirstReportingYear, "", "",
                                    "", i.Id, ChildRole, BirthYear, "",
                                    SecondItemAmount, FirstItemAmount, "", SecondReportingYear,
                                    prevCountVehicles, "", "", "", "", FirstReportDate,
                                    SecondReportDate, FirstSignDate, SecondSignDate, currentCountVehicles),
                                i);
                        break;
                    // Л-лт-3. Сравнение с периодом, предшествующим отчетному
                    // sravnenie_item_v_razdele_cifrovye_aktivy
                    case "3.3.0.1.":
                        // Не относится к текущей рекомендации
                        if (compareResult.Analyse || IsTheSameReportingYear() || !TheSamePerson ||
                            i.EqualityType != "lt_gt" || i.RuleItemId != "1.4.3")
                        {
                            // Digital-asset comparison, gated like 3.1.0.1. but with RuleItemId
                            // "1.4.3".
                            continue;
                        }

                        // Данные для проверки
                        // Проверка на флаг АКМ для странных случаев
                        var akm14Data = CheckAkm13DigitalAssetsDecreasing(compareResult.ResultPerson1,
                            compareResult.ResultPerson2);
                        ruleCheckResult = akm14Data.result;
                        int prevCountDigitalAssets = akm14Data.prevCount;
                        int currentCountDigitalAssets = akm14Data.currentCount;

                        if (!ruleCheckResult || i.Message == null)
                        {
                            continue;
                        }

                        ruleId = i.Id;
                        noteToPrint =
                            AddRuleIdSuffix(
                                string.Format(i.Message, PersonRole, Fio, FirstReportingYear, "", "",
                                    "", i.Id, ChildRole, BirthYear, "",
                                    SecondItemAmount, FirstItemAmount, "", SecondReportingYear,
                                    prevCountDigitalAssets, "", "", "", "", FirstReportDate, SecondReportDate,
                                    FirstSignDate, SecondSignDate, currentCountDigitalAssets), i);
                        break;
                    // Л-лт-4. Сравнение с периодом, предшествующим отчетному
                    // sravnenie_item_v_razdele_cifrovye_utilitarnye_prava
                    case "3.4.0.1.":
                        // Не относится к текущей рекомендации
                        if (compareResult.Analyse || IsTheSameReportingYear() || !TheSamePerson ||
                            i.EqualityType != "lt_gt" || i.RuleItemId != "1.4.4")
                        {
                            // Digital-rights comparison, gated like 3.1.0.1. but with RuleItemId
                            // "1.4.4".
                            continue;
                        }

                        // Данные для проверки
                        // Проверка на флаг АКМ для странных случаев
                        var akm15Data = CheckAkm13DigitalRightsDecreasing(compareResult.ResultPerson1,
                            compareResult.ResultPerson2);
                        ruleCheckResult = akm15Data.result;
                        int prevCountDigitalRights = akm15Data.prevCount;
                        int currentCountDigitalRights = akm15Data.currentCount;

                        if (!ruleCheckResult || i.Message == null)
                        {
                            continue;
                        }

                        ruleId = i.Id;
                        noteToPrint =
                            AddRuleIdSuffix(
                                string.Format(i.Message, PersonRole, Fio, FirstReportingYear, "", "",
                                    "", i.Id, ChildRole, BirthYear, "",
                                    SecondItemAmount, FirstItemAmount, "", SecondReportingYear,
                                    prevCountDigitalRights, "", "", "", "", FirstReportDate, SecondReportDate,
                                    FirstSignDate, SecondSignDate, currentCountDigitalRights), i);
                        break;
                    // Л-лт-5. Сравнение с периодом, предшествующим отчетному
                    // sravnenie_item_v_razdele_cifrovaya_valyuta
                    case "3.5.0.1.":
                        // Не относится к текущей рекомендации
                        if (compareResult.Analyse || IsTheSameReportingYear() || !TheSamePerson ||
                            i.EqualityType != "lt_gt" || i.RuleItemId != "1.4.5")
                        {
                            // Digital-currency comparison, gated like 3.1.0.1. but with RuleItemId
                            // "1.4.5".
                            continue;
                        }

                        // Данные для проверки
                        // Проверка на флаг АКМ для странных случаев
                        var akm16Data = CheckAkm13DigitalCurrencyDecreasing(compareResult.ResultPerson1,
                            compareResult.ResultPerson2);
                        ruleCheckResult = akm16Data.result;
                        int prevCountDigitalCurrency = akm16Data.prevCount;
                        int currentCountDigitalCurrency = akm16Data.currentCount;

                        if (!ruleCheckResult || i.Message == null)
                        {
                            continue;
                        }

                        ruleId = i.Id;
                        noteToPrint =
                            AddRuleIdSuffix(
                                string.Format(i.Message, PersonRole, Fio, FirstReportingYear, "", "",
                                    "", i.Id, ChildRole, BirthYear, "",
                                    SecondItemAmount, FirstItemAmount, "", SecondReportingYear,
                                    prevCountDigitalCurrency, "", "", "", "", FirstReportDate, SecondReportDate,
                                    FirstSignDate, SecondSignDate, currentCountDigitalCurrency), i);
                        break;
                    // 4.0.1 Сравнение с предшествующим отчетным периодом
                    // sravnenie_s_predshestvuyushim_otchetnym_periodom_accounts_amount
                    case "4.0.1.":
                        // Не относится к текущей рекомендации
                        if (compareResult.Analyse || IsTheSameReportingYear())
                        {
                            // Account totals are compared only outside Analyse mode and across
                            // different reporting years.
                            continue;
                        }

                        // Данные для проверки
                        var checkAmountResult = CheckAccountsTotalAmount(compareResult.ResultPerson1,
                            compareResult.ResultPerson2);
                        // The rule triggers when both reports have accounts and their totals, with
                        // loan accounts excluded, are equal; the equal total itself is not passed
                        // to the template.
                        ruleCheckResult = checkAmountResult != null;
                        if (!ruleCheckResult)
                        {
                            continue;
                        }

                        string? message41 = null;
                        // The message is taken only when both reports belong to the same person;
                        // otherwise the rule is skipped even though the totals matched.
                        if (!IsTheSameReportingYear() && TheSamePerson)
                        {
                            message41 = i.Message;
                        }

                        if (!ruleCheckResult || message41 == null)
                        {
                            continue;
                        }

                        ruleId = i.Id;
                        // The template gets the item amounts in slots 10 and 11 and an empty slot
                        // 14.
                        noteToPrint =
                            AddRuleIdSuffix(
                                string.Format(message41, PersonRole, Fio, FirstReportingYear, "", "",
                                    "", i.Id, ChildRole, BirthYear, "",
                                    SecondItemAmount, FirstItemAmount, "", SecondReportingYear,
                                    "", "", "", "", "", FirstReportDate, SecondReportDate, FirstSignDate,
                                    SecondSignDate), i);
                        break;
                    // АКМ2.6
                    case "4.0.2.":
                        // Данные для проверки
                        ruleCheckResult = CheckAkm26(compareResult.ResultPerson1);
                        // АКМ2.6 is evaluated in every mode, but a note is produced only in
                        // Analyse mode and only when a MessageAltAnalyse template exists.
                        if (!(compareResult.Analyse && ruleCheckResult) || i.MessageAltAnalyse == null)
                        {
                            continue;
                        }

                        ruleId = i.Id;
                        noteToPrint =
                            AddRuleIdSuffix(
                                string.Format(i.MessageAltAnalyse, PersonRole, Fio, FirstReportingYear, "", "", "",
                                    i.Id, ChildRole, BirthYear, "",
                                    SecondItemAmount, FirstItemAmount, "", SecondReportingYear, "", "", "", "", "",
                                    FirstReportDate, SecondReportDate, FirstSignDate, SecondSignDate), i);

                        break;
                    // АКМ2.7
                    case "4.0.3.":
                        // Данные для проверки
                        var akm27Check = CheckAkm27(compareResult.ResultPerson1);
                        // A non-null income amount means the check passed. The amount goes into
                        // slot 11, where other rules put FirstItemAmount.
                        ruleCheckResult = akm27Check != null;
                        if (!(compareResult.Analyse && ruleCheckResult) ||
                            i.MessageAltAnalyse == null)
                        {
                            continue;
                        }

                        ruleId = i.Id;
                        decimal? akm27Value = akm27Check;
                        noteToPrint =
                            AddRuleIdSuffix(
                                string.Format(i.MessageAltAnalyse, PersonRole, Fio, FirstReportingYear, "", "", "",
                                    i.Id, ChildRole, BirthYear, "",
                                    SecondItemAmount, akm27Value, "", SecondReportingYear, "", "", "", "", "",
                                    FirstReportDate, SecondReportDate, FirstSignDate, SecondSignDate), i);

                        break;
                    // АКМ2.5
                    case "4.2.1.":
                        // Данные для проверки
                        var akm25Check = CheckAkm25(compareResult.ResultPerson1);
                        // There is no Analyse gate here, so this rule can trigger in either mode,
                        // and it uses Message rather than MessageAltAnalyse.
                        ruleCheckResult = akm25Check.totalValue != null;
                        if (!ruleCheckResult || i.Message == null)
                        {
                            continue;
                        }

                        ruleId = i.Id;
                        decimal? akm25Value = akm25Check.totalValue;
                        int akm25Count = akm25Check.count;
                        // This note is not passed through AddRuleIdSuffix. Slot 2 is
                        // ReportingYear, slot 11 the deposit total and slot 14 the number of
                        // deposit accounts, for example 550 000 and 2.
                        noteToPrint = string.Format(i.Message, PersonRole, Fio, ReportingYear, "", "", "", i.Id,
                            "", "", "",
                            "", akm25Value, "", "", akm25Count);

                        break;
                    // АКМ2.3
                    case "4.10.1.":
                        // Данные для проверки
                        var akm23Check = CheckAkm23(compareResult.ResultPerson1, compareResult.Package1);
                        // АКМ2.3 needs Analyse mode; the escrow balance fills slot 11.
                        ruleCheckResult = akm23Check != null;
                        if (!(compareResult.Analyse && ruleCheckResult) ||
                            i.MessageAltAnalyse == null)
                        {
                            continue;
                        }

                        ruleId = i.Id;
                        decimal? akm23Value = akm23Check;
                        noteToPrint =
                            AddRuleIdSuffix(
                                string.Format(i.MessageAltAnalyse, PersonRole, Fio, FirstReportingYear, "", "", "",
                                    i.Id, ChildRole, BirthYear, "",
                                    SecondItemAmount, akm23Value, "", SecondReportingYear, "", "", "", "", "",
                                    FirstReportDate, SecondReportDate, FirstSignDate, SecondSignDate), i);

                        break;
                    // Л-лт-7. Сравнение с периодом, предшествующим отчетному
                    // sravnenie_item_v_razdele_vklady
                    case "5.1.0.":
                        // Не относится к текущей рекомендации
                        if (IsTheSameReportingYear() || !TheSamePerson ||
                            i.EqualityType != "lt_gt" || i.RuleItemId != "1.3")
                        {
                            // Stock comparison: not gated on Analyse, but it needs different
                            // reporting years, the same person, lt_gt and RuleItemId "1.3".
                            continue;
                        }

                        // Данные для проверки
                        // Проверка на флаг АКМ для странных случаев
                        var akm51Data = CheckAkm13StocksDecreasing(compareResult.ResultPerson1,
                            compareResult.ResultPerson2);
                        ruleCheckResult = akm51Data.result;
                        int prevCountStocks = akm51Data.prevCount;
                        int currentCountStocks = akm51Data.currentCount;

                        if (!ruleCheckResult || i.Message == null)
                        {
                            continue;
                        }

                        ruleId = i.Id;
                        noteToPrint =
                            AddRuleIdSuffix(
                                string.Format(i.Message, PersonRole, Fio, FirstReportingYear, "", "",
                                    "", i.Id, ChildRole, BirthYear, "",
                                    SecondItemAmount, FirstItemAmount, "", SecondReportingYear,
                                    prevCountStocks, "", "", "", "", FirstReportDate,
                                    SecondReportDate, FirstSignDate, SecondSignDate, currentCountStocks),
                                i);
                        break;
                    // Л-лт-8. Сравнение с периодом, предшествующим отчетному
                    // sravnenie_item_v_razdele_cennye_bumagi
                    case "5.2.0.":
                        // Не относится к текущей рекомендации
                        if (IsTheSameReportingYear() || !TheSamePerson ||
                            i.EqualityType != "lt_gt" || i.RuleItemId != "1.3")
                        {
                            // Securities comparison with the same gate as 5.1.0.
                            continue;
                        }

                        // Данные для проверки
                        // Проверка на флаг АКМ для странных случаев
                        var akm52Data = CheckAkm13SecuritiesDecreasing(compareResult.ResultPerson1,
                            compareResult.ResultPerson2);
                        ruleCheckResult = akm52Data.result;
                        int prevCountSecurities = akm52Data.prevCount;
                        int currentCountSecurities = akm52Data.currentCount;

                        if (!ruleCheckResult || i.Message == null)
                        {
                            continue;
                        }

                        ruleId = i.Id;
                        noteToPrint =
                            AddRuleIdSuffix(
                                string.Format(i.Message, PersonRole, Fio, FirstReportingYear, "", "",
                                    "", i.Id, ChildRole, BirthYear, "",
                                    SecondItemAmount, FirstItemAmount, "", SecondReportingYear,
                                    prevCountSecurities, "", "", "", "", FirstReportDate,
                                    SecondReportDate, FirstSignDate, SecondSignDate, currentCountSecurities),
                                i);
                        break;
                    // АКМ2.8.3.1.
                    case "6.2.3.1.":
                        // Данные для проверки
                        var akm28Check = CheckAkm28(compareResult.ResultPerson1, compareResult.Package1);
                        ruleCheckResult = akm28Check != null;
                        if (ruleCheckResult && i.Message != null)
                        {
                            ruleId = i.Id;
                            noteToPrint = string.Format(i.Message, PersonRole, Fio, ReportingYear,
                                "",
                                "", "", i.Id);
                        }

                        break;
                }

                // Shared tail: a note is added only when a branch set ruleCheckResult and produced
                // a non-empty note, and ruleId comes from that same branch.
                if (!ruleCheckResult || string.IsNullOrEmpty(noteToPrint))
                {
                    continue;
                }

                // Обработка решения
                solution.AddSolution(_author, _type, noteToPrint, ruleId);
            }
        }
    }
}
