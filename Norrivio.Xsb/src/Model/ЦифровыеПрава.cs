/*
 * Abstract root of the digital-rights types. It holds acquisition and disposal dates plus the
 * operator's name, ИНН and ОГРН. It leaves ВидАктива, Наименование and ОписаниеОператора abstract,
 * so each subclass formats them from its own fields. Setters store the value and raise a change
 * notification named after the property, and XmlInclude registers the four subclasses for
 * XmlSerializer.
 */
using System.Xml;
using System.Xml.Schema;
using Norrivio.Xsb.UtilsImport.Sys;

namespace Norrivio.Xsb.Model {
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ЦифровыеУтилитарныеПрава))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ЦифровыеАктивы))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ЦифровыеФинансовыеАктивы))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ЦифровыеИныеПрава))]
    public abstract class ЦифровыеПрава : EntityModel{

        /// <summary>
        /// ЦифровыеАктивы implements Наименование and ОписаниеОператора but leaves this property to
        /// its own subclasses.
        /// </summary>
        public abstract string ВидАктива { get; }

        public abstract string Наименование { get; }

        public abstract string ОписаниеОператора { get; }
        /// <summary>
        /// Protected, so instances come only from subclasses.
        /// </summary>
        protected ЦифровыеПрава() { }

        private System.Nullable<System.DateTime> датаПриобретенияField;

        private System.Nullable<System.DateTime> датаОтчужденияField;

        private string наименованиеОператораField;

        private string иННОператораField;

        private string оГРНОператораField;

        /// <summary>
        /// Subclasses treat both null and DateTime.MinValue as a missing date when they build
        /// Наименование.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "date", IsNullable = true)]
        public System.Nullable<System.DateTime> ДатаПриобретения {
            get {
                return this.датаПриобретенияField;
            }
            set {
                this.датаПриобретенияField = value;
                this.RaisePropertyChanged("ДатаПриобретения");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "date", IsNullable = true)]
        public System.Nullable<System.DateTime> ДатаОтчуждения {
            get {
                return this.датаОтчужденияField;
            }
            set {
                this.датаОтчужденияField = value;
                this.RaisePropertyChanged("ДатаОтчуждения");
            }
        }

        public string НаименованиеОператора {
            get {
                return this.наименованиеОператораField;
            }
            set {
                this.наименованиеОператораField = value;
                this.RaisePropertyChanged("НаименованиеОператора");
            }
        }

        public string ИННОператора {
            get {
                return this.иННОператораField;
            }
            set {
                this.иННОператораField = value;
                this.RaisePropertyChanged("ИННОператора");
            }
        }

        public string ОГРНОператора {
            get {
                return this.оГРНОператораField;
            }
            set {
                this.оГРНОператораField = value;
                this.RaisePropertyChanged("ОГРНОператора");
            }
        }
        /// <summary>
        /// Dispatches with this typed as ЦифровыеПрава. Each subclass here overrides Accept, so a
        /// visitor receives the most specific type.
        /// </summary>
        public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg) {
            return visitor.Visit(this, arg);
        }
    }
}
