/*
 * Holds one import record as a plain data node that XmlSerializer reads and writes in the
 * "spravka-bk-import" namespace, and notifies listeners whenever any property is assigned. Each
 * public property stores its value in a private backing field and then calls RaisePropertyChanged
 * with its own name. The DateTime and decimal values are optional in XML, so each is paired with a
 * Specified flag that decides whether the element is written and records whether it was read. The
 * nullable adapter properties hide that pairing by keeping the value and its flag in step. Accept
 * passes the record to an import visitor.
 */
namespace Norrivio.Xsb.Model.Import
{
    using System.Xml.Serialization;
    using System.ComponentModel;

    /// <summary>
    /// The namespace here sets the XML namespace of this element type, so documents that use a
    /// different namespace for these elements will not bind to this class.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="spravka-bk-import")]
    public class СрочноеОбязательство : IImportNode, INotifyPropertyChanged {
        
        /// <summary>
        /// Backing fields are private, so XmlSerializer ignores them and maps elements by the
        /// public property names, which carry no ElementName overrides.
        /// </summary>
        private string видОбязательстваField;
        
        private string втораяСторонаОбязательстваField;
        
        private string кредиторИлиДолжникField;
        
        private string уточнениеСтатусаВторойСтороныField;
        
        private string основаниеВозникновенияField;
        
        private string поясненияОбязательстваField;
        
        private string типВторойСтороныОбязательстваField;
        
        private string фИОField;
        
        /// <summary>
        /// Value types cannot be null, so an absent date still holds a DateTime here; only the
        /// paired flag below tells whether it is real.
        /// </summary>
        private System.DateTime датаРожденияField;

        /// <summary>
        /// Flag paired with the date by the XmlSerializer naming rule "&lt;Property&gt;Specified";
        /// while it is false, the date element is not written.
        /// </summary>
        private bool датаРожденияFieldSpecified;

        private string иННField;

        private string оГРНField;

        private string юрЛицоField;

        private Адрес адресField;

        /// <summary>
        /// Decimal values default to 0, which cannot be told apart from a real zero without the
        /// flag that follows.
        /// </summary>
        private decimal размерОбязательстваField;

        /// <summary>
        /// Set by XmlSerializer when the element is present on read; while it is false, the amount
        /// is left out on write.
        /// </summary>
        private bool размерОбязательстваFieldSpecified;

        private decimal суммаОбязательстваField;

        private bool суммаОбязательстваFieldSpecified;

        private string условиеОбязательстваField;

        /// <summary>
        /// Raised by every property setter, including the adapter setters, which raise it through
        /// the properties they assign.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Shared by all setters; it fires on each assignment, even when the new value equals the
        /// old one.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName)
        {
            // Copying the delegate to a local means a handler removed on another thread between
            // the null check and the call cannot cause a NullReferenceException.
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        
        /// <summary>
        /// Strings are reference types, so a null here makes XmlSerializer omit the element rather
        /// than write an empty one.
        /// </summary>
        public string ВидОбязательства
        {
            get
            {
                return this.видОбязательстваField;
            }
            set
            {
                this.видОбязательстваField = value;
                this.RaisePropertyChanged("ВидОбязательства");
            }
        }
        
        public string ВтораяСторонаОбязательства
        {
            get
            {
                return this.втораяСторонаОбязательстваField;
            }
            set
            {
                this.втораяСторонаОбязательстваField = value;
                this.RaisePropertyChanged("ВтораяСторонаОбязательства");
            }
        }
        
        public string КредиторИлиДолжник
        {
            get
            {
                return this.кредиторИлиДолжникField;
            }
            set
            {
                this.кредиторИлиДолжникField = value;
                this.RaisePropertyChanged("КредиторИлиДолжник");
            }
        }
        
        public string УточнениеСтатусаВторойСтороны
        {
            get
            {
                return this.уточнениеСтатусаВторойСтороныField;
            }
            set
            {
                this.уточнениеСтатусаВторойСтороныField = value;
                this.RaisePropertyChanged("УточнениеСтатусаВторойСтороны");
            }
        }
        
        public string ОснованиеВозникновения
        {
            get
            {
                return this.основаниеВозникновенияField;
            }
            set
            {
                this.основаниеВозникновенияField = value;
                this.RaisePropertyChanged("ОснованиеВозникновения");
            }
        }
        
        
        public string ПоясненияОбязательства
        {
            get
            {
                return this.поясненияОбязательстваField;
            }
            set
            {
                this.поясненияОбязательстваField = value;
                this.RaisePropertyChanged("ПоясненияОбязательства");
            }
        }
        
        public string ТипВторойСтороныОбязательства
        {
            get
            {
                return this.типВторойСтороныОбязательстваField;
            }
            set
            {
                this.типВторойСтороныОбязательстваField = value;
                this.RaisePropertyChanged("ТипВторойСтороныОбязательства");
            }
        }
        
        public string ФИО
        {
            get
            {
                return this.фИОField;
            }
            set
            {
                this.фИОField = value;
                this.RaisePropertyChanged("ФИО");
            }
        }
        
        /// <summary>
        /// DataType "date" writes only the calendar part as xs:date, so any time of day on the
        /// value is dropped in the XML.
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
        
        /// <summary>
        /// XmlIgnore keeps the flag from becoming its own element, while XmlSerializer still uses
        /// it through the Specified naming rule.
        /// </summary>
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
        
        public string ЮрЛицо {
            get {
                return this.юрЛицоField;
            }
            set {
                this.юрЛицоField = value;
                this.RaisePropertyChanged("ЮрЛицо");
            }
        }
        
        /// <summary>
        /// Nested complex element; when it is null, XmlSerializer writes nothing for it.
        /// </summary>
        public Адрес Адрес {
            get {
                return this.адресField;
            }
            set {
                this.адресField = value;
                this.RaisePropertyChanged("Адрес");
            }
        }
        
        /// <summary>
        /// Read this together with РазмерОбязательстваSpecified, because a value of 0 may only mean
        /// the element was absent.
        /// </summary>
        public decimal РазмерОбязательства {
            get {
                return this.размерОбязательстваField;
            }
            set {
                this.размерОбязательстваField = value;
                this.RaisePropertyChanged("РазмерОбязательства");
            }
        }
        
        /// <summary>
        /// Assigning the amount does not set this flag, so code that sets РазмерОбязательства
        /// directly must also set this to true or the amount is not serialized.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool РазмерОбязательстваSpecified {
            get {
                return this.размерОбязательстваFieldSpecified;
            }
            set {
                this.размерОбязательстваFieldSpecified = value;
                this.RaisePropertyChanged("РазмерОбязательстваSpecified");
            }
        }
        
