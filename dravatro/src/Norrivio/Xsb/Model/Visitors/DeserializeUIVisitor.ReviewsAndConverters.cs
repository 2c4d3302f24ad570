/*
 * Applies a client response tree of XsbEntity nodes onto the in-memory model. Each Visit overload
 * maps child element names to setters, and the collection helpers replay per-item NEW, CHANGE and
 * REMOVE operations against positional lists. Every nested object is filled by a fresh
 * DeserializeUIVisitor built over its own child node, sharing _packet and _indexСправка. The
 * shared ParsingObject field is what ReadAttributes reads, so helpers that repoint it change what
 * later reads see. Children are applied in document order, so each insert or removal shifts the
 * positions that later children refer to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices.ComTypes;
using Norrivio.Xsb.Internal.Model;
using System.Collections.ObjectModel;
using Norrivio.Xsb.Utils;
using static Norrivio.Xsb.Internal.Model.XsbObjectExt;
using Norrivio.Xsb.UtilsImport.Sys;

namespace Norrivio.Xsb.Model.Visitors
{
    /// <summary>
    /// Загрузка из ответа клиента
    /// </summary>
    partial class DeserializeUIVisitor : IModelNodeVisitor<object, object>
    {
        /// <summary>
        /// Установить ID пакету и связанным объектам	
        /// </summary>		
        /// <param name="dest">Пакет назначения</param>
        /// <param name="source">ID источника</param>
        public void SetModel(EntityModel dest, EntityModel source = null)
        {
            // With no source, only the ID-filling step runs. With a source, dest takes over the
            // source's Id, so an object rebuilt to replace a list item keeps the identity of the
            // item it replaces.
            if (source != null)
            {
                dest.Id = source.Id;
            }
            // Runs in both cases, passing dest, _packet and false straight to the utility.
            Utils.Utils.FillEmptyNodeItemsId(dest, _packet, false);
        }

        /// <summary>
        /// Fills a review from the current ParsingObject; child names missing from the map are
        /// ignored. Комментарии is merged through SetКомментарии: the existing list is passed in
        /// and the result assigned back, so edits apply to it rather than replacing it wholesale.
        /// </summary>
        public object Visit(Рецензия item, object arg)
        {
            ReadAttributes(new Dictionary<string, Action<XsbEntity>>()
            {
                {"Автор", entity => item.Автор = entity.ConvertToString()},
                {"ДатаПоследнегоИзменения", entity => item.ДатаПоследнегоИзменения = entity.ConvertToDateTime()},
                {"ДатаРецензии", entity => item.ДатаРецензии = entity.ConvertToDateTime()},
                {"Комментарии", entity => item.Комментарии = SetКомментарии(item.Комментарии, entity)},
                {"Содержание", entity => item.Содержание = entity.ConvertToString()},
                {"Статус", entity => item.Статус = entity.ConvertToString()},
                {"ТипРецензии", entity => item.ТипРецензии = entity.ConvertToString()},
                {"СправкаGuid", entity => item.СправкаGuid = entity.ConvertToGuid()}
            });
            return item;
        }

        /// <summary>
        /// Same pattern as the review overload; only these three children are read and any others
        /// are skipped.
        /// </summary>
        public object Visit(КомментарийРецензии item, object arg)
        {
            ReadAttributes(new Dictionary<string, Action<XsbEntity>>()
            {
                {"АвторКомментария", entity => item.АвторКомментария = entity.ConvertToString()},
                {"ДатаКомментария", entity => item.ДатаКомментария = entity.ConvertToDateTime()},
                {"Комментарий", entity => item.Комментарий = entity.ConvertToString()}
            });
            return item;
        }

        #region Helper methods

        /// <summary>
        /// Returns true only when the first child is "reviews" and it is the sole child, letting
        /// the caller skip rebuilding the item. For example, children [reviews] merge the reviews
        /// and return true. Children [reviews, Name] still merge the reviews but return false, so
        /// the caller goes on to replace the item. A "reviews" child at any other index is not
        /// detected.
        /// </summary>
        private bool IsReview<T>(T entityModel, XsbEntity xsbEntity) where T : EntityModel
        {
            if (xsbEntity.Items.Count > 0 && xsbEntity.Items[0].Name == "reviews")
            {
                entityModel.reviews = SetРецензии(entityModel.reviews, xsbEntity.Items[0]);
                return xsbEntity.Items.Count == 1;
            }
            return false;
        }
        /// <summary>
        /// Replays review operations onto the list and returns it, possibly newly created or still
        /// null. Callers must assign the result back.
        /// </summary>
        private ObservableCollection<Рецензия> SetРецензии(ObservableCollection<Рецензия> collection, XsbEntity xsbEntity)
        {
            if (xsbEntity.Items.Count > 0)
            {
                // When children exist but the element has no "operation" attribute, nothing
                // changes.
                if (xsbEntity.ElementAttributes.ContainsKey("operation"))
                {
                    int parentOperation = int.Parse(xsbEntity.ElementAttributes["operation"]);
                    // The list is emptied first only when path parses to 3 and the parent
                    // operation is DEFAULT, so the NEW children that follow rebuild it from
                    // scratch.
                    if (xsbEntity.ElementAttributes.ContainsKey("path") && (int.Parse(xsbEntity.ElementAttributes["path"]) == 3 && parentOperation == (int)OperationType.DEFAULT))
                    {
                        collection?.Clear();
                    }

                    foreach (var entity in xsbEntity.Items)
                    {
                        if (entity.ElementAttributes.ContainsKey("operation"))
                        {
                            // The child's name is its index. A child named "2" targets position 2,
                            // and a non-numeric name makes int.Parse throw FormatException.
                            int position = int.Parse(entity.Name);
                            switch ((OperationType)int.Parse(entity.ElementAttributes["operation"]))
                            {
                                case OperationType.NEW:
                                    Рецензия review = new Рецензия();
                                    // A new review gets a fresh guid. It is linked to the current
                                    // Справка's guid, or to Guid.Empty when _indexСправка is -1.
                                    review.guid = Guid.NewGuid();
                                    review.СправкаGuid = _indexСправка == -1 ? Guid.Empty : _packet.Справки[_indexСправка].guid;
                                    review.Accept(new DeserializeUIVisitor(entity, _packet, _indexСправка), null);
                                    // The list is created lazily, so a null list can take its
                                    // first insert. CHANGE or REMOVE against a null list throws
                                    // instead.
                                    if (collection == null)
                                    {
                                        collection = new ObservableCollection<Рецензия>();
                                    }
                                    // Insert needs position ≤ Count. With 2 items, position 2
                                    // appends and position 3 throws ArgumentOutOfRangeException.
                                    collection.Insert(position, review);
                                    break;
                                case OperationType.CHANGE:
                                    collection![position].Accept(new DeserializeUIVisitor(entity, _packet, _indexСправка), null);
                                    break;
                                case OperationType.REMOVE:
                                    collection!.RemoveAt(position);
                                    // After removal, the child's operation attribute is rewritten
                                    // to "100".
                                    entity.ElementAttributes["operation"] = "100";
                                    break;
                            }
                        }
                    }
                }
            }
            else
            {
                // An element with no children empties the list. Its own operation attribute, if
                // present, is rewritten to "100".
                collection?.Clear();
                if (xsbEntity.ElementAttributes.ContainsKey("operation"))
                {
                    xsbEntity.ElementAttributes["operation"] = "100";
                }
            }
            return collection;
        }

        /// <summary>
        /// Same replay as SetРецензии with two differences. An element without a path attribute
        /// clears the list and has its operation set to NEW. New comments get no guid.
        /// </summary>
        private ObservableCollection<КомментарийРецензии> SetКомментарии(ObservableCollection<КомментарийРецензии> collection, XsbEntity xsbEntity)
        {
            if (xsbEntity.Items.Count > 0)
            {
                if (xsbEntity.ElementAttributes.ContainsKey("operation"))
                {
                    int parentOperation = int.Parse(xsbEntity.ElementAttributes["operation"]);
                    if (xsbEntity.ElementAttributes.ContainsKey("path"))
                    {
                        if (int.Parse(xsbEntity.ElementAttributes["path"]) == 3 && parentOperation == (int)OperationType.DEFAULT)
                        {
                            collection?.Clear();
                        }
                    }
                    else
                    {
                        collection?.Clear();
                        // Marks the element itself as NEW after the list is cleared, before its
                        // children are replayed.
                        xsbEntity.SetOperation(OperationType.NEW);
                    }

                    foreach (var entity in xsbEntity.Items)
                    {
                        if (entity.ElementAttributes.ContainsKey("operation"))
                        {
                            int position = int.Parse(entity.Name);
                            switch ((OperationType)int.Parse(entity.ElementAttributes["operation"]))
                            {
                                case OperationType.NEW:
                                    КомментарийРецензии comment = new КомментарийРецензии();
                                    comment.Accept(new DeserializeUIVisitor(entity, _packet, _indexСправка), null);
                                    if (collection == null)
                                    {
                                        collection = new ObservableCollection<КомментарийРецензии>();
                                    }
                                    collection.Insert(position, comment);
                                    break;
                                case OperationType.CHANGE:
                                    collection![position].Accept(new DeserializeUIVisitor(entity, _packet, _indexСправка), null);
                                    break;
                                case OperationType.REMOVE:
                                    collection!.RemoveAt(position);
                                    entity.ElementAttributes["operation"] = "100";
                                    break;
                            }
                        }
                    }
                }
            }
            else
            {
                collection?.Clear();
                if (xsbEntity.ElementAttributes.ContainsKey("operation"))
                {
                    xsbEntity.ElementAttributes["operation"] = "100";
                }
            }
            return collection;
        }

        /// <summary>
        /// Replays operations onto a property list after checking the element name. Unlike the
        /// review helpers, CHANGE replaces the item with a freshly converted object instead of
        /// updating it in place.
        /// </summary>
        private void ConvertСобственности(IList<Собственность> collection, XsbEntity xsbEntity, string name)
        {
            if (xsbEntity.Name != name)
            {
                // The message carries both the expected and the actual element name.
                throw new XsbParserException("Ожидался элемент: " + name + ", фактическое значение: " + xsbEntity.Name);
            }
            if (xsbEntity.Items.Count > 0)
            {
                if (xsbEntity.ElementAttributes.ContainsKey("operation"))
                {
                    int parentOperation = int.Parse(xsbEntity.ElementAttributes["operation"]);
                    if (xsbEntity.ElementAttributes.ContainsKey("path") && (int.Parse(xsbEntity.ElementAttributes["path"]) == 3 && parentOperation == (int)OperationType.DEFAULT))
                    {
                        if (collection != null)
                        {
                            collection.Clear();
                        }
                    }

                    foreach (var entity in xsbEntity.Items)
                    {
                        if (entity.ElementAttributes.ContainsKey("operation"))
                        {
                            int position = int.Parse(entity.Name);
                            Собственность собственность;
                            switch ((OperationType)int.Parse(entity.ElementAttributes["operation"]))
                            {
                                case OperationType.NEW:
                                    собственность = ConvertСобственность(entity);
                                    SetModel(собственность);
                                    // The list must already exist here; unlike SetРецензии,
                                    // nothing creates it lazily.
                                    collection.Insert(position, собственность);
                                    break;
                                case OperationType.CHANGE:
                                    // If the change carried only reviews, they have already been
                                    // merged into the existing item and continue moves on to the
                                    // next child without replacing it.
                                    if (IsReview(collection[position], entity))
                                        continue;
                                    // The child is switched to NEW so the nested visitor reads it
                                    // as a complete object. SetModel then copies the old Id onto
                                    // the replacement before the slot is overwritten.
                                    entity.SetOperation(OperationType.NEW);
                                    собственность = ConvertСобственность(entity);
                                    SetModel(собственность, collection[position]);
                                    collection[position] = собственность;
                                    break;
                                case OperationType.REMOVE:
                                    collection.RemoveAt(position);
                                    entity.ElementAttributes["operation"] = "100";
                                    break;
                            }
                        }
                    }
                }

            }
            else
            {
                // An element with no children empties the list, which must not be null here.
                collection.Clear();
                if (xsbEntity.ElementAttributes.ContainsKey("operation"))
                {
                    xsbEntity.ElementAttributes["operation"] = "100";
                }
            }

        }

        /// <summary>
        /// Fills the given object, or a new one, through a nested visitor over element. Callers
        /// here pass only element.
        /// </summary>
        private Собственность ConvertСобственность(XsbEntity element, Собственность собственность = null)
        {
            собственность = собственность ?? new Собственность();
            собственность.Accept(new DeserializeUIVisitor(element, _packet, _indexСправка), null);
            return собственность;
        }

        /// <summary>
        /// Temporarily points ParsingObject at element and runs Visit on this same visitor rather
        /// than a nested one. ParsingObject is then restored, so the caller's later reads see its
        /// own node again.
        /// </summary>
        private СубъектПрава ConvertСубъектДарения(XsbEntity element, string Лицо)
        {
            XsbEntity save = ParsingObject;
            ParsingObject = element;
            if (Лицо == ЮрЛицо)
            {
                var er = new ЮридическоеЛицоСубъектДарения();
                Visit(er, null);
                ParsingObject = save;
                return er;
            }
            else if (Лицо == ФизЛицо)
            {
                var er = new ФизическоеЛицоСубъектДарения();
                Visit(er, null);
                ParsingObject = save;
                return er;
            }
            // Any value of Лицо other than the two matched constants ends here, and the message
            // includes that value.
            throw new XsbParserException("Не удалось определить принадлежность субъекта дарения подарка. Текущий параметр " + Лицо);
        }


        /// <summary>
        /// The subtype is chosen by the value of a child named "Type". A missing child yields "",
        /// which is not a key, so the factory lookup throws XsbParserException. With exactly three
        /// arguments, C# binds this call to the overload that needs no default values.
        /// </summary>
        private СубъектПрава ConvertСубъектПрава(XsbEntity element)
        {
            var type = element.Items.FirstOrDefault(el => el.Name == "Type")?.Value ?? "";
            return ReadComplexObjectFromFactoryMethod<СубъектПрава>(new Dictionary<string, Func<СубъектПрава>>()
            {
                {"ФизическоеЛицо", () => new ФизическоеЛицо()},
                {"ЮридическоеЛицо", () => new ЮридическоеЛицо()}
            }, element, type);
        }




        /// <summary>
        /// Runs a mapped action only for children whose name is in the map and whose Value is null.
        /// Other children are skipped.
        /// </summary>
        private void WriteAttributes(IDictionary<string, Action<XsbEntity>> actionMap, XsbEntity xsb)
        {
            foreach (XsbEntity xsbEntity in xsb.Items)
            {
                if (actionMap.TryGetValue(xsbEntity.Name, out var action) && xsbEntity.Value == null)
                {
                    action(xsbEntity);
                }
            }
        }

        /// <summary>
        /// Reads children of ParsingObject, not of any argument, so ParsingObject must already
        /// point at the node being visited. Unknown names are skipped. A childless node that
        /// carries an operation attribute has it rewritten to "100".
        /// </summary>
        private void ReadAttributes(IDictionary<string, Action<XsbEntity>> actionMap)
        {
            if (ParsingObject.Items.Count > 0)
            {
                foreach (XsbEntity xsbEntity in ParsingObject.Items)
                {
                    if (actionMap.TryGetValue(xsbEntity.Name, out var action))
                    {
                        action(xsbEntity);
                    }
                }
            }
            else if (ParsingObject.ElementAttributes.ContainsKey("operation"))
            {
                ParsingObject.ElementAttributes["operation"] = "100";
            }
        }

        /// <summary>
        /// Создает новую модель T при помощи фабричного метода и заполняет её объектом-сущностью entity
        /// </summary>		
        /// <typeparam name="T"></typeparam>
        /// <param name="factoryMap"></param>
        /// <param name="entity"></param>
        /// <param name="entityName"></param>
        /// <returns></returns>
        private T ReadComplexObjectFromFactoryMethod<T>(IDictionary<string, Func<T>> factoryMap, XsbEntity entity, string entityName = null, T element = null) where T : EntityModel
        {
            if (element == null)
            {
                string element_name = entityName ?? entity.Name;
                if (!factoryMap.TryGetValue(element_name, out var factory))
                {
                    // The message lists every accepted key, joined with ", ".
                    throw new XsbParserException($"Ожидался один из элементов: {factoryMap.Keys.Join(", ")}");
                }
                element = factory();
            }
            ParsingObject = entity;
            element.Accept(new DeserializeUIVisitor(entity, _packet, _indexСправка), null);
            return element;
        }

        /// <summary>
        /// Создает новую модель T при помощи фабричного метода и заполняет её объектом-сущностью entity
        /// </summary>		
        /// <typeparam name="T"></typeparam>
        /// <param name="factoryMap"></param>
        /// <param name="entity"></param>
        /// <param name="entityName"></param>
        /// <returns></returns>
        private T ReadComplexObjectFromFactoryMethod<T>(IDictionary<string, Func<T>> factoryMap, XsbEntity entity, string entityName) where T : EntityModel
        {
            if (!factoryMap.TryGetValue(entityName, out var factory))
            {
                throw new XsbParserException($"Ожидался один из элементов: {factoryMap.Keys.Join(", ")}");
            }
            T element = factory();
            element.Accept(new DeserializeUIVisitor(entity, _packet, _indexСправка), null);
            return element;
        }

        /// <summary>
        /// Заполнение модели из данных коллекция объекто 
        /// Для объектов чья принадлежность определяется атрибутивом path
        /// </summary>
        /// <param name="collection"></param>
        /// <param name="xsbEntity"></param>	
        private void ReadИныеЛицаAsChildrenCollection(IList<СубъектПрава> collection, XsbEntity xsbEntity)
        {
            if (xsbEntity.Items.Count > 0)
            {
                if (xsbEntity.ElementAttributes.ContainsKey("operation"))
                {
                    int parentOperation = int.Parse(xsbEntity.ElementAttributes["operation"]);
                    if (xsbEntity.ElementAttributes.ContainsKey("path") && (int.Parse(xsbEntity.ElementAttributes["path"]) == 3 && parentOperation == (int)OperationType.DEFAULT))
                    {
                        collection?.Clear();
                    }

                    foreach (var entity in xsbEntity.Items)
                    {
                        if (entity.ElementAttributes.ContainsKey("operation"))
                        {
                            int position = int.Parse(entity.Name);
                            СубъектПрава СубъектПрава;
                            switch ((OperationType)int.Parse(entity.ElementAttributes["operation"]))
                            {
                                case OperationType.NEW:
                                    СубъектПрава = ConvertСубъектПрава(entity);

                                    SetModel(СубъектПрава);

                                    collection.Insert(position, СубъектПрава);
                                    break;
                                case OperationType.CHANGE:
                                    if (IsReview(collection[position], entity))
                                        continue;
                                    entity.SetOperation(OperationType.NEW);
                                    СубъектПрава = ConvertСубъектПрава(entity);

                                    SetModel(СубъектПрава, collection[position]);
                                    collection[position] = СубъектПрава;
                                    break;
                                case OperationType.REMOVE:
                                    collection.RemoveAt(position);
                                    entity.ElementAttributes["operation"] = "100";
                                    break;
                            }
                        }
                    }
                }
            }
            else
            {
                // An element with no children empties the list, which must not be null here.
                collection.Clear();
                if (xsbEntity.ElementAttributes.ContainsKey("operation"))
                {
                    xsbEntity.ElementAttributes["operation"] = "100";
                }
            }
        }

        #endregion

    }
}
