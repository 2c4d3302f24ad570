/*
 * Describes a holding in a commercial organisation: either a percentage share of its capital, or a
 * block of shares with kind, count, nominal value and total value, plus the basis of the holding.
 * Two print properties build text from these values and from the linked КоммерческаяОрганизация.
 * ДоляУчастияДляПечати gives the share or the shares with a computed percentage. Наименование
 * gives the organisation's name, address and capital, followed by the share details. Both use
 * GetActionString to make the Russian word for share agree with the count.
 */
using Norrivio.Xsb.Internal;

namespace Norrivio.Xsb.Model
{
    public class УчастиеВКоммерческихОрганизацияхИФондах : EntityModel
    {
        public УчастиеВКоммерческихОрганизацияхИФондах()
        {
            // Gives every new holding an organisation object. Наименование dereferences it without
            // a null check, so it needs a non-null organisation.
            коммерческаяОрганизацияField = new КоммерческаяОрганизация();
        }

        /// <summary>
        /// Вид и доля участия в уставном (складочном) капитале
        /// </summary>
        public string ДоляУчастияДляПечати
        {
            get
            {
                const int multiplier = 100;
                string retVal;
                // The share branch needs a legal form and АкционерноеОбщество true; otherwise the
                // plain percentage is printed. A null ДоляУчастия prints only "%".
                if (КоммерческаяОрганизация?.ОрганизационноПравоваяФорма != null &&
                    КоммерческаяОрганизация.АкционерноеОбщество)
                {
                    if (КоличествоАкций == null)
                        return "(Не указано количество акций)";
                    var действия = GetActionString(КоличествоАкций);
                    var strultimas = "";
                    // A zero capital is caught here, which keeps the decimal division below from
                    // throwing.
                    if (КоммерческаяОрганизация.УставнойКапитал == null || КоммерческаяОрганизация.УставнойКапитал == 0)
                        strultimas = "(Не указан уставной капитал)";
                    else
                    {
                        // The percentage of capital held is count × nominal × 100 / capital.
                        // Example: 100 shares at 1000 with a capital of 300000 give 33.3333…,
                        // which is cut to 17 characters as "33.33333333333333" and then gets " %".
                        // The cut truncates rather than rounds.
                        strultimas = string.Format("{0}", КоличествоАкций * НоминальнаяСтоимостьАкции * multiplier / КоммерческаяОрганизация.УставнойКапитал);
                        if (strultimas.Length > 17)
                            strultimas = strultimas.Substring(0, 17);
                        strultimas += " %";
                    }
                    // Clone gives a writable copy of the current culture's number format, so
                    // setting the currency symbol to " руб." leaves the shared format unchanged.
                    // The "C" format then places the symbol according to the culture's currency
                    // pattern.
                    var numberFormatInner = (System.Globalization.NumberFormatInfo)System.Globalization.NumberFormatInfo
                        .CurrentInfo.Clone();
                    numberFormatInner.CurrencySymbol = " руб.";

                    // A stored total is used if present; otherwise count × nominal, which is null
                    // when the nominal value is missing.
                    var общаяСтоимостьМод = ОбщаяСтоимость ?? КоличествоАкций * НоминальнаяСтоимостьАкции;

                    // The comparison is false for null, so null, zero and negative totals all
                    // print the placeholder.
                    var ОбщаяСтоимостьМеню = общаяСтоимостьМод > 0 ? общаяСтоимостьМод.Value.ToString("C", numberFormatInner) : "(не указана общая стоимость)";
                    // With a nominal value, the result has two lines: the percentage, then a
                    // newline, then the count, word, kind, nominal value and total. Without a
                    // nominal value, only the second line is printed, with no percentage.
                    retVal = НоминальнаяСтоимостьАкции != null
                        ? strultimas + "\n" + КоличествоАкций + " " +
                          действия + " (" + ВидАкции + ") по " +
                          НоминальнаяСтоимостьАкции?.ToString("C", numberFormatInner) + " на сумму " + ОбщаяСтоимостьМеню
                        : КоличествоАкций + " " + действия + " (" + ВидАкции + ") на сумму " + ОбщаяСтоимостьМеню;
                }
                else
                    retVal = ДоляУчастия.ToString() + "%";
                return retVal;
            }
        }

        public string Наименование
        {
            get
            {
                var org = КоммерческаяОрганизация;
                // Chained from the innermost call outward. It starts with the organisation's print
                // name, with "" and "." passed to BeginOptional. Next comes its legal address
                // between " (" and ")". Last come ", " and "Уставной капитал: {0} руб.", with the
                // capital formatted to 2.
                var result = StringHelper.EndOptional(
                    StringHelper.EndOptional(
                        StringHelper.AppendFormatIfNotEmpty(StringHelper.AppendFormatIfNotEmpty(
                            StringHelper.BeginOptional(
                                StringHelper.AppendIfNotEmpty(StringHelper.BeginOptional(StringHelper.CreateBuilder(), "", "."),
                                    org.НаименованиеИОрганизационноПравоваяФормаДляПечати), " (", ")"), "{0}",
                            org.ЮридическийАдрес?.ДляПечати), ", ", "Уставной капитал: {0} руб.", XsbConverter.ToHumanString(org.УставнойКапитал, 2))));
                // A set ВидАкции selects the share wording even when the count is missing.
                // Otherwise the percentage is appended, and a null ДоляУчастия prints " Доля
                // участия: %".
                if (ВидАкции != null)
                {
                    result.Append($" Вид акции: {ВидАкции}.");
                    if (КоличествоАкций == null)
                    {
                        result.Append(НоминальнаяСтоимостьАкции != null
                            ? " (Количество акций не указано) по " + XsbConverter.ToHumanString(НоминальнаяСтоимостьАкции, 2) + " руб."
                            : " (Количество акций не указано).");
                    }
                    else
                    {
                        result.Append(НоминальнаяСтоимостьАкции != null
                            ? $" {КоличествоАкций} {GetActionString(КоличествоАкций)} по {XsbConverter.ToHumanString(НоминальнаяСтоимостьАкции, 2)} руб."
                            : $" {КоличествоАкций} {GetActionString(КоличествоАкций)}.");
                    }

                }
                else result.Append($" Доля участия: {ДоляУчастия}%");
                return result.ToString();
            }
        }

