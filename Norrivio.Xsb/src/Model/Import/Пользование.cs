/*
 * Holds one usage entry of the import data for XmlSerializer: a set of strings, a numeric Начало
 * and a birth date, with every setter raising PropertyChanged. Начало and ДатаРождения are value
 * types, so each pairs its value with an XmlIgnore Specified flag that decides whether the element
 * is written and that XmlSerializer sets on read. Each also has a nullable Адаптер view that folds
 * value and flag together. The string members are omitted from the XML when null, and Accept hands
 * the object to an import visitor.
 */
namespace Norrivio.Xsb.Model.Import {
    using System.Xml.Serialization;
    using System;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="spravka-bk-import")]
    public partial class Пользование : IImportNode, System.ComponentModel.INotifyPropertyChanged {
        
        private string видПользованияField;
        
        /// <summary>
        /// Конец is a string while Начало is a uint, so only Начало needs a Specified flag. A null
        /// Конец is simply left out of the XML.
        /// </summary>
        private string конецField;
        
        /// <summary>
        /// On its own, a 0 here cannot tell a present 0 from an absent element; only
        /// началоFieldSpecified can.
        /// </summary>
        private uint началоField;
        
        private bool началоFieldSpecified;
        
        private string основаниеПользованияField;
        
        private string типПредоставившейСтороныField;
        
        private string фИОField;
        
        private System.DateTime датаРожденияField;
        
        private bool датаРожденияFieldSpecified;
        
        private string наименованиеЮрЛицаField;
        
        private string иННField;
        
        private string оГРНField;

        private string сторонаПредоставившаяИмуществоField;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// The handler is read once into a local, so the null test and the call use the same
        /// delegate even if subscribers change on another thread.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        
        public string ВидПользования {
            get {
                return this.видПользованияField;
            }
            set {
                this.видПользованияField = value;
                this.RaisePropertyChanged("ВидПользования");
            }
        }
        
        public string Конец {
            get {
                return this.конецField;
            }
            set {
                this.конецField = value;
                this.RaisePropertyChanged("Конец");
            }
        }
        
        public uint Начало {
            get {
                return this.началоField;
            }
            set {
                this.началоField = value;
                this.RaisePropertyChanged("Начало");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool НачалоSpecified {
            get {
                return this.началоFieldSpecified;
            }
            set {
                this.началоFieldSpecified = value;
                this.RaisePropertyChanged("НачалоSpecified");
            }
        }
        
        public string ОснованиеПользования {
            get {
                return this.основаниеПользованияField;
            }
            set {
                this.основаниеПользованияField = value;
                this.RaisePropertyChanged("ОснованиеПользования");
            }
        }
        
        public string ТипПредоставившейСтороны {
            get {
                return this.типПредоставившейСтороныField;
            }
            set {
                this.типПредоставившейСтороныField = value;
                this.RaisePropertyChanged("ТипПредоставившейСтороны");
            }
        }
        
        public string ФИО {
            get {
                return this.фИОField;
            }
            set {
                this.фИОField = value;
                this.RaisePropertyChanged("ФИО");
            }
        }
        
        /// <summary>
        /// Serialized as xs:date, so only the date part of ДатаРождения survives writing and
        /// reading back.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime ДатаРождения {
            get {
                return this.датаРожденияField;
            }
            set {
                this.датаРожденияField = value;
                this.RaisePropertyChanged("ДатаРождения");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ДатаРожденияSpecified {
            get {
                return this.датаРожденияFieldSpecified;
            }
            set {
                this.датаРожденияFieldSpecified = value;
                this.RaisePropertyChanged("ДатаРожденияSpecified");
            }
        }
        
        public string НаименованиеЮрЛица {
            get {
                return this.наименованиеЮрЛицаField;
            }
            set {
                this.наименованиеЮрЛицаField = value;
                this.RaisePropertyChanged("НаименованиеЮрЛица");
            }
        }
        
        public string ИНН {
            get {
                return this.иННField;
            }
            set {
                this.иННField = value;
                this.RaisePropertyChanged("ИНН");
            }
        }
        
        public string ОГРН {
            get {
                return this.оГРНField;
            }
            set {
                this.оГРНField = value;
                this.RaisePropertyChanged("ОГРН");
            }
        }

        public string СторонаПредоставившаяИмущество {
            get {
                return this.сторонаПредоставившаяИмуществоField;
            }
            set {
                this.сторонаПредоставившаяИмуществоField = value;
                this.RaisePropertyChanged("СторонаПредоставившаяИмущество");
            }
        }

        /// <summary>
        /// Folds Начало and its flag into one uint?. For example, setting 12u stores the value and
        /// sets the flag, so the element is written. Setting null stores 0 and clears the flag, and
        /// the getter then returns null. Because the value is set before the flag, each set raises
        /// two PropertyChanged events in that order.
        /// </summary>
        [XmlIgnore]
        public uint? НачалоАдаптер
        {
            get => (НачалоSpecified) ? Начало : (uint?)null;
            set
            {
                if (value == null)
                {
                    Начало = 0;
                    НачалоSpecified = false;
                }
                else
                {
                    Начало = (uint)value;
                    НачалоSpecified = true;
                }
            }
        }
        /// <summary>
        /// Same scheme for the birth date. Null resets ДатаРождения to new DateTime() and clears
        /// its flag, so a cleared date is not written even though the field still holds
        /// DateTime.MinValue.
        /// </summary>
        [XmlIgnore]
        public DateTime? ДатаРожденияАдаптер
        {
            get => (ДатаРожденияSpecified) ? ДатаРождения : (DateTime?)null;
            set
            {
                if (value == null)
                {
                    ДатаРождения = new DateTime();
                    ДатаРожденияSpecified = false;
                }
                else
                {
                    ДатаРождения = (DateTime)value;
                    ДатаРожденияSpecified = true;
                }
            }
        }

        /// <summary>
        /// Dispatches to the visitor's Visit for Пользование and returns its result; arg is
        /// forwarded untouched.
        /// </summary>
        public virtual TResult Accept<TArg, TResult>(IImportNodeVisitor<TArg, TResult> visitor, TArg arg)
        {
            return visitor.Visit(this, arg);
        }
    }
}
