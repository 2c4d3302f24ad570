/*
 * Garage kind of real estate: its display name joins the base name, non-blank notes and the
 * printed area with " кв.м.", then runs RemoveTrash. It reports the "Гаражи" category and sends
 * visitors to the garage overload of Visit.
 */
namespace Norrivio.Xsb.Model;

using System.Text;
using Norrivio.Xsb.UtilsImport.Sys;

public class Гараж : НедвижимоеИмущество
{
    /// <inheritdoc />
    public override string Наименование
    {
        get
        {
            var n = new StringBuilder();
            n.Append(this.НаименованиеНедвижимогоИмущества);
            if (!this.Пояснения.IsNullOrWhiteSpace())
                n.Append($" {this.Пояснения}");

            // Area stays out of the name when НеПредусмотреноУказаниеПлощади is set, so the fixed
            // message that ПлощадьДляПечати returns then is never appended.
            if (this.Площадь.HasValue && !this.НеПредусмотреноУказаниеПлощади)
            {
                n.Append($" {this.ПлощадьДляПечати} кв.м.");
            }

            return n.ToString().RemoveTrash();
        }
    }

    /// <inheritdoc />
    public override string КатегорияИмущества => "Гаражи";

    /// <inheritdoc />
    public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg)
    {
        return visitor.Visit(this, arg);
    }
}
