/*
 * Turns parsed XSB entities into display-model objects: four lists of items, plus gifts and
 * expenses, whose concrete model type varies. The four list converters share one pattern. Each
 * checks the entity name and may clear the target list first. It then walks child items whose
 * names are list indices and inserts, replaces or removes model objects according to each item's
 * operation attribute. Handled removals and emptied containers get the value 100. Gifts and
 * expenses go through a one-argument converter that inspects child element names, then through an
 * overload that holds a name-to-constructor table used by ReadComplexObjectFromFactoryMethod.
 */
using Norrivio.Xsb.Internal.Model;
using Norrivio.Xsb.Model;
using Norrivio.Xsb.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Norrivio.Xsb.Model.Visitors
{
    /// <summary>
    /// Класс реализует визитер для модели 'Ui' с целью валидации и конвертации XSB дерева в модель, которая будет данные отображать.
    /// </summary>
    internal partial class DeserializeUIVisitor
    {
        #region Методы

        /// <summary>
        /// Applies the child items of xsbEntity as edits to an existing list of digital-currency
        /// models, changing both the list and the items' operation attributes. ConvertСчета,
        /// ConvertПодарки and ConvertРасходы repeat this logic for their own element types.
        /// </summary>
        private void ConvertЦифровыеВалюты(IList<ЦифроваяВалюта> collection, XsbEntity xsbEntity, string name)
        {
            // Fails fast when the caller passes an entity for a different element, so a misrouted
            // subtree never edits the wrong list.
            if (xsbEntity.Name != name)
                throw new XsbParserException("Ожидался элемент: " + name + ", фактическое значение: " + xsbEntity.Name);

            // An entity with no children means the list is empty in the source; the else branch
            // below handles that case.
            if (xsbEntity.Items.Count > 0)
            {
                // Without an operation attribute on the container, its children are ignored and
                // the list is left unchanged.
                if (xsbEntity.ElementAttributes.ContainsKey("operation"))
                {
                    // Int32.Parse throws FormatException on a non-numeric value, so operation and
                    // path must both hold integers.
                    var parentOperation = Int32.Parse(xsbEntity.ElementAttributes["operation"]);
    
                    // Only path 3 together with a container operation of 0 wipes the list first,
                    // so the items that follow rebuild it from scratch. The null check guards only
                    // this step; the loop below still needs a list.
                    if (xsbEntity.ElementAttributes.ContainsKey("path") && (Int32.Parse(xsbEntity.ElementAttributes["path"]) == 3) && parentOperation == 0 && collection != null)
                        collection.Clear();

                    foreach (var item in xsbEntity.Items)
                    {
                        // Children without their own operation attribute carry no edit and are
                        // skipped.
                        if (item.ElementAttributes.ContainsKey("operation"))
                        {
                            // The child's element name is its position in the list. Items run in
                            // document order, so each index refers to the list as already changed
                            // by earlier items. For [A, B, C], a REMOVE named 1 followed by a NEW
                            // named 1 holding X gives [A, X, C].
                            var index = Int32.Parse(item.Name);
                            ЦифроваяВалюта concreteItem;
                            // The cast accepts any integer; values that match no case fall to
                            // default and change nothing.
                            OperationType operation = (OperationType)Int32.Parse(item.ElementAttributes["operation"]);
                            switch (operation)
                            {
                                case Norrivio.Xsb.Utils.OperationType.NEW:
                                    // Builds the model through the type-selecting converter;
                                    // SetModel gets null as its second argument because there is
                                    // no previous instance.
                                    concreteItem = ConvertЦифроваяВалюта(item);
                                    SetModel(concreteItem, null);
                                    // Insert throws ArgumentOutOfRangeException when the index
                                    // exceeds the current count; appending uses an index equal to
                                    // Count.
                                    collection.Insert(index, concreteItem);
                                    break;
                                case Norrivio.Xsb.Utils.OperationType.CHANGE:
                                    // IsReview compares the existing element with the item; when
                                    // it returns true, the existing object stays in place
                                    // untouched.
                                    if (!IsReview(collection[index], item))
                                    {
                                        // The item is relabelled NEW before conversion, so it is
                                        // rebuilt as a fresh object rather than patched.
                                        DravatroUtils.SetOperation(item, OperationType.NEW);
                                        concreteItem = ConvertЦифроваяВалюта(item);
                                        // SetModel receives the instance being replaced, and then
                                        // the new object takes its slot at the same index.
                                        SetModel(concreteItem, collection[index]);
                                        collection[index] = concreteItem;
                                    }
                                    break;
                                case Norrivio.Xsb.Utils.OperationType.REMOVE:
                                    {
                                        // Removal shifts later elements down by one, and indices
                                        // of later items in the same pass must allow for that.
                                        collection.RemoveAt(index);
                                        // The handled item's operation is overwritten with 100, so
                                        // it no longer reads as a REMOVE.
                                        item.ElementAttributes["operation"] = "100";
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                }
            }
            else
            {
                // No children, so the list is emptied. This clear has no null check, so collection
                // must not be null here.
                collection.Clear();

                // After the clear, the container's operation attribute, if present, is set to 100.
                if (xsbEntity.ElementAttributes.ContainsKey("operation"))
                    xsbEntity.ElementAttributes["operation"] = "100";
            }
        }

        /// <summary>
        /// Follows the same edit pattern as ConvertЦифровыеВалюты, for accounts. The difference is
        /// that items are built directly as Счет and filled by VisitInternal, with no
        /// type-selecting converter.
        /// </summary>
        private void ConvertСчета(IList<Счет> collection, XsbEntity xsbEntity, string name)
        {
            if (xsbEntity.Name != name)
                throw new XsbParserException("Ожидался элемент: " + name + ", фактическое значение: " + xsbEntity.Name);

            if (xsbEntity.Items.Count > 0)
            {
                if (xsbEntity.ElementAttributes.ContainsKey("operation"))
                {
                    var parentOperation = Int32.Parse(xsbEntity.ElementAttributes["operation"]);
    
                    // The same path 3 with operation 0 rule clears the accounts list before the
                    // items are applied.
                    if (xsbEntity.ElementAttributes.ContainsKey("path") && (Int32.Parse(xsbEntity.ElementAttributes["path"]) == 3) && parentOperation == 0 && collection != null)
                        collection.Clear();

                    foreach (var item in xsbEntity.Items)
                    {
                        if (item.ElementAttributes.ContainsKey("operation"))
                        {
                            // The child name is the list index, counted against the list as
                            // already edited in this pass.
                            var index = Int32.Parse(item.Name);
                            Счет concreteItem;
                            OperationType operation = (OperationType)Int32.Parse(item.ElementAttributes["operation"]);
                            switch (operation)
                            {
                                case Norrivio.Xsb.Utils.OperationType.NEW:
                                    // Accounts have one concrete type, so the object is created
                                    // here and populated by VisitInternal before SetModel and
                                    // insertion.
                                    concreteItem = new Счет();
                                    VisitInternal(concreteItem, item);
                                    SetModel(concreteItem, null);
                                    collection.Insert(index, concreteItem);
                                    break;
                                case Norrivio.Xsb.Utils.OperationType.CHANGE:
                                    // The account is rebuilt only when IsReview returns false; the
                                    // relabel to NEW happens before VisitInternal reads the item.
                                    if (!IsReview(collection[index], item))
                                    {
                                        DravatroUtils.SetOperation(item, OperationType.NEW);
                                        concreteItem = new Счет();
                                        VisitInternal(concreteItem, item);
                                        SetModel(concreteItem, collection[index]);
                                        collection[index] = concreteItem;
                                    }
                                    break;
                                case Norrivio.Xsb.Utils.OperationType.REMOVE:
                                    {
                                        // Removes at the index and marks the item with 100, as in
                                        // the other list converters.
                                        collection.RemoveAt(index);
                                        item.ElementAttributes["operation"] = "100";
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                }
            }
            else
            {
                // An empty container clears the accounts list and marks the container with 100
                // when it has an operation attribute.
                collection.Clear();

                if (xsbEntity.ElementAttributes.ContainsKey("operation"))
                    xsbEntity.ElementAttributes["operation"] = "100";
            }
        }

        /// <summary>
        /// Chooses how to build a gift from the element's children. The tests run in order and the
        /// first match wins, so an element holding both a land-plot child and a vehicle child takes
        /// the land-plot branch. For the securities child, the decision looks one level deeper at
        /// the ВидАктива value. Every branch, including the fallback, calls the two-argument
        /// overload with the same type-name argument, so ReadComplexObjectFromFactoryMethod decides
        /// the concrete type actually created.
        /// </summary>
        private Подарок ConvertПодарок(XsbEntity element)
        {
            // Every branch below replaces this starting value.
            Подарок result = new Подарок();
            // Так как по XSDшке элемент объявлен как тип, то нельзя определить дочерние элементы, поэтому пробегаем по всем дочернем и определяем какой Entity.
            if (element.Items.FirstOrDefault(p=>p.Name == "ЗемельныйУчасток") != null)
            {
                result = ConvertПодарок(element, "");
            }
            else if (element.Items.FirstOrDefault(p=>p.Name == "ИноеНедвижимоеИмущество") != null)
            {
                result = ConvertПодарок(element, "");
            }
            else if (element.Items.FirstOrDefault(p=>p.Name == "ТранспортноеСредство") != null)
            {
                result = ConvertПодарок(element, "");
            }
            else if (element.Items.FirstOrDefault(p=>p.Name == "ЦенныеБумагиИлиУчастиеВКоммерческихОрганизацияхИФондах")?.Items.FirstOrDefault(p=>p.Name == "ВидАктива")?.Value == "УчастиеВКоммерческихОрганизацияхИФондах")
            {
                // This branch runs only when the securities child exists and its ВидАктива child
                // holds exactly this value. The null-conditional operators make a missing child
                // fall through to the next test instead of throwing.
                result = ConvertПодарок(element, "");
            }
            else if (element.Items.FirstOrDefault(p=>p.Name == "ЦенныеБумагиИлиУчастиеВКоммерческихОрганизацияхИФондах")?.Items.FirstOrDefault(p=>p.Name == "ВидАктива")?.Value == "ЦенныеБумаги")
            {
                // This branch is the same check with the other ВидАктива value; any other value,
                // or none, continues down the chain.
                result = ConvertПодарок(element, "");
            }
            else if (element.Items.FirstOrDefault(p=>p.Name == "ЦифроваяВалюта") != null)
            {
                result = ConvertПодарок(element, "");
            }
            else if (element.Items.FirstOrDefault(p=>p.Name == "ЦифровыеУтилитарныеПрава") != null)
            {
                result = ConvertПодарок(element, "");
            }
            else if (element.Items.FirstOrDefault(p=>p.Name == "ЦифровыеФинансовыеАктивы") != null)
            {
                result = ConvertПодарок(element, "");
            }
            else if (element.Items.FirstOrDefault(p=>p.Name == "ЦифровыеИныеПрава") != null)
            {
                result = ConvertПодарок(element, "");
            }
            else 
            {
                // With no recognised child, a gift is still produced through the same overload,
                // whereas ConvertРасход throws in this case.
                result = ConvertПодарок(element, "");
            }

            return result;
        }

        /// <summary>
        /// Builds a fresh name-to-constructor table on every call and passes it, with the element
        /// and type name, to ReadComplexObjectFromFactoryMethod, which produces the returned gift.
        /// </summary>
        private Подарок ConvertПодарок(XsbEntity element, string elementTypeName)
        {
            // Both securities keys create ПодарокЦенныеБумаги. They differ only in the asset
            // object preassigned to its securities property: ЦеннаяБумага versus
            // УчастиеВКоммерческихОрганизацияхИФондах.
            Dictionary<string, Func<Подарок>> factory = new Dictionary<string, Func<Подарок>>
            {
                { "ПодарокЗемельныйУчасток", () => new ПодарокЗемельныйУчасток() },
                { "ПодарокИноеНедвижимоеИмущество", () => new ПодарокИноеНедвижимоеИмущество() },
                { "ПодарокТранспортноеСредство", () => new ПодарокТранспортноеСредство() },
                { "ПодарокЦенныеБумаги", () => new ПодарокЦенныеБумаги() { ЦенныеБумагиИлиУчастиеВКоммерческихОрганизацияхИФондах = new ЦеннаяБумага() } },
                { "ПодарокУчастиеВКоммерческихОрганизацияхИФондах", () => new ПодарокЦенныеБумаги() { ЦенныеБумагиИлиУчастиеВКоммерческихОрганизацияхИФондах = new УчастиеВКоммерческихОрганизацияхИФондах() } },
                { "ПодарокЦифроваяВалюта", () => new ПодарокЦифроваяВалюта() },
                { "ПодарокЦифровыеУтилитарныеПрава", () => new ПодарокЦифровыеУтилитарныеПрава() },
                { "ПодарокЦифровыеФинансовыеАктивы", () => new ПодарокЦифровыеФинансовыеАктивы() },
                { "ПодарокЦифровыеИныеПрава", () => new ПодарокЦифровыеИныеПрава() },
                { "Подарок", () => new Подарок() }
            };

            return ReadComplexObjectFromFactoryMethod(factory, element, elementTypeName);
        }

        /// <summary>
        /// Works like ConvertПодарок for expenses, with fewer recognised children and no ВидАктива
        /// check, so any securities child takes one branch. The first match in the listed order
        /// wins.
        /// </summary>
        private Расход ConvertРасход(XsbEntity element)
        {
            Расход result = new Расход();
            // Так как по XSDшке элемент объявлен как тип, то нельзя определить дочерние элементы, поэтому пробегаем по всем дочернем и определяем какой Entity.
            if (element.Items.FirstOrDefault(p=>p.Name == "ЗемельныйУчасток") != null)
            {
                result = ConvertРасход(element, "");
            }
            else if (element.Items.FirstOrDefault(p=>p.Name == "ИноеНедвижимоеИмущество") != null)
            {
                result = ConvertРасход(element, "");
            }
            else if (element.Items.FirstOrDefault(p=>p.Name == "ТранспортноеСредство") != null)
            {
                result = ConvertРасход(element, "");
            }
            else if (element.Items.FirstOrDefault(p=>p.Name == "ЦенныеБумагиИлиУчастиеВКоммерческихОрганизацияхИФондах") != null)
            {
                result = ConvertРасход(element, "");
            }
            else if (element.Items.FirstOrDefault(p=>p.Name == "ЦифроваяВалюта") != null)
            {
                result = ConvertРасход(element, "");
            }
            else if (element.Items.FirstOrDefault(p=>p.Name == "ЦифровыеФинансовыеАктивы") != null)
            {
                result = ConvertРасход(element, "");
            }
            else 
            {
                // An expense element with none of the six recognised children is rejected with
                // XsbParserException rather than built as a plain Расход.
                throw new Norrivio.Xsb.XsbParserException($"Не найден тип расхода.");
            }

            return result;
        }

        private Расход ConvertРасход(XsbEntity element, string elementTypeName)
        {
            // Keys name the concrete expense types. The digital-financial-asset key creates
            // РасходНаПриобретениеЦифровогоФинансовогоАктива, whose class name differs from the
            // key.
            Dictionary<string, Func<Расход>> factory = new Dictionary<string, Func<Расход>>
            {
                { "РасходНаПриобретениеЗемельногоУчастка", () => new РасходНаПриобретениеЗемельногоУчастка() },
                { "РасходНаПриобретениеИногоНедвижимогоИмущества", () => new РасходНаПриобретениеИногоНедвижимогоИмущества() },
                { "РасходНаПриобретениеТранспортногоСредства", () => new РасходНаПриобретениеТранспортногоСредства() },
                { "РасходНаПриобретениеЦенныхБумаг", () => new РасходНаПриобретениеЦенныхБумаг() },
                { "РасходНаПриобретениеЦифровойВалюты", () => new РасходНаПриобретениеЦифровойВалюты() },
                { "РасходНаПриобретениеЦифровыхФинансовыхАктивов", () => new РасходНаПриобретениеЦифровогоФинансовогоАктива() },
                { "Расход", () => new Расход() }
            };

            return ReadComplexObjectFromFactoryMethod(factory, element, elementTypeName);
        }

        /// <summary>
        /// Applies item edits to the gifts list with the shared pattern. Each NEW item and each
        /// rebuilt CHANGE item goes through ConvertПодарок, so the concrete gift type is chosen per
        /// item.
        /// </summary>
        private void ConvertПодарки(IList<Подарок> collection, XsbEntity xsbEntity, string name)
        {
            if (xsbEntity.Name != name)
                throw new XsbParserException("Ожидался элемент: " + name + ", фактическое значение: " + xsbEntity.Name);

            if (xsbEntity.Items.Count > 0)
            {
                if (xsbEntity.ElementAttributes.ContainsKey("operation"))
                {
                    var parentOperation = Int32.Parse(xsbEntity.ElementAttributes["operation"]);
    
                    // The path 3 with operation 0 rule clears the gifts list before the items are
                    // applied.
                    if (xsbEntity.ElementAttributes.ContainsKey("path") && (Int32.Parse(xsbEntity.ElementAttributes["path"]) == 3) && parentOperation == 0 && collection != null)
                        collection.Clear();

                    foreach (var item in xsbEntity.Items)
                    {
                        if (item.ElementAttributes.ContainsKey("operation"))
                        {
                            // The index comes from the child name, as in the other list
                            // converters.
                            var index = Int32.Parse(item.Name);
                            Подарок concreteItem;
                            OperationType operation = (OperationType)Int32.Parse(item.ElementAttributes["operation"]);
                            switch (operation)
                            {
                                case Norrivio.Xsb.Utils.OperationType.NEW:
                                    concreteItem = ConvertПодарок(item);
                                    SetModel(concreteItem, null);
                                    collection.Insert(index, concreteItem);
                                    break;
                                case Norrivio.Xsb.Utils.OperationType.CHANGE:
                                    // Gifts that IsReview reports as unchanged keep their existing
                                    // object.
                                    if (!IsReview(collection[index], item))
                                    {
                                        DravatroUtils.SetOperation(item, OperationType.NEW);
                                        concreteItem = ConvertПодарок(item);
                                        SetModel(concreteItem, collection[index]);
                                        collection[index] = concreteItem;
                                    }
                                    break;
                                case Norrivio.Xsb.Utils.OperationType.REMOVE:
                                    {
                                        // REMOVE shifts later gifts down, and the item is then
                                        // marked with 100.
                                        collection.RemoveAt(index);
                                        item.ElementAttributes["operation"] = "100";
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                }
            }
            else
            {
                // An empty container empties the gifts list; collection must be non-null here.
                collection.Clear();

                if (xsbEntity.ElementAttributes.ContainsKey("operation"))
                    xsbEntity.ElementAttributes["operation"] = "100";
            }
        }

        /// <summary>
        /// Applies the same pattern to expenses. An item that ConvertРасход cannot classify makes
        /// the whole call throw, and edits from earlier items stay in the list.
        /// </summary>
        private void ConvertРасходы(IList<Расход> collection, XsbEntity xsbEntity, string name)
        {
            if (xsbEntity.Name != name)
                throw new XsbParserException("Ожидался элемент: " + name + ", фактическое значение: " + xsbEntity.Name);

            if (xsbEntity.Items.Count > 0)
            {
                if (xsbEntity.ElementAttributes.ContainsKey("operation"))
                {
                    var parentOperation = Int32.Parse(xsbEntity.ElementAttributes["operation"]);
    
                    if (xsbEntity.ElementAttributes.ContainsKey("path") && (Int32.Parse(xsbEntity.ElementAttributes["path"]) == 3) && parentOperation == 0 && collection != null)
                        collection.Clear();

                    foreach (var item in xsbEntity.Items)
                    {
                        if (item.ElementAttributes.ContainsKey("operation"))
                        {
                            var index = Int32.Parse(item.Name);
                            Расход concreteItem;
                            OperationType operation = (OperationType)Int32.Parse(item.ElementAttributes["operation"]);
                            switch (operation)
                            {
                                case Norrivio.Xsb.Utils.OperationType.NEW:
                                    // ConvertРасход throws here for an unrecognised expense before
                                    // anything is inserted.
                                    concreteItem = ConvertРасход(item);
                                    SetModel(concreteItem, null);
                                    collection.Insert(index, concreteItem);
                                    break;
                                case Norrivio.Xsb.Utils.OperationType.CHANGE:
                                    if (!IsReview(collection[index], item))
                                    {
                                        DravatroUtils.SetOperation(item, OperationType.NEW);
                                        concreteItem = ConvertРасход(item);
                                        // The replaced expense is passed to SetModel before its
                                        // slot is overwritten.
                                        SetModel(concreteItem, collection[index]);
                                        collection[index] = concreteItem;
                                    }
                                    break;
                                case Norrivio.Xsb.Utils.OperationType.REMOVE:
                                    {
                                        // Removal and marking with 100 work as in the other
                                        // converters.
                                        collection.RemoveAt(index);
                                        item.ElementAttributes["operation"] = "100";
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                }
            }
            else
            {
                // An empty container clears the expenses list and marks the container with 100
                // when it has an operation attribute.
                collection.Clear();

                if (xsbEntity.ElementAttributes.ContainsKey("operation"))
                    xsbEntity.ElementAttributes["operation"] = "100";
            }
        }
        #endregion
    }
}
