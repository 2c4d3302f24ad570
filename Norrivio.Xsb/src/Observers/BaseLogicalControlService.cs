/*
 * Runs logical-control rules as an observer of comparison results: each incoming
 * CompareResultClass passes through OnNext, which first fills the shared reporting-period and
 * person state from both declarations, drops the event when the years run backwards or, in analyse
 * mode, when the two declarations are not the same person for the same year, and then dispatches
 * on ComparisionType to the virtual hooks MakePackageSolution, MakePersonSolution or MakeSolution.
 * Subclasses read the public properties filled by FillReportingYears, FillPersonData and
 * GetTypeDetails to format rule texts, so those fill methods must run before any text is built.
 * For "person" events the solution items produced by the hook are moved out of the main list into
 * the sections of the first declaration they belong to. Rules are loaded lazily from RuleFile and
 * cached, together with the filtered list, on first use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Norrivio.Xsb.Model;
using Norrivio.Xsb.Providers;
using Norrivio.Xsb.Utils;
using static Norrivio.Xsb.Providers.PackageComparer;

namespace Norrivio.Xsb.Observers
{
  /// <summary>
  /// Base observer whose public Make*Solution hooks do nothing here; derived services override them
  /// and rely on the state this class sets up before each call.
  /// </summary>
  public class BaseLogicalControlService : IObserver<CompareResultClass>
  {
        /// <summary>
        /// Only rules whose ActivityFlag equals this exact string survive the filter in Rules.
        /// </summary>
        private const string ActiveRules = "3";
        /// <summary>
        /// Author text that ValidateAuthor puts in place of the given author whenever analyse mode
        /// is on.
        /// </summary>
        private const string AnalyseAuthor = "Результат анализа пакета";

        /// <summary>
        /// Cache for RulesContainer; null until the first successful load, and reset to null after
        /// a failed one.
        /// </summary>
        private LogicalControlRules       _logicalControlRules;
        /// <summary>
        /// Cache for Rules; once set it is reused, so later changes to RuleFile or RuleTypeFilter
        /// have no effect on it.
        /// </summary>
        private List<RuleItem>            _rules;

        /// <summary>
        /// Handle returned by the provider in Subscribe and disposed in Unsubscribe; Subscribe has
        /// to run first.
        /// </summary>
        private IDisposable unsubscriber;
        /// <summary>
        /// The properties below are shared working state, overwritten for every event by
        /// FillPersonData, FillReportingYears and GetTypeDetails and read when rule texts are
        /// formatted.
        /// </summary>
        public  string Fio            { get; set; }
        public  string SecondFio      { get; set; }
        public  string PersonRole     { get; set; }
        public  string SecondPersonRole       { get; set; }
        public  string ChildRole      { get; set; }
        public  string ReportingYear  { get; set; }
        public  DateTime? ReportingDate { get; set; }
        public  string BirthYear      { get; set; }
        public  string DocumentType   { get; set; }
        public  string RegisteredAddress { get; set; }
        public  DateTime? BirthDate   { get; set; }
        public  DateTime? SignDate    { get; set; }
        public  DateTime? MainSignDate     { get; set; }
        public  DateTime? ReportDate  { get; set; }
        public  string FirstReportDate { get; set; }
        public  string SecondReportDate { get; set; }
        public  string FirstSignDate { get; set; }
        public  string SecondSignDate { get; set; }
        public  decimal? FirstItemAmount { get; set; }
        public  decimal? SecondItemAmount { get; set; }
        public  string FirstReportingYear  { get; set; }
        public  string SecondReportingYear { get; set; }
        public  string FirstReportingPeriod  { get; set; }
        public  string SecondReportingPeriod { get; set; }
        /// <summary>
        /// Result of CheckTheSamePerson for the two declarations of the current event;
        /// ArePersonsValidForAnalyse requires it.
        /// </summary>
        public  bool   TheSamePerson  { get; set; }
        public  Пол?   Gender         { get; set; }
        /// <summary>
        /// Set by GetRole: true only after the last non-null role seen was the minor-child role.
        /// </summary>
        public bool    ChildFlag      { get; set; }

        public virtual string RuleFile { get; set; } 

        public virtual string RuleTypeFilter { get; set; }

        /// <summary>
        /// Loads the rules container on first access and caches it. A null result from the loader
        /// is turned into a FileLoadException, which OnNext wraps; any failure clears the cache
        /// before rethrowing, so the next access tries the load again. With RuleFile null it
        /// returns null without trying.
        /// </summary>
        public LogicalControlRules RulesContainer
        {
            get
            {
                // The try covers only the single statement that follows the if, so the load runs
                // only while nothing is cached and a file path is set.
                if (_logicalControlRules == null && RuleFile != null)
                    try
                    {
                        _logicalControlRules = CompareUtils.LoadLogicalControlRules(RuleFile, null);
                        if (_logicalControlRules == null)
                            throw new FileLoadException("file not found");
                    }
                    catch (Exception)
                    {
                        // Clearing here keeps a half-finished result from being cached, so every
                        // access after a failure retries from scratch.
                        _logicalControlRules = null;
                        throw;
                    }
                return _logicalControlRules;
            }
        }

        /// <summary>
        /// Land-plot designations matched exactly (ordinal, case-sensitive array Contains) by
        /// IsLandPlotOther and by the gifted-plot case of GetTypeDetails; any other name is treated
        /// as outside the list.
        /// </summary>
        public static string[] LandPlotType = new[]
        {
            "Дачный", "Для размещения административных и офисных зданий",
            "Для размещения гаражей и автостоянок", "Для размещения гостиниц",
            "Для размещения домов индивидуальной жилой застройки",
            "Для размещения домов многоэтажной жилой застройки",
            "Для размещения объектов рекреационного и лечебно-оздоровительного назначения",
            "Для размещения объектов торговли, общественного питания и бытового обслуживания",
            "Для размещения производственных и административных зданий, строений, сооружений промышленности",
            "Для сельскохозяйственного использования", "Земельные участки, занятые водными объектами, находящимися в обороте",
            "Находящиеся в составе дачных, садоводческих и огороднических объединений", "Огородный", "Под индивидуальное жилищное строительство",
            "Приусадебный", "Садовый"
        };

        /// <summary>
        /// Obligation kinds kept as they are by GetTypeDetails; every other kind is reported as the
        /// generic obligation text.
        /// </summary>
        public static string[] UrgentObligationType = new[]
        {
            "Заем", "Кредит", "Ссуда"
        };

        /// <summary>
        /// Rules from RulesContainer, filtered on first read by rule type and active flag and
        /// cached. With RuleTypeFilter null the whole list is returned unfiltered, inactive rules
        /// included; with no container it stays null and is retried on the next read.
        /// </summary>
        public List<RuleItem> Rules
        {
            get
            {
                if (_rules == null)
                {
                    _rules = RulesContainer?.Rules;
                    // Filtering builds a new list, so the container's own Rules list is left
                    // untouched.
                    if (_rules != null && RuleTypeFilter != null)
                        _rules = _rules.Where(x => x.RuleType == RuleTypeFilter && x.ActivityFlag == ActiveRules).ToList();
                }

                return _rules;
            }
        }

        /// <summary>
        /// Registers this instance with the provider; the provider then calls OnNext for each
        /// comparison result.
        /// </summary>
        public virtual void Subscribe(IObservable<CompareResultClass> provider)
      {
            unsubscriber = provider.Subscribe(this);
      }

      /// <summary>
      /// Ends the subscription made by Subscribe by disposing the handle it returned.
      /// </summary>
      public virtual void Unsubscribe()
      {
            unsubscriber.Dispose();
      }

      /// <summary>
      /// Completion is ignored here; subclasses may override.
      /// </summary>
      public virtual void OnCompleted()
      {
      }

      /// <summary>
      /// Errors from the provider are ignored here; subclasses may override.
      /// </summary>
      public virtual void OnError(Exception error)
      {
      }

        /// <summary>
        /// Appends the rule number only when the rule asks for it with ShowRuleNumber "1". Example:
        /// text "A", rule Id "7", flag "1" gives "A (Правило 7).". Empty text, a null rule or any
        /// other flag returns the text unchanged.
        /// </summary>
        protected string AddRuleIdSuffix(string text, RuleItem ruleItem)
        {
            if (string.IsNullOrEmpty(text) || ruleItem?.ShowRuleNumber != "1")
                return text;
            return text + $" (Правило {ruleItem.Id}).";
        }

        /// <summary>
        /// Formats a rule text with a fixed positional argument list: {0} PersonRole, {1} Fio, {2}
        /// ReportingYear, {6} rule Id, {7} ChildRole, {8} BirthYear, {9} and {19} FirstReportDate,
        /// {13} SecondReportingYear, {15} SecondReportingPeriod, {16} FirstReportingPeriod, {20}
        /// SecondReportDate; the other slots up to {20} print empty. A placeholder above {20} makes
        /// string.Format throw FormatException. Returns null for an empty text or a null rule.
        /// </summary>
        protected string MakePersonSolutionText(string ruleText, RuleItem ruleItem)
        {
            if (string.IsNullOrEmpty(ruleText) || ruleItem == null)
                return null;
            return AddRuleIdSuffix(
                string.Format(ruleText,
                    PersonRole, Fio, ReportingYear, "", "", "", ruleItem.Id,
                    ChildRole, BirthYear, FirstReportDate, "", "", "", SecondReportingYear,
                    "", SecondReportingPeriod, FirstReportingPeriod, "", "", FirstReportDate,
                    SecondReportDate), ruleItem);
        }

        /// <summary>
        /// Maps the filling-for value to a role word. It reads the Gender property as it stands at
        /// call time, and for any non-null role it first clears ChildFlag, setting it again only
        /// for the child case together with ChildRole. A null role returns "" and leaves ChildFlag
        /// and ChildRole as they were.
        /// </summary>
        private string GetRole(ЗаполняетсяНа? role)
        {
            string       roleStr = "";
            if (role != null)
            {
                ChildFlag = false;
                switch (role)
                {
                    case ЗаполняетсяНа.НаСебя:
                        roleStr = "заявитель";
                        break;
                    case ЗаполняетсяНа.НаСупругаИлиСупругу:
                        // Any gender other than male, including null, gives the feminine form.
                        roleStr = Gender == Пол.Мужской ? "супруг" : "супруга";
                        break;
                    case ЗаполняетсяНа.НаНесовершеннолетнегоРебенка:
                        roleStr = "несовершеннолетний ребёнок";
                        ChildFlag = true;
                        ChildRole  = Gender == Пол.Мужской ? "сын" : "дочь";
                        break;
                }
            }
            return roleStr;
        }

        /// <summary>
        /// True when testDate is on or after startDate shifted by the offsets, applied years first,
        /// then months, then days. Example: start 2020-02-29 with addYears 1 gives 2021-02-28, so a
        /// test date of 2021-02-28 returns true. A null on either side returns false.
        /// </summary>
        protected bool IsDateReached(DateTime?        startDate, DateTime? testDate, int addYears = 0,
                                     int              addMonths = 0, int  addDays = 0)
        {
            if (startDate == null || testDate == null)
                return false;
            var limit = startDate.Value.AddYears(addYears).AddMonths(addMonths).AddDays(addDays);
            return testDate.Value >= limit;
        }

        /// <summary>
        /// Reporting year of the start of the period as text. Year 1 is the default DateTime value,
        /// so an unset date gives null, as does a missing person or title page;
        /// IsTheSameReportingYear then treats the year as unknown.
        /// </summary>
        private string GetReportingYear(Справка person)
        {
            if (person != null)
            {
                var titulSection = person.ТитульныйЛист;
                if (titulSection != null)
                    return titulSection.ОтчетныйПериодНачало.Year == 1
                        ? null
                        : titulSection.ОтчетныйПериодНачало.Year.ToString();
            }

            return null;
        }

        /// <summary>
        /// End of the reporting period as dd.MM.yyyy; an unset date gives "" while a missing person
        /// or title page gives null.
        /// </summary>
        private string GetReportingPeriod(Справка person)
        {
            if (person != null)
            {
                var titulSection = person.ТитульныйЛист;
                if (titulSection != null)
                    return titulSection.ОтчетныйПериодКонец.Year == 1
                        ? ""
                        : titulSection.ОтчетныйПериодКонец.ToString("dd.MM.yyyy");
            }

            return null;
        }

        /// <summary>
        /// Report date as dd.MM.yyyy, with the same "" for an unset date and null for a missing
        /// person or title page.
        /// </summary>
        private string GetReportingDate(Справка person)
        {
            if (person != null)
            {
                var titulSection = person.ТитульныйЛист;
                if (titulSection != null)
                    return titulSection.ДатаОтчета.Year == 1
                        ? ""
                        : titulSection.ДатаОтчета.ToString("dd.MM.yyyy");
            }

            return null;
        }

        /// <summary>
        /// Returns the sign date both as text and as a value. The text is "" for an unset date, but
        /// the value is still the raw DateTime, so an unset date comes back as the year-1 default
        /// rather than null; only a missing person or title page gives (null, null).
        /// </summary>
        private (string Field, DateTime? signDate) GetSignDate(Справка person)
        {
            if (person == null || person.ТитульныйЛист == null)
                return (null, null);
            var titulSection = person.ТитульныйЛист;
            return (titulSection.ДатаПодписи.Year == 1 ? "" : titulSection.ДатаПодписи.ToString("dd.MM.yyyy"), titulSection.ДатаПодписи);
        }

        /// <summary>
        /// Fills SecondFio and SecondPersonRole from the given declaration; on any early return,
        /// and when there is no identity document, the previous values stay in place.
        /// </summary>
        private void GetSecondFioAndRole(Справка person)
        {
            if (person == null)
                return;
            if (person.ТитульныйЛист == null)
                return;
            // Personal data is taken from ЛичныеДанные, falling back to ЛичныеДанныеЗаявителя when
            // the first is null; the same order is used throughout this class.
            var personalData = person.ТитульныйЛист.ЛичныеДанные ?? person.ТитульныйЛист.ЛичныеДанныеЗаявителя;
            if (personalData == null)
                return;
            var doc = personalData.ДокументУдостоверяющийЛичность;
            if (doc != null)
                SecondFio = doc.ФИО ?? "";

            // GetRole also updates ChildFlag and ChildRole, which FillPersonData sets for the
            // first person.
            SecondPersonRole = GetRole(person.ТитульныйЛист.ЗаполняетсяНа);
        }

        /// <summary>
        /// Two declarations count as the same person only when both identity documents exist,
        /// surname and first name are set on both, and the no-patronymic flags agree; then surname,
        /// name, birth date and, unless both lack one, patronymic must be equal with ordinal,
        /// case-sensitive string comparison. Every other case returns false.
        /// </summary>
        private bool CheckTheSamePerson(Справка person1, Справка person2)
        {
            bool result = false;
            
            if (person1 == null || person2 == null || person1.ТитульныйЛист == null || person2.ТитульныйЛист == null)
                return false;
            var personalData1 = person1.ТитульныйЛист.ЛичныеДанные ?? person1.ТитульныйЛист.ЛичныеДанныеЗаявителя;
            var personalData2 = person2.ТитульныйЛист.ЛичныеДанные ?? person2.ТитульныйЛист.ЛичныеДанныеЗаявителя;
            if (personalData1 == null || personalData2 == null)
                return false;
            var doc1 = personalData1.ДокументУдостоверяющийЛичность;
            var doc2 = personalData2.ДокументУдостоверяющийЛичность;

            if (doc1 != null && doc2 != null &&
                doc1.Фамилия != null && doc2.Фамилия != null &&
                doc1.Имя     != null && doc2.Имя     != null &&
                doc1.ОтчествоОтсутствует == doc2.ОтчествоОтсутствует)
                result = doc1.Фамилия == doc2.Фамилия &&
                         doc1.Имя == doc2.Имя &&
                         (doc1.ОтчествоОтсутствует || doc1.Отчество == doc2.Отчество) &&
                         doc1.ДатаРождения == doc2.ДатаРождения;
            return result;
        }

        /// <summary>
        /// Finds the single declaration in the package filled in for the declarant. SingleOrDefault
        /// gives null when there is none and throws InvalidOperationException when more than one
        /// matches; OnNext rethrows that.
        /// </summary>
        private Справка GetMainPerson(Пакет package)
        {
            if (package == null || package.Справки == null || package.Справки.Count == 0)
                return null;

            return package.Справки.Where(x =>
                    x.ТитульныйЛист != null && x.ТитульныйЛист.ЗаполняетсяНа == ЗаполняетсяНа.НаСебя)
                .SingleOrDefault();
        }

        /// <summary>
        /// Fills the period, report-date and sign-date fields for both sides from the declarant's
        /// own declaration in each package, falling back to the given person when a package has
        /// none. The second person's name and role, and the same-person check, always use the given
        /// declarations instead. OnNext calls this first because IsUpsideDownYear and
        /// ArePersonsValidForAnalyse read what it sets.
        /// </summary>
        protected void FillReportingYears(Справка person1, Справка person2, Пакет package1, Пакет package2)
        {
            var mainPerson1 = GetMainPerson(package1) ?? person1;
            var mainPerson2 = GetMainPerson(package2) ?? person2;

            FirstReportingYear  = GetReportingYear(mainPerson1);
            SecondReportingYear = GetReportingYear(mainPerson2);

            FirstReportingPeriod  = GetReportingPeriod(mainPerson1);
            SecondReportingPeriod = GetReportingPeriod(mainPerson2);

            FirstReportDate  = GetReportingDate(mainPerson1);
            SecondReportDate = GetReportingDate(mainPerson2);

            // MainSignDate comes from the first side only; the second side's date value is
            // discarded.
            var (FirstSignDateField, MainSignDateField) = GetSignDate(mainPerson1);
            FirstSignDate  = FirstSignDateField;
            MainSignDate   = MainSignDateField;
            var (SecondSignDateField, _) = GetSignDate(mainPerson2);
            SecondSignDate = SecondSignDateField;

            // This may overwrite ChildFlag and ChildRole through GetRole, so a later
            // FillPersonData call is needed before those reflect the first person again.
            GetSecondFioAndRole(person2);
            TheSamePerson = CheckTheSamePerson(person1, person2);
        }

        /// <summary>
        /// Equal only when both years are known; a null on either side, for example an unset period
        /// start, counts as not equal.
        /// </summary>
        protected bool IsTheSameReportingYear()
        {
            if (FirstReportingYear == null || SecondReportingYear == null)
                return false;
            return FirstReportingYear == SecondReportingYear;
        }

        /// <summary>
        /// True when the first declaration's year is earlier than the second's, e.g. "2021" against
        /// "2022"; OnNext then drops the event. Empty or non-numeric years give false.
        /// </summary>
        protected bool IsUpsideDownYear()
        {
            if (string.IsNullOrEmpty(FirstReportingYear) || string.IsNullOrEmpty(SecondReportingYear))
                return false;
            int year1 = 0;
            int year2 = 0;
            if (!int.TryParse(FirstReportingYear,out year1) || !int.TryParse(SecondReportingYear,out year2))
                return false;
            return year1 < year2;
        }

        /// <summary>
        /// Подмена автора для новых результатов сравнения
        /// </summary>
        /// <param name="analyseMode">признак анализа пакета</param>
        /// <param name="author">автор результата сравнения</param>
        protected string ValidateAuthor(bool analyseMode, string author)
        {
            // Outside analyse mode the given author is kept as it is, null included.
            if (!analyseMode)
                return author;

            return AnalyseAuthor;
        }

        /// <summary>
        /// Loads the person fields used in rule texts. The listed fields are cleared first so
        /// nothing from a previous person survives when the declaration lacks data, but BirthYear
        /// and ReportingDate are not in that list and keep their old values when the document or
        /// title page is missing.
        /// </summary>
        protected void FillPersonData(Справка person)
        {
            SignDate      = null;
            ReportDate    = null;
            Fio           = null;
            BirthDate     = null;
            Gender        = null;
            DocumentType  = null;
            PersonRole    = "";
            ReportingYear = null;
            RegisteredAddress = null;
            ChildFlag = false;
            ChildRole = null;
            if (person == null)
                return;
            var titulSection = person.ТитульныйЛист;
            if (titulSection == null)
                return;
            var personalData = titulSection.ЛичныеДанные ?? titulSection.ЛичныеДанныеЗаявителя;
            // Sign and report dates are set as soon as the title page exists, even when personal
            // data is missing.
            SignDate = titulSection.ДатаПодписи;
            ReportDate = titulSection.ОтчетныйПериодКонец;
            if (personalData == null)
                return;
            var doc = personalData.ДокументУдостоверяющийЛичность;
            if (doc != null)
            {
                // A document without a name gives "" rather than null, so Fio tells "no document"
                // (null) apart from "no name" ("").
                Fio          = doc.ФИО ?? "";
                BirthDate    = doc.ДатаРождения;
                // BirthYear is "" when the document has no birth date.
                BirthYear    = BirthDate != null ? BirthDate.Value.Year.ToString() : "";
                Gender       = doc.Пол;
                DocumentType = doc.Тип;
            }

            // Gender is set above before this call, so the spouse and child words match this
            // person's own gender.
            PersonRole = GetRole(titulSection.ЗаполняетсяНа);
            // Unlike GetReportingYear, an unset period start here gives "1" rather than null.
            ReportingYear = titulSection.ОтчетныйПериодНачало.Year.ToString();
            ReportingDate = titulSection.ОтчетныйПериодКонец;
            RegisteredAddress = personalData.Регистрация?.ПолныйАдрес;
        }

        /// <summary>
        /// Moves solution items with rule "Т.1." into the identity document's result and "Т.2."
        /// into the registration's result of the given declaration. Items whose target object is
        /// missing stay in the main list; moved ones are removed from it after the loop.
        /// </summary>
        private void PlacePersonalInfoResults(CompareSolution compareSolution, Справка person)
        {
            // перераспределить найденные результаты по имени по фамилии и по месту регистрации
            if (compareSolution == null || compareSolution.data == null || person == null)
                return;
            // Removals are collected and applied after the loop because changing a List while a
            // foreach enumerates it throws InvalidOperationException.
            var removeList = new List<SolutionItem>();
            foreach (var solutionItem in compareSolution.data)
            {
                if (solutionItem.rule == null)
                    continue;
                if (solutionItem.rule != "Т.1." && solutionItem.rule != "Т.2.")
                    continue;
                var personalData = person.ТитульныйЛист.ЛичныеДанные ?? person.ТитульныйЛист.ЛичныеДанныеЗаявителя;
                if (personalData == null)
                    continue;
                switch (solutionItem.rule)
                {
                    case "Т.1.":
                        var doc = personalData.ДокументУдостоверяющийЛичность;
                        if (doc == null)
                            continue;
                        // A missing or non-CompareSolution result on the target is replaced by an
                        // empty one, discarding whatever was there, so the cast after it always
                        // succeeds.
                        if (doc.compareResult == null || !(doc.compareResult is CompareSolution))
                            doc.compareResult = new CompareSolution(false, "");
                        (doc.compareResult as CompareSolution)?.AddSolution(
                            solutionItem.author,
                            solutionItem.type,
                            solutionItem.text,
                            solutionItem.rule);
                        removeList.Add(solutionItem);
                        break;
                    case "Т.2.":
                        var registration = personalData.Регистрация;
                        if (registration == null)
                            continue;
                        if (registration.compareResult == null || !(registration.compareResult is CompareSolution))
                            registration.compareResult = new CompareSolution(false, "");
                        (registration.compareResult as CompareSolution)?.AddSolution(
                            solutionItem.author,
                            solutionItem.type,
                            solutionItem.text,
                            solutionItem.rule);
                        removeList.Add(solutionItem);
                        break;
                }
            }

            // удалим перенесеные в личные данные результаты
            if (removeList.Count > 0)
                compareSolution.data.RemoveAll(x => removeList.Contains(x));
        }

        /// <summary>
        /// Same moving pattern as for personal data, here for items with rule "4.0.1.", which go
        /// into the result of the accounts collection object.
        /// </summary>
        private void PlaceAccountInfoResults(CompareSolution compareSolution, Справка person)
        {
            // перераспределить найденные результаты по счетам
            if (compareSolution == null || compareSolution.data == null || person == null)
                return;
            var removeList = new List<SolutionItem>();
            foreach (var solutionItem in compareSolution.data)
            {
                if (solutionItem.rule == null)
                    continue;
                if (solutionItem.rule != "4.0.1.")
                    continue;
                var accountsObj = person.СчетаCollectionObj;
                if (accountsObj == null)
                    continue;
                switch (solutionItem.rule)
                {
                    case "4.0.1.":
                        if (accountsObj.compareResult == null || !(accountsObj.compareResult is CompareSolution))
                            accountsObj.compareResult = new CompareSolution(false, "");
                        (accountsObj.compareResult as CompareSolution)?.AddSolution(
                            solutionItem.author,
                            solutionItem.type,
                            solutionItem.text,
                            solutionItem.rule);
                        removeList.Add(solutionItem);
                        break;
                }
            }

            // удалим перенесеные в счета результаты
            if (removeList.Count > 0)
                compareSolution.data.RemoveAll(x => removeList.Contains(x));
        }

        /// <summary>
        /// Generic form of the moves above: every item whose rule equals ruleId is appended, in
        /// list order, to the result of the given target object and then removed from the main
        /// list. The person argument is only checked for null; a null target leaves the items where
        /// they are.
        /// </summary>
        private void PlacePersonResultsInSection(CompareSolution compareSolution, Справка person, string ruleId, BaseModel accountsObj)
        {
            // перераспределить найденные результаты по присланным справкам
            if (compareSolution == null || compareSolution.data == null || person == null || ruleId == null || accountsObj == null)
                return;
            var removeList = new List<SolutionItem>();
            foreach (var solutionItem in compareSolution.data)
            {
                    if (solutionItem.rule == null)
                        continue;
                    if (solutionItem.rule != ruleId)
                        continue;
                    if (solutionItem.rule == ruleId)
                    {
                        if (accountsObj.compareResult == null || !(accountsObj.compareResult is CompareSolution))
                            accountsObj.compareResult = new CompareSolution(false, "");
                        (accountsObj.compareResult as CompareSolution)?.AddSolution(
                            solutionItem.author,
                            solutionItem.type,
                            solutionItem.text,
                            solutionItem.rule);
                    removeList.Add(solutionItem);
                    }
            }

            // удалим перенесеные в справки результаты
            if (removeList.Count > 0)
                compareSolution.data.RemoveAll(x => removeList.Contains(x));
        }

        /// <summary>
        /// This returns true when no declaration in the packet has a land plot. Owned plots count
        /// only when they have an Id. Plots in use count when they are ЗемельныйУчасток, or ИноеНедвижимоеИмущество
        /// whose kind equals the type name. The method returns false when either argument is null.
        /// </summary>
        protected bool CheckAkm24(Справка currentPerson, Пакет packet, string itemTypeDetails = "")
        {
            if (currentPerson == null || packet == null)
                return false;

            var land = false;

            // The loop stops at the first declaration with a qualifying plot, so later
            // declarations are not examined.
            foreach (var person in packet.Справки)
            {
                //Недвижимость
                var realty = person.Недвижимость;
                if (realty != null)
                {
                    // An owned item counts only when it has an Id and its property is a land plot.
                    var any = realty.Any(t => t.Id != null && t.Имущество is ЗемельныйУчасток);
                    if (any)
                    {
                        land = true;
                        break;
                    }
                }

                //Пользование
                var utilization = person.Пользование;
                if (utilization != null)
                {
                    // && binds tighter than ||, so the Id is required in both branches and the
                    // kind comparison applies only to the other-realty branch.
                    var any = utilization.Any(t => t.Id != null && (t.НедвижимоеИмущество is ЗемельныйУчасток || t.НедвижимоеИмущество is ИноеНедвижимоеИмущество && t.НедвижимоеИмущество.ВидНедвижимогоИмущества == nameof(ЗемельныйУчасток)));
                    if (any)
                    {
                        land = true;
                        break;
                    }
                }
            }
            return !land;
        }

        /// <summary>
        /// Used only in analyse mode: both declarations must exist, share a known reporting year
        /// and belong to the same person.
        /// </summary>
        private bool ArePersonsValidForAnalyse(Справка person1, Справка person2)
        {
            if (person1 == null || person2 == null)
                return false;
            return IsTheSameReportingYear() && TheSamePerson;
        }

        /// <summary>
        /// Handles one comparison result. The reporting state is filled first, then the event is
        /// dropped for reversed years or, in analyse mode, for mismatched persons or years;
        /// otherwise it is dispatched on ComparisionType, and unknown types do nothing.
        /// </summary>
        public virtual void OnNext(CompareResultClass compareResult)
        {
            try
            {
                FillReportingYears(compareResult.ResultPerson1, compareResult.ResultPerson2,
                    compareResult.Package1,     compareResult.Package2);

                if (IsUpsideDownYear())
                    return;

                if (compareResult.Analyse && !ArePersonsValidForAnalyse(compareResult.ResultPerson1, compareResult.ResultPerson2))
                    return;

                // CurrentComparedResult is made a CompareSolution before each hook so the hook can
                // add to it directly.
                switch (compareResult.ComparisionType)
                {
                    case "package":
                        // Package comparisons are processed only for the main declarant's event.
                        if (!compareResult.MainDeclarant)
                            break;
                        if (compareResult.CurrentComparedResult == null ||
                            !(compareResult.CurrentComparedResult is CompareSolution))
                            compareResult.CurrentComparedResult = new CompareSolution(false, "");
                        // After the hook, the package solution is attached to the first
                        // declaration's result, which is created empty when missing or of another
                        // type.
                        MakePackageSolution(compareResult, compareResult.CurrentComparedResult as CompareSolution);
                        if (compareResult.ResultPerson1?.compareResult == null || !(compareResult.ResultPerson1?.compareResult is CompareSolution))
                            compareResult.ResultPerson1.compareResult = new CompareSolution(false, "");
                        if (compareResult.ResultPerson1?.compareResult is CompareSolution)
                            ((CompareSolution)compareResult.ResultPerson1.compareResult).packageSolution =
                                new PackageSolution(compareResult.CurrentComparedResult as CompareSolution);
                        break;
                    // Person comparisons: the hook adds items to the solution, then each Place
                    // call moves its items into sections. Each call removes what it moved, so
                    // later calls see only what is left, and the first matching call wins.
                    case "person":
                        if (compareResult.CurrentComparedResult == null ||
                            !(compareResult.CurrentComparedResult is CompareSolution))
                            compareResult.CurrentComparedResult = new CompareSolution(false, "");
                        MakePersonSolution(compareResult, compareResult.CurrentComparedResult as CompareSolution);
                        PlacePersonalInfoResults(compareResult.CurrentComparedResult as CompareSolution,
                                                 compareResult.ResultPerson1);
                        PlaceAccountInfoResults(compareResult.CurrentComparedResult as CompareSolution,
                                                compareResult.ResultPerson1);
                        PlacePersonResultsInSection(compareResult.CurrentComparedResult as CompareSolution,
                                                compareResult.ResultPerson1, "4.0.2.", compareResult.ResultPerson1?.СчетаCollectionObj);
                        PlacePersonResultsInSection(compareResult.CurrentComparedResult as CompareSolution,
                                                compareResult.ResultPerson1, "4.0.3.", compareResult.ResultPerson1?.СчетаCollectionObj);
                        PlacePersonResultsInSection(compareResult.CurrentComparedResult as CompareSolution,
                                                compareResult.ResultPerson1, "4.10.1.", compareResult.ResultPerson1?.СчетаCollectionObj);
                        // The real-estate collection receives three rule ids (3.1.0.1.,
                        // 3.1.2.1.4., 3.1.2.2.4.); the accounts collection receives four with
                        // 4.0.1. above.
                        PlacePersonResultsInSection(compareResult.CurrentComparedResult as CompareSolution,
                                                compareResult.ResultPerson1, "3.1.0.1.", compareResult.ResultPerson1?.НедвижимостьCollectionObj);
                        PlacePersonResultsInSection(compareResult.CurrentComparedResult as CompareSolution,
                                                compareResult.ResultPerson1, "3.2.0.1.", compareResult.ResultPerson1?.ТранспортныеСредстваCollectionObj);
                        PlacePersonResultsInSection(compareResult.CurrentComparedResult as CompareSolution,
                                                compareResult.ResultPerson1, "3.3.0.1.", compareResult.ResultPerson1?.ЦифровыеАктивыCollectionObj);
                        PlacePersonResultsInSection(compareResult.CurrentComparedResult as CompareSolution,
                                                compareResult.ResultPerson1, "3.4.0.1.", compareResult.ResultPerson1?.ЦифровыеУтилитарныеПраваCollectionObj);
                        PlacePersonResultsInSection(compareResult.CurrentComparedResult as CompareSolution,
                                                compareResult.ResultPerson1, "3.5.0.1.", compareResult.ResultPerson1?.ЦифроваяВалютаCollectionObj);
                        PlacePersonResultsInSection(compareResult.CurrentComparedResult as CompareSolution,
                                                compareResult.ResultPerson1, "5.1.0.", compareResult.ResultPerson1?.АкцииCollectionObj);
                        PlacePersonResultsInSection(compareResult.CurrentComparedResult as CompareSolution,
                                                compareResult.ResultPerson1, "5.2.0.", compareResult.ResultPerson1?.ЦенныеБумагиCollectionObj);
                        PlacePersonResultsInSection(compareResult.CurrentComparedResult as CompareSolution,
                                                compareResult.ResultPerson1, "3.1.2.1.4.", compareResult.ResultPerson1?.НедвижимостьCollectionObj);
                        PlacePersonResultsInSection(compareResult.CurrentComparedResult as CompareSolution,
                                                compareResult.ResultPerson1, "3.1.2.2.4.", compareResult.ResultPerson1?.НедвижимостьCollectionObj);
                        // The declaration's result becomes the same solution object, now holding
                        // only items that no section took.
                        compareResult.ResultPerson1.compareResult = compareResult.CurrentComparedResult;
                        break;
                    // Item and complex comparisons need a compared pair; a new solution starts
                    // from the pair's equality and path.
                    case "item":
                    case "complexP1":
                        var cp = compareResult.CurrentComparedPair;
                        if (cp == null)
                            return;
                        if (compareResult.CurrentComparedResult == null ||
                            !(compareResult.CurrentComparedResult is CompareSolution))
                            compareResult.CurrentComparedResult = new CompareSolution(cp.Equality, cp.Path);
                        MakeSolution(compareResult, cp, compareResult.CurrentComparedResult as CompareSolution);
                        break;
                }
            }
            catch (FileLoadException ex)
            {
                throw new Exception("BaseLogicalControlService exception.", ex);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Hook for package comparisons; the base implementation adds nothing.
        /// </summary>
        public virtual void MakePackageSolution(CompareResultClass compareResult,   CompareSolution solution)
        {
        }

        /// <summary>
        /// Hook for person comparisons; anything it adds with a rule id known to OnNext is moved
        /// into the matching section afterwards.
        /// </summary>
        public virtual void MakePersonSolution(CompareResultClass compareResult, CompareSolution solution)
        {
        }

        /// <summary>
        /// Hook for single compared pairs of items.
        /// </summary>
        public virtual void MakeSolution(CompareResultClass compareResult, ComparedPair<EntityModel> comparedPair, CompareSolution solution)
        {
        }

        /// <summary>
        /// Returns (category, digest): the digest is the property name plus area, e.g. name "A"
        /// with area 60 gives "A, площадь: 60 кв.м" using the print form of the area, or the
        /// undetermined-area text when the area is null.
        /// </summary>
        private (string, string) GetPropertyItemNameAndDigest(НедвижимоеИмущество item)
        {
            string name = null;
            string type = item.КатегорияИмущества;
            string floor = "площадь: " + (item.Площадь == null ? "не определена" : item.ПлощадьДляПечати + " кв.м");
            name = item.НаименованиеИмущества + ", " + floor;
            return (type, name);
        }

        /// <summary>
        /// Returns (category, "Наименование, НаименованиеИмущества") for flats; no area is
        /// included.
        /// </summary>
        private (string, string) GetFlatItemNameAndDigest(НедвижимоеИмущество item)
        {
            string name = null;
            string type = item.КатегорияИмущества;
            name = item.Наименование + ", " + item.НаименованиеИмущества;
            return (type, name);
        }

        /// <summary>
        /// Income amount of an item cast to Доход, or 0 when the item or its amount is null.
        /// </summary>
        private decimal GetItemAmount(EntityModel item)
        {
            if (item != null)
                if (((Доход)item).ВеличинаДохода != null)
                    return ((Доход)item).ВеличинаДохода.Value;
            return decimal.Zero;
        }

        /// <summary>
        /// True for an empty name or any name not found exactly in LandPlotType.
        /// </summary>
        private bool IsLandPlotOther(string name)
        {
            if (string.IsNullOrEmpty(name))
                return true;
            if (!LandPlotType.Contains(name))
                return true;
            return false;
        }

        /// <summary>
        /// A non-blank name wins outright; otherwise the text is built from kind, quoted issuer and
        /// count, e.g. kind "A", issuer "B", count 10 gives "A \"B\" - 10 шт.". A null security
        /// gives "".
        /// </summary>
        private string GetSecurityDetails(ЦеннаяБумага security)
        {
            var secDetails = string.Empty;
            if (security == null)
                return secDetails;
            if (!string.IsNullOrWhiteSpace(security.Наименование))
                return security.Наименование;
            secDetails = security.ВидЦеннойБумаги ?? string.Empty;
            secDetails += security.Эмитент != null ? $" \"{security.Эмитент}\""                           : string.Empty;
            secDetails += security.ОбщееКоличество != null ? $" - {security.ОбщееКоличество.ToString()} шт." : "";
            return secDetails;
        }

        /// <summary>
        /// Returns (type, type details, name details) for a compared item, chosen by typeName. Both
        /// amounts are cleared first and set only for the income kinds. Any exception in the switch
        /// is swallowed, so whatever was assigned before it is returned, and every null comes back
        /// as "".
        /// </summary>
        protected (string TypeField, string TypeDetails, string NameDetails) GetTypeDetails(
            string typeName, EntityModel   firstItem, EntityModel               secondItem )
        {
            string type = null;
            string typeDetails = null;
            string details = null;
            FirstItemAmount = null;
            SecondItemAmount = null;
            try
            {
                // The first item is used when it has an Id, otherwise the second, which may itself
                // be null; a null here makes the casts below throw and yields empty results.
                var     realItem = firstItem?.Id != null ? firstItem :  secondItem;
                var firstType = firstItem?.GetType();
                switch (typeName)
                {
                    case nameof(ДоходПоОсновномуМестуРаботы):
                    case nameof(ДоходОтПедагогическойИНаучнойДеятельности):
                    case nameof(ДоходОтИнойТворческойДеятельности):
                    case nameof(ДоходОтВкладовВБанкахИИныхКредитныхОрганизациях):
                    case nameof(ДоходОтЦенныхБумагИДолейУчастияВКоммерческихОрганизациях):
                        // For these income kinds the type is the type name itself and the details
                        // are the first amount formatted with the current culture; a null item
                        // gives amount 0, so details is "0".
                        type = typeName;
                        FirstItemAmount = GetItemAmount(firstItem);
                        SecondItemAmount = GetItemAmount(secondItem);
                        details = FirstItemAmount.ToString();
                        break;
                    case nameof(ДоходИнойПрочее):
                        type = ((Доход)realItem).КатегорияДохода;
                        break;
                    case nameof(РасходНаПриобретениеЗемельногоУчастка):
                        // A plot designation outside LandPlotType gives "" here, while owned plots
                        // below give "Иное".
                        type = IsLandPlotOther(((РасходНаПриобретениеЗемельногоУчастка)realItem).ЗемельныйУчасток.НаименованиеНедвижимогоИмущества)
                            ? ""
                            : ((РасходНаПриобретениеЗемельногоУчастка)realItem).ЗемельныйУчасток.НаименованиеНедвижимогоИмущества;
                        break;
                    case nameof(РасходНаПриобретениеИногоНедвижимогоИмущества):
                        type = ((РасходНаПриобретениеИногоНедвижимогоИмущества)realItem).ИноеНедвижимоеИмущество.ВидНедвижимогоИмущества;
                        break;
                    case nameof(РасходНаПриобретениеТранспортногоСредства):
                        type = ((РасходНаПриобретениеТранспортногоСредства)realItem).ТранспортноеСредство.ВидТранспортногоСредства;
                        break;
                    case nameof(РасходНаПриобретениеЦенныхБумаг):
                        // The type is the runtime class name of the nested securities object.
                        type = ((РасходНаПриобретениеЦенныхБумаг)realItem).ЦенныеБумагиИлиУчастиеВКоммерческихОрганизацияхИФондах.GetType().Name;
                        break;
                    // Owned property: the nested switch goes by the runtime class name of the
                    // property. Land uses the list check; houses, dachas and house-or-dacha test
                    // НаименованиеНедвижимогоИмущества for emptiness but report
                    // ВидНедвижимогоИмущества; flats test and report ВидНедвижимогоИмущества; an
                    // unmatched class leaves the type null.
                    case nameof(Собственность):
                        var property = ((Собственность)realItem).Имущество;
                        switch (property.GetType().Name)
                        {
                            case nameof(ЗемельныйУчасток):
                                type = IsLandPlotOther(((ЗемельныйУчасток)property).НаименованиеНедвижимогоИмущества)
                                    ? "Иное"
                                    : ((ЗемельныйУчасток)property).НаименованиеНедвижимогоИмущества;
                                (typeDetails, details) = GetPropertyItemNameAndDigest((НедвижимоеИмущество)property);
                                break;
                            case nameof(ЖилойДом):
                                type = string.IsNullOrEmpty(((ЖилойДом)property).НаименованиеНедвижимогоИмущества) 
                                    ? "Иное" : ((ЖилойДом)property).ВидНедвижимогоИмущества;
                                (typeDetails, details) = GetPropertyItemNameAndDigest((НедвижимоеИмущество)property);
                                break;
                            case nameof(Дача):
                                type = string.IsNullOrEmpty(((Дача)property).НаименованиеНедвижимогоИмущества) 
                                    ? "Иное" : ((Дача)property).ВидНедвижимогоИмущества;
                                (typeDetails, details) = GetPropertyItemNameAndDigest((НедвижимоеИмущество)property);
                                break;
                            case nameof(ЖилойДомИлиДача):
                                type = string.IsNullOrEmpty(((ЖилойДомИлиДача)property).НаименованиеНедвижимогоИмущества) 
                                    ? "Иное" : ((ЖилойДомИлиДача)property).ВидНедвижимогоИмущества;
                                (typeDetails, details) = GetPropertyItemNameAndDigest((НедвижимоеИмущество)property);
                                break;
                            case nameof(Квартира):
                                type = string.IsNullOrEmpty(((Квартира)property).ВидНедвижимогоИмущества) 
                                    ? "Иное" : ((Квартира)property).ВидНедвижимогоИмущества;
                                (typeDetails, details) = GetFlatItemNameAndDigest((НедвижимоеИмущество)property);
                                break;
                            case nameof(Гараж):
                                // Only the three exact garage names "Бокс", "Гараж" and
                                // "Машиноместо" are kept; any other value, null included, becomes
                                // "Иное".
                                type = ((Гараж)property).НаименованиеНедвижимогоИмущества != "Бокс" && 
                                       ((Гараж)property).НаименованиеНедвижимогоИмущества != "Гараж" &&
                                       ((Гараж)property).НаименованиеНедвижимогоИмущества != "Машиноместо" 
                                    ? "Иное" : ((Гараж)property).НаименованиеНедвижимогоИмущества;
                                (typeDetails, details) = GetPropertyItemNameAndDigest((НедвижимоеИмущество)property);
                                break;
                            // Vehicles set no type details; the name falls back to the vehicle
                            // kind when empty.
                            case nameof(ТранспортноеСредство):
                                type = ((ТранспортноеСредство)property).ВидТранспортногоСредства;
                                details = string.IsNullOrEmpty(((ТранспортноеСредство)property).Наименование) 
                                    ? ((ТранспортноеСредство)property).ВидТранспортногоСредства : ((ТранспортноеСредство)property).Наименование;
                                break;
                        }
                        break;
                    case nameof(СрочноеОбязательство):
                        type = ((СрочноеОбязательство)realItem).ВидОбязательства;
                        // A kind outside UrgentObligationType, null included, is replaced by the
                        // generic text.
                        if (!UrgentObligationType.Contains(type))
                            type = "Иное обязательство";
                        details = ((СрочноеОбязательство)realItem).ВтораяСторонаОбязательстваДляПечати;
                        break;
                    case nameof(ПодарокЗемельныйУчасток):
                        type = ((ПодарокЗемельныйУчасток)realItem).ЗемельныйУчасток.НаименованиеНедвижимогоИмущества;
                        // A gifted plot's designation outside LandPlotType becomes "".
                        if (!LandPlotType.Contains(type))
                            type = "";
                        details = ((ПодарокЗемельныйУчасток)realItem).ЗемельныйУчасток.Наименование;
                        break;
                    case nameof(ПодарокИноеНедвижимоеИмущество):
                        type = ((ПодарокИноеНедвижимоеИмущество)realItem).ИноеНедвижимоеИмущество.ВидНедвижимогоИмущества;
                        details = ((ПодарокИноеНедвижимоеИмущество)realItem).ИноеНедвижимоеИмущество.Наименование;
                        break;
                    case nameof(ПодарокТранспортноеСредство):
                        type = ((ПодарокТранспортноеСредство)realItem).ТранспортноеСредство.ВидТранспортногоСредства;
                        // The details fall back to the vehicle kind when the gift has no name.
                        details = string.IsNullOrEmpty(((ПодарокТранспортноеСредство)realItem).Наименование) 
                            ? ((ПодарокТранспортноеСредство)realItem).ТранспортноеСредство.ВидТранспортногоСредства : ((ПодарокТранспортноеСредство)realItem).Наименование;
                        break;
                    case nameof(ПодарокЦенныеБумаги):
                        // As with purchases, gifted securities and digital assets report the
                        // runtime class name of the nested object as the type.
                        type = ((ПодарокЦенныеБумаги)realItem).ЦенныеБумагиИлиУчастиеВКоммерческихОрганизацияхИФондах.GetType().Name;
                        details = ((ПодарокЦенныеБумаги)realItem).Наименование;
                        break;
                    case nameof(ПодарокЦифровыеФинансовыеАктивы):
                        type = ((ПодарокЦифровыеФинансовыеАктивы)realItem).ЦифровыеФинансовыеАктивы.GetType().Name;
                        details = ((ПодарокЦифровыеФинансовыеАктивы)realItem).Наименование;
                        break;
                    case nameof(ПодарокЦифроваяВалюта):
                        type = ((ПодарокЦифроваяВалюта)realItem).ЦифроваяВалюта.GetType().Name;
                        details = ((ПодарокЦифроваяВалюта)realItem).Наименование;
                        break;
                    case nameof(ПодарокЦифровыеИныеПрава):
                        type = ((ПодарокЦифровыеИныеПрава)realItem).ЦифровыеИныеПрава.GetType().Name;
                        details = ((ПодарокЦифровыеИныеПрава)realItem).Наименование;
                        break;
                    case nameof(ПодарокЦифровыеУтилитарныеПрава):
                        type = ((ПодарокЦифровыеУтилитарныеПрава)realItem).ЦифровыеУтилитарныеПрава.GetType().Name;
                        details = ((ПодарокЦифровыеУтилитарныеПрава)realItem).Наименование;
                        break;
                    // For digital rights, assets and currency held directly, the type is the
                    // requested type name and the details are the item's name.
                    case nameof(ЦифровыеИныеПрава):
                        type = typeName;
                        details = ((ЦифровыеИныеПрава)realItem).Наименование;
                        break;
                    case nameof(ЦифровыеФинансовыеАктивы):
                        type = typeName;
                        details = ((ЦифровыеФинансовыеАктивы)realItem).Наименование;
                        break;
                    case nameof(ЦифровыеУтилитарныеПрава):
                        type = typeName;
                        details = ((ЦифровыеУтилитарныеПрава)realItem).Наименование;
                        break;
                    case nameof(ЦифроваяВалюта):
                        type = typeName;
                        details = ((ЦифроваяВалюта)realItem).Наименование;
                        break;
                    case nameof(УчастиеВКоммерческихОрганизацияхИФондах):
                        type = typeName;
                        details = ((УчастиеВКоммерческихОрганизацияхИФондах)realItem).Наименование;
                        break;
                    case nameof(ЦеннаяБумага):
                        type = typeName;
                        // The as-cast gives null for another runtime type, and GetSecurityDetails
                        // then returns "".
                        details = GetSecurityDetails(realItem as ЦеннаяБумага);
                        break;
                    // Items in use go by the runtime class name of the property; the
                    // null-conditional chain makes a missing item or property fall through with
                    // type and details left null, which become "".
                    case nameof(Пользование):
                        var nedvigimost = ((Пользование)realItem)?.НедвижимоеИмущество;
                        switch (nedvigimost?.GetType()?.Name)
                        {
                            case nameof(Квартира):
                                type = ((Квартира)nedvigimost).ВидИмущества;
                                details = ((Квартира)nedvigimost).НаименованиеИмущества;
                                break;
                            case nameof(ЗемельныйУчасток):
                                type = ((ЗемельныйУчасток)nedvigimost).ВидИмущества;
                                // For land in use the name falls back to the property kind when
                                // empty.
                                details = string.IsNullOrEmpty(((ЗемельныйУчасток)nedvigimost).НаименованиеИмущества)
                                    ? ((ЗемельныйУчасток)nedvigimost).ВидИмущества
                                    : ((ЗемельныйУчасток)nedvigimost).НаименованиеИмущества;
                                break;
                            case nameof(Гараж):
                                type = ((Гараж)nedvigimost).ВидНедвижимогоИмущества;
                                details = ((Гараж)nedvigimost).НаименованиеИмущества;
                                break;
                            case nameof(Дача):
                                type = ((Дача)nedvigimost).ВидНедвижимогоИмущества;
                                details = ((Дача)nedvigimost).НаименованиеИмущества;
                                break;
                            case nameof(ЖилойДом):
                                type = ((ЖилойДом)nedvigimost).ВидНедвижимогоИмущества;
                                details = ((ЖилойДом)nedvigimost).НаименованиеИмущества;
                                break;
                            case nameof(ИноеНедвижимоеИмущество):
                                type = ((ИноеНедвижимоеИмущество)nedvigimost).ВидНедвижимогоИмущества;
                                details = ((ИноеНедвижимоеИмущество)nedvigimost).НаименованиеИмущества;
                                break;
                        }
                        break;
                }
            }
            catch (Exception)
            {
            }
            // Nulls are turned into "" so callers can format the result without null checks.
            return (type ?? "", typeDetails ?? "", details ?? "");
        }
    }
}
