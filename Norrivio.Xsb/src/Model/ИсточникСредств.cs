/*
 * A funding source: any EntityModel as the source plus an optional amount. Its ToString is the
 * text the expense classes join when they list their sources.
 */
using System.Xml.Serialization;
using Norrivio.Xsb.Internal;

namespace Norrivio.Xsb.Model
{
    /// <summary>
    /// Listed for XmlSerializer because Источник is typed EntityModel and may hold a Доход or an
    /// ИсточникСредствБазовый.
    /// </summary>
    [XmlInclude(typeof(Доход))]
    [XmlInclude(typeof(ИсточникСредствБазовый))]
    public class ИсточникСредств : EntityModel
    {
        /// <summary>
        /// Источник.
        /// </summary>
        private EntityModel источникField;

        /// <summary>
        /// Сумма средств.
        /// </summary>
        private decimal? суммаСредствField;

        public override string ToString()
        {
            // There are four cases. Both set gives "source (amount руб.)", a source alone gives
            // its ToString, an amount alone gives "(amount руб.)", and neither gives an empty
            // string.
            if (СуммаСредств != null && Источник != null)
                return $"{Источник} ({СуммаСредств.ToHumanString(2)} руб.)";
            if (Источник != null)
                return Источник.ToString()!;
            if (СуммаСредств != null)
                return "(" + СуммаСредств.ToHumanString(2) + " руб.)";

            return "";
        }

        /// <summary>
        /// Источник.
        /// </summary>
        public EntityModel Источник
        {
            get => источникField;

            set
            {
                источникField = value;
                RaisePropertyChanged("Источник");
            }
        }

        /// <summary>
        /// Сумма средств.
        /// </summary>
        [XmlElement(IsNullable = true)]
        public decimal? СуммаСредств
        {
            get => суммаСредствField;

            set
            {
                суммаСредствField = value;
                RaisePropertyChanged("СуммаСредств");
            }
        }

        public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg) =>
            visitor.Visit(this, arg);
    }
}
