/*
 * Compares two Справка records section by section and title field by title field, marks entries of
 * the first record with comparison results, and pushes progress to observers. Compare works
 * through each section of the first record: it loads a compare collection against the matching
 * section of the second, gives both persons' items sort orders that interleave, and registers the
 * section in the shared CompareResultClass. CreatePersonSolutions then fills two result records
 * from the registered compared pairs and builds the title-page rows. After each step it sends the
 * same mutable result object to every subscriber, tagged "package", "person" or "item". Observers
 * attach through Subscribe and detach by disposing the returned Unsubscriber.
 */
using Norrivio.Xsb.Model;
using Norrivio.Xsb.Model.Visitors;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Norrivio.Xsb.Providers
{
    public class PackageComparer : IObservable<CompareResultClass>
    {
        /// <summary>
        /// A public static list of five income type names, exposed for other code to read.
        /// </summary>
        public static readonly List<string> OneRowTypeName = new List<string> { "ДоходПоОсновномуМестуРаботы", "ДоходОтПедагогическойИНаучнойДеятельности", "ДоходОтИнойТворческойДеятельности", "ДоходОтВкладовВБанкахИИныхКредитныхОрганизациях", "ДоходОтЦенныхБумагИДолейУчастияВКоммерческихОрганизациях" };
        /// <summary>
        /// Group keys stored as the type of each title row built in CreateTitleSolutions. Rows that
        /// share a key form one block: APPLICATION_SUBMITTED covers both "Куда подаётся справка"
        /// and "Вид справки", PERSON_DATA covers the name, birth date, СНИЛС and gender rows, and
        /// so on.
        /// </summary>
        public static class MainNorriViopareType
        {
            public static readonly string APPLICATION_SUBMITTED = "КудаПодаетсяСправка";
            public static readonly string IN_CONNECTION = "ВСвязиСЧемПодаетсяСправка";
            public static readonly string PERSON_DATA = "ЛичныеДанные";
            public static readonly string PASSPORT_DATA = "ПаспортныеДанные";
            public static readonly string REG_PLACE = "МестоРегистрации";
            public static readonly string OCCUPATION = "МестоСлужбы";
            public static readonly string REPORT = "ОтчетныеДаты";
        }
        /// <summary>
        /// The record under analysis. Compare changes its collection objects in place, and it is
        /// the object returned from Compare and placed into ComparePacket's package.
        /// </summary>
        private readonly Справка _spravka1;
        /// <summary>
        /// The record being compared against. Its sections supply the counterpart collections, and
        /// its timestamp is passed as the second label.
        /// </summary>
        private readonly Справка _spravka2;
        /// <summary>
        /// The two packages are only passed through to the result in CreatePersonSolutions. The
        /// first also supplies the package-level comparison result sent with the "package"
        /// notification.
        /// </summary>
        private readonly Пакет _package1;
        private readonly Пакет _package2;
        /// <summary>
        /// Backing field for SpravkaCompareResult. Every notification sends this one shared
        /// instance, so observers see whatever state it holds at the moment OnNext runs.
        /// </summary>
        private CompareResultClass _compareResult;
        /// <summary>
        /// Subscribers in subscription order. CreateSolution notifies them synchronously in this
        /// order, and Unsubscriber instances hold a reference to this same list.
        /// </summary>
        private List<IObserver<CompareResultClass>> solutionServices;

        /// <summary>
        /// Copied from the AllSections section at the end of Compare. It is left unchanged when
        /// that section is missing, so it can still hold the value from an earlier run.
        /// </summary>
        public int ChangesCount { get; private set; }

        /// <summary>
        /// Copied into CurrentPerson on the shared result before the person-level and item-level
        /// notifications.
        /// </summary>
        public bool Current { get; private set; }

        /// <summary>
        /// Analyse and MainDeclarant are copied onto the shared result in CreateSolution, so each
        /// notification carries them.
        /// </summary>
        public bool Analyse { get; private set; }

        public bool MainDeclarant { get; private set; }

        /// <summary>
        /// Created lazily on first read, so callers never get null from the getter unless the
        /// setter stored null. That null is then replaced by a fresh instance on the next read.
        /// </summary>
        public CompareResultClass SpravkaCompareResult
        {
            get
            {
                if (_compareResult == null)
                {
                    _compareResult = new CompareResultClass();
                }

                return _compareResult;
            }
            set
            {
                _compareResult = value;
            }
        }

        /// <summary>
        /// Only the two records are needed for Compare. If either is null, Compare returns null and
        /// does nothing. The packages and flags affect only what is reported to observers.
        /// </summary>
        public PackageComparer(Справка spravka1, Справка spravka2, Пакет package1 = null, Пакет package2 = null, bool current = false, bool analyse = false, bool mainDeclarant = true)
        {
            _spravka1 = spravka1;
            _spravka2 = spravka2;
            _package1 = package1;
            _package2 = package2;
            Current = current;
            Analyse = analyse;
            MainDeclarant = mainDeclarant;
            solutionServices = new List<IObserver<CompareResultClass>>();
        }

        /// <summary>
        /// Duplicate subscriptions are ignored, but each call still returns a new Unsubscriber.
        /// Disposing any of them removes the single stored entry.
        /// </summary>
        public IDisposable Subscribe(IObserver<CompareResultClass> solutionService)
        {
            if (!solutionServices.Contains(solutionService))
            {
                solutionServices.Add(solutionService);
            }
            return new Unsubscriber(solutionServices, solutionService);
        }

        /// <summary>
        /// Runs a full Compare each time, so it has the same side effects on the first record and
        /// the shared result. It returns 0 or an earlier count if no AllSections section exists.
        /// </summary>
        public int GetDifferenceCount()
        {
            Compare();

            return ChangesCount;
        }

        /// <summary>
        /// Clears the shared result before the loop, so sections registered by a previous run are
        /// dropped. It then registers only the sections of the first record that appear in the
        /// switch. Both RealEstate and Vehicles use Собственность as the item type, but they write
        /// to different collection objects.
        /// </summary>
        public Справка Compare()
        {
            if (_spravka1 == null || _spravka2 == null)
            {
                return null;
            }

            // Compare is the only place in this class that clears the shared result, and, through
            // LoadCompareCollection, the only place that registers sections in it.
            // CreatePersonSolutions iterates those registered sections.
            SpravkaCompareResult.Clear();

            foreach (var item in _spravka1.Sections)
            {
                switch (item.SectionNumber)
                {
                    case SectionNumbers.InfoOnIncome:
                        // Each case stores the section's compare strategy on the matching
                        // collection object of the first record. When the section is not
                        // comparable for that item type, the value stored is null.
                        _spravka1.ДоходыCollectionObj.compareResult = LoadCompareCollection<Доход>(item, _spravka2);
                        break;
                    case SectionNumbers.InfoOnExpenses:
                        _spravka1.РасходыCollectionObj.compareResult = LoadCompareCollection<Расход>(item, _spravka2);
                        break;
                    case SectionNumbers.RealEstate:
                        _spravka1.НедвижимостьCollectionObj.compareResult = LoadCompareCollection<Собственность>(item, _spravka2);
                        break;
                    case SectionNumbers.Vehicles:
                        _spravka1.ТранспортныеСредстваCollectionObj.compareResult = LoadCompareCollection<Собственность>(item, _spravka2);
                        break;
                    case SectionNumbers.Accounts:
                        _spravka1.СчетаCollectionObj.compareResult = LoadCompareCollection<Счет>(item, _spravka2);
                        break;
                    case SectionNumbers.Stocks:
                        _spravka1.АкцииCollectionObj.compareResult = LoadCompareCollection<УчастиеВКоммерческихОрганизацияхИФондах>(item, _spravka2);
                        break;
                    case SectionNumbers.Securities:
                        _spravka1.ЦенныеБумагиCollectionObj.compareResult = LoadCompareCollection<ЦеннаяБумага>(item, _spravka2);
                        break;
                    case SectionNumbers.RealEstateInUse:
                        _spravka1.ПользованиеCollectionObj.compareResult = LoadCompareCollection<Пользование>(item, _spravka2);
                        break;
                    case SectionNumbers.UrgentObligations:
                        _spravka1.СрочныеОбязательстваCollectionObj.compareResult = LoadCompareCollection<СрочноеОбязательство>(item, _spravka2);
                        break;
                    case SectionNumbers.RoyaltyFreeTransactions:
                        _spravka1.ПодаркиCollectionObj.compareResult = LoadCompareCollection<Подарок>(item, _spravka2);
                        break;
                    case SectionNumbers.DigitalAssets:
                        _spravka1.ЦифровыеАктивыCollectionObj.compareResult = LoadCompareCollection<ЦифровыеАктивы>(item, _spravka2);
                        break;
                    case SectionNumbers.UtilityDigitalRights:
                        _spravka1.ЦифровыеУтилитарныеПраваCollectionObj.compareResult = LoadCompareCollection<ЦифровыеУтилитарныеПрава>(item, _spravka2);
                        break;
                    case SectionNumbers.DigitalCurrency:
                        _spravka1.ЦифроваяВалютаCollectionObj.compareResult = LoadCompareCollection<ЦифроваяВалюта>(item, _spravka2);
                        break;
                    case SectionNumbers.Appendix:
                        _spravka1.ПриложенияCollectionObj.compareResult = LoadCompareCollection<Приложение>(item, _spravka2);
                        break;
                }
            }

            // The AllSections entry is expected to be a СекцияВсеРазделы. The cast throws if a
            // section with that number has another type.
            var section = _spravka1.Sections.FirstOrDefault(s => s.SectionNumber == SectionNumbers.AllSections);
            if (section != null)
            {
                ChangesCount = ((СекцияВсеРазделы)section).ChangesCount;
            }

            return _spravka1;
        }
        /// <summary>
        /// The first record is added before Compare runs. Compare then changes that same record
        /// object, so the returned package already holds the compared state. Returns a package
        /// whose record is not compared when either record is null.
        /// </summary>
        public Пакет ComparePacket()
        {
            var package = new Пакет();
            package.Справки.Add(_spravka1);
            Compare();
            return package;
        }

        /// <summary>
        /// Gives every EntityModel item an Order of InitialOrder × 2000 plus an even running
        /// offset, plus 1 for the second person. Example: InitialOrder 3, third model item: first
        /// person 3×2000+4 = 6004, second person 6005. So matching positions interleave, and each
        /// InitialOrder keeps its own block while a section holds fewer than 1000 items. Items that
        /// are not EntityModel are skipped and do not advance the offset.
        /// </summary>
        private void SetSectionItemsOrder<T>(ICollection<T> comparableSection, bool firstPerson)
        {
            var itemOrder = 0;
            foreach (var item in comparableSection)
            {
                if (item is EntityModel entity)
                {
                    entity.Order = entity.InitialOrder * 2000 + itemOrder;
                    entity.Order += firstPerson ? 0 : 1;
                    itemOrder += 2;
                }
            }
        }

        /// <summary>
        /// Returns null without touching anything when the section does not implement
        /// IComparableSection&lt;T&gt;.
        /// </summary>
        private ICompareStrategy<T> LoadCompareCollection<T>(ISection section, Справка spravka) where T : EntityModel
        {
            var comparableSection = section as IComparableSection<T>;
            if (comparableSection == null)
            {
                return null;
            }

            // Looks up the counterpart section by the same section number in the other record.
            var nextPersonSection = spravka.GetSection(section.SectionNumber) as ISectionCollection<T>;
            // The two timestamps are passed as text labels for the first and second record, in
            // that order.
            comparableSection.LoadCompareCollection(nextPersonSection, _spravka1.МеткаВремени.ToString(), _spravka2.МеткаВремени.ToString());
            // Orders are set after the compare collection is loaded, on both sides: true gives the
            // first person's even offsets and false the second's odd ones.
            SetSectionItemsOrder((ICollection<T>)comparableSection, true);
            SetSectionItemsOrder(nextPersonSection, false);
            // Registering the section here is what makes CreatePersonSolutions process it later.
            SpravkaCompareResult.AddSection<T>((IComparableSection)section);

            return comparableSection.CompareStrategy;
        }

        /// <summary>
        /// Stamps the tag and the current flags onto the shared result, then sends that same object
        /// to each subscriber in turn. Any Current* fields set before this call are what observers
        /// read.
        /// </summary>
        private void CreateSolution(string comparisonType)
        {
            SpravkaCompareResult.ComparisionType = comparisonType;
            SpravkaCompareResult.Analyse = Analyse;
            SpravkaCompareResult.MainDeclarant = MainDeclarant;

            foreach (var solutionService in solutionServices)
            {
                solutionService.OnNext(SpravkaCompareResult);
            }
        }

        /// <summary>
        /// Used when a placeholder item is created for a missing first-side entry. If it is a
        /// Собственность with no Имущество, it borrows the second item's Имущество reference so
        /// both sides refer to the same asset object. Null arguments and other item types are left
        /// as they are.
        /// </summary>
        private void CreateRealEstate(EntityModel firstItem, EntityModel secondItem)
        {
            if (firstItem == null || secondItem == null)
            {
                return;
            }

            if (firstItem is Собственность ownershipRealEstate)
            {
                if ((firstItem as Собственность)?.Имущество == null)
                {
                    (firstItem as Собственность).Имущество = (secondItem as Собственность)?.Имущество;
                }
            }
        }
        /// <summary>
        /// Rebuilds a section of both result records from the compared pairs. Both collections are
        /// cleared first and then get exactly one item per pair, so after the loop they have equal
        /// length and index i on each side belongs to the same pair. Does nothing when the section
        /// is not comparable for T or either result record lacks the section.
        /// </summary>
        private void CreateSectionSolutions<T>(ISection section, ComparedSection comparedSection, Справка resultPerson1, Справка resultPerson2) where T : EntityModel
        {
            if (section is not IComparableSection<T>)
            {
                return;
            }

            var sectionNumber = section.SectionNumber;

            var sectionItems1 = resultPerson1.GetSection(sectionNumber) as ISectionCollection<T>;
            var sectionItems2 = resultPerson2.GetSection(sectionNumber) as ISectionCollection<T>;

            if (sectionItems1 == null || sectionItems2 == null)
            {
                return;
            }

            sectionItems1.Clear();
            sectionItems2.Clear();

            foreach (var pair in comparedSection.ComparedPairs)
            {
                T item;

                //если не существует элемента в справке с которой производится сравнение, то создается и забирается элемент из анализируемой справки 
                if (pair.FirstItem != null)
                {
                    item = pair.FirstItem as T;
                }
                else
                {
                    // The placeholder takes the runtime type of the second item, so the two sides
                    // of a row always share a concrete type.
                    item = Activator.CreateInstance(pair.SecondItem.GetType()) as T;
                    CreateRealEstate(item, pair.SecondItem);
                }

                // Each first-side item, real or placeholder, gets its own result carrying the
                // pair's equality and path.
                item.compareResult = new CompareSolution(pair.Equality, pair.Path);
                // These fields are overwritten for every pair, so an observer must read them
                // inside its OnNext call for the "item" notification.
                SpravkaCompareResult.CurrentComparedPair = pair;
                SpravkaCompareResult.CurrentComparedResult = item.compareResult;
                SpravkaCompareResult.CurrentSection = section;
                SpravkaCompareResult.CurrentItemTypeName = item.GetType().Name;
                SpravkaCompareResult.Spravka1 = _spravka1;
                SpravkaCompareResult.Spravka2 = _spravka2;
                SpravkaCompareResult.CurrentPerson = Current;
                CreateSolution("item");

                // The first side is added after notification, so an observer handling the item
                // does not yet see it in the rebuilt collection.
                sectionItems1.Add(item);

                if (pair.SecondItem != null)
                {
                    sectionItems2.Add(pair.SecondItem as T);
                }
                else
                {
                    // A missing second item is replaced by a new instance of the first item's
                    // runtime type. It has no result attached and keeps the two sides aligned.
                    var type = pair.FirstItem.GetType();
                    sectionItems2.Add((T)Activator.CreateInstance(type));
                }
            }
        }

        /// <summary>
        /// Wraps an equality flag in a CompareSolution with no path. Title rows use this because
        /// they have no item path.
        /// </summary>
        private CompareSolution NewCompareResult(bool equlity)
        {
            return new CompareSolution(equlity, null);
        }

        /// <summary>
        /// Creates the list when the given one is null, so the first title row on an empty record
        /// still works. The caller must assign the returned list back. Only rows flagged as
        /// firstItem carry a comparison result, and the other side's row gets null.
        /// </summary>
        private List<TitleItem> AddCompareTitleItem(List<TitleItem> titleItems, bool equlity, string name, string value, string type, string id, bool firstItem = false)
        {
            var _titleItems = titleItems;
            if (_titleItems == null)
            {
                _titleItems = new List<TitleItem>();
            }

            _titleItems.Add(new TitleItem(name, value, type, id, (firstItem ? NewCompareResult(equlity) : null)));

            return _titleItems;
        }

        /// <summary>
        /// Adds one row to each person's list. The first gets id index and the comparison result,
        /// the second gets id index+1 and no result. Example: the "Имя" call passes 8, giving ids
        /// "8" and "9". Title callers step by 2 from 0 to 46, so ids never collide.
        /// </summary>
        private (List<TitleItem>, List<TitleItem>) AddCompareTitleItemPair(List<TitleItem> titleItems1, List<TitleItem> titleItems2, bool equlity, string name, string value1, string value2, int index, string type)
        {
            var _titleItems1 = titleItems1;
            var _titleItems2 = titleItems2;

            _titleItems1 = AddCompareTitleItem(_titleItems1, equlity, name, value1, type, index.ToString(), firstItem: true);
            _titleItems2 = AddCompareTitleItem(_titleItems2, equlity, name, value2, type, (index + 1).ToString());

            return (_titleItems1, _titleItems2);
        }

        /// <summary>
        /// Maps the Уточнение flag: false is the main declaration, true is the clarifying one, and
        /// null gives empty text.
        /// </summary>
        private string GetMainPersonText(bool? flag)
        {
            if (flag == null)
            {
                return "";
            }

            return (!flag.Value) ? "Основная справка" : "Уточняющая справка";
        }

        /// <summary>
        /// The flag means patronymic absent, so false maps to "Есть отчество" and true to "Отчество
        /// отсутствует". Null gives empty text.
        /// </summary>
        private string GetPatronymicPresentText(bool? flag)
        {
            if (flag == null)
            {
                return "";
            }

            return (!flag.Value) ? "Есть отчество" : "Отчество отсутствует";
        }

        /// <summary>
        /// Turns the two known reason codes into spaced labels. Any other code is returned
        /// unchanged, and null becomes empty text.
        /// </summary>
        private string GetDeclarationReasonText(string text)
        {
            if (text == null)
            {
                return "";
            }

            var val = text;
            switch (text)
            {
                case "ВРамкахДекларационнойКомпании":
                    val = "В рамках декларационной компании";
                    break;
                case "ВРамкахРассмотренияКандидатаНаГосударственнуюДолжность":
                    val = "В рамках рассмотрения кандидата на должность";
                    break;
            }
            return val;
        }

        /// <summary>
        /// Maps a document type name to display text. "Паспорт" and "ПаспортЗаявителя" both map to
        /// "Паспорт", so those two types compare as equal in the title rows. Unknown names pass
        /// through unchanged.
        /// </summary>
        private string GetDocumentTypeText(string text)
        {
            if (text == null)
            {
                return "";
            }

            var val = text;
            switch (text)
            {
                case "Паспорт":
                case "ПаспортЗаявителя":
                    val = "Паспорт";
                    break;
                case "СвидетельствоОРождении":
                    val = "Свидетельство о рождении";
                    break;
                case "ИностранныйДокумент":
                    val = "Иностранный документ";
                    break;
            }
            return val;
        }

        /// <summary>
        /// Formats only the date part, day.month.four-digit year, with the invariant culture. Null
        /// becomes empty text.
        /// </summary>
        private string GetStringDate(DateTime? date)
        {
            if (date == null)
            {
                return "";
            }

            return date.Value.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Two nulls are equal and one null is unequal. Otherwise DateTime.CompareTo compares
        /// ticks, so two values on the same day but at different times are unequal, even though
        /// GetStringDate prints them identically.
        /// </summary>
        private bool CompareDate(DateTime? date1, DateTime? date2)
        {
            if (date1 == null && date2 == null)
            {
                return true;
            }
            if (date1 == null || date2 == null)
            {
                return false;
            }
            return date1.Value.CompareTo(date2.Value) == 0;
        }

        /// <summary>
        /// "Да" becomes the workplace label and "Нет" the occupation label. Other values pass
        /// through, and null becomes empty text.
        /// </summary>
        private string GetWorPlaceText(string text)
        {
            if (text == null)
            {
                return "";
            }

            var val = text;
            switch (text)
            {
                case "Да":
                    val = "Место работы (службы)";
                    break;
                case "Нет":
                    val = "Род занятий";
                    break;
            }
            return val;
        }

        /// <summary>
        /// Appends title rows to both records' title collections in fixed order, with even ids from
        /// 0 to 46, each with an equality flag and a group key. It appends to whatever the
        /// collections already hold and does not clear them. Returns without adding anything if
        /// either record or title page is null.
        /// </summary>
        private void CreateTitleSolutions(Справка person1, Справка person2)
        {
            if (person1 == null || person2 == null || person1.ТитульныйЛист == null || person2.ТитульныйЛист == null)
            {
                return;
            }

            var titul1 = person1.ТитульныйЛист;
            var titul2 = person2.ТитульныйЛист;

            (person1.ТитульныйЛистCollection, person2.ТитульныйЛистCollection) = AddCompareTitleItemPair(person1.ТитульныйЛистCollection as List<TitleItem>, person2.ТитульныйЛистCollection as List<TitleItem>, titul1.НаименованиеКадровогоПодразделения == titul2.НаименованиеКадровогоПодразделения, "Куда подаётся справка", titul1.НаименованиеКадровогоПодразделения, titul2.НаименованиеКадровогоПодразделения, 0, MainNorriViopareType.APPLICATION_SUBMITTED);
            (person1.ТитульныйЛистCollection, person2.ТитульныйЛистCollection) = AddCompareTitleItemPair(person1.ТитульныйЛистCollection as List<TitleItem>, person2.ТитульныйЛистCollection as List<TitleItem>, titul1.Уточнение == titul2.Уточнение, "Вид справки", GetMainPersonText(titul1.Уточнение), GetMainPersonText(titul2.Уточнение), 2, MainNorriViopareType.APPLICATION_SUBMITTED);
            (person1.ТитульныйЛистCollection, person2.ТитульныйЛистCollection) = AddCompareTitleItemPair(person1.ТитульныйЛистCollection as List<TitleItem>, person2.ТитульныйЛистCollection as List<TitleItem>, titul1.ОснованиеПодачиСправки == titul2.ОснованиеПодачиСправки, "В связи с чем подаётся справка", GetDeclarationReasonText(titul1.ОснованиеПодачиСправки), GetDeclarationReasonText(titul2.ОснованиеПодачиСправки), 4, MainNorriViopareType.IN_CONNECTION);

            // Falls back to the applicant's personal data when ЛичныеДанные is missing. The rows
            // below read data1 and data2 without a null check, so one of the two must be present.
            Norrivio.Xsb.Model.ЛичныеДанные data1 = titul1.ЛичныеДанные != null ? titul1.ЛичныеДанные : titul1.ЛичныеДанныеЗаявителя;
            Norrivio.Xsb.Model.ЛичныеДанные data2 = titul2.ЛичныеДанные != null ? titul2.ЛичныеДанные : titul2.ЛичныеДанныеЗаявителя;

            (person1.ТитульныйЛистCollection, person2.ТитульныйЛистCollection) = AddCompareTitleItemPair(person1.ТитульныйЛистCollection as List<TitleItem>, person2.ТитульныйЛистCollection as List<TitleItem>, data1.ДокументУдостоверяющийЛичность?.Фамилия == data2.ДокументУдостоверяющийЛичность?.Фамилия, "Фамилия", data1.ДокументУдостоверяющийЛичность?.Фамилия, data2.ДокументУдостоверяющийЛичность?.Фамилия, 6, MainNorriViopareType.PERSON_DATA);
            (person1.ТитульныйЛистCollection, person2.ТитульныйЛистCollection) = AddCompareTitleItemPair(person1.ТитульныйЛистCollection as List<TitleItem>, person2.ТитульныйЛистCollection as List<TitleItem>, data1.ДокументУдостоверяющийЛичность?.Имя == data2.ДокументУдостоверяющийЛичность?.Имя, "Имя", data1.ДокументУдостоверяющийЛичность?.Имя, data2.ДокументУдостоверяющийЛичность?.Имя, 8, MainNorriViopareType.PERSON_DATA);
            (person1.ТитульныйЛистCollection, person2.ТитульныйЛистCollection) = AddCompareTitleItemPair(person1.ТитульныйЛистCollection as List<TitleItem>, person2.ТитульныйЛистCollection as List<TitleItem>, data1.ДокументУдостоверяющийЛичность?.Отчество == data2.ДокументУдостоверяющийЛичность?.Отчество, "Отчество", data1.ДокументУдостоверяющийЛичность?.Отчество, data2.ДокументУдостоверяющийЛичность?.Отчество, 10, MainNorriViopareType.PERSON_DATA);
            (person1.ТитульныйЛистCollection, person2.ТитульныйЛистCollection) = AddCompareTitleItemPair(person1.ТитульныйЛистCollection as List<TitleItem>, person2.ТитульныйЛистCollection as List<TitleItem>, data1.ДокументУдостоверяющийЛичность?.ОтчествоОтсутствует == data2.ДокументУдостоверяющийЛичность?.ОтчествоОтсутствует, "Наличие отчества", GetPatronymicPresentText(data1.ДокументУдостоверяющийЛичность?.ОтчествоОтсутствует), GetPatronymicPresentText(data2.ДокументУдостоверяющийЛичность?.ОтчествоОтсутствует), 12, MainNorriViopareType.PERSON_DATA);
            (person1.ТитульныйЛистCollection, person2.ТитульныйЛистCollection) = AddCompareTitleItemPair(person1.ТитульныйЛистCollection as List<TitleItem>, person2.ТитульныйЛистCollection as List<TitleItem>, CompareDate(data1.ДокументУдостоверяющийЛичность?.ДатаРождения, data2.ДокументУдостоверяющийЛичность?.ДатаРождения), "Дата рождения", GetStringDate(data1.ДокументУдостоверяющийЛичность?.ДатаРождения), GetStringDate(data2.ДокументУдостоверяющийЛичность?.ДатаРождения), 14, MainNorriViopareType.PERSON_DATA);
            (person1.ТитульныйЛистCollection, person2.ТитульныйЛистCollection) = AddCompareTitleItemPair(person1.ТитульныйЛистCollection as List<TitleItem>, person2.ТитульныйЛистCollection as List<TitleItem>, data1.СНИЛС == data2.СНИЛС, "СНИЛС", data1.СНИЛС, data2.СНИЛС, 16, MainNorriViopareType.PERSON_DATA);
            (person1.ТитульныйЛистCollection, person2.ТитульныйЛистCollection) = AddCompareTitleItemPair(person1.ТитульныйЛистCollection as List<TitleItem>, person2.ТитульныйЛистCollection as List<TitleItem>, data1.ДокументУдостоверяющийЛичность?.Пол == data2.ДокументУдостоверяющийЛичность?.Пол, "Пол", data1.ДокументУдостоверяющийЛичность?.Пол.ToString(), data2.ДокументУдостоверяющийЛичность?.Пол.ToString(), 18, MainNorriViopareType.PERSON_DATA);
            (person1.ТитульныйЛистCollection, person2.ТитульныйЛистCollection) = AddCompareTitleItemPair(person1.ТитульныйЛистCollection as List<TitleItem>, person2.ТитульныйЛистCollection as List<TitleItem>, GetDocumentTypeText(data1.ДокументУдостоверяющийЛичность?.GetType().Name) == GetDocumentTypeText(data2.ДокументУдостоверяющийЛичность?.GetType().Name), "Документ удостоверяющий личность", GetDocumentTypeText(data1.ДокументУдостоверяющийЛичность?.GetType().Name), GetDocumentTypeText(data2.ДокументУдостоверяющийЛичность?.GetType().Name), 20, MainNorriViopareType.PASSPORT_DATA);
            (person1.ТитульныйЛистCollection, person2.ТитульныйЛистCollection) = AddCompareTitleItemPair(person1.ТитульныйЛистCollection as List<TitleItem>, person2.ТитульныйЛистCollection as List<TitleItem>, data1.ДокументУдостоверяющийЛичность?.Серия == data2.ДокументУдостоверяющийЛичность?.Серия, "Серия", data1.ДокументУдостоверяющийЛичность?.Серия, data2.ДокументУдостоверяющийЛичность?.Серия, 22, MainNorriViopareType.PASSPORT_DATA);
            (person1.ТитульныйЛистCollection, person2.ТитульныйЛистCollection) = AddCompareTitleItemPair(person1.ТитульныйЛистCollection as List<TitleItem>, person2.ТитульныйЛистCollection as List<TitleItem>, data1.ДокументУдостоверяющийЛичность?.Номер == data2.ДокументУдостоверяющийЛичность?.Номер, "Номер", data1.ДокументУдостоверяющийЛичность?.Номер, data2.ДокументУдостоверяющийЛичность?.Номер, 24, MainNorriViopareType.PASSPORT_DATA);
            (person1.ТитульныйЛистCollection, person2.ТитульныйЛистCollection) = AddCompareTitleItemPair(person1.ТитульныйЛистCollection as List<TitleItem>, person2.ТитульныйЛистCollection as List<TitleItem>, CompareDate(data1.ДокументУдостоверяющийЛичность?.ДатаВыдачи, data2.ДокументУдостоверяющийЛичность?.ДатаВыдачи), "Дата выдачи", GetStringDate(data1.ДокументУдостоверяющийЛичность?.ДатаВыдачи), GetStringDate(data2.ДокументУдостоверяющийЛичность?.ДатаВыдачи), 26, MainNorriViopareType.PASSPORT_DATA);
            (person1.ТитульныйЛистCollection, person2.ТитульныйЛистCollection) = AddCompareTitleItemPair(person1.ТитульныйЛистCollection as List<TitleItem>, person2.ТитульныйЛистCollection as List<TitleItem>, data1.ДокументУдостоверяющийЛичность?.ОрганВыдавшийДокумент == data2.ДокументУдостоверяющийЛичность?.ОрганВыдавшийДокумент, "Выдан", data1.ДокументУдостоверяющийЛичность?.ОрганВыдавшийДокумент, data2.ДокументУдостоверяющийЛичность?.ОрганВыдавшийДокумент, 28, MainNorriViopareType.PASSPORT_DATA);
            (person1.ТитульныйЛистCollection, person2.ТитульныйЛистCollection) = AddCompareTitleItemPair(person1.ТитульныйЛистCollection as List<TitleItem>, person2.ТитульныйЛистCollection as List<TitleItem>, data1.Регистрация?.ДляПечати == data2.Регистрация?.ДляПечати, "Место регистрации", data1.Регистрация?.ДляПечати, data2.Регистрация?.ДляПечати, 30, MainNorriViopareType.REG_PLACE);
            (person1.ТитульныйЛистCollection, person2.ТитульныйЛистCollection) = AddCompareTitleItemPair(person1.ТитульныйЛистCollection as List<TitleItem>, person2.ТитульныйЛистCollection as List<TitleItem>, data1.МестоРаботы?.Имеется == data2.МестоРаботы?.Имеется, "Место работы/Род занятий", GetWorPlaceText(data1.МестоРаботы?.Имеется), GetWorPlaceText(data2.МестоРаботы?.Имеется), 32, MainNorriViopareType.OCCUPATION);
            // A person counts as working only when Имеется is exactly "Да". Any other value, or
            // null, counts as not working.
            var isPerson1Work = data1.МестоРаботы?.Имеется != null && data1.МестоРаботы?.Имеется == "Да";
            var isPerson2Work = data2.МестоРаботы?.Имеется != null && data2.МестоРаботы?.Имеется == "Да";
            // Organization and position are shown only for a working person and occupation only
            // for a non-working one, with empty text elsewhere. Example: person 1 "Да" with
            // organization X, person 2 "Нет" with occupation Y. The organization row compares X
            // with empty text (unequal), and the occupation row compares empty text with Y
            // (unequal).
            var text_1_1 = isPerson1Work ? data1.МестоРаботы?.НазваниеОрганизации != null ? data1.МестоРаботы?.НазваниеОрганизации : "" : "";
            var text_2_1 = isPerson2Work ? data2.МестоРаботы?.НазваниеОрганизации != null ? data2.МестоРаботы?.НазваниеОрганизации : "" : "";
            (person1.ТитульныйЛистCollection, person2.ТитульныйЛистCollection) = AddCompareTitleItemPair(person1.ТитульныйЛистCollection as List<TitleItem>, person2.ТитульныйЛистCollection as List<TitleItem>, text_1_1 == text_2_1, "Название организации", text_1_1, text_2_1, 34, MainNorriViopareType.OCCUPATION);
            var text_1_2 = isPerson1Work ? data1.МестоРаботы?.Должность != null ? data1.МестоРаботы?.Должность : "" : "";
            var text_2_2 = isPerson2Work ? data2.МестоРаботы?.Должность != null ? data2.МестоРаботы?.Должность : "" : "";
            (person1.ТитульныйЛистCollection, person2.ТитульныйЛистCollection) = AddCompareTitleItemPair(person1.ТитульныйЛистCollection as List<TitleItem>, person2.ТитульныйЛистCollection as List<TitleItem>, text_1_2 == text_2_2, "Занимаемая (замещаемая) должность", text_1_2, text_2_2, 36, MainNorriViopareType.OCCUPATION);
            var text_1_3 = !isPerson1Work ? data1.МестоРаботы?.РодЗанятий != null ? data1.МестоРаботы?.РодЗанятий : "" : "";
            var text_2_3 = !isPerson2Work ? data2.МестоРаботы?.РодЗанятий != null ? data2.МестоРаботы?.РодЗанятий : "" : "";
            (person1.ТитульныйЛистCollection, person2.ТитульныйЛистCollection) = AddCompareTitleItemPair(person1.ТитульныйЛистCollection as List<TitleItem>, person2.ТитульныйЛистCollection as List<TitleItem>, text_1_3 == text_2_3, "Род занятий", text_1_3, text_2_3, 38, MainNorriViopareType.OCCUPATION);
            (person1.ТитульныйЛистCollection, person2.ТитульныйЛистCollection) = AddCompareTitleItemPair(person1.ТитульныйЛистCollection as List<TitleItem>, person2.ТитульныйЛистCollection as List<TitleItem>, CompareDate(titul1.ОтчетныйПериодНачало, titul2.ОтчетныйПериодНачало), "Отчетный период начало", GetStringDate(titul1.ОтчетныйПериодНачало), GetStringDate(titul2.ОтчетныйПериодНачало), 40, MainNorriViopareType.REPORT);
            (person1.ТитульныйЛистCollection, person2.ТитульныйЛистCollection) = AddCompareTitleItemPair(person1.ТитульныйЛистCollection as List<TitleItem>, person2.ТитульныйЛистCollection as List<TitleItem>, CompareDate(titul1.ОтчетныйПериодКонец, titul2.ОтчетныйПериодКонец), "Отчетный период конец", GetStringDate(titul1.ОтчетныйПериодКонец), GetStringDate(titul2.ОтчетныйПериодКонец), 42, MainNorriViopareType.REPORT);
            (person1.ТитульныйЛистCollection, person2.ТитульныйЛистCollection) = AddCompareTitleItemPair(person1.ТитульныйЛистCollection as List<TitleItem>, person2.ТитульныйЛистCollection as List<TitleItem>, CompareDate(titul1.ДатаОтчета, titul2.ДатаОтчета), "Дата отчета", GetStringDate(titul1.ДатаОтчета), GetStringDate(titul2.ДатаОтчета), 44, MainNorriViopareType.REPORT);
            (person1.ТитульныйЛистCollection, person2.ТитульныйЛистCollection) = AddCompareTitleItemPair(person1.ТитульныйЛистCollection as List<TitleItem>, person2.ТитульныйЛистCollection as List<TitleItem>, CompareDate(titul1.ДатаПодписи, titul2.ДатаПодписи), "Дата подписи", GetStringDate(titul1.ДатаПодписи), GetStringDate(titul2.ДатаПодписи), 46, MainNorriViopareType.REPORT);
        }

        /// <summary>
        /// Fills the result records from the sections registered by Compare. The order is: attach
        /// persons and packages, build title rows, send the "package" notification with the first
        /// package's result (null if any link in that chain is missing), send "person" with the
        /// first record's result, then rebuild each section. Returns the same two objects it was
        /// given.
        /// </summary>
        public (Справка, Справка) CreatePersonSolutions(Справка resultPerson1, Справка resultPerson2)
        {
            CompareResultClass compareResult = SpravkaCompareResult;
            compareResult.SetResultPersons(resultPerson1, resultPerson2);
            var comparedSections = compareResult.ComparedSections;
            compareResult.Package1 = _package1;
            compareResult.Package2 = _package2;
            CreateTitleSolutions(resultPerson1, resultPerson2);
            SpravkaCompareResult.CurrentPerson = Current;
            SpravkaCompareResult.CurrentComparedResult = ((_package1?.compareResult as CompareSolution)?.packageSolution as PackageSolution)?.compareResult;
            CreateSolution("package");
            SpravkaCompareResult.CurrentComparedResult = resultPerson1.compareResult;
            CreateSolution("person");

            // Sections are handled in the order the shared result holds them. Numbers not in the
            // switch are skipped, just as in Compare.
            foreach (var item in comparedSections)
            {
                var section = (ISection)item.Section;
                switch (section.SectionNumber)
                {
                    case SectionNumbers.InfoOnIncome:
                        CreateSectionSolutions<Доход>(section, item, resultPerson1, resultPerson2);
                        break;
                    case SectionNumbers.InfoOnExpenses:
                        CreateSectionSolutions<Расход>(section, item, resultPerson1, resultPerson2);
                        break;
                    case SectionNumbers.RealEstate:
                        CreateSectionSolutions<Собственность>(section, item, resultPerson1, resultPerson2);
                        break;
                    case SectionNumbers.Vehicles:
                        CreateSectionSolutions<Собственность>(section, item, resultPerson1, resultPerson2);
                        break;
                    case SectionNumbers.Accounts:
                        CreateSectionSolutions<Счет>(section, item, resultPerson1, resultPerson2);
                        break;
                    case SectionNumbers.Stocks:
                        CreateSectionSolutions<УчастиеВКоммерческихОрганизацияхИФондах>(section, item, resultPerson1, resultPerson2);
                        break;
                    case SectionNumbers.Securities:
                        CreateSectionSolutions<ЦеннаяБумага>(section, item, resultPerson1, resultPerson2);
                        break;
                    case SectionNumbers.RealEstateInUse:
                        CreateSectionSolutions<Пользование>(section, item, resultPerson1, resultPerson2);
                        break;
                    case SectionNumbers.UrgentObligations:
                        CreateSectionSolutions<СрочноеОбязательство>(section, item, resultPerson1, resultPerson2);
                        break;
                    case SectionNumbers.RoyaltyFreeTransactions:
                        CreateSectionSolutions<Подарок>(section, item, resultPerson1, resultPerson2);
                        break;
                    case SectionNumbers.DigitalAssets:
                        CreateSectionSolutions<ЦифровыеАктивы>(section, item, resultPerson1, resultPerson2);
                        break;
                    case SectionNumbers.UtilityDigitalRights:
                        CreateSectionSolutions<ЦифровыеУтилитарныеПрава>(section, item, resultPerson1, resultPerson2);
                        break;
                    case SectionNumbers.DigitalCurrency:
                        CreateSectionSolutions<ЦифроваяВалюта>(section, item, resultPerson1, resultPerson2);
                        break;
                    case SectionNumbers.Appendix:
                        CreateSectionSolutions<Приложение>(section, item, resultPerson1, resultPerson2);
                        break;
                }
            }

            return (resultPerson1, resultPerson2);
        }

        /// <summary>
        /// Pairs one registered section with its matched item pairs. The list is created on first
        /// read, so an empty section yields an empty list, not null.
        /// </summary>
        public class ComparedSection
        {
            private IComparableSection _section;
            private List<ComparedPair<EntityModel>> _comparedPairs;
            public IComparableSection Section => _section;

            public List<ComparedPair<EntityModel>> ComparedPairs
            {
                get
                {
                    if (_comparedPairs == null)
                    {
                        _comparedPairs = new List<ComparedPair<EntityModel>>();
                    }
                    return _comparedPairs;
                }
                set
                {
                    _comparedPairs = value;
                }
            }

            public ComparedSection(IComparableSection section)
            {
                _section = section;
            }
        }

        /// <summary>
        /// One row of a section comparison. Either item may be null: CreateSectionSolutions fills
        /// the missing side from the other.
        /// </summary>
        public class ComparedPair<T> : IComparable<ComparedPair<T>>
        {
            public bool Equality { get; set; }
            public string Path { get; set; }
            public string Title { get; set; }
            public T FirstItem { get; set; }
            public T SecondItem { get; set; }
            public ComparedPair(bool equality, T firstItem, T secondItem, string path, string title)
            {
                Equality = equality;
                FirstItem = firstItem;
                SecondItem = secondItem;
                Path = path;
                Title = title;
            }
            /// <summary>
            /// Sorts pairs with a first item by that item's Order, smaller first: obj.Order ≥
            /// this.Order returns -1. A pair missing its first item sorts after one that has it. A
            /// null argument, two missing first items, or different item types all compare as 0.
            /// Example: Orders 6004 and 6006 give -1, so the 6004 pair comes first.
            /// </summary>
            public int CompareTo(ComparedPair<T> obj)
            {
                if (obj == null)
                {
                    return 0;
                }

                var thisEntityModel = FirstItem as EntityModel;
                var objEntityModel = obj.FirstItem as EntityModel;

                if (thisEntityModel == null && objEntityModel == null)
                {
                    return 0;
                }

                var type1 = thisEntityModel == null ? (SecondItem as EntityModel).GetType() : thisEntityModel.GetType();
                var type2 = objEntityModel == null ? (obj.SecondItem as EntityModel).GetType() : objEntityModel.GetType();

                if (type1 != type2)
                {
                    return 0;
                }
                if (objEntityModel == null)
                {
                    return -1;
                }
                if (thisEntityModel == null)
                {
                    return 1;
                }

                return (obj.FirstItem as EntityModel).Order == (FirstItem as EntityModel).Order ? 0 : (obj.FirstItem as EntityModel).Order >= (FirstItem as EntityModel).Order ? -1 : 1;
            }
        }
        /// <summary>
        /// Holds the shared subscriber list and one observer. Dispose removes that observer, and
        /// repeated calls are harmless because Remove on an absent entry changes nothing.
        /// </summary>
        private class Unsubscriber : IDisposable
        {
            private List<IObserver<CompareResultClass>> _solutionServices;
            private IObserver<CompareResultClass> _solutionService;
            public Unsubscriber(List<IObserver<CompareResultClass>> solutionServices, IObserver<CompareResultClass> solutionService)
            {
                this._solutionServices = solutionServices;
                this._solutionService = solutionService;
            }
            public void Dispose()
            {
                if (_solutionService != null)
                {
                    _solutionServices.Remove(_solutionService);
                }
            }
        }
    }
}
