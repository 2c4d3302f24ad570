/*
 * Rebuilds income, property and digital-asset model objects from parsed XsbEntity elements, and
 * applies per-element edit operations to the model's lists. ConvertДоход reads an income kind from
 * an existing object or from the element's ВидДохода field. It then hands off to
 * ConvertОсновнойДоход, or, for ИнойДоход, to ConvertИнойДоход after a second lookup of
 * ВидИногоДохода. Each converter builds a name-to-constructor map and passes it, with the element,
 * the chosen name and any existing object, to ReadComplexObjectFromFactoryMethod. ConvertДоходы,
 * ConvertЦифровыеАктивы and ConvertЦифровыеУтилитарныеПрава walk child elements in order and
 * insert, replace or remove list entries at the position each child's name gives.
 */
namespace Norrivio.Xsb.Model.Visitors
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using Norrivio.Xsb.Internal.Model;
    using Norrivio.Xsb.Utils;

    internal partial class DeserializeUIVisitor : IModelNodeVisitor<object, object>
    {
        #region Converts
        /// <summary>
        /// Picks the concrete Доход class for one income element. When item is given, its own kind
        /// values take the place of the element's ВидДохода and ВидИногоДохода fields, and item is
        /// passed on to the chosen converter.
        /// </summary>
        private Доход ConvertДоход(XsbEntity element, Доход item = null)
        {
            string incomingName = "";
            // An existing object fixes the kind, so on this path the element is never searched for
            // ВидДохода and may lack it.
            if (item != null)
            {
                incomingName = item.ВидДохода.ToString();
            }
            else
            { 
                // Only the first child named ВидДохода counts; any later child with the same name
                // is ignored.
                var field_incoming_name = element.Items
                    .FirstOrDefault(p => p.Name == "ВидДохода");
             

                // Without an existing object the kind can only come from the element, so a missing
                // field stops the parse here rather than later in a map lookup.
                if (field_incoming_name == null)
                {
                    throw new XsbParserException(
                        $"Один из элементов раздела Доходы не содержит поля ВидДохода");
                }

                // The field may hold a numeric code or a name. A number is cast to ВидыДоходов and
                // turned into text, which gives the member name when the enum defines that value
                // and the bare digits otherwise. Non-numeric text is used as is, so both forms
                // reach the same map keys.
                if (int.TryParse(field_incoming_name.Value, out int num))
                {
                    incomingName = ((ВидыДоходов)num).ToString();
                }
                else
                {
                    incomingName = field_incoming_name.Value;
                }
            }
            

            Доход доход = null;

            // The comparison is exact and case-sensitive, so only the literal ИнойДоход takes the
            // second branch. Every other name, including an empty one, goes to the main-income
            // map.
            if (incomingName != "ИнойДоход")
            {
                доход = ConvertОсновнойДоход(element, incomingName, item);
            }
            else
            {
                string incomingProp_name = ""; 

                // Same rule one level down: an existing object supplies ВидИногоДохода and the
                // element field is not read.
                if(item != null)
                {
                    // Only these two classes are accepted as the source of ВидИногоДохода. Any
                    // other existing object under ИнойДоход raises an error instead of falling
                    // back to the element.
                    if (item is ДоходИнойПрочее)
                    {
                        incomingProp_name = ((ДоходИнойПрочее)item).ВидИногоДохода.ToString();

                    }else if (item is ДоходИнойБазовый)
                    {
                        incomingProp_name = ((ДоходИнойБазовый)item).ВидИногоДохода.ToString();
                    }
                    else
                    {
                        throw new XsbParserException(
                        $"Не определен тип объекта для получения поля ВидИногоДохода");
                    }
                }
                else
                {
                    var field_incoming_prop_name = element.Items
                    .FirstOrDefault(p => p.Name == "ВидИногоДохода");


                    if (field_incoming_prop_name == null)
                    {
                        throw new XsbParserException(
                            $"Один из элементов раздела Доходы не содержит поля ВидИногоДохода");
                    }

                    

                    // Same numeric-or-name handling as for ВидДохода, using ВидыИныхДоходов for
                    // the cast.
                    if (int.TryParse(field_incoming_prop_name.Value, out int num))
                    {
                        incomingProp_name = ((ВидыИныхДоходов)num).ToString();
                    }
                    else
                    {
                        incomingProp_name = field_incoming_prop_name.Value;
                    }
                }
                

                // The subkind name, not ИнойДоход itself, is the key looked up in the other-income
                // map.
                доход = ConvertИнойДоход(element, incomingProp_name, item);
            }

            return доход;
        }

        /// <summary>
        /// Applies a list of income edits to collection. The element must be named name. Its
        /// children are processed in document order: each child's name gives the target position
        /// and its operation attribute chooses insert, change or remove.
        /// </summary>
        private void ConvertДоходы(IList<Доход> collection, XsbEntity xsbEntity, string name)
        {
            if (xsbEntity.Name != name)
            {
                throw new XsbParserException($"Ожидался элемент: {name}, фактическое значение: {xsbEntity.Name}");
            }

            // Child edits are applied only when the element has children and carries its own
            // operation attribute. A non-empty element without that attribute leaves collection
            // unchanged.
            if (xsbEntity.Items.Count > 0)
            {
                if (xsbEntity.ElementAttributes.ContainsKey("operation"))
                {
                    // int.Parse throws FormatException on non-numeric text, so a malformed
                    // operation, path or child name aborts the rest of the list.
                    var xsbItemOper = int.Parse(xsbEntity.ElementAttributes["operation"]);
                    // The && short-circuits, so path is parsed only when present. Only path 3
                    // together with operation 0 empties the list before the children run, and
                    // child positions then count from an empty list.
                    if (xsbEntity.ElementAttributes.ContainsKey("path") && int.Parse(xsbEntity.ElementAttributes["path"]) == 3)
                    {
                        if (xsbItemOper == 0 && collection != null)
                        {
                            collection.Clear();
                        }
                    }

                    foreach (var item in xsbEntity.Items)
                    {
                        // Children without an operation attribute are skipped entirely.
                        if (item.ElementAttributes.ContainsKey("operation"))
                        {
                            // Positions refer to the list as already changed by earlier children,
                            // because each insert or removal shifts later entries. Example: with
                            // [A, B, C], a child "1" REMOVE followed by a child "1" NEW X gives
                            // [A, X, C]; in the opposite order the list ends as [A, B, C].
                            var index = int.Parse(item.Name);

                            switch ((OperationType)int.Parse(item.ElementAttributes["operation"]))
                            {
                                // The new entity is converted from the child alone and prepared by
                                // SetModel before insertion. Insert throws
                                // ArgumentOutOfRangeException when index exceeds the current
                                // count.
                                case OperationType.NEW:
                                    {
                                        var entity = this.ConvertДоход(item);
                                        SetModel(entity);
                                        collection.Insert(index, entity);

                                        break;
                                    }

                                // When IsReview holds for the current entry and child, continue
                                // moves straight to the next child of the foreach and leaves the
                                // entry untouched.
                                case OperationType.CHANGE:
                                    {
                                        if (IsReview(collection[index], item))
                                        {
                                            continue;
                                        }

                                        // Entries at positions 0 to 4 are updated in place through
                                        // VisitInternal and keep their object identity. From
                                        // position 5 on, the entry is replaced by a freshly
                                        // converted object.
                                        if(index < 5)
                                        {
                                            this.VisitInternal(collection[index], item);
                                            break;
                                        }
                                      
                                        // The child is re-marked NEW before conversion. SetModel
                                        // receives the old entry alongside the new one before the
                                        // old entry is overwritten at the same position.
                                        item.SetOperation(OperationType.NEW);
                                        var entity = this.ConvertДоход(item);
                                        SetModel(entity, collection[index]);
                                        collection[index] = entity;
                                        break;
                                    }

                                // After removal the child's operation attribute is overwritten
                                // with "100". The same write happens below for an element with no
                                // children.
                                case OperationType.REMOVE:
                                    {
                                        collection.RemoveAt(index);
                                        item.ElementAttributes["operation"] = "100";
                                        break;
                                    }
                            }
                        }
                    }
                }
            }
            else
            {
                // An element with no children empties the list outright, whether or not it carries
                // an operation attribute. The attribute, when present, is then set to "100".
                collection.Clear();

                if (xsbEntity.ElementAttributes.ContainsKey("operation"))
                {
                    xsbEntity.ElementAttributes["operation"] = "100";
                }
            }
        }

        /// <summary>
        /// Maps one property element to an Имущество subclass. The element must have children even
        /// when an existing object is given, or the method throws.
        /// </summary>
        private Имущество ConvertИмущество(XsbEntity element, Имущество имущество = null)
        {
            Имущество result = null;

            if (element.Items == null || element.Items.Count == 0)
            {
                throw new XsbParserException("Ошибка при разборе секции имущество.");
            }

            string incomingName = null;

            // With no existing object, the real-estate kind is tried first and the vehicle kind
            // only when the first is missing or empty. An element with both fields uses the
            // real-estate value.
            if(имущество == null)
            {
                incomingName = element.Items.FirstOrDefault(p => p.Name == "ВидНедвижимогоИмущества")?.Value;

                if (string.IsNullOrEmpty(incomingName))
                {
                    incomingName = element.Items.FirstOrDefault(p => p.Name == "ВидТранспортногоСредства")?.Value;
                }
            }
          

            // If neither kind field yields a name and no existing object is passed, the method
            // returns null rather than throwing.
            if (!string.IsNullOrEmpty(incomingName) || имущество != null)
            {
               // Every vehicle kind maps to the same ТранспортноеСредство class, so the kind name
               // selects a distinct subclass only for real estate. The key "Иное" maps to
               // ИноеНедвижимоеИмущество.
               result = this.ReadComplexObjectFromFactoryMethod<Имущество>(new Dictionary<string, Func<Имущество>>
                {
                    { "Гараж", () => new Гараж() },
                    { "Дача", () => new Дача() },
                    { "ДачныйДом", () => new ДачныйДом() },
                    { "ЖилойДом", () => new ЖилойДом() },
                    { "ЖилойДомИлиДача", () => new ЖилойДомИлиДача() },
                    { "ЗемельныйУчасток", () => new ЗемельныйУчасток() },
                    { "Квартира", () => new Квартира() },
                    { "Иное", () => new ИноеНедвижимоеИмущество() },

                    { "ЛегковойАвтомобиль", () => new ТранспортноеСредство() },
                    { "ГрузовойАвтомобиль", () => new ТранспортноеСредство() },
                    { "МототранспортноеСредство", () => new ТранспортноеСредство() },
                    { "СельскохозяйственнаяТехника", () => new ТранспортноеСредство() },
                    { "ВодныйТранспорт", () => new ТранспортноеСредство() },
                    { "ВоздушныйТранспорт", () => new ТранспортноеСредство() },
                    { "ИноеТранспортноеСредство", () => new ТранспортноеСредство() }
                }, element, incomingName, имущество);
            }

            return result;
        }

        /// <summary>
        /// Map for the ИнойДоход subkinds. Some names share a class: ИнойДоходПрочее and ИнойДоход
        /// both build ДоходИнойПрочее, and the plain real-estate sale name builds the same class as
        /// the other-real-estate sale name.
        /// </summary>
        private Доход ConvertИнойДоход(XsbEntity element, string incomingName, Доход item = null)
        {
            return this.ReadComplexObjectFromFactoryMethod<Доход>(new Dictionary<string, Func<Доход>>
            {
                { "ДоходПолученныйВПорядкеДарения", () => new ДоходПолученныйВПорядкеДарения() },
                { "ДоходПолученныйВПорядкеНаследования", () => new ДоходПолученныйВПорядкеНаследования() },
                { "ИнойДоходПолученныйОтФизическогоЛица", () => new ДоходПолученныйОтФизическогоЛицаИной() },
                { "ИнойДоходПрочее", () => new ДоходИнойПрочее() },
                { "ИнойДоход", () => new ДоходИнойПрочее() },
                { "ДоходПолученныйОтСдачиИмуществаВАренду", () => new ДоходПолученныйОтСдачиИмуществаВАренду() },
                { "ДоходПолученныйОтСдачиКвартирыВАренду", () => new ДоходПолученныйОтСдачиКвартирыВАренду() },
                { "ДоходПолученныйОтСдачиНедвижимогоИмуществаВАренду", () => new ДоходПолученныйОтСдачиНедвижимогоИмуществаВАренду() },
                { "ДоходПолученныйОтСдачиТранспортногоСредстваВАренду", () => new ДоходПолученныйОтСдачиТранспортногоСредстваВАренду() },
                { "ДоходПолученныйОтПродажиГаража", () => new ДоходПолученныйОтПродажиГаража() },
                { "ДоходПолученныйОтПродажиДолиВУставномКапитале", () => new ДоходПолученныйОтПродажиДолиВУставномКапитале() },
                { "ДоходПолученныйОтПродажиЖилогоДома", () => new ДоходПолученныйОтПродажиЖилогоДома() },
                { "ДоходПолученныйОтПродажиЖилогоДомаСУчастком", () => new ДоходПолученныйОтПродажиЖилогоДомаСУчастком() },
                { "ДоходПолученныйОтПродажиЗемельногоУчастка", () => new ДоходПолученныйОтПродажиЗемельногоУчастка() },
                { "ДоходПолученныйОтПродажиИногоИмущества", () => new ДоходПолученныйОтПродажиИногоИмущества() },
                { "ДоходПолученныйОтПродажиИногоНедвижимогоИмущества", () => new ДоходПолученныйОтПродажиИногоНедвижимогоИмущества() },
                { "ДоходПолученныйОтПродажиНедвижимогоИмущества", () => new ДоходПолученныйОтПродажиИногоНедвижимогоИмущества() },
                { "ДоходПолученныйОтПродажиКвартиры", () => new ДоходПолученныйОтПродажиКвартиры() },
                { "ДоходПолученныйОтПродажиТранспортногоСредства", () => new ДоходПолученныйОтПродажиТранспортногоСредства() },
                { "ДоходПолученныйОтПродажиЦенныхБумаг", () => new ДоходПолученныйОтПродажиЦенныхБумаг() },
                { "ДоходПолученныйОтПродажиИмущества", () => new ДоходПолученныйОтПродажиИмущества() },

                { "ДоходПолученныйОтПродажиЦифровыхФинансовыхАктивов", () => new ДоходПолученныйОтПродажиЦифровыхФинансовыхАктивов() },
                { "ДоходПолученныйОтПродажиЦифровыхПрав", () => new ДоходПолученныйОтПродажиЦифровыхПрав() },
                { "ДоходПолученныйОтПродажиУтилитарныхЦифровыхПрав", () => new ДоходПолученныйОтПродажиУтилитарныхЦифровыхПрав() },
                { "ДоходПолученныйОтПродажиЦифровойВалюты", () => new ДоходПолученныйОтПродажиЦифровойВалюты() }

            }, element, incomingName, item);
        }

        /// <summary>
        /// Map for the main income kinds. ConvertДоход reaches it for every name other than
        /// ИнойДоход.
        /// </summary>
        private Доход ConvertОсновнойДоход(XsbEntity element, string incomingName, Доход item)
        {
            return this.ReadComplexObjectFromFactoryMethod<Доход>(new Dictionary<string, Func<Доход>>
            {
                { "ИнойДоход", () => new ДоходИной() },
                { "ДоходПоОсновномуМестуРаботы", () => new ДоходПоОсновномуМестуРаботы() },
                { "ДоходОтПедагогическойИНаучнойДеятельности", () => new ДоходОтПедагогическойИНаучнойДеятельности() },
                { "ДоходОтИнойТворческойДеятельности", () => new ДоходОтИнойТворческойДеятельности() },
                { "ДоходОтВкладовВБанкахИИныхКредитныхОрганизациях", () => new ДоходОтВкладовВБанкахИИныхКредитныхОрганизациях() },
                { "ДоходОтЦенныхБумагИДолейУчастияВКоммерческихОрганизациях", () => new ДоходОтЦенныхБумагИДолейУчастияВКоммерческихОрганизациях() }
            }, element, incomingName, item);
        }

        /// <summary>
        /// Chooses the digital-asset class from the text of the ВидАктива field, matched verbatim
        /// with no numeric-code conversion. A null element or a missing field raises
        /// XsbParserException.
        /// </summary>
        private ЦифровыеАктивы ConvertЦифровыеАктив(XsbEntity element)
        {
            var field_incoming_name = element != null ? element.Items
                    .FirstOrDefault(p => p.Name == "ВидАктива") : null;


            if (field_incoming_name != null)
            {
                return this.ReadComplexObjectFromFactoryMethod<ЦифровыеАктивы>(new Dictionary<string, Func<ЦифровыеАктивы>>
                {
                    { "Цифровые финансовые активы", () => new ЦифровыеФинансовыеАктивы() },
                    { "Цифровые права, включающие одновременно цифровые финансовые активы и иные цифровые права", () => new ЦифровыеИныеПрава() }
                }, element, field_incoming_name.Value);
            }

            throw new XsbParserException(
                        $"Цифровые активы не содержит поля ВидАктива");


        }

        /// <summary>
        /// Same lookup as ConvertЦифровыеАктив, with a single accepted name and the same exception
        /// for a null element or a missing ВидАктива.
        /// </summary>
        private ЦифровыеУтилитарныеПрава ConvertЦифровыеУтилитарныеПраво(XsbEntity element)
        {
            var field_incoming_name = element != null ? element.Items
                    .FirstOrDefault(p => p.Name == "ВидАктива") : null;


            if (field_incoming_name != null)
            {
                return this.ReadComplexObjectFromFactoryMethod<ЦифровыеУтилитарныеПрава>(new Dictionary<string, Func<ЦифровыеУтилитарныеПрава>>
                {
                    { "Утилитарные цифровые права", () => new ЦифровыеУтилитарныеПрава() },
                }, element, field_incoming_name.Value);
            }

            throw new XsbParserException(
                        $"Утилитарные цифровые права не содержит поля ВидАктива");


        }

        /// <summary>
        /// Same pattern for digital currency, again with one accepted name.
        /// </summary>
        private ЦифроваяВалюта ConvertЦифроваяВалюта(XsbEntity element)
        {
            var field_incoming_name = element != null ? element.Items
                    .FirstOrDefault(p => p.Name == "ВидАктива") : null;


            if (field_incoming_name != null)
            {
                return this.ReadComplexObjectFromFactoryMethod<ЦифроваяВалюта>(new Dictionary<string, Func<ЦифроваяВалюта>>
                {
                    { "Цифровая валюта", () => new ЦифроваяВалюта() },
                }, element, field_incoming_name.Value);
            }

            throw new XsbParserException(
                        $"Цифровая валюта не содержит поля ВидАктива");


        }

        /// <summary>
        /// Same list-edit procedure as ConvertДоходы, applied to digital assets. The difference is
        /// that every CHANGE rebuilds the entry through ConvertЦифровыеАктив; low positions get no
        /// in-place update.
        /// </summary>
        private void ConvertЦифровыеАктивы(IList<ЦифровыеАктивы> collection, XsbEntity xsbEntity, string name)
        {
            if (xsbEntity.Name != name)
            {
                throw new XsbParserException($"Ожидался элемент: {name}, фактическое значение: {xsbEntity.Name}");
            }

            if (xsbEntity.Items.Count > 0)
            {
                if (xsbEntity.ElementAttributes.ContainsKey("operation"))
                {
                    var xsbItemOper = int.Parse(xsbEntity.ElementAttributes["operation"]);
                    if (xsbEntity.ElementAttributes.ContainsKey("path") && int.Parse(xsbEntity.ElementAttributes["path"]) == 3)
                    {
                        if (xsbItemOper == 0 && collection != null)
                        {
                            collection.Clear();
                        }
                    }

                    foreach (var item in xsbEntity.Items)
                    {
                        if (item.ElementAttributes.ContainsKey("operation"))
                        {
                            // As in ConvertДоходы, the child's name must parse as an integer
                            // position in the list as changed by earlier children.
                            var index = int.Parse(item.Name);

                            switch ((OperationType)int.Parse(item.ElementAttributes["operation"]))
                            {
                                case OperationType.NEW:
                                    {
                                        var entity = this.ConvertЦифровыеАктив(item);
                                        SetModel(entity);
                                        collection.Insert(index, entity);

                                        break;
                                    }

                                case OperationType.CHANGE:
                                    {
                                        if (IsReview(collection[index], item))
                                        {
                                            continue;
                                        }

                                        // Changed entries are always rebuilt: the child is
                                        // re-marked NEW and converted anew, and SetModel sees the
                                        // old entry before it is replaced.
                                        item.SetOperation(OperationType.NEW);
                                        var entity = this.ConvertЦифровыеАктив(item);
                                        SetModel(entity, collection[index]);
                                        collection[index] = entity;
                                        break;
                                    }

                                case OperationType.REMOVE:
                                    {
                                        collection.RemoveAt(index);
                                        item.ElementAttributes["operation"] = "100";
                                        break;
                                    }
                            }
                        }
                    }
                }
            }
            else
            {
                // An element with no children empties the list regardless of the operation
                // attribute, which is then set to "100" when present.
                collection.Clear();

                if (xsbEntity.ElementAttributes.ContainsKey("operation"))
                {
                    xsbEntity.ElementAttributes["operation"] = "100";
                }
            }
        }

        /// <summary>
        /// Same list-edit procedure for utilitarian digital rights. Every changed entry is replaced
        /// by a newly converted object rather than updated in place.
        /// </summary>
        private void ConvertЦифровыеУтилитарныеПрава(IList<ЦифровыеУтилитарныеПрава> collection, XsbEntity xsbEntity, string name)
        {
            if (xsbEntity.Name != name)
            {
                throw new XsbParserException($"Ожидался элемент: {name}, фактическое значение: {xsbEntity.Name}");
            }

            if (xsbEntity.Items.Count > 0)
            {
                if (xsbEntity.ElementAttributes.ContainsKey("operation"))
                {
                    var xsbItemOper = int.Parse(xsbEntity.ElementAttributes["operation"]);
                    if (xsbEntity.ElementAttributes.ContainsKey("path") && int.Parse(xsbEntity.ElementAttributes["path"]) == 3)
                    {
                        if (xsbItemOper == 0 && collection != null)
                        {
                            collection.Clear();
                        }
                    }

                    foreach (var item in xsbEntity.Items)
                    {
                        if (item.ElementAttributes.ContainsKey("operation"))
                        {
                            var index = int.Parse(item.Name);

                            switch ((OperationType)int.Parse(item.ElementAttributes["operation"]))
                            {
                                case OperationType.NEW:
                                    {
                                        var entity = this.ConvertЦифровыеУтилитарныеПраво(item);
                                        SetModel(entity);
                                        collection.Insert(index, entity);

                                        break;
                                    }

                                case OperationType.CHANGE:
                                    {
                                        // A reviewed entry is left as is, and processing continues
                                        // with the next child.
                                        if (IsReview(collection[index], item))
                                        {
                                            continue;
                                        }

                                        item.SetOperation(OperationType.NEW);
                                        var entity = this.ConvertЦифровыеУтилитарныеПраво(item);
                                        SetModel(entity, collection[index]);
                                        collection[index] = entity;
                                        break;
                                    }

                                case OperationType.REMOVE:
                                    {
                                        collection.RemoveAt(index);
                                        item.ElementAttributes["operation"] = "100";
                                        break;
                                    }
                            }
                        }
                    }
                }
            }
            else
            {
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
