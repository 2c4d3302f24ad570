using System;
using Norrivio.Xsb.Internal.Model;
using Newtonsoft.Json;
using System.Runtime.CompilerServices;
using System.Web;
using Norrivio.Xsb.Model;
using Norrivio.Xsb.Model.Visitors;

namespace Norrivio.Xsb.Utils
{
    /// <summary>
    ///  Структура для хранения данных о файлах
    /// </summary>
    public struct LastFile
    {
        public string fullpath;
        public string filename;
        public DateTime timestamp;
    }

    /// <summary>
    /// Тип вершины в пути JsonПуть
    /// </summary>
    public enum TypePath
    {
        /// <summary>
        /// None is 0, so a default TypePath means no position in the path.
        /// </summary>
        None,
        Root,
        Middle,
        End
    }

    /// <summary>
    /// Тип вершины в Json
    /// </summary>
    public enum TypeJson
    {
        /// <summary>
        /// None is 0, so an uninitialised TypeJson reads as no node type.
        /// </summary>
        None,
        Property,
        Value,
        Array,
        Root,
        Index,
    }
    
}
