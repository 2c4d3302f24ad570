/*
 * Shared base for digital financial assets and other digital rights. It adds asset name, quantity,
 * registration country and registration number to the data in ЦифровыеПрава and builds
 * Наименование and ОписаниеОператора from them. ВидАктива stays abstract, so each concrete
 * subclass supplies its own label. The XmlInclude attributes let XmlSerializer accept the two
 * subclasses wherever this type is declared.
 */
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using Norrivio.Xsb.UtilsImport.Sys;

namespace Norrivio.Xsb.Model {
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ЦифровыеИныеПрава))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ЦифровыеФинансовыеАктивы))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ЦифровыеФинансовыеАктивы))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ЦифровыеИныеПрава))]
    public abstract class ЦифровыеАктивы : ЦифровыеПрава {

        public override string Наименование {
            get {
                // Same order as for digital currency: the acquisition date comes before the
                // disposal date, and DateTime.MinValue counts as absent. The ?? turns a null name
                // into an empty string, which the Trim call in the filter needs. Blank parts are
                // dropped, and input that is all blank returns null through DefaultIfEmpty.
                if(!(ДатаПриобретения == null) && ДатаПриобретения != System.DateTime.MinValue) {
                    return new string[]{
                        НаименованиеЦифровогоАктива ?? "",
                        $"{ДатаПриобретения:dd.MM.yyyy}",
                        $"{ОбщееКоличество}"
                    }.Where(s => s.Trim().Length > 0).DefaultIfEmpty().Aggregate((p, n) => p + ", " + n);
                }
                if(!(ДатаОтчуждения == null) && ДатаОтчуждения != System.DateTime.MinValue) {
                    return new string[]{
                        НаименованиеЦифровогоАктива ?? "",
                        $"{ДатаОтчуждения:dd.MM.yyyy}",
                        $"{ОбщееКоличество}"
                    }.Where(s => s.Trim().Length > 0).DefaultIfEmpty().Aggregate((p, n) => p + ", " + n);
                }
                return new string[]{
                    НаименованиеЦифровогоАктива ?? "",
                    $"{ОбщееКоличество}"
                }.Where(s => s.Trim().Length > 0).DefaultIfEmpty().Aggregate((p, n) => p + ", " + n);
            }
        }
        public override string ОписаниеОператора {
            get {
                // The Russian branch is chosen only by an exact, case-sensitive match of the
                // country text. Any other value, including null, takes the registration-number
                // branch.
                if(СтранаРегистрации == "Российская Федерация") {
                    // Labels are joined to their values before filtering, so "ИНН: " stays even
                    // when ИНН is null. With a name, this country and both numbers set, the result
                    // is the name, the country, "ИНН: …" and "ОГРН: …" joined by commas.
                    return new string[]{
                        НаименованиеОператора ?? "",
                        СтранаРегистрации ?? "",
                        "ИНН: " + ИННОператора,
                        "ОГРН: " + ОГРНОператора
                    }.Where(s => s.Trim().Length > 0).DefaultIfEmpty().Aggregate((p,n) => p + ", " + n);
                }
                // Outside that country, the operator is described by name, country and "рег. номер
                // оператора: " with the number. The label again stays when the number is null.
                return new string[]{
                    НаименованиеОператора ?? "",
                    СтранаРегистрации ?? "",
                    "рег. номер оператора: " + РегистрационныйНомер
                }.Where(s => s.Trim().Length > 0).DefaultIfEmpty().Aggregate((p,n) => p + ", " + n);
            }
        }
        protected ЦифровыеАктивы() { }

        private string наименованиеЦифровогоАктиваField;

        private System.Nullable<decimal> общееКоличествоField;

        private string странаРегистрацииField;

        private string регистрационныйНомерField;

        public string НаименованиеЦифровогоАктива {
            get {
                return this.наименованиеЦифровогоАктиваField;
            }
            set {
                this.наименованиеЦифровогоАктиваField = value;
                this.RaisePropertyChanged("НаименованиеЦифровогоАктива");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<decimal> ОбщееКоличество {
            get {
                return this.общееКоличествоField;
            }
            set {
                this.общееКоличествоField = value;
                this.RaisePropertyChanged("ОбщееКоличество");
            }
        }

        public string СтранаРегистрации {
            get {
                return this.странаРегистрацииField;
            }
            set {
                this.странаРегистрацииField = value;
                this.RaisePropertyChanged("СтранаРегистрации");
            }
        }

        public string РегистрационныйНомер {
            get {
                return this.регистрационныйНомерField;
            }
            set {
                this.регистрационныйНомерField = value;
                this.RaisePropertyChanged("РегистрационныйНомер");
            }
        }
        /// <summary>
        /// Dispatches with this typed as ЦифровыеАктивы. Both subclasses override Accept again so
        /// that their own overloads are chosen.
        /// </summary>
        public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg) {
            return visitor.Visit(this, arg);
        }
    }
}
