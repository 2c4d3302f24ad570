/*
 * Table section of ЦифровыеАктивы items under DigitalAssets, compared by CompareStrategy and built
 * internally.
 */
using Norrivio.Xsb.Model;
using Norrivio.Xsb.Model.Visitors;

namespace Norrivio.Xsb.Model
{
    public class СекцияЦифровыеАктивы : ComparableSectionCollection<ЦифровыеАктивы>
    {
        internal СекцияЦифровыеАктивы() : base(SectionNumbers.DigitalAssets, SectionCategory.Table)
        {
            CompareStrategy = new CompareStrategy<ЦифровыеАктивы>();
        }
    }
}
