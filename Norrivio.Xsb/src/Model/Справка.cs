/*
 * Holds one declaration form as a title sheet plus numbered sections for income, expenses, real
 * estate, vehicles, digital assets, accounts, holdings, securities, use, obligations, gifts and
 * attachments. The constructor creates each section as a concrete object and registers them all,
 * plus an all-sections entry, in an ordered list. GetSection searches that list, Megre walks it
 * pairwise against another form, and Dispose tears it down. Each property setter stores the value
 * and calls RaisePropertyChanged with the property's name. Version tracking serializes the whole
 * form, hashes the text with MD5 and stores the hex digest in IdВерсии, with a new ДатаКоррекции,
 * whenever the digest changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;

using Norrivio.Xsb.Utils;

namespace Norrivio.Xsb.Model
{
    /// <summary>
    /// Owns the section objects its constructor creates; Dispose releases them.
    /// </summary>
    public class Справка : EntityModel, IDisposable
    {
        /// <remarks/>
        private string idВерсииField;

        /// <remarks/>
        private System.DateTime датаКоррекцииField;

        /// <remarks/>
        private string оСКодField;

        /// <remarks/>
        private BaseModel акцииCollectionObjField;

        /// <remarks/>
        private System.Collections.ObjectModel.ObservableCollection<УчастиеВКоммерческихОрганизацияхИФондах> акцииField;

        /// <remarks/>
        private СправкаДоходыCollectionObj доходыCollectionObjField;

        /// <remarks/>
        private System.Collections.ObjectModel.ObservableCollection<Доход> доходыField;

        /// <remarks/>
        private System.DateTime меткаВремениField;

        /// <remarks/>
        private СправкаНедвижимостьCollectionObj недвижимостьCollectionObjField;

        /// <remarks/>
        private System.Collections.ObjectModel.ObservableCollection<Собственность> недвижимостьField;

        /// <remarks/>
        private СправкаПодаркиCollectionObj подаркиCollectionObjField;

        /// <remarks/>
        private System.Collections.ObjectModel.ObservableCollection<Подарок> подаркиField;

        /// <remarks/>
        private BaseModel пользованиеCollectionObjField;

        /// <remarks/>
        private System.Collections.ObjectModel.ObservableCollection<Пользование> пользованиеField;

        /// <remarks/>
        private BaseModel приложенияCollectionObjField;

        /// <remarks/>
        private System.Collections.ObjectModel.ObservableCollection<Приложение> приложенияField;

        /// <remarks/>
        private СправкаРасходыCollectionObj расходыCollectionObjField;

        /// <remarks/>
        private System.Collections.ObjectModel.ObservableCollection<Расход> расходыField;

        /// <remarks/>
        private BaseModel срочныеОбязательстваCollectionObjField;

        /// <remarks/>
        private System.Collections.ObjectModel.ObservableCollection<СрочноеОбязательство> срочныеОбязательстваField;

        /// <remarks/>
        private СправкаСчетаCollectionObj счетаCollectionObjField;

        /// <remarks/>
        private System.Collections.ObjectModel.ObservableCollection<Счет> счетаField;

        /// <remarks/>
        private СекцияТитульныйЛист титульныйЛистField;

        /// <remarks/>
        private СправкаТранспортныеСредстваCollectionObj транспортныеСредстваCollectionObjField;

        /// <summary>
        /// Sections in the fixed order set by the constructor. Megre pairs two forms' sections by
        /// index in this list, so every instance must build it in the same order. Dispose empties
        /// it.
        /// </summary>
        private readonly IList<ISection> _sections;

        /// <remarks/>
        private System.Collections.ObjectModel.ObservableCollection<Собственность>
            транспортныеСредстваField;

        /// <remarks/>
        private BaseModel цифровыеАктивыCollectionObjField;

        private System.Collections.ObjectModel.ObservableCollection<ЦифровыеАктивы> цифровыеАктивыField;

        /// <remarks/>
        private BaseModel цифровыеУтилитарныеПраваCollectionObjField;

        /// <remarks/>
        private System.Collections.ObjectModel.ObservableCollection<ЦифровыеУтилитарныеПрава>
            цифровыеУтилитарныеПраваField;

        /// <remarks/>
        private BaseModel цифроваяВалютаCollectionObjField;

        /// <remarks/>
        private System.Collections.ObjectModel.ObservableCollection<ЦифроваяВалюта> цифроваяВалютаField;

        /// <remarks/>
        private BaseModel ценныеБумагиCollectionObjField;

        /// <remarks/>
        private System.Collections.ObjectModel.ObservableCollection<ЦеннаяБумага> ценныеБумагиField;

        /// <summary>
        /// Backing store for guid, which is written as an XML attribute rather than a child
        /// element.
        /// </summary>
        private Guid guidField;

        /// <remarks/>
        public string IdВерсии
        {
            get => idВерсииField;
            set
            {
                idВерсииField = value;
                RaisePropertyChanged("IdВерсии");
            }
        }

        /// <remarks/>
        public System.DateTime ДатаКоррекции
        {
            get => датаКоррекцииField;
            set
            {
                датаКоррекцииField = value;
                RaisePropertyChanged("ДатаКоррекции");
            }
        }

        /// <remarks/>
        public string ОСКод
        {
            get => оСКодField;
            set
            {
                оСКодField = value;
                RaisePropertyChanged("ОСКод");
            }
        }

        /// <remarks/>
        public BaseModel АкцииCollectionObj
        {
            // Every CollectionObj property starts with a fresh object from the constructor, some
            // plain BaseModel and some dedicated types; the setters accept null.
            get => акцииCollectionObjField;
            set
            {
                акцииCollectionObjField = value;
                RaisePropertyChanged("АкцииCollectionObj");
            }
        }

        /// <remarks/>
        public System.Collections.ObjectModel.ObservableCollection<УчастиеВКоммерческихОрганизацияхИФондах> Акции
        {
            get => акцииField;
            set
            {
                акцииField = value;
                RaisePropertyChanged("Акции");
            }
        }

        /// <remarks/>
        public СправкаДоходыCollectionObj ДоходыCollectionObj
        {
            get => доходыCollectionObjField;
            set
            {
                доходыCollectionObjField = value;
                RaisePropertyChanged("ДоходыCollectionObj");
            }
        }

        /// <remarks/>
        public System.Collections.ObjectModel.ObservableCollection<Доход> Доходы
        {
            get => доходыField;
            // Replacing a collection through a setter like this one does not touch _sections,
            // which keeps the instance built by the constructor. Sections, GetSection and Megre
            // therefore keep working on the old object.
            set
            {
                доходыField = value;
                RaisePropertyChanged("Доходы");
            }
        }

        /// <remarks/>
        public System.DateTime МеткаВремени
        {
            get => меткаВремениField;
            set
            {
                меткаВремениField = value;
                RaisePropertyChanged("МеткаВремени");
            }
        }

        /// <remarks/>
        public СправкаНедвижимостьCollectionObj НедвижимостьCollectionObj
        {
            get => недвижимостьCollectionObjField;
            set
            {
                недвижимостьCollectionObjField = value;
                RaisePropertyChanged("НедвижимостьCollectionObj");
            }
        }

        /// <remarks/>
        public System.Collections.ObjectModel.ObservableCollection<Собственность> Недвижимость
        {
            get => недвижимостьField;
            set
            {
                недвижимостьField = value;
                RaisePropertyChanged("Недвижимость");
            }
        }

        /// <remarks/>
        public СправкаПодаркиCollectionObj ПодаркиCollectionObj
        {
            get => подаркиCollectionObjField;
            set
            {
                подаркиCollectionObjField = value;
                RaisePropertyChanged("ПодаркиCollectionObj");
            }
        }

        /// <remarks/>
        public System.Collections.ObjectModel.ObservableCollection<Подарок> Подарки
        {
            get => подаркиField;
            set
            {
                подаркиField = value;
                RaisePropertyChanged("Подарки");
            }
        }

        /// <remarks/>
        public BaseModel ПользованиеCollectionObj
        {
            get => пользованиеCollectionObjField;
            set
            {
                пользованиеCollectionObjField = value;
                RaisePropertyChanged("ПользованиеCollectionObj");
            }
        }

        /// <remarks/>
        public System.Collections.ObjectModel.ObservableCollection<Пользование> Пользование
        {
            get => пользованиеField;
            set
            {
                пользованиеField = value;
                RaisePropertyChanged("Пользование");
            }
        }

        /// <remarks/>
        public BaseModel ПриложенияCollectionObj
        {
            get => приложенияCollectionObjField;
            set
            {
                приложенияCollectionObjField = value;
                RaisePropertyChanged("ПриложенияCollectionObj");
            }
        }

        /// <remarks/>
        public System.Collections.ObjectModel.ObservableCollection<Приложение> Приложения
        {
            get => приложенияField;
            set
            {
                приложенияField = value;
                RaisePropertyChanged("Приложения");
            }
        }

        /// <remarks/>
        public СправкаРасходыCollectionObj РасходыCollectionObj
        {
            get => расходыCollectionObjField;
            set
            {
                расходыCollectionObjField = value;
                RaisePropertyChanged("РасходыCollectionObj");
            }
        }

        /// <remarks/>
        public System.Collections.ObjectModel.ObservableCollection<Расход> Расходы
        {
            get => расходыField;
            set
            {
                расходыField = value;
                RaisePropertyChanged("Расходы");
            }
        }

        /// <remarks/>
        public BaseModel СрочныеОбязательстваCollectionObj
        {
            get => срочныеОбязательстваCollectionObjField;
            set
            {
                срочныеОбязательстваCollectionObjField = value;
                RaisePropertyChanged("СрочныеОбязательстваCollectionObj");
            }
        }

        /// <remarks/>
        public System.Collections.ObjectModel.ObservableCollection<СрочноеОбязательство> СрочныеОбязательства
        {
            get => срочныеОбязательстваField;
            set
            {
                срочныеОбязательстваField = value;
                RaisePropertyChanged("СрочныеОбязательства");
            }
        }

        /// <remarks/>
        public СправкаСчетаCollectionObj СчетаCollectionObj
        {
            get => счетаCollectionObjField;
            set
            {
                счетаCollectionObjField = value;
                RaisePropertyChanged("СчетаCollectionObj");
            }
        }

        /// <remarks/>
        public System.Collections.ObjectModel.ObservableCollection<Счет> Счета
        {
            get => счетаField;
            set
            {
                счетаField = value;
                RaisePropertyChanged("Счета");
            }
        }

        /// <remarks/>
        public СекцияТитульныйЛист ТитульныйЛист
        {
            get => титульныйЛистField;
            set
            {
                титульныйЛистField = value;
                RaisePropertyChanged("ТитульныйЛист");
            }
        }

        /// <remarks/>
        public СправкаТранспортныеСредстваCollectionObj ТранспортныеСредстваCollectionObj
        {
            get => транспортныеСредстваCollectionObjField;
            set
            {
                транспортныеСредстваCollectionObjField = value;
                RaisePropertyChanged("ТранспортныеСредстваCollectionObj");
            }
        }

        /// <remarks/>
        public System.Collections.ObjectModel.ObservableCollection<Собственность> ТранспортныеСредства
        {
            get => транспортныеСредстваField;
            set
            {
                транспортныеСредстваField = value;
                RaisePropertyChanged("ТранспортныеСредства");
            }
        }

        /// <remarks/>
        public BaseModel ЦифровыеАктивыCollectionObj
        {
            get => цифровыеАктивыCollectionObjField;
            set
            {
                цифровыеАктивыCollectionObjField = value;
                RaisePropertyChanged("ЦифровыеАктивыCollectionObj");
            }
        }

        /// <remarks/>
        public System.Collections.ObjectModel.ObservableCollection<ЦифровыеАктивы> ЦифровыеАктивы
        {
            get => цифровыеАктивыField;
            set
            {
                цифровыеАктивыField = value;
                RaisePropertyChanged("ЦифровыеАктивы");
            }
        }

        /// <remarks/>
        public BaseModel ЦифровыеУтилитарныеПраваCollectionObj
        {
            get => цифровыеУтилитарныеПраваCollectionObjField;
            set
            {
                цифровыеУтилитарныеПраваCollectionObjField = value;
                RaisePropertyChanged("ЦифровыеУтилитарныеПраваCollectionObj");
            }
        }

        /// <remarks/>
        public System.Collections.ObjectModel.ObservableCollection<ЦифровыеУтилитарныеПрава>
            ЦифровыеУтилитарныеПрава
        {
            get => цифровыеУтилитарныеПраваField;
            set
            {
                цифровыеУтилитарныеПраваField = value;
                RaisePropertyChanged("ЦифровыеУтилитарныеПрава");
            }
        }

        /// <remarks/>
        public BaseModel ЦифроваяВалютаCollectionObj
        {
            get => цифроваяВалютаCollectionObjField;
            set
            {
                цифроваяВалютаCollectionObjField = value;
                RaisePropertyChanged("ЦифроваяВалютаCollectionObj");
            }
        }

        /// <remarks/>
        public System.Collections.ObjectModel.ObservableCollection<ЦифроваяВалюта> ЦифроваяВалюта
        {
            get => цифроваяВалютаField;
            set
            {
                цифроваяВалютаField = value;
                RaisePropertyChanged("ЦифроваяВалюта");
            }
        }

        /// <remarks/>
        public BaseModel ЦенныеБумагиCollectionObj
        {
            get => ценныеБумагиCollectionObjField;
            set
            {
                ценныеБумагиCollectionObjField = value;
                RaisePropertyChanged("ЦенныеБумагиCollectionObj");
            }
        }

        /// <remarks/>
        public System.Collections.ObjectModel.ObservableCollection<ЦеннаяБумага> ЦенныеБумаги
        {
            get => ценныеБумагиField;
            set
            {
                ценныеБумагиField = value;
                RaisePropertyChanged("ЦенныеБумаги");
            }
        }

        /// <remarks/>
        [XmlAttribute]
        public Guid guid
        {
            get => guidField;
            set
            {
                guidField = value;
                RaisePropertyChanged("guid");
            }
        }

        /// <summary>
        /// Double dispatch to the visitor's Справка overload.
        /// </summary>
        public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg)
            => visitor.Visit(this, arg);

        /// <summary>
        /// Every companion object and section is built before _sections, so the list never holds
        /// null. Each collection field receives a concrete section type. The (ISection) casts below
        /// depend on those runtime types and throw InvalidCastException if a type that does not
        /// implement ISection is put here.
        /// </summary>
        public Справка()
        {
            // Unlike the lines below, this goes through the setter and raises PropertyChanged,
            // though no handler can be attached yet.
            АкцииCollectionObj = new BaseModel();
            доходыCollectionObjField = new СправкаДоходыCollectionObj();
            недвижимостьCollectionObjField = new СправкаНедвижимостьCollectionObj();
            подаркиCollectionObjField = new СправкаПодаркиCollectionObj();
            пользованиеCollectionObjField = new BaseModel();
            приложенияCollectionObjField = new BaseModel();
            расходыCollectionObjField = new СправкаРасходыCollectionObj();
            срочныеОбязательстваCollectionObjField = new BaseModel();
            счетаCollectionObjField = new СправкаСчетаCollectionObj();
            транспортныеСредстваCollectionObjField = new СправкаТранспортныеСредстваCollectionObj();
            цифровыеАктивыCollectionObjField = new BaseModel();
            цифровыеУтилитарныеПраваCollectionObjField = new BaseModel();
            цифроваяВалютаCollectionObjField = new BaseModel();
            ценныеБумагиCollectionObjField = new BaseModel();
            титульныйЛистField = new СекцияТитульныйЛист();
            доходыField = new СекцияДоходы();
            // The expenses section is the only one handed a reference back to this form.
            расходыField = new СекцияРасходы(this);
            недвижимостьField = new СекцияНедвижимость();
            транспортныеСредстваField = new СекцияТранспортныеСредства();
            цифровыеАктивыField = new СекцияЦифровыеАктивы();
            цифровыеУтилитарныеПраваField = new СекцияЦифровыеУтилитарныеПрава();
            цифроваяВалютаField = new СекцияЦифроваяВалюта();
            счетаField = new СекцияСчета();
            акцииField = new СекцияУчастиеВКоммерческихОрганизацияхИФондах();
            ценныеБумагиField = new СекцияЦенныеБумаги();
            пользованиеField = new СекцияПользование();
            срочныеОбязательстваField = new СекцияСрочныеОбязательства();
            подаркиField = new СекцияПодарки();
            приложенияField = new СекцияПриложения();

            // секция ВсеРазделы должна создаваться в конце, чтобы были нужные ссылки на остальные секции
            var всеРазделы = new СекцияВсеРазделы();
            // This order is the pairing order Megre relies on and the order Sections yields.
            _sections = new List<ISection>
            {
                ТитульныйЛист, (ISection)Доходы, (ISection)Расходы, (ISection)Недвижимость, (ISection)ТранспортныеСредства, (ISection)ЦифровыеАктивы,
                (ISection)ЦифровыеУтилитарныеПрава, (ISection)ЦифроваяВалюта, (ISection)Счета, (ISection)Акции, (ISection)ЦенныеБумаги, (ISection)Пользование, (ISection)СрочныеОбязательства,
                (ISection)Подарки, (ISection)Приложения, всеРазделы
            };
            // ВсеРазделы receives every section except the appendix, Unknown entries and
            // AllSections, so it never contains itself.
            всеРазделы.AddSections(_sections.Where(p =>
                p.SectionNumber != SectionNumbers.Appendix && p.SectionNumber != SectionNumbers.Unknown &&
                p.SectionNumber != SectionNumbers.AllSections));
        }

        /// <summary>
        /// Exposes the constructor's list including the all-sections entry; it is empty after
        /// Dispose.
        /// </summary>
        [XmlIgnore]
        public IEnumerable<ISection> Sections => _sections;

        /// <summary>
        /// Holds the hash recorded by the last updateModificationDateTime call made with
        /// updateLastSaveVersionId set; this class writes it nowhere else.
        /// </summary>
        [XmlIgnore]
        public string LastSaveIdВерсии { get; set; }

        /// <summary>
        /// Adds ОбщаяСтоимость of every security and every commercial-participation entry. For
        /// example, values 100.50, null and 200 give 300.50. Throws if either collection has been
        /// set to null.
        /// </summary>
        public decimal СуммарнаяДекларированнаяСтоимостьЦенныхБумаг
        {
            get
            {
                var sum = 0.00m;
                foreach (var item in ЦенныеБумаги)
                {
                    // ?? counts an unset value as zero instead of making the sum null.
                    sum += item.ОбщаяСтоимость ?? 0.00m;
                }

                foreach (var item in Акции)
                {
                    sum += item.ОбщаяСтоимость ?? 0.00m;
                }

                return sum;
            }
        }

        /// <remarks/>
        [XmlIgnore]
        public object ТитульныйЛистCollection { get; set; }

        /// <summary>
        /// Disposes each section in list order and clears the list, so a second call finds it empty
        /// and does nothing. The collection properties still refer to the disposed section objects.
        /// </summary>
        public void Dispose()
        {
            if (_sections != null && _sections.Count > 0)
            {
                foreach (var section in _sections)
                {
                    section.Dispose();
                }

                _sections.Clear();
            }
        }
        
        /// <summary>
        /// Linear search that returns the first section with that number, or null, which is what
        /// every lookup returns after Dispose.
        /// </summary>
        public ISection GetSection(SectionNumbers sectionNumber) =>
            _sections.FirstOrDefault(p => p.SectionNumber == sectionNumber);

        /// <summary>
        /// Merges section i of spravka into section i of this form, relying on both lists being
        /// built by the same constructor in the same order. spravka needs at least as many sections
        /// as this form. After spravka is disposed its list is empty, and indexing throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void Megre(Справка spravka)
        {
            for (var i = 0; i < _sections.Count; i++)
            {
                _sections[i].Merge(spravka._sections[i]);
            }
        }

        /// <summary>
        /// Builds a caption from a fixed prefix, a subject chosen by ТитульныйЛист.ЗаполняетсяНа
        /// and the full name in parentheses. Throws if ТитульныйЛист has been set to null.
        /// </summary>
        public string DeclarationDescription()
        {
            var description = "СПРАВКА о доходах, расходах, об имуществе и обязательствах имущественного характера на ";
            // A null or unlisted value adds no subject, leaving nothing between "на" and the
            // opening parenthesis.
            if (ТитульныйЛист.ЗаполняетсяНа != null)
            {
                switch (ТитульныйЛист.ЗаполняетсяНа)
                {
                    case ЗаполняетсяНа.НаСебя:
                        description += "себя";
                        break;
                    case ЗаполняетсяНа.НаСупругаИлиСупругу:
                        description += "супруг[у,а]";
                        break;
                    case ЗаполняетсяНа.НаНесовершеннолетнегоРебенка:
                        description += "несовершеннолетнего ребенка";
                        break;
                }
            }

            // The name comes from ЛичныеДанныеЗаявителя when the form is filled for oneself and
            // from ЛичныеДанные otherwise. Any null link in the chain gives empty parentheses
            // "()", because null interpolates as empty text.
            description += $" ({(ТитульныйЛист.ЗаполняетсяНа == ЗаполняетсяНа.НаСебя ? ТитульныйЛист.ЛичныеДанныеЗаявителя?.ДокументУдостоверяющийЛичность?.ФИО : ТитульныйЛист.ЛичныеДанные?.ДокументУдостоверяющийЛичность?.ФИО)})";

            return description;
        }

        /// <summary>
        /// Returns the 16-byte MD5 of the whole form's serialized text, so the same text always
        /// yields the same bytes; the MD5 object is disposed on return.
        /// </summary>
        public byte[] CalcMD5Bytes()
        {
            using var md5 = MD5.Create();
            // Encoding.Unicode turns the text into UTF-16 little-endian bytes before hashing, so
            // the hash depends on that encoding.
            var byteHash = md5.ComputeHash(Encoding.Unicode.GetBytes(XsbUtils.Serialize(this, true)));
            return byteHash;
        }

        /// <summary>
        /// Formats the hash as lowercase hex, two digits per byte, giving 32 characters.
        /// </summary>
        public string CalcMD5String()
        {
            var byteHash = CalcMD5Bytes();
            var md5Сумма = new StringBuilder();
            foreach (var b in byteHash)
            {
                // "x2" pads to two digits, so byte 0x0A becomes "0a" rather than "a".
                md5Сумма.Append(b.ToString("x2"));
            }

            return md5Сумма.ToString();
        }

        /// <summary>
        /// Records the OS code, rehashes the form and, only when the hash differs from IdВерсии,
        /// stores it and stamps ДатаКоррекции with local time. A call whose hash matches the stored
        /// one keeps the old date.
        /// </summary>
        public void updateModificationDateTime(bool updateLastSaveVersionId = false)
        {
            // ОСКод is assigned before hashing, so the hash is taken over the form with this value
            // in place.
            ОСКод = UtilsImport.Utils.OsVersion.GetOsVersion();

            var md5Sum = CalcMD5String();
            if (IdВерсии != md5Sum)
            {
                IdВерсии = md5Sum;
                ДатаКоррекции = DateTime.Now;
            }

            // The saved-version marker is updated whenever requested, even when IdВерсии did not
            // change.
            if (updateLastSaveVersionId)
            {
                LastSaveIdВерсии = md5Sum;
            }
        }
    }
}
