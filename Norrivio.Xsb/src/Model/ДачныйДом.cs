/*
 * Country-house building kind of real estate: its name joins the base name, notes and the area
 * when it is given and applicable, and visitors reach its own Visit overload. It does not override
 * КатегорияИмущества, so it reports the inherited "Иное недвижимое имущество" category rather than
 * the house and dacha one.
 */
using System.Xml.Serialization;

namespace Norrivio.Xsb.Model
{
    using System.Text;

    /// <summary>
    /// Дачный дом
    /// </summary>
    public class ДачныйДом : НедвижимоеИмущество
    {
        /// <inheritdoc />
        public override string Наименование
        {
            get
            {
                var n = new StringBuilder();
                n.Append(НаименованиеНедвижимогоИмущества);
                n.AppendIfNotEmpty(" " + Пояснения);
                if (Площадь.HasValue && !НеПредусмотреноУказаниеПлощади)
                {
                    n.Append($" {ПлощадьДляПечати} кв.м.");
                }

                return n.ToString();
            }
        }

        /// <inheritdoc />
        public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg)
        {
            return visitor.Visit(this, arg);
        }
    }
}
