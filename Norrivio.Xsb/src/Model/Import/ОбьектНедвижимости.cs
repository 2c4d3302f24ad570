/*
 * Models one real estate entry of the import data for XmlSerializer, with every setter raising
 * PropertyChanged. Only the area is an optional value type, so only it carries a Specified flag
 * and a nullable Адаптер view. The strings and the Адрес reference are simply left out of the XML
 * when null. Accept lets an import visitor process the object.
 */
namespace Norrivio.Xsb.Model.Import {
    using System.Xml.Serialization;
    using Norrivio.Xsb.Model.Import;

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="spravka-bk-import")]
    public partial class ОбьектНедвижимости : IImportNode, System.ComponentModel.INotifyPropertyChanged {
        
        private string видСобственностиField;
        
        /// <summary>
        /// Backing store for ВидНедвижимогоИмущества; assigning it directly skips the change event.
        /// </summary>
        private string ВидНедвижимогоИмуществаField;
        
        private Адрес адресМестонахожденияField;
        
        private string наименованиеField;
        
        private decimal площадьField;
        
        private bool площадьFieldSpecified;
        
        private string поясненияField;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        
        public string ВидСобственности {
            get {
                return this.видСобственностиField;
            }
            set {
                this.видСобственностиField = value;
                this.RaisePropertyChanged("ВидСобственности");
            }
        }
        
        public string ВидНедвижимогоИмущества {
            get {
                return this.ВидНедвижимогоИмуществаField;
            }
            set {
                this.ВидНедвижимогоИмуществаField = value;
                this.RaisePropertyChanged("ВидНедвижимогоИмущества");
            }
        }
        
        /// <summary>
        /// The nested Адрес object is serialized as a child element. The setter only swaps the
        /// reference, so edits made inside the Адрес object raise nothing here.
        /// </summary>
        public Адрес АдресМестонахождения {
            get {
                return this.адресМестонахожденияField;
            }
            set {
                this.адресМестонахожденияField = value;
                this.RaisePropertyChanged("АдресМестонахождения");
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
        
        public decimal Площадь {
            get {
                return this.площадьField;
            }
            set {
                this.площадьField = value;
                this.RaisePropertyChanged("Площадь");
            }
        }
        
        /// <summary>
        /// Controls whether Площадь is written. Because XmlSerializer sets this flag when it reads
        /// the element, a missing area stays distinguishable from an area of 0.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ПлощадьSpecified {
            get {
                return this.площадьFieldSpecified;
            }
            set {
                this.площадьFieldSpecified = value;
                this.RaisePropertyChanged("ПлощадьSpecified");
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
        /// Reads null while ПлощадьSpecified is false. Setting 42.5m stores the area and sets the
        /// flag, while setting null stores 0 and clears it. The area is assigned before the flag,
        /// so the two PropertyChanged events follow in that order.
        /// </summary>
        [XmlIgnore]
        public decimal? ПлощадьАдаптер
        {
            get => (ПлощадьSpecified) ? Площадь : (decimal?)null;
            set 
            {
                if (value == null) 
                {
                    Площадь = 0;
                    ПлощадьSpecified = false;
                }
                else
                {
                    Площадь = (decimal)value;
                    ПлощадьSpecified = true;
                }
            }
        }

        /// <summary>
        /// Visitor entry point: returns whatever the visitor's Visit for this type returns, passing
        /// arg through unchanged.
        /// </summary>
        public virtual TResult Accept<TArg, TResult>(IImportNodeVisitor<TArg, TResult> visitor, TArg arg)
        {
            return visitor.Visit(this, arg);
        }
    }
}