        /// <summary>
        /// As with РазмерОбязательства, this value is written only while
        /// СуммаОбязательстваSpecified is true.
        /// </summary>
        public decimal СуммаОбязательства {
            get {
                return this.суммаОбязательстваField;
            }
            set {
                this.суммаОбязательстваField = value;
                this.RaisePropertyChanged("СуммаОбязательства");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool СуммаОбязательстваSpecified {
            get {
                return this.суммаОбязательстваFieldSpecified;
            }
            set {
                this.суммаОбязательстваFieldSpecified = value;
                this.RaisePropertyChanged("СуммаОбязательстваSpecified");
            }
        }
        
        public string УсловиеОбязательства
        {
            get
            {
                return this.условиеОбязательстваField;
            }
            set
            {
                this.условиеОбязательстваField = value;
                this.RaisePropertyChanged("УсловиеОбязательства");
            }
        }

        #region Adapters

        /// <summary>
        /// Nullable view of the date for code that should not handle the flag; XmlIgnore keeps it
        /// out of the XML so the element is not emitted twice.
        /// </summary>
        [XmlIgnore]
        public System.Nullable<System.DateTime> ДатаРожденияАдаптер
        {
            get
            {
                // The flag decides the result, so a stored date is returned as null while the flag
                // is false.
                if (ДатаРожденияSpecified)
                    return ДатаРождения;

                return null;
            }
            set
            {
                // Assigning null also resets the stored date, so a flag turned on later does not
                // bring back a stale date.
                if (value == null)
                {
                    // new DateTime() is DateTime.MinValue, the same as an unset field.
                    ДатаРождения = new System.DateTime();
                    ДатаРожденияSpecified = false;
                }
                else
                {
                    ДатаРождения = value.Value;
                    ДатаРожденияSpecified = true;
                }
            }
        }

        /// <summary>
        /// Same pattern for the decimal amount: assigning 12.5 stores 12.5 with the flag true and
        /// the getter returns 12.5; assigning null stores 0 with the flag false and the getter
        /// returns null.
        /// </summary>
        [XmlIgnore]
        public System.Nullable<decimal> РазмерОбязательстваАдаптер
        {
            get
            {
                if (РазмерОбязательстваSpecified)
                    return РазмерОбязательства;

                return null;
            }
            set
            {
                // Setting the value before the flag means listeners get two notifications in that
                // order, one for the amount and one for its Specified flag, and none under the
                // adapter's own name.
                if (value == null)
                {
                    РазмерОбязательства = 0;
                    РазмерОбязательстваSpecified = false;
                }
                else
                {
                    РазмерОбязательства = value.Value;
                    РазмерОбязательстваSpecified = true;
                }
            }
        }

        /// <summary>
        /// Works like РазмерОбязательстваАдаптер, but for СуммаОбязательства and its flag.
        /// </summary>
        [XmlIgnore]
        public System.Nullable<decimal> СуммаОбязательстваАдаптер
        {
            get
            {
                if (СуммаОбязательстваSpecified)
                    return СуммаОбязательства;

                return null;
            }
            set
            {
                if (value == null)
                {
                    СуммаОбязательства = 0;
                    СуммаОбязательстваSpecified = false;
                }
                else
                {
                    СуммаОбязательства = value.Value;
                    СуммаОбязательстваSpecified = true;
                }
            }
        }
        #endregion

        /// <summary>
        /// Double dispatch: the static type of this picks the visitor's Visit overload for this
        /// record and returns the visitor's result with arg passed through unchanged; being
        /// virtual, a subclass can override it to reach a different overload.
        /// </summary>
        public virtual TResult Accept<TArg, TResult>(IImportNodeVisitor<TArg, TResult> visitor, TArg arg)
        {
            return visitor.Visit(this, arg);
        }
    }
}
