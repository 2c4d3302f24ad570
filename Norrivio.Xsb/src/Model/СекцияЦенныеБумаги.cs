/*
 * Table section of ЦеннаяБумага items under Securities, compared by CompareStrategy and built only
 * inside this assembly.
 */
using System.Xml.Serialization;

using Norrivio.Xsb.Model;
using Norrivio.Xsb.Model.Visitors;

namespace Norrivio.Xsb.Model
{
    public class СекцияЦенныеБумаги : ComparableSectionCollection<ЦеннаяБумага>
    {
        internal СекцияЦенныеБумаги() : base(SectionNumbers.Securities, SectionCategory.Table)
        {
            CompareStrategy = new CompareStrategy<ЦеннаяБумага>();
        }
    }
}
