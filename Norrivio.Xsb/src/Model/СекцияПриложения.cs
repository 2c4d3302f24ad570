/*
 * Section of Приложение items under Appendix, with Appendix category rather than Table, compared
 * by CompareStrategy.
 */
using Norrivio.Xsb.Model;
using Norrivio.Xsb.Model.Visitors;

namespace Norrivio.Xsb.Model
{
    public class СекцияПриложения : ComparableSectionCollection<Приложение>
    {
        internal СекцияПриложения() : base(SectionNumbers.Appendix, SectionCategory.Appendix)
        {
            CompareStrategy = new CompareStrategy<Приложение>();
        }
    }
}
