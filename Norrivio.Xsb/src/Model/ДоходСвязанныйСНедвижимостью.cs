/*
 * Abstract base for other incomes tied to a piece of real estate. It stores the address, a name,
 * the area, notes and an ownership record, and each setter raises a change notification. ВидДохода
 * is sealed to ИнойДоход for every subclass. From these values it derives three printed texts: the
 * area alone, a description without the address, and the full СведениеОДоходе. The eight concrete
 * kinds are listed so XmlSerializer can read and write them through this base type.
 */
using System;
using System.Dynamic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Norrivio.Xsb.UtilsImport.Sys;

namespace Norrivio.Xsb.Model
{
    /// <summary>
    /// A new real-estate income kind must be added to this list, or XmlSerializer will not accept
    /// it where the declared type is this base.
    /// </summary>
    [XmlInclude(typeof(ДоходПолученныйОтПродажиГаража))]
    [XmlInclude(typeof(ДоходПолученныйОтПродажиЖилогоДома))]
    [XmlInclude(typeof(ДоходПолученныйОтПродажиЖилогоДомаСУчастком))]
    [XmlInclude(typeof(ДоходПолученныйОтПродажиЗемельногоУчастка))]
    [XmlInclude(typeof(ДоходПолученныйОтПродажиИногоНедвижимогоИмущества))]
    [XmlInclude(typeof(ДоходПолученныйОтПродажиКвартиры))]
    [XmlInclude(typeof(ДоходПолученныйОтСдачиКвартирыВАренду))]
    [XmlInclude(typeof(ДоходПолученныйОтСдачиНедвижимогоИмуществаВАренду))]
    public abstract class ДоходСвязанныйСНедвижимостью : ДоходИнойБазовый
    {
        /// <summary>
        /// Место нахождения имущества.
        /// </summary>
        private Адрес местонахождениеИмуществаField;

        /// <summary>
        /// Наименование.
        /// </summary>
        private string наименованиеНедвижимогоИмуществаField;

        /// <summary>
        /// Площадь.
        /// </summary>
        private decimal? площадьField;

        /// <summary>
        /// Пояснения.
        /// </summary>
        private string поясненияField;

        /// <summary>
        /// Собственность.
        /// </summary>
        private Собственность собственностьField;

        /// <summary>
        /// Площадь для печати.
        /// </summary>
        public string ПлощадьДляПечати
        {
            get
            {
                // A null area prints as an empty string. Otherwise the area gets one decimal place
                // in the current culture plus " кв.м", so 45.27 gives "45.3 кв.м" where the
                // separator is a dot.
                if (Площадь == null)
                {
                    return string.Empty;
                }

                return $"{Площадь:0.0} кв.м";
            }
        }

        /// <summary>
        /// Builds the category, then a bracketed part holding the property name and the notes, then
        /// ", " plus the ownership print text. The name falls back to the ownership's property name
        /// only when the own name is null, because ?? tests for null only, so an empty string stops
        /// the fallback.
        /// </summary>
        public virtual string СведенияОДоходеБезАдреса =>
            StringHelper.CreateBuilder()
                .Append(КатегорияДохода)
                .BeginOptional(" (", ")")
                    .AppendIfNotEmpty(НаименованиеНедвижимогоИмущества ??
                                      Собственность?.Имущество?.As<НедвижимоеИмущество>()?.НаименованиеНедвижимогоИмущества)
                    .AppendFormatIfNotEmpty(" {0}", Пояснения)
                .EndOptional()
                .AppendFormatIfNotEmpty(", {0}", Собственность?.ВидСобственностиДляПечати)
                .ToString();


        /// <summary>
        /// Вид дохода.
        /// </summary>
        public sealed override ВидыДоходов ВидДохода => ВидыДоходов.ИнойДоход;

        public override string СведениеОДоходе
        {
            get
            {
                // Ownership is printed only for kinds that start with one of these four texts,
                // compared case-insensitively. For example, "Общая долевая, 1/2" is printed, and
                // any other kind is left out.
                string[] needPrint =
                    {"Общая долевая", "Общая совместная", "Долевая", "Совместная"};
                StringComparison cmp = StringComparison.InvariantCultureIgnoreCase;

                // Unlike СведенияОДоходеБезАдреса, this text includes the address. It adds the
                // area only when the area has a value, for example "…, 45.3 кв.м".
                var builder = new StringBuilder();
                builder.Append(КатегорияДохода);
                builder.AppendFormatIfNotEmpty(" ({0})", НаименованиеНедвижимогоИмущества);
                builder.AppendFormatIfNotEmpty(", {0}", Пояснения);
                builder.AppendFormatIfNotEmpty(", {0}", МестонахождениеИмущества?.ДляПечати);
                // Собственность is checked before the lambda and ВидСобственности is checked for
                // null inside it, so a missing ownership or kind simply skips this part.
                if (Собственность != null &&
                    needPrint.Any(x => Собственность.ВидСобственности != null &&
                                       Собственность.ВидСобственности.StartsWith(x, cmp)))
                {
                    builder.Append($", Собственность: {Собственность.ВидСобственностиДляПечати}");
                }

                if (Площадь.HasValue)
                {
                    builder.Append($", {ПлощадьДляПечати}");
                }

                return builder.ToString();
            }
        }

        /// <summary>
        /// Место нахождения имущества.
        /// </summary>
        public Адрес МестонахождениеИмущества
        {
            get => местонахождениеИмуществаField;

            set
            {
                местонахождениеИмуществаField = value;
                RaisePropertyChanged("МестонахождениеИмущества");
            }
        }

        /// <summary>
        /// Наименование.
        /// </summary>
        public string НаименованиеНедвижимогоИмущества
        {
            get => наименованиеНедвижимогоИмуществаField;

            set
            {
                наименованиеНедвижимогоИмуществаField = value;
                RaisePropertyChanged("НаименованиеНедвижимогоИмущества");
            }
        }

        /// <summary>
        /// Площадь.
        /// </summary>
        [XmlElement(IsNullable = true)]
        public decimal? Площадь
        {
            get => площадьField;

            set
            {
                площадьField = value;
                RaisePropertyChanged("Площадь");
            }
        }

        /// <summary>
        /// Пояснения.
        /// </summary>
        public string Пояснения
        {
            get => поясненияField;

            set
            {
                поясненияField = value;
                RaisePropertyChanged("Пояснения");
            }
        }

        /// <summary>
        /// Собственность.
        /// </summary>
        public Собственность Собственность
        {
            get => собственностьField;

            set
            {
                собственностьField = value;
                RaisePropertyChanged("Собственность");
            }
        }

        public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg) =>
            visitor.Visit(this, arg);
    }
}
