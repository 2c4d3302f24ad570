/*
 * Fills a title-page section model from a parsed entity tree. SetТитульныйЛист points
 * ParsingObject at the title's entity, reads common attributes and then named attributes through a
 * table of name-to-setter handlers, and afterwards restores the previous ParsingObject. Nested
 * sections are passed to SetBaseModel, which uses reflection to match child entity names to model
 * properties and recurses into BaseModel values or collections of them. The two report-date
 * attributes are not assigned directly; they go to a utility together with the packet and the
 * title index.
 */
using System;
using System.Collections.Generic;
using Norrivio.Xsb.Internal.Model;

namespace Norrivio.Xsb.Model.Visitors
{
    /// <summary>
    /// Посетитель, который заполняет модели на основе распарсенных данных (UI)
    /// </summary>
    internal partial class DeserializeUIVisitor : IModelNodeVisitor<object, object>
    {
    private void SetТитульныйЛист(СекцияТитульныйЛист titul, XsbEntity? xsbEntity, int index)
        {
            // xsbEntity is dereferenced without a null check. An entity with no items leaves titul
            // untouched and does not change ParsingObject.
            if (xsbEntity!.Items.Count > 0)
            {
                // ReadCommonAttributes and ReadAttributes take no entity argument, so
                // ParsingObject is switched to xsbEntity for these reads and set back to the saved
                // value after them.
                var tmp = ParsingObject;
                ParsingObject = xsbEntity;

                ReadCommonAttributes(titul);

                // Each key is an attribute name, and its handler converts that entity's value and
                // stores it on titul.
                ReadAttributes(new Dictionary<string, Action<XsbEntity>>
                {
                    
                    { "ПравовыеОснованияДляПредоставленияСведенийОРасходахОтсутствуют", entity => titul.ПравовыеОснованияДляПредоставленияСведенийОРасходахОтсутствуют = entity.ConvertToBool() },
                    { "ДостоверностьИПолнотуНастоящихСведенийПодтверждаю", entity => titul.ДостоверностьИПолнотуНастоящихСведенийПодтверждаю = entity.ConvertToString() },
                    { "ЗаполняетсяНа", entity => titul.ЗаполняетсяНа = entity.ConvertToEnum<ЗаполняетсяНа>() },
                    { "ТипДолжностиЗаявителя", entity => titul.ТипДолжностиЗаявителя = entity.ConvertToString() },
                    { "НаименованиеКадровогоПодразделения", entity => titul.НаименованиеКадровогоПодразделения = entity.ConvertToString() },
                    { "ОснованиеПодачиСправки", entity => titul.ОснованиеПодачиСправки = entity.ConvertToString() },
                    { "ИноеОснованиеПодачиСправки", entity => titul.ИноеОснованиеПодачиСправки = entity.ConvertToString() },
                    { "ПризнакЗаполненияОсновныхДанных", entity => titul.ПризнакЗаполненияОсновныхДанных = entity.ConvertToBool() },
                    { "КоличествоЛистовПриложения", entity => titul.КоличествоЛистовПриложения = entity.ConvertToString() },
                    { "ОтчетныйПериодНачало", entity => titul.ОтчетныйПериодНачало = entity.ConvertToDateTime() },
                    { "ОтчетныйПериодКонец",  entity =>
                        {
                            // The end of the reporting period is not assigned here. The utility
                            // receives the packet, this title's index, titul, the new date and the
                            // field name.
                            Utils.Utils.ValidatePackageAndPersonGuidsOnDateChanged(
                                _packet!,
                                index,
                                titul,
                                entity.ConvertToDateTime(),
                                "ОтчетныйПериодКонец");
                        }
                    },
                    { "ДатаОтчета",  entity =>
                        {
                            // ДатаОтчета follows the same path as ОтчетныйПериодКонец and is never
                            // written directly to titul in this method.
                            Utils.Utils.ValidatePackageAndPersonGuidsOnDateChanged(
                                _packet!,
                                index,
                                titul,
                                entity.ConvertToDateTime(),
                                "ДатаОтчета");
                        }
                    },
                    { "ДатаПодписи", entity => titul.ДатаПодписи = entity.ConvertToDateTime() },
                    { "НазваниеПринтера", entity => titul.НазваниеПринтера = entity.ConvertToString() },
                    { "Уточнение", entity => titul.Уточнение = entity.ConvertToBool() },
                    
                    {"ЛичныеДанные", entity =>
                        {
                            // Routing depends on the ЗаполняетсяНа value already on titul. For
                            // example, index 0 with НаСебя fills ЛичныеДанныеЗаявителя, while
                            // index 1, or index 0 with another value, fills ЛичныеДанные.
                            if(index == 0 && titul.ЗаполняетсяНа == ЗаполняетсяНа.НаСебя)
                                titul.ЛичныеДанныеЗаявителя = ReadAttributeAsComplexChild2<ЛичныеДанные>(entity, "ЛичныеДанные", titul.ЛичныеДанныеЗаявителя); // для титула с номером 0 справка всегда от своего имени, иначе это данные о супруге(е)
                            else
                                titul.ЛичныеДанные = ReadAttributeAsComplexChild2<ЛичныеДанные>(entity, "ЛичныеДанные", titul.ЛичныеДанные);
                        }
                    },
                    {
                        "ЛичныеДанныеЗаявителя", entity =>
                        {
                            // An explicit ЛичныеДанныеЗаявителя entity writes the same property as
                            // the index-0 self case above.
                            titul.ЛичныеДанныеЗаявителя = ReadAttributeAsComplexChild2<ЛичныеДанные>(entity, "ЛичныеДанныеЗаявителя", titul.ЛичныеДанныеЗаявителя);
                        }
                    },
                    {"ВСвязиСЧемПодаётсяСправка", entity => SetBaseModel(titul.ВСвязиСЧемПодаётсяСправка, entity)},
                    {"КудаПодаётсяСправка", entity => SetBaseModel(titul.КудаПодаётсяСправка, entity)},
                    {"ОтчётныеДаты", entity => SetBaseModel(titul.ОтчётныеДаты, entity)}
                });

                ParsingObject = tmp;
            }
        }

