/*
 * XmlSerializer data class for one gift record with three string properties. Each setter stores
 * the value and raises PropertyChanged with the property's name. Accept hands the object to the
 * visitor's Visit(Подарок, TArg) overload.
 */
namespace Norrivio.Xsb.Model.Import {
    using System.Xml.Serialization;
    
    /// <summary>
    /// One gift record. Accept is virtual: the envelope item КонвертПодарок overrides it so that
    /// visitors get their own overload for it.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="spravka-bk-import")]
    public partial class Подарок : IImportNode, System.ComponentModel.INotifyPropertyChanged {
        
        private string наименованиеField;
        
        private string основаниеОтчужденияField;
        
        private string приобретательField;
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// The handler is read once into a local, so removing it between the null check and the
        /// call cannot throw.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        
        public string Наименование {
            get {
                return this.наименованиеField;
            }
            set {
                // Every assignment raises the event, including one that stores the same value or
                // null.
                this.наименованиеField = value;
                this.RaisePropertyChanged("Наименование");
            }
        }
        
        public string ОснованиеОтчуждения {
            get {
                return this.основаниеОтчужденияField;
            }
            set {
                this.основаниеОтчужденияField = value;
                this.RaisePropertyChanged("ОснованиеОтчуждения");
            }
        }
        
        public string Приобретатель {
            get {
                return this.приобретательField;
            }
            set {
                this.приобретательField = value;
                this.RaisePropertyChanged("Приобретатель");
            }
        }
        
        /// <summary>
        /// Within this body, this is typed Подарок, so the call binds to Visit(Подарок, TArg)
        /// whatever the runtime type.
        /// </summary>
        public virtual TResult Accept<TArg, TResult>(IImportNodeVisitor<TArg, TResult> visitor, TArg arg)
        {
            return visitor.Visit(this, arg);
        }
    }
}
