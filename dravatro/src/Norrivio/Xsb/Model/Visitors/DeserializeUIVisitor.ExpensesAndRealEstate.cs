/*
 * Fills expense and real-estate objects of the model from the parsed entity tree held in
 * ParsingObject, as one part of a partial visitor class. Each Visit method reads the shared
 * attributes with ReadCommonAttributes, makes sure some nested objects or collections exist, and
 * then hands ReadAttributes a map from attribute name to an action that converts an XsbEntity and
 * stores it on the item. Nested entities go to VisitInternal, collections to
 * ReadAttributeAsChildrenCollection2, and addresses to ReadAttributeAsComplexChild2. Each method
 * fills the item in place and returns that same instance, and none of them reads arg.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection.Metadata;
using Norrivio.Xsb.Internal.Model;

namespace Norrivio.Xsb.Model.Visitors
{
    /// <summary>
    /// Заполняет объектную модель, полученную из десериализации файла ФСДЛ, данными 
    /// из распарсенной модели
    /// </summary>
    internal partial class DeserializeUIVisitor : IModelNodeVisitor<object, object>
    {


        /// <summary>
        /// Securities purchase expense: besides the deal fields, its nested object's concrete kind
        /// is decided from the parsed data rather than by a plain constructor call.
        /// </summary>
        public object Visit(РасходНаПриобретениеЦенныхБумаг item, object arg)
        {
            ReadCommonAttributes(item);
            #region Сложный (сущность) объект Предмет договора


            // Only an empty slot is filled, so an object already set on the item keeps its type
            // and is visited as it is.
            if (item.ЦенныеБумагиИлиУчастиеВКоммерческихОрганизацияхИФондах == null)
            {
                // Takes the first parsed child whose Name matches exactly; if there is none, model
                // is null and that null is what DefineActiveKind receives.
                var model = ParsingObject.Items.FirstOrDefault(p => p.Name == "ЦенныеБумагиИлиУчастиеВКоммерческихОрганизацияхИФондах");
                // This has to happen before ReadAttributes, because the lambda for the same key
                // passes the current property value to VisitInternal to be filled.
                item.ЦенныеБумагиИлиУчастиеВКоммерческихОрганизацияхИФондах = DefineActiveKind(model);
            }

            // The keys are attribute names and the lambdas capture item, so each conversion writes
            // straight into this object when ReadAttributes calls it. A key written twice in this
            // initializer would make Dictionary.Add throw while the map is being built.
            ReadAttributes( new Dictionary<string, Action<XsbEntity>>
            {
                {"ЦенныеБумагиИлиУчастиеВКоммерческихОрганизацияхИФондах", entity => VisitInternal(item.ЦенныеБумагиИлиУчастиеВКоммерческихОрганизацияхИФондах, entity) },
                {"ОснованиеПриобретения", entity => item.ОснованиеПриобретения = entity.ConvertToString() },
                {"СуммаСделки", entity => item.СуммаСделки = entity.ConvertToDecimal() },
                {"ИсточникиСредств", entity => ReadAttributeAsChildrenCollection2(item.ИсточникиСредств, entity, "ИсточникиСредств") },
            });

#endregion
            // The caller gets back the same instance it passed in, now filled in place.
            return item;
        }

        public object Visit(РасходНаПриобретениеТранспортногоСредства item, object arg)
        {
            ReadCommonAttributes(item);
            #region Сложный (сущность) объект Предмет договора
            // The vehicle is created empty so that the VisitInternal lambda below always has an
            // object to fill; its data comes only from the parsed entity.
            if (item.ТранспортноеСредство == null)
            {
                item.ТранспортноеСредство = new ТранспортноеСредство();
            }

            // Same four keys as the securities map, with the nested object under the key
            // ТранспортноеСредство.
            ReadAttributes( new Dictionary<string, Action<XsbEntity>>
            {
                {"ТранспортноеСредство", entity => VisitInternal(item.ТранспортноеСредство, entity) },
                {"ОснованиеПриобретения", entity => item.ОснованиеПриобретения = entity.ConvertToString() },
                {"СуммаСделки", entity => item.СуммаСделки = entity.ConvertToDecimal() },
                {"ИсточникиСредств", entity => ReadAttributeAsChildrenCollection2(item.ИсточникиСредств, entity, "ИсточникиСредств") },
            });
            #endregion
            return item;
        }

        /// <summary>
        /// Expense for other real estate, whose nested object is chosen from the whole parsed node.
        /// </summary>
        public object Visit(РасходНаПриобретениеИногоНедвижимогоИмущества item, object arg)
        {
            ReadCommonAttributes(item);
            // The sources collection is passed to ReadAttributeAsChildrenCollection2 as an
            // existing object, so it is created here when missing, before ReadAttributes runs.
            if (item.ИсточникиСредств == null)
            {
                item.ИсточникиСредств = new System.Collections.ObjectModel.ObservableCollection<ИсточникСредств>();
            }


            #region Сложный (сущность) объект Предмет договора

            if (item.ИноеНедвижимоеИмущество == null)
            {
                // Unlike the securities case, DefineRealEstate receives the whole current
                // ParsingObject rather than one named child.
                item.ИноеНедвижимоеИмущество = DefineRealEstate(ParsingObject);
            }
            // The nested object set above is the one VisitInternal fills for the
            // ИноеНедвижимоеИмущество key.
            ReadAttributes( new Dictionary<string, Action<XsbEntity>>
            {
                {"ИноеНедвижимоеИмущество", entity => VisitInternal(item.ИноеНедвижимоеИмущество, entity) },
                {"ОснованиеПриобретения", entity => item.ОснованиеПриобретения = entity.ConvertToString() },
                {"СуммаСделки", entity => item.СуммаСделки = entity.ConvertToDecimal() },
                {"ИсточникиСредств", entity => ReadAttributeAsChildrenCollection2(item.ИсточникиСредств, entity, "ИсточникиСредств") },
            });

            #endregion
            return item;
        }

        /// <summary>
        /// Land plot purchase expense: the sources collection is ensured, while the land plot
        /// object is used as it stands.
        /// </summary>
        public object Visit(РасходНаПриобретениеЗемельногоУчастка item, object arg)
        {
            ReadCommonAttributes(item);
            if (item.ИсточникиСредств == null)
            {
                item.ИсточникиСредств = new System.Collections.ObjectModel.ObservableCollection<ИсточникСредств>();
            }

            #region Сложный (сущность) объект Предмет договора

            // VisitInternal receives item.ЗемельныйУчасток exactly as it is when the lambda runs,
            // because this method creates no land plot.
            ReadAttributes( new Dictionary<string, Action<XsbEntity>>
            {
                {"ЗемельныйУчасток", entity => VisitInternal(item.ЗемельныйУчасток, entity) },
                {"ОснованиеПриобретения", entity => item.ОснованиеПриобретения = entity.ConvertToString() },
                {"СуммаСделки", entity => item.СуммаСделки = entity.ConvertToDecimal() },
                {"ИсточникиСредств", entity => ReadAttributeAsChildrenCollection2(item.ИсточникиСредств, entity, "ИсточникиСредств") },
            });

            #endregion
            return item;
        }

        /// <summary>
        /// Digital currency purchase expense, which has no acquisition-basis key and reads a note
        /// instead.
        /// </summary>
        public object Visit(РасходНаПриобретениеЦифровойВалюты item, object arg)
        {

            ReadCommonAttributes(item);
            if (item.ИсточникиСредств == null)
            {
                item.ИсточникиСредств = new System.Collections.ObjectModel.ObservableCollection<ИсточникСредств>();
            }
            #region Сложный (сущность) объект Предмет договора
            // An empty currency object is created so that VisitInternal has a target for the
            // ЦифроваяВалюта entity.
            if (item.ЦифроваяВалюта == null)
            {
                item.ЦифроваяВалюта = new ЦифроваяВалюта();
            }

            // Only four keys: the deal sum, the sources, the note and the nested currency.
            ReadAttributes( new Dictionary<string, Action<XsbEntity>>
            {
                {"ЦифроваяВалюта", entity => VisitInternal(item.ЦифроваяВалюта, entity) },
                {"СуммаСделки", entity => item.СуммаСделки = entity.ConvertToDecimal() },
                {"ИсточникиСредств", entity => ReadAttributeAsChildrenCollection2(item.ИсточникиСредств, entity, "ИсточникиСредств") },
                {"Примечание", entity => item.Примечание = entity.ConvertToString() },
            });
            #endregion
            return item;
        }

        /// <summary>
        /// Digital financial asset purchase expense, built like the currency case.
        /// </summary>
        public object Visit(РасходНаПриобретениеЦифровогоФинансовогоАктива item, object arg)
        {

            ReadCommonAttributes(item);
            if (item.ИсточникиСредств == null)
            {
                item.ИсточникиСредств = new System.Collections.ObjectModel.ObservableCollection<ИсточникСредств>();
            }
            #region Сложный (сущность) объект Предмет договора
            // An empty asset object is created when missing, so the nested entity has an object to
            // be read into.
            if (item.ЦифровыеФинансовыеАктивы == null)
            {
                item.ЦифровыеФинансовыеАктивы = new ЦифровыеФинансовыеАктивы();
            }

            // Adds the record details string Реквизиты_записи next to the note, and like the
            // currency map has no acquisition-basis key.
            ReadAttributes( new Dictionary<string, Action<XsbEntity>>
            {
                {"ЦифровыеФинансовыеАктивы", entity => VisitInternal(item.ЦифровыеФинансовыеАктивы, entity) },
                {"СуммаСделки", entity => item.СуммаСделки = entity.ConvertToDecimal() },
                {"ИсточникиСредств", entity => ReadAttributeAsChildrenCollection2(item.ИсточникиСредств, entity, "ИсточникиСредств") },
                {"Реквизиты_записи", entity => item.Реквизиты_записи = entity.ConvertToString() },
                {"Примечание", entity => item.Примечание = entity.ConvertToString() },
            });
            #endregion
            return item;
        }

        /// <summary>
        /// Garage: reads the same eight attributes as the other property kinds below, each map
        /// written out separately for its own type.
        /// </summary>
        public object Visit(Гараж item, object arg)
        {
            ReadCommonAttributes(item);
            // The area flag is read with ConvertToBool, and the area itself with ConvertToDecimal.
            ReadAttributes(new Dictionary<string, Action<XsbEntity>>
            {
                {"ВидНедвижимогоИмущества", entity => item.ВидНедвижимогоИмущества = entity.ConvertToString() },
                {"Площадь", entity => item.Площадь = entity.ConvertToDecimal() },
                {"НаименованиеНедвижимогоИмущества", entity => item.НаименованиеНедвижимогоИмущества = entity.ConvertToString() },
                {"ВидАктива", entity => item.ВидАктива = entity.ConvertToString() },
                {"НеПредусмотреноУказаниеПлощади", entity => item.НеПредусмотреноУказаниеПлощади = entity.ConvertToBool() },
                {"ВидИмущества", entity => item.ВидИмущества = entity.ConvertToString() },
                {"Пояснения", entity => item.Пояснения = entity.ConvertToString() },
                {"МестонахождениеИмущества", entity => item.МестонахождениеИмущества = ReadAttributeAsComplexChild2<Адрес>(entity, "МестонахождениеИмущества", item.МестонахождениеИмущества) },
            });
            // The address property is set to whatever ReadAttributeAsComplexChild2 returns; it
            // also receives the current address, so an existing address object is passed in before
            // being replaced by the result.
            return item;
        }

        /// <summary>
        /// Dacha: the map has the same keys and conversions as the garage.
        /// </summary>
        public object Visit(Дача item, object arg)
        {
            ReadCommonAttributes(item);
            // The address entry follows the same rule as for the garage, storing the returned
            // value back on the item.
            ReadAttributes(new Dictionary<string, Action<XsbEntity>>
            {
                {"ВидНедвижимогоИмущества", entity => item.ВидНедвижимогоИмущества = entity.ConvertToString() },
                {"Площадь", entity => item.Площадь = entity.ConvertToDecimal() },
                {"НаименованиеНедвижимогоИмущества", entity => item.НаименованиеНедвижимогоИмущества = entity.ConvertToString() },
                {"ВидАктива", entity => item.ВидАктива = entity.ConvertToString() },
                {"НеПредусмотреноУказаниеПлощади", entity => item.НеПредусмотреноУказаниеПлощади = entity.ConvertToBool() },
                {"ВидИмущества", entity => item.ВидИмущества = entity.ConvertToString() },
                {"Пояснения", entity => item.Пояснения = entity.ConvertToString() },
                {"МестонахождениеИмущества", entity => item.МестонахождениеИмущества = ReadAttributeAsComplexChild2<Адрес>(entity, "МестонахождениеИмущества", item.МестонахождениеИмущества) },
            });
            // Returns the dacha it was given, filled in place.
            return item;
        }

        /// <summary>
        /// Dacha house: the same eight attributes, written into the ДачныйДом item.
        /// </summary>
        public object Visit(ДачныйДом item, object arg)
        {
            ReadCommonAttributes(item);
            // Only the brace layout differs from the other maps; the keys and conversions are the
            // same.
            ReadAttributes(new Dictionary<string, Action<XsbEntity>>{
                {"ВидНедвижимогоИмущества", entity => item.ВидНедвижимогоИмущества = entity.ConvertToString()},
                {"Площадь", entity => item.Площадь = entity.ConvertToDecimal()},
                {"НаименованиеНедвижимогоИмущества", entity => item.НаименованиеНедвижимогоИмущества = entity.ConvertToString()},
                {"ВидАктива", entity => item.ВидАктива = entity.ConvertToString()},
                {"НеПредусмотреноУказаниеПлощади", entity => item.НеПредусмотреноУказаниеПлощади = entity.ConvertToBool()},
                {"ВидИмущества", entity => item.ВидИмущества = entity.ConvertToString()},
                {"Пояснения", entity => item.Пояснения = entity.ConvertToString()},
                {"МестонахождениеИмущества", entity => item.МестонахождениеИмущества = ReadAttributeAsComplexChild2<Адрес>(entity, "МестонахождениеИмущества", item.МестонахождениеИмущества) },
            });
            // Returns the dacha house it was given, filled in place.
            return item;
        }

        /// <summary>
        /// Residential house: the last of the four property kinds that share the eight-key map.
        /// </summary>
        public object Visit(ЖилойДом item, object arg)
        {
            ReadCommonAttributes(item);
            // Names match exactly, so a parsed attribute whose name is not one of these keys has
            // no entry in this map.
            ReadAttributes(new Dictionary<string, Action<XsbEntity>>
            {
                {"ВидНедвижимогоИмущества", entity => item.ВидНедвижимогоИмущества = entity.ConvertToString() },
                {"Площадь", entity => item.Площадь = entity.ConvertToDecimal() },
                {"НаименованиеНедвижимогоИмущества", entity => item.НаименованиеНедвижимогоИмущества = entity.ConvertToString() },
                {"ВидАктива", entity => item.ВидАктива = entity.ConvertToString() },
                {"НеПредусмотреноУказаниеПлощади", entity => item.НеПредусмотреноУказаниеПлощади = entity.ConvertToBool() },
                {"ВидИмущества", entity => item.ВидИмущества = entity.ConvertToString() },
                {"Пояснения", entity => item.Пояснения = entity.ConvertToString() },
                {"МестонахождениеИмущества", entity => item.МестонахождениеИмущества = ReadAttributeAsComplexChild2<Адрес>(entity, "МестонахождениеИмущества", item.МестонахождениеИмущества) },
            });
            // Returns the house it was given, filled in place.
            return item;
        }
    }
}
