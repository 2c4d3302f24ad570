/*
 * Models a bank account for serialization and printing. Each data property keeps a backing field
 * and, on set, calls RaisePropertyChanged from EntityModel with its own name. The properties
 * ending in ДляПечати read those properties and turn them into display text. They treat
 * DateTime.MinValue or an empty nullable as absent and put placeholder text or an empty string in
 * its place. Equals compares every data property except Идентификатор, and Accept passes the
 * account to a visitor. ЛистеИлиЛистах picks the Russian word form for the sheet count in the
 * printed statement text.
 */
using System;
using System.Xml.Serialization;
using Norrivio.Xsb.UtilsImport.Sys;

namespace Norrivio.Xsb.Model {
    /// <summary>
    /// Описывает банковский счет
    /// </summary>
    public class Счет : EntityModel, IEquatable<Счет> {
        /// <summary>
        /// Backing fields for the public properties. Each setter assigns its field, then raises a
        /// change notification whose name is a string literal. The compiler does not tie that
        /// literal to the property, so a rename must update both.
        /// </summary>
        private string валютаСчетаField;

        private string видСчетаField;

        private System.Nullable<System.DateTime> датаВыпискиField;

        private System.DateTime датаОткрытияСчетаField;

        private string идентификаторField;

        private System.Nullable<uint> количествоЛистовВыпискиField;

        private string кредитнаяОрганизацияField;

        private string номерВыпискиField;

        private System.Nullable<decimal> остатокНаСчетеField;

        private string поясненияField;

        private bool суммаНеПревышаетОбщийДоходField;

        private System.Nullable<decimal> суммаПоступившихСредствField;

        /// <summary>
        /// Строковое свойство
        /// Возвращает вид счета и его валюту;
        /// </summary>
        public string ВидСчетаИВалютаДляПечати {
            get { return ВидСчета + ", " + ВалютаСчета; }
        }

        /// <summary>
        /// Строковое свойство
        /// Возвращает дату открытия счета; При ее отсутствии -- сообщает об этом отсутствии;
        /// </summary>
        public string ДатаОткрытияСчетаДляПечати {
            get {
                // ДатаОткрытияСчета is not nullable, so its default value DateTime.MinValue stands
                // for a date that was never set.
                if(ДатаОткрытияСчета == DateTime.MinValue) {
                    return "(Не указана дата открытия счета)";
                }
                else {
                    return ДатаОткрытияСчета.ToString("dd.MM.yyyy");
                }
            }
        }
        
        /// <summary>
        /// Строковое свойство
        /// Возвращает кредитную организацию и пояснения к ней; При их отсутствии -- возвращает пустую строку;;
        /// </summary>
        public string КредитнаяОрганизацияДляПечати {
            get {
                return StringHelper.AppendIfNotEmpty(StringHelper.CreateBuilder().Append(this.КредитнаяОрганизация), " ", Пояснения).ToString();
            }
        }
        
        /// <summary>
        /// Строковое свойство
        /// Возвращает сумму денежных средств;  Если сумма отсутствует -- возвращает пустую строку;
        /// </summary>
        public string СуммаПоступившихСредствДляПечати {
            get {
                var result = string.Empty;
                // Nothing is printed unless an amount is present and СуммаНеПревышаетОбщийДоход is
                // false. When that flag is set, the amount is hidden even if it has a value.
                if(СуммаПоступившихСредств.HasValue && !СуммаНеПревышаетОбщийДоход) {
                    // The format has twelve integer digit placeholders split by three literals:
                    // two ordinary spaces and a no-break space before the last group. Literals
                    // ahead of the first digit are still written, so Trim removes them, including
                    // the no-break space. 1234567.5 becomes 1 234, a no-break space, 567, then the
                    // culture's decimal separator and 50. 567.5 becomes 567 and 50 with no leading
                    // separators.
                    result += СуммаПоступившихСредств.Value.ToString("### ### ###\u00A0##0.00")?.Trim(); // см. Это неразрывный пробел — ASCII-код 160 (А0 в шестнадцатеричной системе счисления)
                    // Statement details are dropped only when all three are missing: a blank
                    // number, a date that is null or equal to default(DateTime), and no sheet
                    // count. If any one is present, the whole tail is printed with placeholders
                    // for the missing parts.
                    if(НомерВыписки.IsNullOrWhiteSpace() && (ДатаВыписки == default( DateTime ) || !ДатаВыписки.HasValue) && !КоличествоЛистовВыписки.HasValue) {
                        // Некорректные значения. Вывести сумму без указания выписки
                    }
                    else {
                        // With number " 7 ", no date and 1 sheet, this appends " / выписка № 7 от
                        // (не указана дата выписки) на 1 листе". The number is trimmed, and the
                        // "№" part is left out when it trims to empty.
                        result += string.Format(" / выписка{0} от {1} на {2} {3}",
                            string.IsNullOrEmpty( НомерВыписки?.Trim()) ?  string.Empty : string.Format(" № {0}", НомерВыписки?.Trim()),
                            (ДатаВыписки == default( DateTime ) || !ДатаВыписки.HasValue) ? "(не указана дата выписки)" : ДатаВыписки.Value.ToString( "dd.MM.yyyy" ),
                            КоличествоЛистовВыписки.HasValue ? КоличествоЛистовВыписки.Value.ToString() : "(не указано число листов выписки)",
                            ЛистеИлиЛистах.ToString(КоличествоЛистовВыписки)
                        );
                    }
                }
                return result;
            }
        }


