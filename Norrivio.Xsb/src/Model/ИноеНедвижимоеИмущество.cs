/*
 * Other real estate item: builds its name through StringHelper's fluent builder and RemoveTrash,
 * reports the "Иное недвижимое имущество" category and sorts with InitialOrder 700 instead of the
 * base 100.
 */
using System.Xml.Serialization;

namespace Norrivio.Xsb.Model
{
    /// <summary>
    /// Иное недвижимое имущество
    /// </summary>
    public class ИноеНедвижимоеИмущество : НедвижимоеИмущество
    {
        /// <inheritdoc />
        public override string Наименование
        {
            get
            {
                // The area text passed to AppendIf is concatenated before the call, so
                // ПлощадьДляПечати runs even when Площадь is null; only the lambda decides whether
                // that text is appended.
                return StringHelper.CreateBuilder()
                .AppendIfNotEmpty(this.НаименованиеНедвижимогоИмущества)
                .AppendIfNotEmpty(" " + Пояснения)
                .AppendIf(() => Площадь.HasValue, " " + ПлощадьДляПечати + " кв.м.")
                .ToString()
                .RemoveTrash();
            }
        }

        /// <inheritdoc />
        public override string КатегорияИмущества => "Иное недвижимое имущество";

        /// <inheritdoc />
        public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg)
        {
            return visitor.Visit(this, arg);
        }
        
        /// <inheritdoc />
        public override int InitialOrder => 700;
    }
}
