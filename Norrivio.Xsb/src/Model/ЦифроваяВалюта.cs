/*
 * Models a held digital currency. Its data properties keep backing fields and raise change
 * notifications, and Наименование reads them to build a one-line summary. ВидАктива and
 * InitialOrder are fixed for this type, and Accept passes the object to the visitor's matching
 * overload.
 */
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using Norrivio.Xsb.UtilsImport.Sys;

namespace Norrivio.Xsb.Model {
    public class ЦифроваяВалюта : EntityModel {
        public string Наименование {
            get {
                // An acquisition date is used before a disposal date, and a date equal to
                // DateTime.MinValue counts as absent. Each part goes through string.Format, which
                // turns null into an empty string, and blank parts are removed before joining with
                // ", ". With name "Токен", quantity 3 and an acquisition date, the result is the
                // name, the date as dd.MM.yyyy, and 3. If every part is blank, DefaultIfEmpty
                // supplies a single null and the property returns null.
                if(!(ДатаПриобретения == null) && ДатаПриобретения != System.DateTime.MinValue) {
                    return new string[]{
                        string.Format("{0}", НаименованиеЦифровойВалюты),
                        string.Format("{0:dd.MM.yyyy}", ДатаПриобретения),
                        string.Format("{0}", ОбщееКоличество)
                    }.Where(s => s.Trim().Length > 0).DefaultIfEmpty().Aggregate((p, n) => p + ", " + n);
                }
                if(!(ДатаОтчуждения == null) && ДатаОтчуждения != System.DateTime.MinValue) {
                    return new string[]{
                        string.Format("{0}", НаименованиеЦифровойВалюты),
                        string.Format("{0:dd.MM.yyyy}", ДатаОтчуждения),
                        string.Format("{0}", ОбщееКоличество)
                    }.Where(s => s.Trim().Length > 0).DefaultIfEmpty().Aggregate((p, n) => p + ", " + n);
                }
                // Without a usable date, only name and quantity are joined, giving for example
                // "Токен, 3". The quantity follows the current culture's number format.
                return new string[]{
                    string.Format("{0}", НаименованиеЦифровойВалюты),
                    string.Format("{0}", ОбщееКоличество)
                }.Where(s => s.Trim().Length > 0).DefaultIfEmpty().Aggregate((p, n) => p + ", " + n);
            }
        }

        private string наименованиеЦифровойВалютыField;

        private System.Nullable<System.DateTime> датаПриобретенияField;

        private System.Nullable<System.DateTime> датаОтчужденияField;

        private System.Nullable<decimal> общееКоличествоField;

        /// <summary>
        /// ИдентификационныйНомер and ДатаТранзакции are stored and serialized but are not part of
        /// Наименование.
        /// </summary>
        private string идентификационныйНомерField;

        private System.Nullable<System.DateTime> датаТранзакцииField;

        public string НаименованиеЦифровойВалюты {
            get {
                return this.наименованиеЦифровойВалютыField;
            }
            set {
                this.наименованиеЦифровойВалютыField = value;
                this.RaisePropertyChanged("НаименованиеЦифровойВалюты");
            }
        }

        /// <summary>
        /// A null date is serialized as an element marked xsi:nil, and a set date is written as a
        /// date only.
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

        public string ИдентификационныйНомер {
            get {
                return this.идентификационныйНомерField;
            }
            set {
                this.идентификационныйНомерField = value;
                this.RaisePropertyChanged("ИдентификационныйНомер");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "date", IsNullable = true)]
        public System.Nullable<System.DateTime> ДатаТранзакции {
            get {
                return this.датаТранзакцииField;
            }
            set {
                this.датаТранзакцииField = value;
                this.RaisePropertyChanged("ДатаТранзакции");
            }
        }
        public string ВидАктива { get; } = "Цифровая валюта";
        /// <summary>
        /// Overrides the base InitialOrder with 500, where the digital rights types use 300 and
        /// 400.
        /// </summary>
        public override int InitialOrder { get; } = 500;
        public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg) {
            return visitor.Visit(this, arg);
        }
    }
}
