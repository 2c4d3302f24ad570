/*
 * Concrete utilitarian digital rights. They are identified by a unique symbol and an investment
 * volume, which feed Наименование, and ОписаниеОператора uses the operator fields from
 * ЦифровыеПрава.
 */
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using Norrivio.Xsb.UtilsImport.Sys;

namespace Norrivio.Xsb.Model {
    public class ЦифровыеУтилитарныеПрава : ЦифровыеПрава {
        public override string Наименование {
            get {
                // With an acquisition date, or failing that a disposal date, the symbol, date and
                // investment volume are joined by commas, and blank parts are dropped.
                if(!(ДатаПриобретения == null) && ДатаПриобретения != System.DateTime.MinValue) {
                    return new string[]{
                        string.Format("{0}", УникальноеУсловноеОбозначение),
                        string.Format("{0:dd.MM.yyyy}", ДатаПриобретения),
                        string.Format("{0}", ОбъемИнвестиций)
                    }.Where(s => s.Trim().Length > 0).DefaultIfEmpty().Aggregate((p, n)=> p+", "+ n);
                }
                if(!(ДатаОтчуждения == null) && ДатаОтчуждения != System.DateTime.MinValue) {
                    return new string[]{
                        string.Format("{0}", УникальноеУсловноеОбозначение),
                        string.Format("{0:dd.MM.yyyy}", ДатаОтчуждения),
                        string.Format("{0}", ОбъемИнвестиций)
                    }.Where(s => s.Trim().Length > 0).DefaultIfEmpty().Aggregate((p, n)=> p+", "+ n);
                }
                // Without a usable date, the parts carry labels and are joined by a single space,
                // so both labels always appear. Symbol "U1" and volume 100 give "Уникальное
                // условное обозначение: U1 Объем инвестиций: 100". Null values leave only the
                // labels.
                return new string[]{
                    string.Format("Уникальное условное обозначение: {0}", УникальноеУсловноеОбозначение),
                    string.Format("Объем инвестиций: {0}", ОбъемИнвестиций)
                }.Where(s => s.Trim().Length > 0).DefaultIfEmpty().Aggregate((p, n)=> p+" "+ n);
            }
        }
        public override string ОписаниеОператора {
            get {
                // No country check is made here. The ИНН and ОГРН labels are always present, so
                // the result is never null even when every operator field is null.
                return new string[]{
                    string.Format("{0}", НаименованиеОператора),
                    string.Format("ИНН: {0}", ИННОператора),
                    string.Format("ОГРН: {0}", ОГРНОператора)
                }.Where(s => s.Trim().Length > 0).DefaultIfEmpty().Aggregate((p, n) => p + ", " + n);
            }
        }
        private string уникальноеУсловноеОбозначениеField;

        private System.Nullable<decimal> объемИнвестицийField;

        public string УникальноеУсловноеОбозначение {
            get {
                return this.уникальноеУсловноеОбозначениеField;
            }
            set {
                this.уникальноеУсловноеОбозначениеField = value;
                this.RaisePropertyChanged("УникальноеУсловноеОбозначение");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<decimal> ОбъемИнвестиций {
            get {
                return this.объемИнвестицийField;
            }
            set {
                this.объемИнвестицийField = value;
                this.RaisePropertyChanged("ОбъемИнвестиций");
            }
        }
        public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg) {
            return visitor.Visit(this, arg);
        }
        public override string ВидАктива { get; } = "Утилитарные цифровые права";
        /// <summary>
        /// InitialOrder 400 sits between financial assets at 300 and digital currency at 500.
        /// </summary>
        public override int InitialOrder { get; } = 400;
    }
}
