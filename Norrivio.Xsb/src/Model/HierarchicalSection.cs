/*
 * Wrapper that presents one section as a hierarchy node. It takes the wrapped section's number,
 * uses SectionCategory.None, and exposes the section as the single child in SectionsSource,
 * forwarding Merge and Dispose to it.
 */
namespace Norrivio.Xsb.Model;

public sealed class HierarchicalSection : BaseSection, IHierarchicalSection<ISection>
{
    public HierarchicalSection(ISection section) : base(section.SectionNumber, SectionCategory.None)
    {
        Section = section;
        SectionsSource = new List<ISection> { Section };
    }

    /// <inheritdoc />
    public override void Merge(ISection other)
    {
        Section.Merge(other);
    }

    /// <inheritdoc />
    protected override void Dispose(bool disposing)
    {
        if (disposing) Section?.Dispose();
    }

    #region Implementation of IHierarchicalSection<ISection>

    /// <inheritdoc />
    public new bool IsCompleted
    {
        get => base.IsCompleted;
        set
        {
            // These properties are hidden with new rather than overridden, so mirroring to Section
            // happens only through a HierarchicalSection reference; IsEnabled is not redeclared
            // and stays on the wrapper alone.
            base.IsCompleted = value;
            Section.IsCompleted = value;
        }
    }

    /// <inheritdoc />
    public new bool IsRequired
    {
        get => base.IsRequired;
        set
        {
            base.IsRequired = value;
            Section.IsRequired = value;
        }
    }

    /// <inheritdoc />
    public new bool IsSelected
    {
        get => base.IsSelected;
        set
        {
            base.IsSelected = value;
            Section.IsSelected = value;
        }
    }

    /// <inheritdoc />
    public ISection Section { get; }

    /// <inheritdoc />
    public IEnumerable<ISection> SectionsSource { get; }

    #endregion Implementation of IHierarchicalSection<ISection>
}
