/*
 * Table section of Счет items under Accounts, compared by CompareStrategy and created only inside
 * this assembly.
 */
using System.Xml.Serialization;

using Norrivio.Xsb.Model;
using Norrivio.Xsb.Model.Visitors;

namespace Norrivio.Xsb.Model
{
    public class СекцияСчета : ComparableSectionCollection<Счет>
    {
        internal СекцияСчета() : base(SectionNumbers.Accounts, SectionCategory.Table)
        {
            CompareStrategy = new CompareStrategy<Счет>();
        }
    }
}
