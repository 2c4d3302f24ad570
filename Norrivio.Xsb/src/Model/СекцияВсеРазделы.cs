/*
 * Aggregate section that wraps other sections in HierarchicalSection. ChangesCount sums the counts
 * of wrapped sections that implement IComparableSection and counts every other section as zero.
 * Merge leaves this collection unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using Norrivio.Xsb.UtilsImport.Collections;
using Norrivio.Xsb.Model.Visitors;

namespace Norrivio.Xsb.Model
{
    public class СекцияВсеРазделы : ComparableSectionCollection<IHierarchicalSection<ISection>>
    {
        internal СекцияВсеРазделы() : base(SectionNumbers.AllSections, SectionCategory.Aggregate)
        { }

        public override int ChangesCount
        {
            get
            {
                int change = 0;
                
                foreach (IHierarchicalSection<ISection> item in this)
                {
                    change += (item.Section as IComparableSection)?.ChangesCount ?? 0;
                }
            
                return change;
            }
        }

        protected override void Merge(ISectionCollection<IHierarchicalSection<ISection>> other)
        {
        }

        public void AddSections(IEnumerable<ISection> sections)
        {
            this.AddRange(sections.Select(p => new HierarchicalSection(p)));
        }
    }
}
