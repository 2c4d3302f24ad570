/*
 * Composes the printed name of a residential property from its base property name, optional
 * explanations and area, and routes visitors to the overload for this type.
 */
using System.Text;
using Norrivio.Xsb.UtilsImport.Sys;

namespace Norrivio.Xsb.Model;
public class ЖилойДом : НедвижимоеИмущество
    {
        public override string Наименование
        {
            get
            {
                var sb = new StringBuilder();
                sb.Append(this.НаименованиеНедвижимогоИмущества);
                // Blank or whitespace explanations are skipped so no stray space is added.
                if (!Пояснения.IsNullOrWhiteSpace())
                    sb.Append($" {Пояснения}");

                // The area is printed when it has a value, unless
                // НеПредусмотреноУказаниеПлощади is set.
                if (Площадь.HasValue && !НеПредусмотреноУказаниеПлощади)
                {
                    sb.Append($" {ПлощадьДляПечати} кв.м.");
                }
                
                return sb.ToString().RemoveTrash();
            }
        }

        /// <inheritdoc />
        public override string КатегорияИмущества => "Жилые дома, дачи";


        /// <inheritdoc />
        public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg)
        {
            // Passing this statically typed instance selects the visitor overload for this class.
            return visitor.Visit(this, arg);
        }
    }
