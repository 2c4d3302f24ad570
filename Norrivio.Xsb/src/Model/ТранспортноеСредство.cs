/*
 * Vehicle property item: it stores type, name, brand, model, release year, registration place and
 * number, and ownership kind, and builds three printed names from them.
 * НаименованиеИМаркаТранспортногоСредстваДляПечати is the core; Наименование extends it with the
 * registration place, and НаименованиеДляОтчета prefixes the vehicle type instead of adding the
 * year. Its ВидИмущества and ВидАктива auto-properties hide the notifying ones on Имущество, so
 * code holding an Имущество reference reads and writes the base fields instead. The item sorts
 * with InitialOrder 200.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using Norrivio.Xsb.Utils;

namespace Norrivio.Xsb.Model
{
    /// <summary>
    /// Транспортное средство
    /// </summary>
    public class ТранспортноеСредство : Имущество
    {
        /// <summary>
        /// Ownership kind stored on the vehicle itself, independent of the ВидСобственности of any
        /// Собственность record.
        /// </summary>
        private string видСобственностиField;

        private string видТранспортногоСредстваField;

        /// <summary>
        /// A nullable year; IsNullable makes XmlSerializer write a missing year as an element
        /// marked xsi:nil, and the print getter then passes null to the year part through
        /// ?.ToString().
        /// </summary>
        private uint? годВыпускаField;

        private string маркаТранспортногоСредстваField;

        private string местоРегистрацииField;

        private string регистрационныйНомерField;

        private string модельТранспортногоСредстваField;

        private string наименованиеТранспортногоСредстваField;

        /// <summary>
        /// Наименование для отчета
        /// </summary>
        public string НаименованиеДляОтчета
        {
            get
            {
                // The vehicle type goes through FromCamleCaseToNormal before it is prepended. The
                // other parts use the two-argument AppendIfNotEmpty with a " " separator, and
                // neither the year nor the registration place is included.
                var n = StringHelper.CreateBuilder()
                    .AppendIfNotEmpty(this.ВидТранспортногоСредства.FromCamleCaseToNormal())
                    .AppendIfNotEmpty(" ", НаименованиеТранспортногоСредства)
                    .AppendIfNotEmpty(" ", this.МаркаТранспортногоСредства)
                    .AppendIfNotEmpty(" ", this.МодельТранспортногоСредства);

                return n.ToString().RemoveTrash().NormalizeComa();
            }
        }

        /// <summary>
        /// Наименование и марка транспортного средства для печати
        /// </summary>
        public string НаименованиеИМаркаТранспортногоСредстваДляПечати
        {
            get
            {
                // Name, brand and model are separated by spaces, and the year is added after ", "
                // as "{0} г.", e.g. name, brand, model and year N give "name brand model, N г.".
                var n = StringHelper.CreateBuilder()
                    .AppendIfNotEmpty(НаименованиеТранспортногоСредства)
                    .AppendIfNotEmpty(" ", this.МаркаТранспортногоСредства)
                    .AppendIfNotEmpty(" ", this.МодельТранспортногоСредства)
                    .AppendFormatIfNotEmpty(", ", "{0} г.", this.ГодВыпуска?.ToString());

                return n.ToString().RemoveTrash().NormalizeComa();
            }
        }

        /// <summary>
        /// Вид имущества
        /// </summary>
        public string ВидИмущества { get; set; }
        
        /// <summary>
        /// Вид актива
        /// </summary>
        public string ВидАктива { get; set; }

        /// <inheritdoc />
        public override string Наименование
        {
            get
            {
                // The year part ends with "г." and the place format starts with ".", which yields
                // "г.. Место регистрации". The Replace collapses that to "г. Место регистрации"
                // before RemoveTrash and NormalizeComa run.
                return StringHelper.CreateBuilder()
                    .Append(this.НаименованиеИМаркаТранспортногоСредстваДляПечати)
                    .AppendFormatIfNotEmpty(". Место регистрации: {0}", this.МестоРегистрации)
                    .ToString()
                    .Replace(" г..", " г.")
                    .RemoveTrash()
                    .NormalizeComa();
            }
        }

        /// <remarks/>
        public string ВидСобственности
        {
            get
            {
                return this.видСобственностиField;
            }
            set
            {
                // Like every setter in this class, it stores the value and then raises a
                // notification with the literal property name.
                this.видСобственностиField = value;
                this.RaisePropertyChanged("ВидСобственности");
            }
        }

        /// <remarks/>
        public string ВидТранспортногоСредства
        {
            get
            {
                return this.видТранспортногоСредстваField;
            }
            set
            {
                this.видТранспортногоСредстваField = value;
                this.RaisePropertyChanged("ВидТранспортногоСредства");
            }
        }

        /// <remarks/>
        [XmlElement(IsNullable = true)]
        public uint? ГодВыпуска
        {
            get
            {
                return this.годВыпускаField;
            }
            set
            {
                this.годВыпускаField = value;
                this.RaisePropertyChanged("ГодВыпуска");
            }
        }

        /// <remarks/>
        public string МаркаТранспортногоСредства
        {
            get
            {
                return this.маркаТранспортногоСредстваField;
            }
            set
            {
                this.маркаТранспортногоСредстваField = value;
                this.RaisePropertyChanged("МаркаТранспортногоСредства");
            }
        }

        /// <remarks/>
        public string МестоРегистрации
        {
            get
            {
                return this.местоРегистрацииField;
            }
            set
            {
                this.местоРегистрацииField = value;
                this.RaisePropertyChanged("МестоРегистрации");
            }
        }

        /// <remarks/>
        public string РегистрационныйНомер
        {
            get
            {
                return this.регистрационныйНомерField;
            }
            set
            {
                this.регистрационныйНомерField = value;
                this.RaisePropertyChanged("РегистрационныйНомер");
            }
        }

        /// <remarks/>
        public string МодельТранспортногоСредства
        {
            get
            {
                return this.модельТранспортногоСредстваField;
            }
            set
            {
                this.модельТранспортногоСредстваField = value;
                this.RaisePropertyChanged("МодельТранспортногоСредства");
            }
        }

        /// <remarks/>
        public string НаименованиеТранспортногоСредства
        {
            get
            {
                return this.наименованиеТранспортногоСредстваField;
            }
            set
            {
                this.наименованиеТранспортногоСредстваField = value;
                this.RaisePropertyChanged("НаименованиеТранспортногоСредства");
            }
        }

        /// <inheritdoc />
        public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg)
        {
            return visitor.Visit(this, arg);
        }

        /// <inheritdoc />
        public override int InitialOrder => 200;
    }
}
