/*
 * Table section of Расход items under InfoOnExpenses that keeps the Справка passed at
 * construction, compared by CompareStrategy.
 */
using Norrivio.Xsb.Model;
using Norrivio.Xsb.Model.Visitors;

namespace Norrivio.Xsb.Model
{
    public class СекцияРасходы : ComparableSectionCollection<Расход>
    {
        public Справка Справка { get; }

        internal СекцияРасходы(Справка справка) : base(SectionNumbers.InfoOnExpenses, SectionCategory.Table)
        {
            this.Справка = справка;
            CompareStrategy = new CompareStrategy<Расход>();
        }
        
    }
}
