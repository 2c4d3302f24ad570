using Norrivio.Xsb.Model.Visitors;

namespace Norrivio.Xsb.Model
{
    /// <summary>
    /// Implemented by a section that can receive comparison results against the same section of
    /// another declaration.
    /// </summary>
    public interface IComparableSection<T>
    {
        #region Properties (1)

        /// <summary>
        /// Стратегия обработки результатов сравнения текущей коллекции объектов ЭТОГО СЕКЦИОННОГО класа с аргументной.
        /// </summary>
        ICompareStrategy<T> CompareStrategy { get; set; }

        #endregion Properties

        #region Methods (1)

        // Public Methods (1) 

        /// <summary>
        /// Загружает в текущий раздел результаты сравнения с разделом другой декларации.
        /// Источником первичной информации является секция, вызывающая метод,
        /// а параметр compareSection - дает загружаемые в ЭТУ секцию результаты сравнения.
        /// </summary>
        /// <param name="compareSection">Вторая декларация относитльно исходной (той из которой вызывается данный метод)</param>
        void LoadCompareCollection(ISectionCollection<T> compareSection, string mainSectionCaption, string compareSectionCaption);

        #endregion Methods
    } 
}
