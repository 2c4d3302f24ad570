/*
 * Abstract base for model sections. It stores the section number and category given at
 * construction and exposes four flags whose setters raise PropertyChanged through the inherited
 * RaisePropertyChanged. It routes visitors to the visitor's Visit overload for sections. Derived
 * types supply Merge and may override Dispose(bool), which the public Dispose calls with true
 * before suppressing finalization.
 */
using System.Xml.Serialization;

namespace Norrivio.Xsb.Model;

/// <summary>
/// Registers the derived title-page section type so XmlSerializer can handle it where a BaseSection
/// is expected.
/// </summary>
[XmlInclude(typeof(СекцияТитульныйЛист))]
public abstract class BaseSection : EntityModel, ISection
{
    private bool isCompletedField;
    private bool isEnabledField;
    private bool isRequiredField;
    private bool isSelectedField;

    protected BaseSection(SectionNumbers sectionNumber, SectionCategory category)
    {
        SectionNumber = sectionNumber;
        Category = category;
    }

    /// <inheritdoc />
    public int KeyIndex => (int)SectionNumber;

    #region Implementation of IDisposable

    /// <inheritdoc />
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    #endregion

    #region Implementation of IEquatable<ISection>

    /// <inheritdoc />
    public bool Equals(ISection? other)
    {
        // Identity is the section number alone: two different instances with the same
        // SectionNumber compare equal, and category and flags are ignored.
        return other != null && SectionNumber == other.SectionNumber;
    }

    #endregion

    /// <inheritdoc />
    public SectionCategory Category { get; }

    /// <inheritdoc />
    public SectionNumbers SectionNumber { get; }

    /// <inheritdoc />
    protected virtual void Dispose(bool disposing)
    {
    }

    /// <inheritdoc />
    public abstract void Merge(ISection other);

    /// <inheritdoc />
    public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg)
    {
        return visitor.Visit(this, arg);
    }

    #region Implementation of ISection

    /// <inheritdoc />
    public bool IsCompleted
    {
        get => isCompletedField;
        set
        {
            // There is no equality check here, so assigning the current value still raises a
            // notification; the other three flags behave the same way.
            isCompletedField = value;
            RaisePropertyChanged(nameof(IsCompleted));
        }
    }

    /// <inheritdoc />
    public bool IsEnabled
    {
        get => isEnabledField;
        set
        {
            isEnabledField = value;
            RaisePropertyChanged(nameof(IsEnabled));
        }
    }

    /// <inheritdoc />
    public bool IsRequired
    {
        get => isRequiredField;
        set
        {
            isRequiredField = value;
            RaisePropertyChanged(nameof(IsRequired));
        }
    }

    /// <inheritdoc />
    public bool IsSelected
    {
        get => isSelectedField;
        set
        {
            isSelectedField = value;
            RaisePropertyChanged(nameof(IsSelected));
        }
    }

    #endregion
}
