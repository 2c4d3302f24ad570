/*
 * Table section of Подарок items under RoyaltyFreeTransactions, compared by CompareStrategy and
 * built only inside this assembly.
 */
using System.Xml.Serialization;

using Norrivio.Xsb.Model;
using Norrivio.Xsb.Model.Visitors;

namespace Norrivio.Xsb.Model
{
    public class СекцияПодарки : ComparableSectionCollection<Подарок>
    {
        internal СекцияПодарки() : base(SectionNumbers.RoyaltyFreeTransactions, SectionCategory.Table)
        {
            CompareStrategy = new CompareStrategy<Подарок>();
        }
    }
}
