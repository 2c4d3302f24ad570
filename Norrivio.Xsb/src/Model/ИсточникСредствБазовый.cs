/*
 * String-only funding source in which both the source and the amount are free text with change
 * notifications. It can stand as the Источник of an ИсточникСредств.
 */
namespace Norrivio.Xsb.Model
{
    public class ИсточникСредствБазовый : EntityModel
    {
        /// <summary>
        /// Источник.
        /// </summary>
        private string источникField;

        /// <summary>
        /// Сумма средств.
        /// </summary>
        private string суммаСредствField;

        public override string ToString()
        {
            // Returns Источник as stored, including null. The amount never appears in this text.
            return Источник;
        }

        /// <summary>
        /// Источник.
        /// </summary>
        public string Источник
        {
            get => источникField;

            set
            {
                источникField = value;
                // Because the notification uses the literal property name, renaming the property
                // means this string must change too.
                RaisePropertyChanged("Источник");
            }
        }

        /// <summary>
        /// Сумма средств.
        /// </summary>
        public string СуммаСредств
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
