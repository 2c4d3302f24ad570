/*
 * Table section of ЦифровыеУтилитарныеПрава items under UtilityDigitalRights, compared by
 * CompareStrategy and constructed only inside this assembly.
 */
using Norrivio.Xsb.Model;
using Norrivio.Xsb.Model.Visitors;

namespace Norrivio.Xsb.Model
{
    public class СекцияЦифровыеУтилитарныеПрава : ComparableSectionCollection<ЦифровыеУтилитарныеПрава>
    {
        internal СекцияЦифровыеУтилитарныеПрава() : base(SectionNumbers.UtilityDigitalRights,
            SectionCategory.Table)
        {
            CompareStrategy = new CompareStrategy<ЦифровыеУтилитарныеПрава>();
        }
    }
}
