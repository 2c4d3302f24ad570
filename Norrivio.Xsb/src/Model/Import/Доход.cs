/*
 * XmlSerializer data class for one income record, with change notification on every setter. The
 * decimal amount follows the XmlSerializer Specified convention: ВеличинаДохода is written only
 * while ВеличинаДоходаSpecified is true. ВеличинаДоходаАдаптер presents the pair as one nullable
 * decimal. Accept dispatches to the visitor's Visit(Доход, TArg) overload.
 */
namespace Norrivio.Xsb.Model.Import {
    using System.Xml.Serialization;
    
    /// <summary>
    /// One income record, the counterpart of Расход. Only ВеличинаДохода is optional by flag; the
    /// strings and the nested address and vehicle parts stay null when their elements are absent.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="spravka-bk-import")]
    public partial class Доход : IImportNode, System.ComponentModel.INotifyPropertyChanged {
        
        private string видДоходаField;
        
        /// <summary>
        /// Defaults to 0m, which cannot be told apart from a real zero without the Specified flag
        /// below.
        /// </summary>
        private decimal величинаДоходаField;
        
        private bool величинаДоходаFieldSpecified;
        
        private string наименованиеОрганизацииField;
        
        /// <summary>
        /// Both address properties use the same Адрес type but are written as separate elements.
        /// </summary>
        private Адрес юридическийАдресField;
        
        private ТранспортноеСредство транспортноеСредствоField;
        
        private Адрес местонахождениеИмуществаField;
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        
        public string ВидДохода {
            get {
                return this.видДоходаField;
            }
            set {
                this.видДоходаField = value;
                this.RaisePropertyChanged("ВидДохода");
            }
        }
        
        public decimal ВеличинаДохода {
            get {
                return this.величинаДоходаField;
            }
            set {
                this.величинаДоходаField = value;
                this.RaisePropertyChanged("ВеличинаДохода");
            }
        }
        
        /// <summary>
        /// XmlIgnore keeps the flag itself out of the XML; the serializer finds it by its name to
        /// decide whether ВеличинаДохода is written.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ВеличинаДоходаSpecified {
            get {
                return this.величинаДоходаFieldSpecified;
            }
            set {
                this.величинаДоходаFieldSpecified = value;
                this.RaisePropertyChanged("ВеличинаДоходаSpecified");
            }
        }
        
        public string НаименованиеОрганизации {
            get {
                return this.наименованиеОрганизацииField;
            }
            set {
                this.наименованиеОрганизацииField = value;
                this.RaisePropertyChanged("НаименованиеОрганизации");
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
        
        public ТранспортноеСредство ТранспортноеСредство {
            get {
                return this.транспортноеСредствоField;
            }
            set {
                this.транспортноеСредствоField = value;
                this.RaisePropertyChanged("ТранспортноеСредство");
            }
        }
        
        public Адрес МестонахождениеИмущества {
            get {
                return this.местонахождениеИмуществаField;
            }
            set {
                this.местонахождениеИмуществаField = value;
                this.RaisePropertyChanged("МестонахождениеИмущества");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public System.Nullable<decimal> ВеличинаДоходаАдаптер
        {
		get {
                // Only the flag decides. With ВеличинаДохода = 100 and the flag false, the getter
                // returns null.
                if (this.ВеличинаДоходаSpecified)
                {
                	return this.ВеличинаДохода;
                }
                else
                {
                    return null;
                }
            }
            set {
                if ((value == null))
                {
                	// Resetting the amount to 0 leaves no stale value behind a cleared flag.
                	this.ВеличинаДохода = default(decimal);
                    this.ВеличинаДоходаSpecified = false;
                }
                else
                {
                    // The amount is set before the flag, so handlers of the ВеличинаДохода event
                    // see the old flag. Going from null to 5, the adapter still reads null during
                    // that first event. Each assignment raises two events, and none of them is
                    // named ВеличинаДоходаАдаптер.
                    this.ВеличинаДохода = value.Value;
                    this.ВеличинаДоходаSpecified = true;
                }
            }
        }
        
        public virtual TResult Accept<TArg, TResult>(IImportNodeVisitor<TArg, TResult> visitor, TArg arg)
        {
            return visitor.Visit(this, arg);
        }
    }
}