        /// <summary>
        /// Форма слова «акция» для указанного количества
        /// </summary>
        private static string GetActionString(decimal? num)
        {
            // Russian agreement by the last two digits: 11 to 20 take "акций", so 12 and 112 give
            // "акций", while 21 gives "акция". A null count is read as 0. The int cast drops
            // fractions, so 2.5 gives "акции".
            if ((int)decimal.Remainder(num.GetValueOrDefault(), 100) > 10 && (int)decimal.Remainder(num.GetValueOrDefault(), 100) <= 20)
                return "акций";
            switch ((int)decimal.Remainder(num.GetValueOrDefault(), 10))
            {
                case 0:
                case 5:
                case 6:
                case 7:
                case 8:
                case 9:
                    return "акций";
                case 1:
                    return "акция";
                case 2:
                case 3:
                case 4:
                    return "акции";
                // Reached only for negative counts, since Remainder keeps the sign of the
                // dividend; -1 gives an empty word.
                default:
                    return string.Empty;
            }
        }

        public string ВидАктива
        {
            get
            {
                return this.видАктиваField;
            }
            set
            {
                this.видАктиваField = value;
                this.RaisePropertyChanged("ВидАктива");
            }
        }

        /// <summary>
        /// Вид акции
        /// </summary>
        public string ВидАкции
        {
            get
            {
                return this.видАкцииField;
            }
            set
            {
                this.видАкцииField = value;
                this.RaisePropertyChanged("ВидАкции");
            }
        }

        /// <summary>
        /// Доля участия в уставном капитале (дробное число в процентах)
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public decimal? ДоляУчастия
        {
            get
            {
                return this.доляУчастияField;
            }
            set
            {
                this.доляУчастияField = value;
                this.RaisePropertyChanged("ДоляУчастия");
            }
        }

        /// <summary>
        /// Количество акций
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public decimal? КоличествоАкций
        {
            get
            {
                return this.количествоАкцийField;
            }
            set
            {
                this.количествоАкцийField = value;
                this.RaisePropertyChanged("КоличествоАкций");
            }
        }

        /// <summary>
        /// Данные о коммерческой организации
        /// </summary>
        public КоммерческаяОрганизация КоммерческаяОрганизация
        {
            get
            {
                return this.коммерческаяОрганизацияField;
            }
            set
            {
                this.коммерческаяОрганизацияField = value;
                this.RaisePropertyChanged("КоммерческаяОрганизация");
            }
        }

        /// <summary>
        /// Номинальная стоимость акции
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public decimal? НоминальнаяСтоимостьАкции
        {
            get
            {
                return this.номинальнаяСтоимостьАкцииField;
            }
            set
            {
                this.номинальнаяСтоимостьАкцииField = value;
                this.RaisePropertyChanged("НоминальнаяСтоимостьАкции");
            }
        }

        /// <summary>
        /// Общая стоимость доли (пакета акций)
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public decimal? ОбщаяСтоимость
        {
            get
            {
                return this.общаяСтоимостьField;
            }
            set
            {
                this.общаяСтоимостьField = value;
                this.RaisePropertyChanged("ОбщаяСтоимость");
            }
        }

        /// <summary>
        /// Основание участия
        /// </summary>
        public string ОснованиеУчастия
        {
            get
            {
                return this.основаниеУчастияField;
            }
            set
            {
                this.основаниеУчастияField = value;
                this.RaisePropertyChanged("ОснованиеУчастия");
            }
        }

        /// <summary>
        /// Принятие визитора для этого узла.
        /// </summary>
        /// <typeparam name="TArg">Тип аргумента.</typeparam>
        /// <typeparam name="TResult">Тип результата обработки.</typeparam>
        /// <param name="visitor">Ссылка на визитор.</param>
        /// <param name="arg">Аргумент обработки.</param>
        /// <returns>Результат обработки или значение по умолчанию.</returns>
        public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg)
        {
            return visitor.Visit(this, arg);
        }

        private string видАктиваField;

        private string видАкцииField;

        private decimal? доляУчастияField;

        private decimal? количествоАкцийField;

        /// <summary>
        /// Set in the constructor; it can later be replaced through the property, including with
        /// null.
        /// </summary>
        private КоммерческаяОрганизация коммерческаяОрганизацияField;

        private decimal? номинальнаяСтоимостьАкцииField;

        private decimal? общаяСтоимостьField;

        private string основаниеУчастияField;
    }
}
