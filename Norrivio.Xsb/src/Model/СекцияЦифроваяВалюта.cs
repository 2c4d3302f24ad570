/*
 * Table section of ЦифроваяВалюта items under DigitalCurrency, compared by CompareStrategy and
 * built only inside this assembly.
 */
using System.Xml.Serialization;

using Norrivio.Xsb.Model;
using Norrivio.Xsb.Model.Visitors;

namespace Norrivio.Xsb.Model
{
    public class СекцияЦифроваяВалюта : ComparableSectionCollection<ЦифроваяВалюта>
    {
        internal СекцияЦифроваяВалюта() : base(SectionNumbers.DigitalCurrency, SectionCategory.Table)
        {
            CompareStrategy = new CompareStrategy<ЦифроваяВалюта>();
        }
    }
}
