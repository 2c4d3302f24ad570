/*
 * Abstract base for real-estate items: it stores the kind, name, notes, address, area and a
 * not-applicable flag for the area, each with a change notification, and derives printable strings
 * from them. ПлощадьДляPечати is the shared area formatter that the subclasses' Наименование
 * getters call, and the other getters combine name, notes and address through StringHelper and the
 * RemoveTrash and NormalizeComa cleanup. The XmlInclude list lets XmlSerializer accept the
 * subclasses wherever this type is declared. Items sort with InitialOrder 100.
 */
using System.Xml.Serialization;

namespace Norrivio.Xsb.Model
{
    /// <summary>
    /// Недвижимое имущество
    /// </summary>
    [XmlInclude(typeof(Квартира))]
    [XmlInclude(typeof(ИноеНедвижимоеИмущество))]
    [XmlInclude(typeof(ЗемельныйУчасток))]
    [XmlInclude(typeof(ЖилойДомИлиДача))]
    [XmlInclude(typeof(ЖилойДом))]
    [XmlInclude(typeof(ДачныйДом))]
    [XmlInclude(typeof(Дача))]
    [XmlInclude(typeof(Гараж))]
    public abstract class НедвижимоеИмущество : Имущество
    {
        private string видНедвижимогоИмуществаField;

        /// <summary>
        /// Its ДляПечати text appears only in НаименованиеИмущества, in parentheses; the other name
        /// getters ignore the address.
        /// </summary>
        private Адрес местонахождениеИмуществаField;

        private string наименованиеНедвижимогоИмуществаField;

        /// <summary>
        /// When true, ПлощадьДляПечати returns a fixed explanation instead of a number, and the
        /// base Наименование and the Гараж, Дача, ДачныйДом and ЖилойДомИлиДача names leave the
        /// area out.
        /// </summary>
        private bool неПредусмотреноУказаниеПлощадиField;

        /// <summary>
        /// Null means no area was given; because the property has IsNullable set, XmlSerializer
        /// writes a null value as an element marked xsi:nil instead of omitting it.
        /// </summary>
        private decimal? площадьField;

        private string поясненияField;

        /// <summary>
        /// Наименование недвижимого имущества без адреса
        /// </summary>
        public string НаименованиеИмуществаБезАдреса
        {
            get
            {
                // Only the name goes through the cleanup; notes and address are not included.
                return this.НаименованиеНедвижимогоИмущества.RemoveTrash().NormalizeComa();
            }
        }

        
        /// <summary>
        /// Наименование недвижимого имущества с пояснениями
        /// </summary>
        public virtual string НаименованиеНедвижимогоИмуществаСПояснением
        {
            get
            {
                // A null name or null notes concatenate as empty strings, so the raw text can
                // start or end with the joining space before cleanup.
                return (this.НаименованиеНедвижимогоИмущества + " " + this.Пояснения).RemoveTrash().NormalizeComa();
            }
        }
        
        /// <summary>
        /// Площадь для печати
        /// </summary>
        public string ПлощадьДляПечати
        {
            get
            {
                // There are three outcomes: with the flag set, the fixed explanation is returned
                // even if an area exists; with no area, an empty string; otherwise the value is
                // given to one decimal place in the current culture, e.g. 45.26 gives "45.3", or
                // "45,3" where a comma is the decimal separator.
                if (!this.НеПредусмотреноУказаниеПлощади)
                {
                    return !this.Площадь.HasValue
                        ? string.Empty
                        : $"{this.Площадь:0.0}";
                }

                return "Для данного вида недвижимого имущества не предусмотрено указание площади";
            }
        }

        /// <inheritdoc />
        public override string Наименование
        {
            get
            {
                // The notes use a " {0}" format, which supplies their separating space. The area,
                // when present and applicable, uses "#0.0", which keeps a leading zero, e.g. 0.5
                // gives "0.5 кв.м.".
                var n = StringHelper.CreateBuilder()
                    .AppendIfNotEmpty(this.НаименованиеНедвижимогоИмущества)
                    .AppendFormatIfNotEmpty(" {0}", this.Пояснения);

                if (this.Площадь.HasValue && !this.НеПредусмотреноУказаниеПлощади)
                {
                    n.AppendIfNotEmpty($"{this.Площадь.Value:#0.0} кв.м.");
                }

                return n.ToString().RemoveTrash();
            }
        }

        /// <inheritdoc />
        public override string НаименованиеИмущества
        {
            get
            {
                // Each part carries its own trailing space or parentheses, and ?. passes null when
                // there is no address. For example, name, notes and address give "name notes
                // (address)" before cleanup.
                return StringHelper.CreateBuilder()
                    .AppendFormatIfNotEmpty("{0} ", this.НаименованиеНедвижимогоИмущества)
                    .AppendFormatIfNotEmpty("{0} ", this.Пояснения)
                    .AppendFormatIfNotEmpty("({0})", this.МестонахождениеИмущества?.ДляПечати)
                    .ToString()
                    .RemoveTrash()
                    .NormalizeComa();
            }
        }

        /// <inheritdoc />
        public override string КатегорияИмущества => "Иное недвижимое имущество";

        /// <remarks/>
        public string ВидНедвижимогоИмущества
        {
            get
            {
                return this.видНедвижимогоИмуществаField;
            }
            set
            {
                // Each setter stores the value first and then raises a notification under the
                // literal property name, which has to be kept in step if a property is renamed.
                this.видНедвижимогоИмуществаField = value;
                this.RaisePropertyChanged("ВидНедвижимогоИмущества");
            }
        }

        /// <remarks/>
        public Адрес МестонахождениеИмущества
        {
            get
            {
                return this.местонахождениеИмуществаField;
            }
            set
            {
                this.местонахождениеИмуществаField = value;
                this.RaisePropertyChanged("МестонахождениеИмущества");
            }
        }

        /// <remarks/>
        public string НаименованиеНедвижимогоИмущества
        {
            get
            {
                return this.наименованиеНедвижимогоИмуществаField;
            }
            set
            {
                this.наименованиеНедвижимогоИмуществаField = value;
                this.RaisePropertyChanged("НаименованиеНедвижимогоИмущества");
            }
        }

        /// <remarks/>
        public bool НеПредусмотреноУказаниеПлощади
        {
            get
            {
                return this.неПредусмотреноУказаниеПлощадиField;
            }
            set
            {
                this.неПредусмотреноУказаниеПлощадиField = value;
                this.RaisePropertyChanged("НеПредусмотреноУказаниеПлощади");
            }
        }

        /// <remarks/>
        [XmlElement(IsNullable = true)]
        public decimal? Площадь
        {
            get
            {
                return this.площадьField;
            }
            set
            {
                this.площадьField = value;
                this.RaisePropertyChanged("Площадь");
            }
        }

        /// <remarks/>
        public string Пояснения
        {
            get
            {
                return this.поясненияField;
            }
            set
            {
                this.поясненияField = value;
                this.RaisePropertyChanged("Пояснения");
            }
        }

        /// <inheritdoc />
        public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg)
        {
            return visitor.Visit(this, arg);
        }

        
        /// <inheritdoc />
        public override int InitialOrder => 100;
    }
}