        /// <summary>
        /// Fills an existing model in place from an entity and its children, recursing through
        /// nested models.
        /// </summary>
        private void SetBaseModel(BaseModel baseModel, XsbEntity? xsbEntity)
        {
            // Any exception is swallowed, including the one thrown when xsbEntity is null and has
            // no items. The model is then left partly filled, and no error reaches the caller.
            try
            {
                var type = baseModel.GetType();
                
                if (type != null)
                {
                    // ParsingObject is swapped only around ReadCommonAttributes and restored
                    // before the recursion, so each nested call does its own swap.
                    var tmp = ParsingObject;
                    ParsingObject = xsbEntity;

                    ReadCommonAttributes(baseModel);

                    ParsingObject = tmp;
                    
                    if (xsbEntity?.Items.Count > 0)
                    {
                        foreach (var item in xsbEntity.Items)
                        {
                            // Children whose names match no public property of the runtime type
                            // are skipped.
                            var prop = type.GetProperty(item.Name);

                            if (prop != null)
                            {
                                // Children named reviews or Id are never recursed into, even when
                                // a property with that name exists.
                                if (item.Name != "reviews" && item.Name != "Id")
                                {
                                    var val = prop.GetValue(baseModel, null);

                                    // For a collection, every element is filled from the same
                                    // child entity item.
                                    if (val is IEnumerable<BaseModel> models)
                                    {
                                        foreach (var model in models)
                                        {
                                            SetBaseModel(model, item);
                                        }
                                    }
                                    else if (val is BaseModel model)
                                    {
                                        SetBaseModel(model, item);

                                    }
                                }
                            }
                        }
                    }
                    else 
                    {
                        // When the entity has no children, an existing operation attribute is
                        // overwritten with "100". The attribute is never added if it is absent.
                        if (xsbEntity!.ElementAttributes.ContainsKey("operation"))
                        {
                            xsbEntity.ElementAttributes["operation"] = "100";
                        }
                    }

                }
            }
            catch (Exception)
            {
            }
        }
    }
}
