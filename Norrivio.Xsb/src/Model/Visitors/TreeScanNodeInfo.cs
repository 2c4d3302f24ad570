using System;

namespace Norrivio.Xsb.Model.Visitors
{
    /// <summary>
    /// Node position passed down the tree; clones are shallow, so Value and Arg stay shared between
    /// copies.
    /// </summary>
    public class TreeScanNodeInfo : ICloneable
    {
        /// <summary>
        /// Уровень вложенности
        /// </summary>
        public int Level { get; set; }
        /// <summary>
        /// Путь к родительскому узлу
        /// </summary>
        public string ParentPath { get; set; }
        /// <summary>
        /// Путь к узлу
        /// </summary>
        public string Path { get; set; }
        /// <summary>
        /// Имя узла
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Признак обработки колекции
        /// </summary>
        public bool CoolectionFlag { get; set; }
        /// <summary>
        /// Элемент
        /// </summary>
        public object Value { get; set; }
        /// <summary>
        /// Дополнительный аргумент для Value
        /// </summary>
        public object Arg { get; set; }
        /// <summary>
        /// Value accepts only a string here, although the property holds any object.
        /// </summary>
        public TreeScanNodeInfo(object arg = null, int level = 0, string parentPath = "", string path = "", string name = null, string value = null)
        {
            Arg = arg;
            Level = level;
            ParentPath = parentPath;
            Path = path;
            Name = name;
            Value = value;
            CoolectionFlag = false;
        }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
