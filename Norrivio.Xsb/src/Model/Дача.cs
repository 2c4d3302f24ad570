/*
 * Country-house kind of real estate: builds its display name from the base name, notes and printed
 * area, reports the shared "Жилые дома, дачи" category and dispatches visitors to its own Visit
 * overload.
 */
using System.Text;
using System.Xml.Serialization;

namespace Norrivio.Xsb.Model
{
    /// <summary>
    /// Дача
    /// </summary>
    public class Дача : НедвижимоеИмущество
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

                // The built string is returned as is, without the RemoveTrash pass that Гараж and
                // ЖилойДомИлиДача apply to the same parts.
                return n.ToString();
            }
        }

        /// <inheritdoc />
        public override string КатегорияИмущества => "Жилые дома, дачи";
        
        /// <inheritdoc />
        public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg)
        {
            return visitor.Visit(this, arg);
        }
    }
}
