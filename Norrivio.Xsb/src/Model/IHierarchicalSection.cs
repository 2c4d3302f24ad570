using System.Collections.Generic;

namespace Norrivio.Xsb.Model
{
    /// <summary>
    /// Определяет графовое представление раздела (согласно классической структурной иерархии графа ОДИН ко МНОГИМ)
    /// </summary>
    public interface IHierarchicalSection<out TSection>
        : ISection
    {
        #region Properties (2)

        // Public Properties (2) 

        /// <summary>
        /// Возращает ISection графа в котором находится выполняемый интерфейс.
        /// Можно рассматривать как ссылку на графовый класс в котором живет интерфейс.
        /// </summary>
        ISection Section { get; }

        /// <summary>
        /// Источник записей для добавления во внутренние структуры класса
        /// </summary>
        IEnumerable<TSection> SectionsSource { get; }

        #endregion Properties
    }
}
