/*
 * Table section of УчастиеВКоммерческихОрганизацияхИФондах items under the Stocks number, compared
 * by CompareStrategy and constructed only inside this assembly.
 */
using System.Xml.Serialization;

using Norrivio.Xsb.Model;
using Norrivio.Xsb.Model.Visitors;

namespace Norrivio.Xsb.Model
{
    public class СекцияУчастиеВКоммерческихОрганизацияхИФондах : ComparableSectionCollection<УчастиеВКоммерческихОрганизацияхИФондах>
    {
        internal СекцияУчастиеВКоммерческихОрганизацияхИФондах() : base(SectionNumbers.Stocks, SectionCategory.Table)
        {
            CompareStrategy = new CompareStrategy<УчастиеВКоммерческихОрганизацияхИФондах>();
        }
    }
}
