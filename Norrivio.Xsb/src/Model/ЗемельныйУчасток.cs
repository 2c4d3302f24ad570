/*
 * Land plot kind of real estate: its name joins the base name, non-blank notes and the printed
 * area, then runs RemoveTrash and NormalizeComa. It reports the "Земельные участки" category and
 * dispatches visitors to its own Visit overload.
 */
using System.Xml.Serialization;

namespace Norrivio.Xsb.Model
{
using System.Text;
using Norrivio.Xsb.UtilsImport.Sys;

/// <inheritdoc cref="Имущество" />
/// <summary>
/// Земельный участок
/// </summary>
public class ЗемельныйУчасток : НедвижимоеИмущество
    {
        /// <inheritdoc />
        public override string Наименование
        {
            get
            {
                var n = new StringBuilder();
                n.Append(this.НаименованиеНедвижимогоИмущества);
                if (!Пояснения.IsNullOrWhiteSpace())
                    n.Append($" {Пояснения}");

                if (Площадь.HasValue)
                {
                    n.Append($" {ПлощадьДляПечати} кв.м.");
                }

                // Unlike the house and garage names, this one also runs NormalizeComa after
                // RemoveTrash.
                return n.ToString().RemoveTrash().NormalizeComa();
            }
        }

        /// <inheritdoc />
        public override string КатегорияИмущества => "Земельные участки";
        
        /// <inheritdoc />
        public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg)
        {
            return visitor.Visit(this, arg);
        }
    }
}
