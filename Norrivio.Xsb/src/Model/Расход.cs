/*
 * Base expense model with a category text and an optional deal amount, both raising change
 * notifications. Its virtual Наименование is overridden by subclasses to name the acquired item.
 * Six subclasses are listed so XmlSerializer can round-trip them through this base type.
 */
using System.Xml.Serialization;
using Norrivio.Xsb.Internal;

namespace Norrivio.Xsb.Model
{
    [XmlInclude(typeof(РасходНаПриобретениеЗемельногоУчастка))]
    [XmlInclude(typeof(РасходНаПриобретениеИногоНедвижимогоИмущества))]
    [XmlInclude(typeof(РасходНаПриобретениеТранспортногоСредства))]
    [XmlInclude(typeof(РасходНаПриобретениеЦенныхБумаг))]
    [XmlInclude(typeof(РасходНаПриобретениеЦифровогоФинансовогоАктива))]
    [XmlInclude(typeof(РасходНаПриобретениеЦифровойВалюты))]
    public class Расход : EntityModel
    {
        /// <summary>
        /// Категория.
        /// </summary>
        private string категорияField;

        /// <summary>
        /// Сумма сделки.
        /// </summary>
        private decimal? суммаСделкиField;

        /// <summary>
        /// Returned only when a subclass does not override Наименование, for example for a plain
        /// Расход.
        /// </summary>
        public virtual string Наименование => "Не удалось определить категорию!";

        public string СуммаСделкиДляПечати
        {
            get
            {
                // A missing amount prints as an empty string. Otherwise the amount goes through
                // ToHumanString(2).
                if (СуммаСделки == null)
                {
                    return string.Empty;
                }

                return СуммаСделки.ToHumanString(2);
            }
        }

        /// <summary>
        /// Категория.
        /// </summary>
        public string Категория
        {
            get => категорияField;

            set
            {
                категорияField = value;
                RaisePropertyChanged("Категория");
            }
        }

        /// <summary>
        /// Сумма сделки.
        /// </summary>
        [XmlElement(IsNullable = true)]
        public decimal? СуммаСделки
        {
            get => суммаСделкиField;

            set
            {
                суммаСделкиField = value;
                RaisePropertyChanged("СуммаСделки");
            }
        }

        /// <summary>
        /// Each subclass overrides Accept so the visitor receives the most specific Visit overload.
        /// </summary>
        public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg) =>
            visitor.Visit(this, arg);
    }
}
