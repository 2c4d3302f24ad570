/*
 * Table section of СрочноеОбязательство items under UrgentObligations, compared by CompareStrategy
 * and built only inside this assembly.
 */
using System.Xml.Serialization;
using Norrivio.Xsb.Model.Visitors;

namespace Norrivio.Xsb.Model
{
    public class СекцияСрочныеОбязательства : ComparableSectionCollection<СрочноеОбязательство>
    {
        internal СекцияСрочныеОбязательства() : base(SectionNumbers.UrgentObligations, SectionCategory.Table)
        {
            CompareStrategy = new CompareStrategy<СрочноеОбязательство>();
        }
    }
}
