/*
 * Models one bank account record of the import data as an XmlSerializer-bound object whose setters
 * all raise PropertyChanged. The two dates and the balance are value types, so each is kept as a
 * value field plus a bool Specified flag. XmlSerializer writes the element only while the flag is
 * true, and sets the flag when it reads the element. The Адаптер properties merge each pair into
 * one nullable value, and Accept passes the object to an import visitor. Setting a raw value
 * without its flag means the value is left out of the XML.
 */
namespace Norrivio.Xsb.Model.Import {
    using System.Xml.Serialization;
    using System;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="spravka-bk-import")]
    public partial class БанковскийСчёт : IImportNode, System.ComponentModel.INotifyPropertyChanged {
        
        private string валютаСчётаField;
        
        private string видСчётаField;
        
        private System.DateTime датаВыпискиField;
        
        private bool датаВыпискиFieldSpecified;
        
        private System.DateTime датаОткрытияСчётаField;
        
        private bool датаОткрытияСчётаFieldSpecified;
        
        private string кредитнаяОрганизацияField;
        
        private string номерВыпискиField;
        
        private decimal остатокНаСчетеField;
        
        private bool остатокНаСчетеFieldSpecified;
        
        private string поясненияField;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Copying the handler to a local before the null test means that a subscriber removed on
        /// another thread between the test and the call cannot cause a NullReferenceException.
        /// Setters call this on every assignment, even when the value is unchanged.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        
        public string ВалютаСчёта {
            get {
                return this.валютаСчётаField;
            }
            set {
                this.валютаСчётаField = value;
                this.RaisePropertyChanged("ВалютаСчёта");
            }
        }
        
        public string ВидСчёта {
            get {
                return this.видСчётаField;
            }
            set {
                this.видСчётаField = value;
                this.RaisePropertyChanged("ВидСчёта");
            }
        }
        
        /// <summary>
        /// DataType date makes XmlSerializer write and read only the calendar date as xs:date, so
        /// any time of day in the value is lost on a round trip.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime ДатаВыписки {
            get {
                return this.датаВыпискиField;
            }
            set {
                this.датаВыпискиField = value;
                this.RaisePropertyChanged("ДатаВыписки");
            }
        }
        
        /// <summary>
        /// XmlIgnore keeps the flag itself out of the XML. XmlSerializer matches the flag to
        /// ДатаВыписки by its Specified suffix instead.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ДатаВыпискиSpecified {
            get {
                return this.датаВыпискиFieldSpecified;
            }
            set {
                this.датаВыпискиFieldSpecified = value;
                this.RaisePropertyChanged("ДатаВыпискиSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime ДатаОткрытияСчёта {
            get {
                return this.датаОткрытияСчётаField;
            }
            set {
                this.датаОткрытияСчётаField = value;
                this.RaisePropertyChanged("ДатаОткрытияСчёта");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ДатаОткрытияСчётаSpecified {
            get {
                return this.датаОткрытияСчётаFieldSpecified;
            }
            set {
                this.датаОткрытияСчётаFieldSpecified = value;
                this.RaisePropertyChanged("ДатаОткрытияСчётаSpecified");
            }
        }
        
        public string КредитнаяОрганизация {
            get {
                return this.кредитнаяОрганизацияField;
            }
            set {
                this.кредитнаяОрганизацияField = value;
                this.RaisePropertyChanged("КредитнаяОрганизация");
            }
        }
        
        public string НомерВыписки {
            get {
                return this.номерВыпискиField;
            }
            set {
                this.номерВыпискиField = value;
                this.RaisePropertyChanged("НомерВыписки");
            }
        }
        
        /// <summary>
        /// This property has no XmlIgnore, yet the element is written only while
        /// ОстатокНаСчетеSpecified is true. A balance of 0 with the flag false is omitted, and 0
        /// with the flag true is written.
        /// </summary>
        public decimal ОстатокНаСчете {
            get {
                return this.остатокНаСчетеField;
            }
            set {
                this.остатокНаСчетеField = value;
                this.RaisePropertyChanged("ОстатокНаСчете");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ОстатокНаСчетеSpecified {
            get {
                return this.остатокНаСчетеFieldSpecified;
            }
            set {
                this.остатокНаСчетеFieldSpecified = value;
                this.RaisePropertyChanged("ОстатокНаСчетеSpecified");
            }
        }
        
        public string Пояснения {
            get {
                return this.поясненияField;
            }
            set {
                this.поясненияField = value;
                this.RaisePropertyChanged("Пояснения");
            }
        }

        /// <summary>
        /// Getting returns null whenever the flag is false, whatever date is stored. Setting null
        /// resets the date to new DateTime() and clears the flag, while setting a date stores it
        /// and sets the flag. Each set raises two PropertyChanged events, the value's first and
        /// then the flag's, so a handler of the first event still reads the old flag. XmlIgnore
        /// keeps this view out of the XML.
        /// </summary>
        [XmlIgnore]
        public DateTime? ДатаВыпискиАдаптер
        {
            get => (ДатаВыпискиSpecified) ? ДатаВыписки : (DateTime?)null;
            set
            {
                if (value == null)
                {
                    ДатаВыписки = new DateTime();
                    ДатаВыпискиSpecified = false;
                }
                else
                {
                    ДатаВыписки = (DateTime)value;
                    ДатаВыпискиSpecified = true;
                }
            }
        }
        
        [XmlIgnore]
        public DateTime? ДатаОткрытияСчётаАдаптер
        {
            get => (ДатаОткрытияСчётаSpecified) ? ДатаОткрытияСчёта : (DateTime?)null;
            set
            {
                if (value == null) 
                {
                    // Resetting the date as well as the flag keeps a stale date from surviving
                    // behind a null adapter value.
                    ДатаОткрытияСчёта = new DateTime();
                    ДатаОткрытияСчётаSpecified = false;
                }
                else
                {
                    ДатаОткрытияСчёта = (DateTime)value;
                    ДатаОткрытияСчётаSpecified = true;
                }
            }
        }

        /// <summary>
        /// For example, setting 1500.25m stores the balance and sets the flag. Setting null stores
        /// 0 and clears the flag, so the getter returns null, not 0.
        /// </summary>
        [XmlIgnore]
        public decimal? ОстатокНаСчетеАдаптер
        {
            get => (ОстатокНаСчетеSpecified) ? ОстатокНаСчете : (decimal?)null;
            set
            {
                if (value == null) 
                {
                    ОстатокНаСчете = 0;
                    ОстатокНаСчетеSpecified = false;
                }
                else
                {
                    ОстатокНаСчете = (decimal)value;
                    ОстатокНаСчетеSpecified = true;
                }
            }
        }

        /// <summary>
        /// Double dispatch: passing this lets the visitor run the Visit chosen for this concrete
        /// type, with no cast on its side. arg goes through untouched, and the visitor's result is
        /// returned as is. The method is virtual so a derived type can replace the dispatch.
        /// </summary>
        public virtual TResult Accept<TArg, TResult>(IImportNodeVisitor<TArg, TResult> visitor, TArg arg)
        {
            return visitor.Visit(this, arg);
        }
    }
}
