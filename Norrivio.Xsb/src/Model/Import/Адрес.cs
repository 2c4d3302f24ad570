/*
 * XmlSerializer data class for an address. It has ten string properties, each backed by a private
 * field, and each setter stores the value and raises PropertyChanged with the property's own name.
 * Accept passes the object to the visitor's Visit(Адрес, TArg) overload and returns its result, so
 * visitors handle addresses without type checks.
 */
namespace Norrivio.Xsb.Model.Import {
    using System.Xml.Serialization;
    
    /// <summary>
    /// Plain address record, nested in incomes, expenses, real estate, shares and obligations. All
    /// parts are strings and are left out of the XML when null.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="spravka-bk-import")]
    public partial class Адрес : IImportNode, System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// Fields stay null until set; nothing here validates or trims the values.
        /// </summary>
        private string странаField;
        
        private string индексField;
        
        private string регионField;
        
        private string районField;
        
        private string городField;
        
        private string улицаField;
        
        private string домField;
        
        private string корпусField;
        
        private string строениеField;
        
        private string квартираField;
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// The handler is copied to a local before the null check, so an unsubscribe between the
        /// check and the call cannot cause a NullReferenceException.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        
        public string Страна {
            get {
                return this.странаField;
            }
            // Setters raise PropertyChanged on every assignment, even when the new value equals
            // the old one.
            set {
                this.странаField = value;
                // The string passed here must match the property name exactly. If the property is
                // renamed without it, bindings keep listening for a name that never fires.
                this.RaisePropertyChanged("Страна");
            }
        }
        
        public string Индекс {
            get {
                return this.индексField;
            }
            set {
                this.индексField = value;
                this.RaisePropertyChanged("Индекс");
            }
        }
        
        public string Регион {
            get {
                return this.регионField;
            }
            set {
                this.регионField = value;
                this.RaisePropertyChanged("Регион");
            }
        }
        
        public string Район {
            get {
                return this.районField;
            }
            set {
                this.районField = value;
                this.RaisePropertyChanged("Район");
            }
        }
        
        public string Город {
            get {
                return this.городField;
            }
            set {
                this.городField = value;
                this.RaisePropertyChanged("Город");
            }
        }
        
        public string Улица {
            get {
                return this.улицаField;
            }
            set {
                this.улицаField = value;
                this.RaisePropertyChanged("Улица");
            }
        }
        
        public string Дом {
            get {
                return this.домField;
            }
            set {
                this.домField = value;
                this.RaisePropertyChanged("Дом");
            }
        }
        
        public string Корпус {
            get {
                return this.корпусField;
            }
            set {
                this.корпусField = value;
                this.RaisePropertyChanged("Корпус");
            }
        }
        
        public string Строение {
            get {
                return this.строениеField;
            }
            set {
                this.строениеField = value;
                this.RaisePropertyChanged("Строение");
            }
        }
        
        public string Квартира {
            get {
                return this.квартираField;
            }
            set {
                this.квартираField = value;
                this.RaisePropertyChanged("Квартира");
            }
        }
        
        /// <summary>
        /// Virtual so that derived types can route to their own Visit overload. The overload is
        /// chosen at compile time from the static type of this.
        /// </summary>
        public virtual TResult Accept<TArg, TResult>(IImportNodeVisitor<TArg, TResult> visitor, TArg arg)
        {
            return visitor.Visit(this, arg);
        }
    }
}
