/*
 * Fills model nodes from the parsed entity held in ParsingObject: each Visit overload writes into
 * the item it is given and returns that same item, and none of them reads arg. The section
 * collection objects and BaseModel go through SetBaseModel, the title page through
 * SetТитульныйЛист, and the review list through SetРецензии. Every other node first runs
 * ReadCommonAttributes. Расход, Имущество and ИсточникСредствБазовый then pass ReadAttributes a
 * map from attribute name to setter for their own fields.
 */
using System;
using System.Collections.Generic;
using Norrivio.Xsb.Internal.Model;

namespace Norrivio.Xsb.Model.Visitors
{
    /// <summary>
    /// Базовые и составные узлы модели: титульный лист, объекты-секции, рецензии и базовые типы.
    /// </summary>
    internal partial class DeserializeUIVisitor : IModelNodeVisitor<object, object>
    {
        /// <summary>
        /// Титульный лист читается так же, как из Visit(Справка).
        /// </summary>
        public object Visit(СекцияТитульныйЛист item, object arg)
        {
            // Visit(Справка) takes the certificate index from arg, but this overload uses the
            // _indexСправка field instead. Whatever value that field holds at the time of the call
            // is what gets used.
            SetТитульныйЛист(item, ParsingObject, _indexСправка);
            return item;
        }

        /// <summary>
        /// Объекты-секции справки читаются так же, как в Visit(Справка): через SetBaseModel.
        /// </summary>
        public object Visit(СправкаДоходыCollectionObj item, object arg)
        {
            // Here SetBaseModel gets ParsingObject itself. In Visit(Справка), each CollectionObj
            // key passes its own child entity instead.
            SetBaseModel(item, ParsingObject);
            return item;
        }

        public object Visit(СправкаНедвижимостьCollectionObj item, object arg)
        {
            SetBaseModel(item, ParsingObject);
            return item;
        }

        public object Visit(СправкаПодаркиCollectionObj item, object arg)
        {
            SetBaseModel(item, ParsingObject);
            return item;
        }

        public object Visit(СправкаРасходыCollectionObj item, object arg)
        {
            SetBaseModel(item, ParsingObject);
            return item;
        }

        public object Visit(СправкаТранспортныеСредстваCollectionObj item, object arg)
        {
            SetBaseModel(item, ParsingObject);
            return item;
        }

        /// <summary>
        /// The BaseModel fallback also goes through SetBaseModel rather than ReadCommonAttributes,
        /// which keeps it in line with the collection objects above.
        /// </summary>
        public object Visit(BaseModel item, object arg)
        {
            SetBaseModel(item, ParsingObject);
            return item;
        }

        /// <summary>
        /// Своих полей нет: читаются только общие атрибуты.
        /// </summary>
        public object Visit(SectionCollectionObjExtender item, object arg)
        {
            ReadCommonAttributes(item);
            return item;
        }

        /// <summary>
        /// Список рецензий, как в ReadCommonAttributes.
        /// </summary>
        public object Visit(Рецензии item, object arg)
        {
            // SetРецензии is given the current list, and its return value replaces Список. Without
            // the assignment, whatever it returns would be lost.
            item.Список = SetРецензии(item.Список, ParsingObject);
            return item;
        }

        /// <summary>
        /// Базовый расход: общие атрибуты и сумма сделки, как в конкретных расходах.
        /// </summary>
        public object Visit(Расход item, object arg)
        {
            ReadCommonAttributes(item);
            // Only СуммаСделки is mapped here, and it is converted to decimal. Any other field a
            // concrete expense adds is not read by this overload.
            ReadAttributes(new Dictionary<string, Action<XsbEntity>>
            {
                {"СуммаСделки", entity => item.СуммаСделки = entity.ConvertToDecimal() },
            });
            return item;
        }

        /// <summary>
        /// Базовое имущество: общие атрибуты, вид актива и вид имущества.
        /// </summary>
        public object Visit(Имущество item, object arg)
        {
            ReadCommonAttributes(item);
            // Both kinds are stored as plain strings, with no lookup or validation at this step.
            ReadAttributes(new Dictionary<string, Action<XsbEntity>>
            {
                {"ВидАктива", entity => item.ВидАктива = entity.ConvertToString() },
                {"ВидИмущества", entity => item.ВидИмущества = entity.ConvertToString() },
            });
            return item;
        }

        /// <summary>
        /// Базовый источник средств: наименование источника и сумма (строкой).
        /// </summary>
        public object Visit(ИсточникСредствБазовый item, object arg)
        {
            ReadCommonAttributes(item);
            // СуммаСредств stays a string through ConvertToString, unlike the decimal СуммаСделки
            // in Visit(Расход). A value is therefore stored as written and not parsed as a number.
            ReadAttributes(new Dictionary<string, Action<XsbEntity>>
            {
                {"Источник", entity => item.Источник = entity.ConvertToString() },
                {"СуммаСредств", entity => item.СуммаСредств = entity.ConvertToString() },
            });
            return item;
        }

        // Абстрактные и базовые узлы: конвертеры всегда создают конкретный класс
        // (ConvertДоход, DefineНедвижимоеИмущество, ConvertСубъектПрава, ConvertЦифровыеАктив),
        // поэтому здесь читаются только общие атрибуты.

        public object Visit(EntityModel item, object arg)
        {
            ReadCommonAttributes(item);
            return item;
        }

        public object Visit(BaseSection item, object arg)
        {
            ReadCommonAttributes(item);
            return item;
        }

        /// <summary>
        /// Документ is abstract, so this handles only common attributes. Серия, Номер, ФИО,
        /// ДатаРождения and the other document fields are not mapped by this overload.
        /// </summary>
        public object Visit(Документ item, object arg)
        {
            ReadCommonAttributes(item);
            return item;
        }

        public object Visit(Доход item, object arg)
        {
            ReadCommonAttributes(item);
            return item;
        }

        public object Visit(ДоходОсновнойБазовый item, object arg)
        {
            ReadCommonAttributes(item);
            return item;
        }

        public object Visit(ДоходИнойБазовый item, object arg)
        {
            ReadCommonAttributes(item);
            return item;
        }

        public object Visit(ДоходСвязанныйСНедвижимостью item, object arg)
        {
            ReadCommonAttributes(item);
            return item;
        }

        public object Visit(ДоходПолученныйОтПродажиЦифровыхФинансовыхАктивовЦифровыхПрав item, object arg)
        {
            ReadCommonAttributes(item);
            return item;
        }

        public object Visit(НедвижимоеИмущество item, object arg)
        {
            ReadCommonAttributes(item);
            return item;
        }

        public object Visit(СубъектПрава item, object arg)
        {
            ReadCommonAttributes(item);
            return item;
        }

        public object Visit(ЦифровыеАктивы item, object arg)
        {
            ReadCommonAttributes(item);
            return item;
        }

        public object Visit(ЦифровыеПрава item, object arg)
        {
            ReadCommonAttributes(item);
            return item;
        }
    }
}
