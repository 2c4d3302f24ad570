/*
 * Contract shared by declaration sections: a category, a section number, four settable state flags
 * and Merge with another section, plus disposal, change notification and typed equality.
 */
using System;
using System.ComponentModel;

namespace Norrivio.Xsb.Model
{
    /// <summary>
    /// Bindings see changes to the settable flags only if implementers raise PropertyChanged in
    /// their setters.
    /// </summary>
    public interface ISection : IDisposable, INotifyPropertyChanged, IEquatable<ISection>
    {
        #region Properties (6)

        /// <summary>
        /// Категория раздела
        /// </summary>
        SectionCategory Category { get; }
        
        bool IsCompleted { get; set; }

        bool IsEnabled { get; set; }

        bool IsRequired { get; set; }

        bool IsSelected { get; set; }

        /// <summary>
        /// Возвращает номер раздела
        /// </summary>
        SectionNumbers SectionNumber { get; }

        #endregion Properties

        #region Methods (1)

        // Public Methods (1) 

        void Merge(ISection other);

        #endregion Methods
    }
}
