/*
 * Observable list of items that also acts as a section: it holds the section number, category and
 * four flags, compares by section number, and merges another collection by appending its items.
 * Flag and number setters go through SetProperty, which raises PropertyChanged only when the value
 * actually changes.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Norrivio.Xsb.UtilsImport.Collections;

namespace Norrivio.Xsb.Model;

public class SectionCollection<T> : ObservableCollection<T>, ISectionCollection<T>
{
    private bool _isCompleted;
    private bool _isEnabled;
    private bool _isRequired;
    private bool _isSelected;
    private SectionNumbers _sectionNumber;

    public SectionCollection(SectionNumbers sectionNumber, SectionCategory category)
    {
        // Unlike BaseSection, SectionNumber can be set later, and each change notifies.
        SectionNumber = sectionNumber;
        _isRequired = false;
        Category = category;
    }

    /// <inheritdoc />
    public int KeyIndex => (int)SectionNumber;

    #region Implementation of ISection

    /// <inheritdoc />
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <inheritdoc />
    public bool Equals(ISection? other)
    {
        return other != null && SectionNumber == other.SectionNumber;
    }

    /// <inheritdoc />
    public void Merge(ISection other)
    {
        // Other must be an ISectionCollection<T>; any other section makes the cast throw.
        Merge((ISectionCollection<T>)other);
    }

    #endregion

    /// <inheritdoc />
    public SectionCategory Category { get; }

    /// <inheritdoc />
    public bool IsCompleted
    {
        get => _isCompleted;
        set => SetProperty(ref _isCompleted, value);
    }

    /// <inheritdoc />
    public bool IsEnabled
    {
        get => _isEnabled;
        set => SetProperty(ref _isEnabled, value);
    }

    /// <inheritdoc />
    public bool IsRequired
    {
        get => _isRequired;
        set => SetProperty(ref _isRequired, value);
    }

    /// <inheritdoc />
    public bool IsSelected
    {
        get => _isSelected;
        set => SetProperty(ref _isSelected, value);
    }

    /// <inheritdoc />
    public SectionNumbers SectionNumber
    {
        get => _sectionNumber;
        set => SetProperty(ref _sectionNumber, value);
    }

    protected virtual void Dispose(bool disposing)
    {
        // Disposing empties the list, raising the collection's change notifications; an empty list
        // is left alone.
        if (disposing && Count > 0) Clear();
    }

    protected virtual void Merge(ISectionCollection<T> other)
    {
        this.AddRange(other);
    }

    protected virtual void SetProperty<T0>(ref T0 field, T0 value, [CallerMemberName] string? propertyName = null)
    {
        // Equals(object, object) handles nulls and boxed values, so setting IsSelected to true
        // twice raises only one notification.
        if (Equals(field, value)) return;
        field = value;
        OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
    }
}
