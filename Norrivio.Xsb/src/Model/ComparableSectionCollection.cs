/*
 * Section collection that can also show a comparison against another collection through a
 * pluggable compare strategy. LoadCompareCollection hands both collections and their captions to
 * the strategy. ChangesCount adds up the strategy's two difference sets, and GetItems switches
 * between the collection itself and the strategy's result.
 */
using System.Collections;
using Norrivio.Xsb.Model.Visitors;

namespace Norrivio.Xsb.Model;

public class ComparableSectionCollection<T> : SectionCollection<T>, IComparableSection<T>, IComparableSection
{
    private ICompareStrategy<T>? _compareStrategy;

    public ComparableSectionCollection(SectionNumbers sectionNumber, SectionCategory category) : base(sectionNumber,
        category)
    {
    }

    /// <inheritdoc />
    public virtual int ChangesCount
    {
        get
        {
            var result = 0;
            if (CompareStrategy != null)
            {
                // Example: 3 items only in the first section and 2 only in the second give 5; with
                // no strategy the count is 0.
                if (CompareStrategy.Section1Except != null) result += CompareStrategy.Section1Except.Count;
                if (CompareStrategy.Section2Except != null) result += CompareStrategy.Section2Except.Count;
            }

            return result;
        }
    }

    public void LoadCompareCollection(ISectionCollection<T> compareSection, string mainSectionCaption,
        string compareSectionCaption)
    {
        CompareStrategy?.Load(this, compareSection, mainSectionCaption, compareSectionCaption);
    }

    /// <inheritdoc />
    public ICompareStrategy<T>? CompareStrategy
    {
        get => _compareStrategy;
        set => _compareStrategy = value;
    }

    /// <inheritdoc />
    public IEnumerable GetItems(bool isCompareMode)
    {
        if (!isCompareMode) return this;
        // Compare mode expects CompareStrategy to be set.
        return CompareStrategy!.ResultCollection;
    }
}
