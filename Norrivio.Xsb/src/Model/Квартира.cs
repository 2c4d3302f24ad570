/*
 * Apartment kind of real estate: the constructor presets the base name, while the display name is
 * built from ВидНедвижимогоИмущества, non-blank notes and the printed area. The category is
 * "Квартиры".
 */
namespace Norrivio.Xsb.Model
{
    using System.Text;
    using Norrivio.Xsb.UtilsImport.Sys;

    /// <summary>
    /// Квартира
    /// </summary>
    public class Квартира : НедвижимоеИмущество
    {
        /// <inheritdoc />
        public Квартира()
        {
            // Assigned through the setter, so a change notification is raised during construction;
            // XmlSerializer creates objects through this constructor, so values read from XML then
            // overwrite this default.
            this.НаименованиеНедвижимогоИмущества = "Квартира"; 
        }
        /// <inheritdoc />
        public override string Наименование
        {
            get
            {
                var n = new StringBuilder();
                // Starts from ВидНедвижимогоИмущества, not the preset
                // НаименованиеНедвижимогоИмущества, so the constructor's default does not appear
                // in Наименование.
                n.Append(ВидНедвижимогоИмущества);
                if (!Пояснения.IsNullOrWhiteSpace())
                    n.Append($" {Пояснения}");

                if (Площадь.HasValue)
                {
                    n.Append($" {ПлощадьДляПечати} кв.м.");
                }
                return n.ToString();
            }
        }

        /// <inheritdoc />
        public override string КатегорияИмущества => "Квартиры";

        /// <inheritdoc />
        public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg)
        {
            return visitor.Visit(this, arg);
        }
    }
}
