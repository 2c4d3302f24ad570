/*
 * Table section of Собственность items under RealEstate, using CompareStrategy; its constructor is
 * internal to this assembly.
 */
using System.Xml.Serialization;

using Norrivio.Xsb.Model;
using Norrivio.Xsb.Model.Visitors;

namespace Norrivio.Xsb.Model
{
    public class СекцияНедвижимость : ComparableSectionCollection<Собственность>
    {
        internal СекцияНедвижимость() : base(SectionNumbers.RealEstate, SectionCategory.Table)
        {
            CompareStrategy = new CompareStrategy<Собственность>();
        }
    }
}
