using System.Collections.Generic;
using System.Reflection;

namespace Norrivio.Xsb.Model.Visitors
{
    /// <summary>
    /// Посетитель для обхода дерева отчета с заполнением путей к его узлам
    /// </summary>
    public class TreeVisitor<TArg, TResult> : BaseVisitor<TArg, TResult>
    {
        private readonly System.Action<EntityModel, TArg> _callback;

        public TreeVisitor(System.Action<EntityModel, TArg> callback)
        {
            _callback = callback;
        }

        protected override TResult VisitInternal(EntityModel item, TArg arg)
        {
            var property = item.GetType().Name;
            if (arg == null)
                return default;

            // Если в первом проходе ParentPath был пуст, то он является корневым узлом, иначе путь к предыдущему
            var treeScanNodeInfo = arg as TreeScanNodeInfo;
            var isRoot = string.IsNullOrEmpty(treeScanNodeInfo.ParentPath);
            if (isRoot)
                treeScanNodeInfo.ParentPath = property;

            // The copy keeps the caller's object unchanged except for the root case above, so
            // sibling branches each extend their own path.
            treeScanNodeInfo = (arg as TreeScanNodeInfo)!.Clone() as TreeScanNodeInfo;
            // Collection items already carry "Name[i]" in ParentPath, so the type name is appended
            // only for single nested entities. Example: "Report.Items[0]" stays as is, while a
            // nested Header gives "Report.Header".
            if (!treeScanNodeInfo!.CoolectionFlag && !isRoot)
                treeScanNodeInfo.ParentPath = $"{treeScanNodeInfo.ParentPath}." + property;
            // сбрасываем после передачи
            treeScanNodeInfo.CoolectionFlag = false;
            // The callback sees the node before its children, so parents are always reported
            // first.
            _callback(item, (TArg)(object)treeScanNodeInfo);

            VisitProperties(item, (TArg)(object)treeScanNodeInfo);
            return default;
        }

        /// <summary>
        /// Обхождение дочерних узлов
        /// </summary>
        internal virtual void VisitProperties(EntityModel item, TArg arg)
        {
            if (arg == null)
                return;

            PropertyInfo[] properties = item.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty);
            // One copy is shared by all properties of this item, so Level grows by one for each
            // entity property.
            var childInfo = (arg as TreeScanNodeInfo)!.Clone() as TreeScanNodeInfo;
            foreach (PropertyInfo property in properties)
            {
                var value = property.GetValue(item, null);

                if (value is EntityModel entity)
                {
                    childInfo!.Level += 1;
                    entity.Accept(this, (TArg)(object)childInfo);
                    continue;
                }

                if (value is IEnumerable<EntityModel> entities)
                {
                    var indx = 0;
                    // фиксация пути для обработки элементов колекции
                    var collectionPath = childInfo!.ParentPath + "." + property.Name;
                    foreach (EntityModel collectionItem in entities)
                    {
                        // Per-element clone keeps one element's index from leaking into the next,
                        // e.g. "Report.Rows[0]", then "Report.Rows[1]".
                        var collectionInfo = childInfo!.Clone() as TreeScanNodeInfo;
                        collectionInfo!.ParentPath = collectionPath + $"[{indx}]";
                        collectionInfo.CoolectionFlag = true;
                        collectionItem.Accept(this, (TArg)(object)collectionInfo);
                        indx++;
                    }
                }
            }
        }
    }
}
