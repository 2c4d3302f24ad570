using System.Collections.Generic;

namespace Norrivio.Xsb.Internal.Model
{
    /// <summary>
    /// Клемент дерева изменений
    /// </summary>
    public class TreeElement
    {
        /// <summary>
        /// Set by AddElement; null only for the root or a detached element.
        /// </summary>
        internal TreeElement parent;      // Ссылка на родительский элемент
        /// <summary>
        /// Counts leaves in the whole subtree; updated by TreeWriter, not here.
        /// </summary>
        internal int numberOfLeaves;      // Количество листов в структуре

        /// <summary>
        /// Gets or sets the declaration ID.
        /// Номер декларации, в которой обнаржено изменение
        /// </summary>
        public int? declaration { get; set; }

        /// <summary>
        /// Поле, идентифицирующее тип раздела
        /// </summary>
        public string sectionType { get; set; }

        /// <summary>
        /// Gets or sets the source.
        /// </summary>
        public string source { get; set; }

        /// <summary>
        /// XSB компонент обнаружения различия
        /// </summary>
        public string systemName { get; set; }

        /// <summary>
        /// Сущность, в которой обнаружилось изменение. Настраивается явно 
        /// </summary>
        public string systemType { get; set; }

        /// <summary>
        /// Признак того, что это лист (дочерние узлы отсуствуют).
        /// Is a leaf, having no child nodes.
        /// </summary>
        public bool isALeaf { get; set; }

        public List<TreeElement> items { get; private set; } = new List<TreeElement>();

        /// <summary>
        /// Добавление дочернего компонента
        /// </summary>
        /// <param name="childElement"></param>
        public void AddElement(TreeElement childElement)
        {
            // Does not detach the child from an earlier parent, so adding it twice lists it under
            // both.
            items.Add(childElement);
            childElement.parent = this;
        }
    }
}
