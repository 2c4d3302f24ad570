/*
 * Holds one record about the use of a property item: the kind and term of use, the grounds,
 * details of the party that provided the property, and a link to a НедвижимоеИмущество. Every
 * setter stores the value in its backing field and then raises a change notification named after
 * the property. Three read-only properties combine the stored values into print text. Accept hands
 * the record to the visitor's Visit overload for this type.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Norrivio.Xsb.Model
{
    using Norrivio.Xsb.UtilsImport.Sys;
    using Norrivio.Xsb.Internal;

    public class Пользование : EntityModel
    {
        /// <summary>
        /// Вид и сроки пользования для печати
        /// </summary>
        public string ВидИСрокиПользованияДляПечати
        {
            get
            {
                // Builds the text in order: the kind of use, then " с {start} г.", then " по
                // {end}". Example: ВидПользования "аренда", Начало 2015 and Конец "2020" give
                // "аренда с 2015 г. по 2020 г.". With Начало 0 or null and Конец null, only
                // "аренда" remains.
                var result = new StringBuilder();
                result.Append(ВидПользования);
                // A start year of 0 is treated the same as a missing one, so a zero year never
                // prints.
                if ((Начало != null && Начало != 0) || Конец != null)
                {
                    if (Начало != null && Начало != 0) result.AppendFormat(" с {0} г.", Начало);
                    if (Конец != null)
                    {
                        // The pattern is not anchored, so four digits in a row anywhere in Конец
                        // count as a year and get the " г." suffix. Text without such a run is
                        // printed after " по " unchanged.
                        if (Regex.IsMatch(Конец, "[0-9]{4,4}")) result.AppendFormat(" по {0} г.", Конец);
                        else result.AppendFormat(" по {0}", Конец);
                    }
                }
                return result.ToString();
            }
        }

        public override int InitialOrder => 100;

        /// <summary>
        /// Наименование недвижимого имущества с корректировкой для печати. 
        /// </summary>
        public string НаименованиеНедвижимогоИмуществаСПояснением
        {
            get
            {
                // Reads the property once into a local, so the null check and both branches work
                // on the same object.
                var imushestvo = this.НедвижимоеИмущество;
                if(imushestvo == null)
                    return null;
                // The comparison is exact and case-sensitive. Only "ЗемельныйУчасток" gets the
                // "Земельный участок. " prefix; any other kind, null included, returns the item's
                // own text.
                if(imushestvo.ВидНедвижимогоИмущества != "ЗемельныйУчасток")
                    return imushestvo.НаименованиеНедвижимогоИмуществаСПояснением;
                else return "Земельный участок. " + imushestvo.НаименованиеНедвижимогоИмуществаСПояснением;
            }
        }

        /// <summary>
        /// Основание пользования и сведения о правообладателе
        /// </summary>
        public string ОснованиеПользованияДляПечати
        {
            get
            {
                // Holds seven candidate pieces in print order. ИНН and ОГРН get their labels only
                // when they are non-empty; otherwise they stay null or empty, so the filter drops
                // them. The birth date is formatted dd.MM.yyyy with literal dots.
                var statements = new[]
                {
                    ОснованиеПользования, 
                    ФИО,
                    ДатаРождения?.ToString("dd.MM.yyyy"), 
                    НаименованиеЮрЛица,
                    string.IsNullOrEmpty(ИНН) ? ИНН : string.Format("ИНН: {0}", ИНН), 
                    string.IsNullOrEmpty(ОГРН) ? ОГРН : string.Format("ОГРН: {0}", ОГРН), 
                    СторонаПредоставившаяИмущество,
                }.DefaultIfEmpty().Where(o1 => !string.IsNullOrEmpty(o1)).ToList();

                // Aggregate without a seed throws on an empty sequence, so the empty case returns
                // string.Empty first. Example: with only ОснованиеПользования "договор" and ИНН
                // "123" set, the result is "договор, ИНН: 123".
                return statements?.Any() != true ? string.Empty : statements.Aggregate((p, n) => p + ", " + n);
            }
        }

        public string ВидПользования
        {
            get
            {
                return this.видПользованияField;
            }
            set
            {
                this.видПользованияField = value;
                // The string must match the property name exactly. If the property is renamed and
                // this string is not, listeners keep watching the old name.
                this.RaisePropertyChanged("ВидПользования");
            }
        }

        public string Конец
        {
            get
            {
                return this.конецField;
            }
            set
            {
                this.конецField = value;
                this.RaisePropertyChanged("Конец");
            }
        }

        /// <summary>
        /// IsNullable = true makes XmlSerializer write a null year as an element marked xsi:nil
        /// instead of omitting it.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public uint? Начало
        {
            get
            {
                return this.началоField;
            }
            set
            {
                this.началоField = value;
                this.RaisePropertyChanged("Начало");
            }
        }

        public НедвижимоеИмущество НедвижимоеИмущество
        {
            get
            {
                return this.недвижимоеИмуществоField;
            }
            set
            {
                this.недвижимоеИмуществоField = value;
                this.RaisePropertyChanged("НедвижимоеИмущество");
            }
        }

        public string ОснованиеПользования
        {
            get
            {
                return this.основаниеПользованияField;
            }
            set
            {
                this.основаниеПользованияField = value;
                this.RaisePropertyChanged("ОснованиеПользования");
            }
        }

        public string ТипПредоставившейСтороны
        {
            get
            {
                return this.типПредоставившейСтороныField;
            }
            set
            {
                this.типПредоставившейСтороныField = value;
                this.RaisePropertyChanged("ТипПредоставившейСтороны");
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
        /// DataType "date" makes the XML hold only the date part, without the time.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "date", IsNullable = true)]
        public System.Nullable<System.DateTime> ДатаРождения
        {
            get
            {
                return this.датаРожденияField;
            }
            set
            {
                this.датаРожденияField = value;
                this.RaisePropertyChanged("ДатаРождения");
            }
        }

        public string НаименованиеЮрЛица
        {
            get
            {
                return this.наименованиеЮрЛицаField;
            }
            set
            {
                this.наименованиеЮрЛицаField = value;
                this.RaisePropertyChanged("НаименованиеЮрЛица");
            }
        }

        public string ИНН
        {
            get
            {
                return this.иННField;
            }
            set
            {
                this.иННField = value;
                this.RaisePropertyChanged("ИНН");
            }
        }

        public string ОГРН
        {
            get
            {
                return this.оГРНField;
            }
            set
            {
                this.оГРНField = value;
                this.RaisePropertyChanged("ОГРН");
            }
        }

        public string СторонаПредоставившаяИмущество
        {
            get
            {
                return this.сторонаПредоставившаяИмуществоField;
            }
            set
            {
                this.сторонаПредоставившаяИмуществоField = value;
                this.RaisePropertyChanged("СторонаПредоставившаяИмущество");
            }
        }

        public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg)
        {
            // Double dispatch: the Visit overload for Пользование is chosen at compile time, so
            // each visitor handles this type in its own method.
            return visitor.Visit(this, arg);
        }

        private string видПользованияField;

        private string конецField;

        /// <summary>
        /// Both null and 0 mean there is no start year in the print text.
        /// </summary>
        private uint? началоField;

        private НедвижимоеИмущество недвижимоеИмуществоField;

        private string основаниеПользованияField;

        private string типПредоставившейСтороныField;

        private string фИОField;

        private System.Nullable<System.DateTime> датаРожденияField;

        private string наименованиеЮрЛицаField;

        private string иННField;

        private string оГРНField;

        private string сторонаПредоставившаяИмуществоField;
    }
}
