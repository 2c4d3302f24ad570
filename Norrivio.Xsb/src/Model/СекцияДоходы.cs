/*
 * Table section of Доход items under InfoOnIncome, compared by CompareStrategy and creatable only
 * inside this assembly.
 */
using System.Xml.Serialization;

using Norrivio.Xsb.Model;
using Norrivio.Xsb.Model.Visitors;

namespace Norrivio.Xsb.Model
{
    public class СекцияДоходы : ComparableSectionCollection<Доход>
    {
        internal СекцияДоходы() : base(SectionNumbers.InfoOnIncome, SectionCategory.Table)
        {
            CompareStrategy = new CompareStrategy<Доход>();
        }
    }
}