        /// <summary>
        /// Currency, account kind and credit organization compare ordinally ignoring case.
        /// Пояснения and НомерВыписки compare ordinally with case. Nullable values match when both
        /// are null or both hold equal values, so a null ДатаВыписки differs from
        /// DateTime.MinValue. Идентификатор is not compared, so accounts with different identifiers
        /// but equal data count as equal.
        /// </summary>
        public bool Equals(Счет other) {
            if (other == null)
                return false;

            var same =
                String.Equals(this.ВалютаСчета, other.ВалютаСчета, StringComparison.OrdinalIgnoreCase) && 
                String.Equals(this.ВидСчета, other.ВидСчета, StringComparison.OrdinalIgnoreCase) && 
                String.Equals(this.КредитнаяОрганизация, other.КредитнаяОрганизация, StringComparison.OrdinalIgnoreCase) && 
                String.Equals(this.Пояснения, other.Пояснения) &&
                String.Equals(this.НомерВыписки, other.НомерВыписки) &&
                this.ОстатокНаСчете == other.ОстатокНаСчете &&
                this.СуммаПоступившихСредств == other.СуммаПоступившихСредств &&
                this.КоличествоЛистовВыписки == other.КоличествоЛистовВыписки &&
                this.ДатаОткрытияСчета == other.ДатаОткрытияСчета &&
                this.ДатаВыписки == other.ДатаВыписки &&
                this.СуммаНеПревышаетОбщийДоход  == other.СуммаНеПревышаетОбщийДоход;

            return same;
		}

        public string ВалютаСчета {
            get {
                return this.валютаСчетаField;
            }
            set {
                this.валютаСчетаField = value;
                this.RaisePropertyChanged("ВалютаСчета");
            }
        }

        public string ВидСчета {
            get {
                return this.видСчетаField;
            }
            set {
                this.видСчетаField = value;
                this.RaisePropertyChanged("ВидСчета");
            }
        }

        /// <summary>
        /// DataType date makes XmlSerializer write only the date part. IsNullable writes a null
        /// value as an element marked xsi:nil instead of leaving it out.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "date", IsNullable = true)]
        public System.Nullable<System.DateTime> ДатаВыписки {
            get {
                return this.датаВыпискиField;
            }
            set {
                this.датаВыпискиField = value;
                this.RaisePropertyChanged("ДатаВыписки");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
        public System.DateTime ДатаОткрытияСчета {
            get {
                return this.датаОткрытияСчетаField;
            }
            set {
                this.датаОткрытияСчетаField = value;
                this.RaisePropertyChanged("ДатаОткрытияСчета");
            }
        }

        public string Идентификатор {
            get {
                return this.идентификаторField;
            }
            set {
                this.идентификаторField = value;
                this.RaisePropertyChanged("Идентификатор");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<uint> КоличествоЛистовВыписки {
            get {
                return this.количествоЛистовВыпискиField;
            }
            set {
                this.количествоЛистовВыпискиField = value;
                this.RaisePropertyChanged("КоличествоЛистовВыписки");
            }
        }

        public string КредитнаяОрганизация {
            get {
                return this.кредитнаяОрганизацияField;
            }
            set {
                this.кредитнаяОрганизацияField = value;
                this.RaisePropertyChanged("КредитнаяОрганизация");
            }
        }

        public string НомерВыписки {
            get {
                return this.номерВыпискиField;
            }
            set {
                this.номерВыпискиField = value;
                this.RaisePropertyChanged("НомерВыписки");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<decimal> ОстатокНаСчете {
            get {
                return this.остатокНаСчетеField;
            }
            set {
                this.остатокНаСчетеField = value;
                this.RaisePropertyChanged("ОстатокНаСчете");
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

        public bool СуммаНеПревышаетОбщийДоход {
            get {
                return this.суммаНеПревышаетОбщийДоходField;
            }
            set {
                this.суммаНеПревышаетОбщийДоходField = value;
                this.RaisePropertyChanged("СуммаНеПревышаетОбщийДоход");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<decimal> СуммаПоступившихСредств {
            get {
                return this.суммаПоступившихСредствField;
            }
            set {
                this.суммаПоступившихСредствField = value;
                this.RaisePropertyChanged("СуммаПоступившихСредств");
            }
        }

        /// <summary>
        /// Calls the visitor's Visit overload for Счет, so the visitor chooses its handling by the
        /// account's static type.
        /// </summary>
        public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg) {
            return visitor.Visit(this, arg);
        }
    }

    /// <summary>
    /// Chooses the Russian locative form for a sheet count. Values ending in 1, except those ending
    /// in 11, take "листе" (1, 21, 101); all others take "листах" (2, 5, 11, 111). Null yields the
    /// text with a leading ellipsis.
    /// </summary>
    internal class ЛистеИлиЛистах {
        public static string ToString(uint? value) {
            if(value == null) {
                return "...  листах";
            }
            else {
                if(value % 10 == 1 && value % 100 != 11) {
                    return "листе";
                }
                return "листах";
            }
        }
    }
}
