/*
 * Models one security holding of the import data for XmlSerializer, with every setter raising
 * PropertyChanged. Three decimal amounts are optional, and each is kept as a value plus an
 * XmlIgnore Specified flag. XmlSerializer reads that flag to decide whether to write the element,
 * and sets it when the element is read. Matching nullable Адаптер properties fold each pair into
 * one value. The strings need no flag because null strings are omitted, and Accept passes the
 * object to an import visitor.
 */
namespace Norrivio.Xsb.Model.Import {
    using System.Xml.Serialization;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="spravka-bk-import")]
    public partial class ЦеннаяБумага : IImportNode, System.ComponentModel.INotifyPropertyChanged {
        
        private string видЦеннойБумагиField;
        
        private string наименованиеField;
        
        private decimal номинальнаяВеличинаОбязательстваField;
        
        private bool номинальнаяВеличинаОбязательстваFieldSpecified;
        
        private decimal общаяСтоимостьField;
        
        private bool общаяСтоимостьFieldSpecified;
        
        private decimal общееКоличествоField;
        
        private bool общееКоличествоFieldSpecified;
        
        private string эмитентField;
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Reads PropertyChanged once into a local, so the null test and the call use the same
        /// delegate even if subscribers change concurrently.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        
        public string ВидЦеннойБумаги {
            get {
                return this.видЦеннойБумагиField;
            }
            set {
                this.видЦеннойБумагиField = value;
                this.RaisePropertyChanged("ВидЦеннойБумаги");
            }
        }
        
        public string Наименование {
            get {
                return this.наименованиеField;
            }
            set {
                this.наименованиеField = value;
                this.RaisePropertyChanged("Наименование");
            }
        }
        
        public decimal НоминальнаяВеличинаОбязательства {
            get {
                return this.номинальнаяВеличинаОбязательстваField;
            }
            set {
                this.номинальнаяВеличинаОбязательстваField = value;
                this.RaisePropertyChanged("НоминальнаяВеличинаОбязательства");
            }
        }
        
        /// <summary>
        /// Unless this flag is set, НоминальнаяВеличинаОбязательства is not written, even when it
        /// is non-zero.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool НоминальнаяВеличинаОбязательстваSpecified {
            get {
                return this.номинальнаяВеличинаОбязательстваFieldSpecified;
            }
            set {
                this.номинальнаяВеличинаОбязательстваFieldSpecified = value;
                this.RaisePropertyChanged("НоминальнаяВеличинаОбязательстваSpecified");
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
        
        /// <summary>
        /// The type is decimal, not an integer, so a fractional quantity passes through. It is
        /// written only while ОбщееКоличествоSpecified is true.
        /// </summary>
        public decimal ОбщееКоличество {
            get {
                return this.общееКоличествоField;
            }
            set {
                this.общееКоличествоField = value;
                this.RaisePropertyChanged("ОбщееКоличество");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ОбщееКоличествоSpecified {
            get {
                return this.общееКоличествоFieldSpecified;
            }
            set {
                this.общееКоличествоFieldSpecified = value;
                this.RaisePropertyChanged("ОбщееКоличествоSpecified");
            }
        }
        
        public string Эмитент {
            get {
                return this.эмитентField;
            }
            set {
                this.эмитентField = value;
                this.RaisePropertyChanged("Эмитент");
            }
        }

        /// <summary>
        /// The getter returns null while the flag is false. Setting 1000m stores the value and sets
        /// the flag, and setting null stores 0 and clears the flag. The value is assigned before
        /// the flag, so the two PropertyChanged events arrive value first.
        /// </summary>
        [XmlIgnore]
        public decimal? НоминальнаяВеличинаОбязательстваАдаптер
        {
            get => (НоминальнаяВеличинаОбязательстваSpecified) ? НоминальнаяВеличинаОбязательства : (decimal?)null;
            set 
            {
                if (value == null)
                {
                    НоминальнаяВеличинаОбязательства = 0;
                    НоминальнаяВеличинаОбязательстваSpecified = false;
                }
                else
                {
                    НоминальнаяВеличинаОбязательства = (decimal)value;
                    НоминальнаяВеличинаОбязательстваSpecified = true;
                }
            }
        }

        /// <summary>
        /// Zeroing the value on null keeps an old total from showing through if the flag is later
        /// set directly.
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
        /// For example, setting 0m here makes the getter return 0 and causes the element to be
        /// written. Setting null makes the getter return null and causes the element to be omitted.
        /// </summary>
        [XmlIgnore]
        public decimal? ОбщееКоличествоАдаптер
        {
            get => (ОбщееКоличествоSpecified) ? ОбщееКоличество : (decimal?)null;
            set 
            {
                if (value == null) 
                {
                    ОбщееКоличество = 0;
                    ОбщееКоличествоSpecified = false;
                }
                else
                {
                    ОбщееКоличество = (decimal)value;
                    ОбщееКоличествоSpecified = true;
                }
            }
        }

        /// <summary>
        /// Lets the visitor pick its Visit by this concrete type and returns the visitor's result;
        /// arg is forwarded untouched.
        /// </summary>
        public virtual TResult Accept<TArg, TResult>(IImportNodeVisitor<TArg, TResult> visitor, TArg arg)
        {
            return visitor.Visit(this, arg);
        }
    }
}
