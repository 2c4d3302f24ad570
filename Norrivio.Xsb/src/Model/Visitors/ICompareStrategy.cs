using System.Collections.Generic;


namespace Norrivio.Xsb.Model.Visitors
{
    public interface ICompareStrategy<T>
    {
        #region Properties (4)

        /// <summary>
        /// Results are split three ways, matching the non-zero CompareResult values.
        /// </summary>
        ICollection<T> ResultCollection { get; }
        IList<T> Section1Except { get; }
        IList<T> Section2Except { get; }
        IList<T> SectionsIntersection { get; }

        #endregion Properties 

        #region Methods (4)

        // Public Methods (4)

        /// <summary>
        /// В зависимости от обрабатываемого класса компарационной части раздела (T),
        /// достать какой - то характерный номер статьи декларация
        /// </summary>
        string GetComparisonArticle(T item);

        /// <summary>
        /// В зависимости от обрабатываемого класса компарационной части раздела (T),
        /// достать какой - то характерный номер статьи декларация
        /// </summary>
        int GetComparisonIndex(T item);

        /// <summary>
        /// Takes no item, so its result depends on state built by Load.
        /// </summary>
        int GetOverlapIndexNumber();

        /// <summary>
        /// section1.compareLoad(section2);
        /// </summary>
        /// <param name="section1">MajorDeclarationSection</param>
        /// <param name="section2">OtherDeclarationSection</param>
        void Load(
            ISectionCollection<T> section1,
            ISectionCollection<T> section2,
            string section1Caption,
            string section2Caption);

        #endregion Methods
    }
}
