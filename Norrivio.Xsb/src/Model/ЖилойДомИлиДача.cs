/*
 * Residential house or dacha kind of real estate: its display name is the base name, the notes
 * through a " {0}" format and the area when given and applicable, cleaned by RemoveTrash. It
 * shares the "Жилые дома, дачи" category with Дача.
 */
using System.Text;

namespace Norrivio.Xsb.Model
{
    /// <summary>
    /// Жилой дом, дача
    /// </summary>
    public class ЖилойДомИлиДача : НедвижимоеИмущество
    {
        /// <inheritdoc />
        public override string Наименование
        {
            get
            {
                StringBuilder n = new StringBuilder();
                n.Append(this.НаименованиеНедвижимогоИмущества);
                n.AppendFormatIfNotEmpty(" {0}", this.Пояснения);
                // Both an area value and a cleared not-applicable flag are needed; otherwise the
                // name ends after the notes.
                if (Площадь.HasValue && !НеПредусмотреноУказаниеПлощади)
                {
                    n.Append($" {ПлощадьДляПечати} кв.м.");
                }

                return n.ToString().RemoveTrash();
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
