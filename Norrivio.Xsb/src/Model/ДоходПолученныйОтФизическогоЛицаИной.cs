/*
 * Other income received from an individual, kept as four nullable values: notes, a name, a birth
 * date and a free-text category. Each setter raises a change notification under the property's
 * name. КатегорияДохода returns the free-text category, and СведениеОДоходе joins category, notes,
 * name and date into one line.
 */
using Norrivio.Xsb.Internal;
using Norrivio.Xsb.UtilsImport.Sys;
using System;
using System.Dynamic;
using System.Linq;
using System.Xml.Serialization;
#nullable enable

namespace Norrivio.Xsb.Model
{
    public class ДоходПолученныйОтФизическогоЛицаИной : ДоходИнойБазовый
    {
        /// <summary>
        /// Пояснения.
        /// </summary>
        private string? поясненияField;

        /// <summary>
        /// Дата рождения.
        /// </summary>
        private DateTime? датаРожденияField;

        /// <summary>
        /// Имя.
        /// </summary>
        private string? имяField;

        /// <summary>
        /// Иная категория дохода.
        /// </summary>
        private string? инаяКатегорияДоходаField;

        public override ВидыИныхДоходов ВидИногоДохода => ВидыИныхДоходов.ИнойДоходПолученныйОтФизическогоЛица;

        /// <summary>
        /// Returns the free-text category unchanged. The ! only silences the nullable warning, so
        /// an unset category yields null.
        /// </summary>
        public override string КатегорияДохода => ИнаяКатегорияДохода!;

        public override ВидыДоходов ВидДохода => ВидыДоходов.ИнойДоход;

        public override string СведениеОДоходе
        {
            get
            {
                // The text is assembled as the category, then ", notes" if notes are not empty,
                // then a bracketed name and date part. For example, category A, notes B, name C
                // and no date give "A, B (C)" before RemoveTrash.
                var builder = StringHelper.CreateBuilder().Append(КатегорияДохода);

                StringHelper.AppendFormatIfNotEmpty(builder, ", {0}", Пояснения);

                // The bracket part is written only if a name is present, or if the date is set and
                // later than DateTime.MinValue, so a default date counts as missing.
                if (!Имя.IsNullOrWhiteSpace() ||
                    ДатаРождения is { } someDate && someDate > DateTime.MinValue)
                {
                    builder.Append(" (");
                    StringHelper.AppendIfNotEmpty(builder, Имя);
                    // The same date test is repeated here so a name without a valid date gets no
                    // date text. The date text passed in is built before AppendIf evaluates its
                    // condition.
                    StringHelper.AppendIf(builder,
                        () => ДатаРождения is { } someDate && someDate > DateTime.MinValue,
                        " " + ДатаРождения.ToHumanString() + " г.");
                    builder.Append(")");
                }

                return builder.ToString().RemoveTrash();
            }
        }

        /// <summary>
        /// Пояснения.
        /// </summary>
        public string? Пояснения
        {
            get => поясненияField;

            set
            {
                поясненияField = value;
                RaisePropertyChanged("Пояснения");
            }
        }

        /// <summary>
        /// Дата рождения.
        /// </summary>
        [XmlElement(DataType = "date", IsNullable = true)]
        public DateTime? ДатаРождения
        {
            get => датаРожденияField;

            set
            {
                датаРожденияField = value;
                RaisePropertyChanged("ДатаРождения");
            }
        }

        /// <summary>
        /// Имя.
        /// </summary>
        public string? Имя
        {
            get => имяField;

            set
            {
                имяField = value;
                RaisePropertyChanged("Имя");
            }
        }

        /// <summary>
        /// Иная категория дохода.
        /// </summary>
        public string? ИнаяКатегорияДохода
        {
            get => инаяКатегорияДоходаField;

            set
            {
                инаяКатегорияДоходаField = value;
                RaisePropertyChanged("ИнаяКатегорияДохода");
            }
        }

        public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg) =>
            visitor.Visit(this, arg);
    }
}
