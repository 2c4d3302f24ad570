/*
 * Table section of Собственность items, like СекцияНедвижимость but under the Vehicles number,
 * compared by CompareStrategy.
 */
using System.Xml.Serialization;

using Norrivio.Xsb.Model;
using Norrivio.Xsb.Model.Visitors;

namespace Norrivio.Xsb.Model
{
    public class СекцияТранспортныеСредства : ComparableSectionCollection<Собственность>
    {
        internal СекцияТранспортныеСредства() : base(SectionNumbers.Vehicles, SectionCategory.Table)
        {
            CompareStrategy = new CompareStrategy<Собственность>();
        }
    }
}
