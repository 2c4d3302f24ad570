/*
 * Models one participation record of the import data for XmlSerializer, with every setter raising
 * PropertyChanged. Six members are value types (five decimals and a bool). Each pairs its value
 * with an XmlIgnore Specified flag, which decides whether XmlSerializer writes the element and
 * which it sets on read. A matching nullable Адаптер property for each folds value and flag
 * together, so callers work with null instead of two members. Strings and the Адрес reference have
 * no flag and are omitted when null. Accept hands the object to an import visitor.
 */
namespace Norrivio.Xsb.Model.Import {
    using System.Xml.Serialization;
    using Norrivio.Xsb.Model.Import;

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="spravka-bk-import")]
    public partial class УчастиеВКоммерческихОрганизацияхИФондах : IImportNode, System.ComponentModel.INotifyPropertyChanged {
        
        private string видАкцииField;
        
        /// <summary>
        /// No range check is applied, so the share is kept exactly as read or assigned.
        /// </summary>
        private decimal доляУчастияField;
        
        private bool доляУчастияFieldSpecified;
        
        private decimal количествоАкцийField;
        
        private bool количествоАкцийFieldSpecified;
        
        private decimal номинальнаяСтоимостьАкцииField;
        
        private bool номинальнаяСтоимостьАкцииFieldSpecified;
        
        private decimal общаяСтоимостьField;
        
        private bool общаяСтоимостьFieldSpecified;
        
        private string организационноПравоваяФормаField;

        /// <summary>
        /// A bool needs its own flag as well. Without акционерноеОбществоFieldSpecified, an absent
        /// element and an explicit false would both read as false.
        /// </summary>
        private bool акционерноеОбществоField;
        
        private bool акционерноеОбществоFieldSpecified;
        
        private string имяField;
        
        private decimal уставнойКапиталField;
        
        private bool уставнойКапиталFieldSpecified;
        
        /// <summary>
        /// Nested address. Replacing the reference raises ЮридическийАдрес, but edits made inside
        /// the Адрес object raise nothing here.
        /// </summary>
        private Адрес юридическийАдресField;
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// The handler is copied to a local first, so a subscriber leaving on another thread after
        /// the null test cannot turn the call into a NullReferenceException.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        
        public string ВидАкции {
            get {
                return this.видАкцииField;
            }
            set {
                this.видАкцииField = value;
                this.RaisePropertyChanged("ВидАкции");
            }
        }
        
        public decimal ДоляУчастия {
            get {
                return this.доляУчастияField;
            }
            set {
                this.доляУчастияField = value;
                this.RaisePropertyChanged("ДоляУчастия");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ДоляУчастияSpecified {
            get {
                return this.доляУчастияFieldSpecified;
            }
            set {
                this.доляУчастияFieldSpecified = value;
                this.RaisePropertyChanged("ДоляУчастияSpecified");
            }
        }
        
        public decimal КоличествоАкций {
            get {
                return this.количествоАкцийField;
            }
            set {
                this.количествоАкцийField = value;
                this.RaisePropertyChanged("КоличествоАкций");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool КоличествоАкцийSpecified {
            get {
                return this.количествоАкцийFieldSpecified;
            }
            set {
                this.количествоАкцийFieldSpecified = value;
                this.RaisePropertyChanged("КоличествоАкцийSpecified");
            }
        }
        
        public decimal НоминальнаяСтоимостьАкции {
            get {
                return this.номинальнаяСтоимостьАкцииField;
            }
            set {
                this.номинальнаяСтоимостьАкцииField = value;
                this.RaisePropertyChanged("НоминальнаяСтоимостьАкции");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool НоминальнаяСтоимостьАкцииSpecified {
            get {
                return this.номинальнаяСтоимостьАкцииFieldSpecified;
            }
            set {
                this.номинальнаяСтоимостьАкцииFieldSpecified = value;
                this.RaisePropertyChanged("НоминальнаяСтоимостьАкцииSpecified");
            }
        }
        
        public decimal ОбщаяСтоимость {
            get {
                return this.общаяСтоимостьField;
            }
            set {
                this.общаяСтоимостьField = value;
                this.RaisePropertyChanged("ОбщаяСтоимость");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ОбщаяСтоимостьSpecified {
            get {
                return this.общаяСтоимостьFieldSpecified;
            }
            set {
                this.общаяСтоимостьFieldSpecified = value;
                this.RaisePropertyChanged("ОбщаяСтоимостьSpecified");
            }
        }
        
        public string ОрганизационноПравоваяФорма {
            get {
                return this.организационноПравоваяФормаField;
            }
            set {
                this.организационноПравоваяФормаField = value;
                this.RaisePropertyChanged("ОрганизационноПравоваяФорма");
            }
        }
        
        /// <summary>
        /// Written only while АкционерноеОбществоSpecified is true, so a false value appears in the
        /// XML only when the flag is set.
        /// </summary>
        public bool АкционерноеОбщество {
            get {
                return this.акционерноеОбществоField;
            }
            set {
                this.акционерноеОбществоField = value;
                this.RaisePropertyChanged("АкционерноеОбщество");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool АкционерноеОбществоSpecified {
            get {
                return this.акционерноеОбществоFieldSpecified;
            }
            set {
                this.акционерноеОбществоFieldSpecified = value;
                this.RaisePropertyChanged("АкционерноеОбществоSpecified");
            }
        }
        
        public string Имя {
            get {
                return this.имяField;
            }
            set {
                this.имяField = value;
                this.RaisePropertyChanged("Имя");
            }
        }
        
        public decimal УставнойКапитал {
            get {
                return this.уставнойКапиталField;
            }
            set {
                this.уставнойКапиталField = value;
                this.RaisePropertyChanged("УставнойКапитал");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool УставнойКапиталSpecified {
            get {
                return this.уставнойКапиталFieldSpecified;
            }
            set {
                this.уставнойКапиталFieldSpecified = value;
                this.RaisePropertyChanged("УставнойКапиталSpecified");
            }
        }
        
        public Адрес ЮридическийАдрес {
            get {
                return this.юридическийАдресField;
            }
            set {
                this.юридическийАдресField = value;
                this.RaisePropertyChanged("ЮридическийАдрес");
            }
        }

        /// <summary>
        /// The getter gives null unless ДоляУчастияSpecified is true. Setting 25.5m stores the
        /// value and raises ДоляУчастия, then sets the flag and raises ДоляУчастияSpecified. If the
        /// flag was false before, a handler of the first event still sees the adapter as null.
        /// </summary>
        [XmlIgnore]
        public decimal? ДоляУчастияАдаптер
        {
            get => (ДоляУчастияSpecified) ? ДоляУчастия : (decimal?)null;
            set 
            {
                if (value == null)
                {
                    ДоляУчастия = 0;
                    ДоляУчастияSpecified = false;
                }
                else
                {
                    ДоляУчастия = (decimal)value;
                    ДоляУчастияSpecified = true;
                }
            }
        }

        /// <summary>
        /// The type is decimal rather than an integer, so fractional counts pass through unchanged.
        /// Setting null stores 0 and clears the flag.
        /// </summary>
        [XmlIgnore]
        public decimal? КоличествоАкцийАдаптер
        {
            get => (КоличествоАкцийSpecified) ? КоличествоАкций : (decimal?)null;
            set 
            {
                if (value == null)
                {
                    КоличествоАкций = 0;
                    КоличествоАкцийSpecified = false;
                }
                else
                {
                    КоличествоАкций = (decimal)value;
                    КоличествоАкцийSpecified = true;
                }
            }
        }

        [XmlIgnore]
        public decimal? НоминальнаяСтоимостьАкцииАдаптер
        {
            get => (НоминальнаяСтоимостьАкцииSpecified) ? НоминальнаяСтоимостьАкции : (decimal?)null;
            set 
            {
                if (value == null) 
                {
                    НоминальнаяСтоимостьАкции = 0;
                    НоминальнаяСтоимостьАкцииSpecified = false;
                }
                else
                {
                    НоминальнаяСтоимостьАкции = (decimal)value;
                    НоминальнаяСтоимостьАкцииSpecified = true;
                }
            }
        }

        /// <summary>
        /// Null clears ОбщаяСтоимостьSpecified and zeroes the value, so a stale total is not kept
        /// behind a null reading.
        /// </summary>
        [XmlIgnore]
        public decimal? ОбщаяСтоимостьАдаптер
        {
            get => (ОбщаяСтоимостьSpecified) ? ОбщаяСтоимость : (decimal?)null;
            set 
            {
                if (value == null)
                {
                    ОбщаяСтоимость = 0;
                    ОбщаяСтоимостьSpecified = false;
                }
                else
                {
                    ОбщаяСтоимость = (decimal)value;
                    ОбщаяСтоимостьSpecified = true;
                }
            }
        }

        /// <summary>
        /// Three states on one property: null means the element is absent, and true and false are
        /// written as given. Setting null stores false and clears the flag. For example, after
        /// setting false the getter returns false, not null, because the flag is now true.
        /// </summary>
        [XmlIgnore]
        public bool? АкционерноеОбществоАдаптер
        {
            get => (АкционерноеОбществоSpecified) ? АкционерноеОбщество : (bool?)null;
            set 
            {
                if (value == null) 
                {
                    АкционерноеОбщество = false;
                    АкционерноеОбществоSpecified = false;
                }
                else
                {
                    АкционерноеОбщество = (bool)value;
                    АкционерноеОбществоSpecified = true;
                }
            }
        }


        /// <summary>
        /// Same pattern for УставнойКапитал: a 0 set through this property is written as 0, while
        /// null leaves the element out.
        /// </summary>
        [XmlIgnore]
        public decimal? УставнойКапиталАдаптер
        {
            get => (УставнойКапиталSpecified) ? УставнойКапитал : (decimal?)null;
            set
            {
                if (value == null) 
                {
                    УставнойКапитал = 0;
                    УставнойКапиталSpecified = false;
                }
                else
                {
                    УставнойКапитал = (decimal)value;
                    УставнойКапиталSpecified = true;
                }
            }
        }
        /// <summary>
        /// Visitor dispatch on the concrete type. The method is virtual so a subclass may override
        /// it, and the visitor's result is returned unchanged.
        /// </summary>
        public virtual TResult Accept<TArg, TResult>(IImportNodeVisitor<TArg, TResult> visitor, TArg arg)
        {
            return visitor.Visit(this, arg);
        }
    }
}
