/*
 * Fills model items of several income kinds from parsed entity data, with each Visit overload of
 * the visitor interface handling one item type. Each overload first applies ReadCommonAttributes
 * to the item. It then hands ReadAttributes a table that maps attribute names to setter lambdas,
 * and each setter converts an XsbEntity and stores the result on the item. Plain values go through
 * the entity's ConvertTo methods. Addresses, vehicles and Собственность go through helper methods
 * that also receive the property's current value. Every overload ignores arg and returns the item
 * it was given.
 */
namespace Norrivio.Xsb.Model.Visitors
{
    #pragma warning disable
    using System;
    using Norrivio.Xsb.Internal.Model;
    using Norrivio.Xsb.Model;
    using System.Collections.Generic;
    
    internal partial class DeserializeUIVisitor :
        Norrivio.Xsb.Model.IModelNodeVisitor<object, object>
    {
        /// <summary>
        /// All overloads below share this shape. The setters close over this call's item, so the
        /// table is rebuilt on every call and cannot be kept in a static field unless the target is
        /// passed some other way. Keys must be unique: the collection initializer calls Add, and a
        /// repeated key throws ArgumentException as soon as the method runs, before any attribute
        /// is read.
        /// </summary>
        public object Visit(Norrivio.Xsb.Model.ДоходИнойПрочее item, object arg)
        {
            // This runs before the table is even built. Whatever it stores on item is therefore
            // already in place when the later setters read the item's current values.
            ReadCommonAttributes(item);
            // ДатаРождения is converted with ConvertToDateTime. This is the only overload in the
            // file whose table has no Собственность entry, so nothing here calls
            // ConvertСобственность.
            ReadAttributes(new Dictionary<string, Action<Norrivio.Xsb.Internal.Model.XsbEntity>>{
            {"ВеличинаДохода", entity => item.ВеличинаДохода = entity.ConvertToDecimal()},
            {"Имя", entity => item.Имя = entity.ConvertToString()},
            {"ДатаРождения", entity => item.ДатаРождения = entity.ConvertToDateTime()},
            {"Пояснения", entity => item.Пояснения = entity.ConvertToString()},
            {"ИнаяКатегорияДохода", entity => item.ИнаяКатегорияДохода = entity.ConvertToString()},
            });
            // Returns the same instance that was passed in, typed as object to fit the visitor
            // interface, so callers get the filled item and not a copy.
            return item;
        }


        public object Visit(Norrivio.Xsb.Model.ДоходПолученныйОтСдачиИмуществаВАренду item, object arg)
        {
            ReadCommonAttributes(item);
            // ConvertСобственность receives item.Собственность as it is when the setter is
            // invoked, not when the table is built, because the lambda reads the property only at
            // call time.
            ReadAttributes(new Dictionary<string, Action<Norrivio.Xsb.Internal.Model.XsbEntity>>{
            {"ВеличинаДохода", entity => item.ВеличинаДохода = entity.ConvertToDecimal()},
            {"НаименованиеИмущества", entity => item.НаименованиеИмущества = entity.ConvertToString()},
            {"Собственность", entity => item.Собственность = ConvertСобственность(entity, item.Собственность)},
            });
            return item;
        }


        public object Visit(Norrivio.Xsb.Model.ДоходПолученныйОтСдачиКвартирыВАренду item, object arg)
        {
            ReadCommonAttributes(item);
            // The string passed to ReadAttributeAsComplexChild2 repeats the dictionary key.
            // Renaming one without the other leaves the key and the helper argument disagreeing.
            ReadAttributes(new Dictionary<string, Action<Norrivio.Xsb.Internal.Model.XsbEntity>>{
            {"ВеличинаДохода", entity => item.ВеличинаДохода = entity.ConvertToDecimal()},
            {"МестонахождениеИмущества", entity => item.МестонахождениеИмущества = ReadAttributeAsComplexChild2<Norrivio.Xsb.Model.Адрес>(entity, "МестонахождениеИмущества", item.МестонахождениеИмущества)},
            {"Собственность", entity => item.Собственность = ConvertСобственность(entity, item.Собственность)},
            {"Площадь", entity => item.Площадь = entity.ConvertToDecimal()},
            {"Пояснения", entity => item.Пояснения = entity.ConvertToString()},
            });
            return item;
        }


        public object Visit(Norrivio.Xsb.Model.ДоходПолученныйОтСдачиНедвижимогоИмуществаВАренду item, object arg)
        {
            ReadCommonAttributes(item);
            // ВеличинаДохода and Площадь both go through ConvertToDecimal. A value such as 0.1 is
            // therefore held in decimal and not as a binary floating-point approximation.
            ReadAttributes(new Dictionary<string, Action<Norrivio.Xsb.Internal.Model.XsbEntity>>{
            {"ВеличинаДохода", entity => item.ВеличинаДохода = entity.ConvertToDecimal()},
            {"МестонахождениеИмущества", entity => item.МестонахождениеИмущества = ReadAttributeAsComplexChild2<Norrivio.Xsb.Model.Адрес>(entity, "МестонахождениеИмущества", item.МестонахождениеИмущества)},
            {"Собственность", entity => item.Собственность = ConvertСобственность(entity, item.Собственность)},
            {"Площадь", entity => item.Площадь = entity.ConvertToDecimal()},
            {"НаименованиеНедвижимогоИмущества", entity => item.НаименованиеНедвижимогоИмущества = entity.ConvertToString()},
            {"Пояснения", entity => item.Пояснения = entity.ConvertToString()},
            });
            return item;
        }


        public object Visit(Norrivio.Xsb.Model.ДоходПолученныйОтСдачиТранспортногоСредстваВАренду item, object arg)
        {
            ReadCommonAttributes(item);
            // Here the complex child is a ТранспортноеСредство rather than an Адрес. The type
            // argument fixes what ReadAttributeAsComplexChild2 returns, and that must be
            // assignable to the property it feeds.
            ReadAttributes(new Dictionary<string, Action<Norrivio.Xsb.Internal.Model.XsbEntity>>{
            {"ВеличинаДохода", entity => item.ВеличинаДохода = entity.ConvertToDecimal()},
            {"Собственность", entity => item.Собственность = ConvertСобственность(entity, item.Собственность)},
            {"ИнаяКатегорияДохода", entity => item.ИнаяКатегорияДохода = entity.ConvertToString()},
            {"ТранспортноеСредство", entity => item.ТранспортноеСредство = ReadAttributeAsComplexChild2<Norrivio.Xsb.Model.ТранспортноеСредство>(entity, "ТранспортноеСредство", item.ТранспортноеСредство)},
            });
            return item;
        }


        public object Visit(Norrivio.Xsb.Model.ДоходПолученныйОтПродажиГаража item, object arg)
        {
            ReadCommonAttributes(item);
            // The ДоходПолученныйОтПродажиЖилогоДома and ДоходПолученныйОтПродажиЗемельногоУчастка
            // overloads use the same four keys. Each overload builds its own table, so an edit
            // here does not carry over to them.
            ReadAttributes(new Dictionary<string, Action<Norrivio.Xsb.Internal.Model.XsbEntity>>{
            {"ВеличинаДохода", entity => item.ВеличинаДохода = entity.ConvertToDecimal()},
            {"МестонахождениеИмущества", entity => item.МестонахождениеИмущества = ReadAttributeAsComplexChild2<Norrivio.Xsb.Model.Адрес>(entity, "МестонахождениеИмущества", item.МестонахождениеИмущества)},
            {"Собственность", entity => item.Собственность = ConvertСобственность(entity, item.Собственность)},
            {"Площадь", entity => item.Площадь = entity.ConvertToDecimal()},
            });
            return item;
        }


        public object Visit(Norrivio.Xsb.Model.ДоходПолученныйОтПродажиДолиВУставномКапитале item, object arg)
        {
            ReadCommonAttributes(item);
            // ЮридическийАдрес uses the same Адрес helper under a different key.
            // РазмерДолиВУставномКапитале is stored through ConvertToString, so it stays text and
            // is not parsed as a number.
            ReadAttributes(new Dictionary<string, Action<Norrivio.Xsb.Internal.Model.XsbEntity>>{
            {"ВеличинаДохода", entity => item.ВеличинаДохода = entity.ConvertToDecimal()},
            {"НаименованиеОрганизации", entity => item.НаименованиеОрганизации = entity.ConvertToString()},
            {"ЮридическийАдрес", entity => item.ЮридическийАдрес = ReadAttributeAsComplexChild2<Norrivio.Xsb.Model.Адрес>(entity, "ЮридическийАдрес", item.ЮридическийАдрес)},
            {"РазмерДолиВУставномКапитале", entity => item.РазмерДолиВУставномКапитале = entity.ConvertToString()},
            {"Собственность", entity => item.Собственность = ConvertСобственность(entity, item.Собственность)},
            });
            return item;
        }


        public object Visit(Norrivio.Xsb.Model.ДоходПолученныйОтПродажиЖилогоДома item, object arg)
        {
            ReadCommonAttributes(item);
            // Площадь is set by its own setter, independent of the address entry. If the entity
            // carries an area but no address, only Площадь changes and МестонахождениеИмущества
            // keeps its prior value.
            ReadAttributes(new Dictionary<string, Action<Norrivio.Xsb.Internal.Model.XsbEntity>>{
            {"ВеличинаДохода", entity => item.ВеличинаДохода = entity.ConvertToDecimal()},
            {"МестонахождениеИмущества", entity => item.МестонахождениеИмущества = ReadAttributeAsComplexChild2<Norrivio.Xsb.Model.Адрес>(entity, "МестонахождениеИмущества", item.МестонахождениеИмущества)},
            {"Собственность", entity => item.Собственность = ConvertСобственность(entity, item.Собственность)},
            {"Площадь", entity => item.Площадь = entity.ConvertToDecimal()},
            });
            return item;
        }


        public object Visit(Norrivio.Xsb.Model.ДоходПолученныйОтПродажиЖилогоДомаСУчастком item, object arg)
        {
            ReadCommonAttributes(item);
            // These keys are the same set used by the
            // ДоходПолученныйОтПродажиИногоНедвижимогоИмущества and
            // ДоходПолученныйОтПродажиКвартиры overloads, only listed in a different order. A
            // dictionary lookup by name finds the same setter whatever the listing order.
            ReadAttributes(new Dictionary<string, Action<Norrivio.Xsb.Internal.Model.XsbEntity>>{
            {"ВеличинаДохода", entity => item.ВеличинаДохода = entity.ConvertToDecimal()},
            {"МестонахождениеИмущества", entity => item.МестонахождениеИмущества = ReadAttributeAsComplexChild2<Norrivio.Xsb.Model.Адрес>(entity, "МестонахождениеИмущества", item.МестонахождениеИмущества)},
            {"Собственность", entity => item.Собственность = ConvertСобственность(entity, item.Собственность)},
            {"Площадь", entity => item.Площадь = entity.ConvertToDecimal()},
            {"Пояснения", entity => item.Пояснения = entity.ConvertToString()},
            {"НаименованиеНедвижимогоИмущества", entity => item.НаименованиеНедвижимогоИмущества = entity.ConvertToString()},
            });
            return item;
        }


        public object Visit(Norrivio.Xsb.Model.ДоходПолученныйОтПродажиЗемельногоУчастка item, object arg)
        {
            ReadCommonAttributes(item);
            // The table matches the garage and house overloads entry for entry. A new attribute
            // for one of these property kinds has to be added to each table separately.
            ReadAttributes(new Dictionary<string, Action<Norrivio.Xsb.Internal.Model.XsbEntity>>{
            {"ВеличинаДохода", entity => item.ВеличинаДохода = entity.ConvertToDecimal()},
            {"МестонахождениеИмущества", entity => item.МестонахождениеИмущества = ReadAttributeAsComplexChild2<Norrivio.Xsb.Model.Адрес>(entity, "МестонахождениеИмущества", item.МестонахождениеИмущества)},
            {"Собственность", entity => item.Собственность = ConvertСобственность(entity, item.Собственность)},
            {"Площадь", entity => item.Площадь = entity.ConvertToDecimal()},
            });
            return item;
        }


        public object Visit(Norrivio.Xsb.Model.ДоходПолученныйОтПродажиИногоИмущества item, object arg)
        {
            ReadCommonAttributes(item);
            // This table has only three keys and no address or area. An attribute whose name is
            // not among these keys has no setter in this table, so it cannot change a property of
            // this item.
            ReadAttributes(new Dictionary<string, Action<Norrivio.Xsb.Internal.Model.XsbEntity>>{
            {"ВеличинаДохода", entity => item.ВеличинаДохода = entity.ConvertToDecimal()},
            {"НаименованиеИмущества", entity => item.НаименованиеИмущества = entity.ConvertToString()},
            {"Собственность", entity => item.Собственность = ConvertСобственность(entity, item.Собственность)},
            });
            return item;
        }


        public object Visit(Norrivio.Xsb.Model.ДоходПолученныйОтПродажиИногоНедвижимогоИмущества item, object arg)
        {
            ReadCommonAttributes(item);
            // НаименованиеНедвижимогоИмущества is stored as a plain string. Пояснения likewise
            // takes the ConvertToString result as is.
            ReadAttributes(new Dictionary<string, Action<Norrivio.Xsb.Internal.Model.XsbEntity>>{
            {"ВеличинаДохода", entity => item.ВеличинаДохода = entity.ConvertToDecimal()},
            {"НаименованиеНедвижимогоИмущества", entity => item.НаименованиеНедвижимогоИмущества = entity.ConvertToString()},
            {"МестонахождениеИмущества", entity => item.МестонахождениеИмущества = ReadAttributeAsComplexChild2<Norrivio.Xsb.Model.Адрес>(entity, "МестонахождениеИмущества", item.МестонахождениеИмущества)},
            {"Собственность", entity => item.Собственность = ConvertСобственность(entity, item.Собственность)},
            {"Площадь", entity => item.Площадь = entity.ConvertToDecimal()},
            {"Пояснения", entity => item.Пояснения = entity.ConvertToString()},
            });
            return item;
        }


        public object Visit(Norrivio.Xsb.Model.ДоходПолученныйОтПродажиКвартиры item, object arg)
        {
            ReadCommonAttributes(item);
            // The key set is identical to the two preceding real-estate sale overloads. Keeping
            // the three tables aligned means any key change must be repeated in each one.
            ReadAttributes(new Dictionary<string, Action<Norrivio.Xsb.Internal.Model.XsbEntity>>{
            {"ВеличинаДохода", entity => item.ВеличинаДохода = entity.ConvertToDecimal()},
            {"НаименованиеНедвижимогоИмущества", entity => item.НаименованиеНедвижимогоИмущества = entity.ConvertToString()},
            {"МестонахождениеИмущества", entity => item.МестонахождениеИмущества = ReadAttributeAsComplexChild2<Norrivio.Xsb.Model.Адрес>(entity, "МестонахождениеИмущества", item.МестонахождениеИмущества)},
            {"Собственность", entity => item.Собственность = ConvertСобственность(entity, item.Собственность)},
            {"Площадь", entity => item.Площадь = entity.ConvertToDecimal()},
            {"Пояснения", entity => item.Пояснения = entity.ConvertToString()},
            });
            return item;
        }
    }
}
