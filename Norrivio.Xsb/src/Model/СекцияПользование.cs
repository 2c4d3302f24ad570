/*
 * Table section of Пользование items under RealEstateInUse, compared by CompareStrategy and built
 * only inside this assembly.
 */
using Norrivio.Xsb.Model;
using Norrivio.Xsb.Model.Visitors;

namespace Norrivio.Xsb.Model
{
    public class СекцияПользование : ComparableSectionCollection<Пользование>
    {
        internal СекцияПользование() : base(SectionNumbers.RealEstateInUse, SectionCategory.Table)
        {
            CompareStrategy = new CompareStrategy<Пользование>();
        }
    }
}
