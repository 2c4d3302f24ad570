/*
 * Computes an int hash code for each kind of model node by double dispatch: a node's
 * Accept(visitor, arg) calls back into the Visit overload that matches its runtime type, and that
 * overload reads a few identifying fields of the node. A string field counts as 0 when it is null
 * or empty; otherwise it contributes its own GetHashCode, and the parts are combined with XOR.
 * Nested nodes, such as a property location or a vehicle, are hashed by handing them back to this
 * same visitor through Accept, with arg passed along unchanged. The class keeps no fields, so one
 * instance can serve any number of calls in any order.
 */
using System;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Norrivio.Xsb.Model.Visitors
{
    /// <summary>
    /// The second type argument makes every Visit result an int. The object argument is never read
    /// by the methods themselves; it only travels into nested Accept calls. Wherever fields are
    /// combined, XOR is used, so field order never matters and equal field hashes cancel. For
    /// example, a node whose two hashed strings are both "a" gets hash("a") ^ hash("a") = 0, the
    /// same result as a node with both fields empty.
    /// </summary>
    public class GetHashCodeVisitor : IModelNodeVisitor<object, int>
    {
        /// <summary>
        /// A passport is identified here by its number alone, and every other field is ignored. Two
        /// passports with the same number therefore hash alike whatever else differs. The item
        /// itself is dereferenced without a check, so passing a null item raises
        /// NullReferenceException.
        /// </summary>
        public int Visit(Паспорт item, object arg)
        {
            // IsNullOrEmpty is tested before GetHashCode, so GetHashCode is never called on a null
            // Номер; null and empty both fall through to 0.
            if (!string.IsNullOrEmpty(item.Номер)) { return item.Номер.GetHashCode(); }
            return 0;
        }

        /// <summary>
        /// Only the СНИЛС string is used. Every record without it hashes to 0, so all such records
        /// land in the same bucket of a hash-based collection.
        /// </summary>
        public int Visit(ЛичныеДанные item, object arg)
        {
            if (!string.IsNullOrEmpty(item.СНИЛС)) { return item.СНИЛС.GetHashCode(); }
            return 0;
        }

        /// <summary>
        /// Same rule as the passport overload: only Номер counts, and null or empty maps to 0.
        /// </summary>
        public int Visit(ДругойДокумент item, object arg)
        {
            if (!string.IsNullOrEmpty(item.Номер)) { return item.Номер.GetHashCode(); }
            return 0;
        }
        public int Visit(ИностранныйДокумент item, object arg)
        {
            if (!string.IsNullOrEmpty(item.Номер)) { return item.Номер.GetHashCode(); }
            return 0;
        }
        /// <summary>
        /// Two independent strings are combined with XOR. With only the organisation name set, the
        /// result is that name's hash; with only the position set, it is the position's hash; with
        /// neither set, it is 0. Swapping the two values between the fields gives the same result.
        /// </summary>
        public int Visit(МестоРаботы item, object arg)
        {
            return (string.IsNullOrEmpty(item.НазваниеОрганизации) ? 0 : item.НазваниеОрганизации.GetHashCode())
                ^ (string.IsNullOrEmpty(item.Должность) ? 0 : item.Должность.GetHashCode());
        }

        public int Visit(СвидетельствоОРождении item, object arg)
        {
            if (!string.IsNullOrEmpty(item.Номер)) { return item.Номер.GetHashCode(); }
            return 0;
        }
        /// <summary>
        /// Three fields are XORed, so each empty one simply drops out. For example, with
        /// КатегорияДохода and Имя set and ТипДохода empty, the result is hash(КатегорияДохода) ^
        /// hash(Имя). The inheritance, other-individual and ДоходИнойПрочее overloads below repeat
        /// this three-field body exactly. Nodes of those different types that hold the same strings
        /// therefore get the same hash.
        /// </summary>
        public int Visit(ДоходПолученныйВПорядкеДарения item, object arg)
        {
            return (string.IsNullOrEmpty(item.КатегорияДохода) ? 0 : item.КатегорияДохода.GetHashCode())
                ^ (string.IsNullOrEmpty(item.ТипДохода) ? 0 : item.ТипДохода.GetHashCode())
                ^ (string.IsNullOrEmpty(item.Имя) ? 0 : item.Имя.GetHashCode());
        }

        public int Visit(ДоходПолученныйВПорядкеНаследования item, object arg)
        {
            return (string.IsNullOrEmpty(item.КатегорияДохода) ? 0 : item.КатегорияДохода.GetHashCode())
                ^ (string.IsNullOrEmpty(item.ТипДохода) ? 0 : item.ТипДохода.GetHashCode())
                ^ (string.IsNullOrEmpty(item.Имя) ? 0 : item.Имя.GetHashCode());
        }

        public int Visit(ДоходПолученныйОтФизическогоЛицаИной item, object arg)
        {
            return (string.IsNullOrEmpty(item.КатегорияДохода) ? 0 : item.КатегорияДохода.GetHashCode())
                ^ (string.IsNullOrEmpty(item.ТипДохода) ? 0 : item.ТипДохода.GetHashCode())
                ^ (string.IsNullOrEmpty(item.Имя) ? 0 : item.Имя.GetHashCode());
        }
        public int Visit(ДоходИнойПрочее item, object arg)
        {
            return (string.IsNullOrEmpty(item.КатегорияДохода) ? 0 : item.КатегорияДохода.GetHashCode())
                ^ (string.IsNullOrEmpty(item.ТипДохода) ? 0 : item.ТипДохода.GetHashCode())
                ^ (string.IsNullOrEmpty(item.Имя) ? 0 : item.Имя.GetHashCode());
        }
        /// <summary>
        /// The third part here is НаименованиеИмущества, a plain string rather than a nested node,
        /// so no recursion into the visitor happens for this type.
        /// </summary>
        public int Visit(ДоходПолученныйОтСдачиИмуществаВАренду item, object arg)
        {
            return (string.IsNullOrEmpty(item.КатегорияДохода) ? 0 : item.КатегорияДохода.GetHashCode())
            ^ (string.IsNullOrEmpty(item.ТипДохода) ? 0 : item.ТипДохода.GetHashCode())
           ^ (string.IsNullOrEmpty(item.НаименованиеИмущества) ? 0 : item.НаименованиеИмущества.GetHashCode());
        }
        /// <summary>
        /// The location is a nested node. The null-conditional Accept sends it back through this
        /// visitor, and a missing location adds nothing, leaving only the two income strings. The
        /// nested hash depends on the Visit overload chosen for the location's runtime type.
        /// Changing that overload therefore also changes the hash of every income that carries such
        /// a location.
        /// </summary>
        public int Visit(ДоходПолученныйОтСдачиКвартирыВАренду item, object arg)
        {
            return (string.IsNullOrEmpty(item.КатегорияДохода) ? 0 : item.КатегорияДохода.GetHashCode()) ^ 
                (string.IsNullOrEmpty(item.ТипДохода) ? 0 : item.ТипДохода.GetHashCode()) ^ 
                ((item.МестонахождениеИмущества?.Accept(this, arg)) ?? 0);
        }
        public int Visit(ДоходПолученныйОтСдачиНедвижимогоИмуществаВАренду item, object arg)
        {
            return (string.IsNullOrEmpty(item.КатегорияДохода) ? 0 : item.КатегорияДохода.GetHashCode()) ^ 
                (string.IsNullOrEmpty(item.ТипДохода) ? 0 : item.ТипДохода.GetHashCode()) ^ 
                ((item.МестонахождениеИмущества?.Accept(this, arg)) ?? 0);
        }
        /// <summary>
        /// Same layering as the rental-apartment case, but the nested node is ТранспортноеСредство.
        /// When it is a ТранспортноеСредство node, its own overload below hashes only
        /// КатегорияИмущества, so two vehicles of the same category add the same part here.
        /// </summary>
        public int Visit(ДоходПолученныйОтСдачиТранспортногоСредстваВАренду item, object arg)
        {
            return (string.IsNullOrEmpty(item.КатегорияДохода) ? 0 : item.КатегорияДохода.GetHashCode()) ^ 
                (string.IsNullOrEmpty(item.ТипДохода) ? 0 : item.ТипДохода.GetHashCode()) ^ 
                ((item.ТранспортноеСредство?.Accept(this, arg)) ?? 0);
        }
        public int Visit(ДоходПолученныйОтПродажиГаража item, object arg)
        {
            return (string.IsNullOrEmpty(item.КатегорияДохода) ? 0 : item.КатегорияДохода.GetHashCode()) ^ 
                (string.IsNullOrEmpty(item.ТипДохода) ? 0 : item.ТипДохода.GetHashCode()) ^ 
                ((item.МестонахождениеИмущества?.Accept(this, arg)) ?? 0);
        }
        /// <summary>
        /// The nested node here is ЮридическийАдрес, recursed into the same way as the property
        /// locations. If it is handled by the Адрес overload, its city, street, house and apartment
        /// all feed into this income's hash.
        /// </summary>
        public int Visit(ДоходПолученныйОтПродажиДолиВУставномКапитале item, object arg)
        {
            return (string.IsNullOrEmpty(item.КатегорияДохода) ? 0 : item.КатегорияДохода.GetHashCode()) ^ 
                (string.IsNullOrEmpty(item.ТипДохода) ? 0 : item.ТипДохода.GetHashCode()) 
                ^ ((item.ЮридическийАдрес?.Accept(this, arg)) ?? 0);
        }
        public int Visit(ДоходПолученныйОтПродажиЖилогоДома item, object arg)
        {
            return (string.IsNullOrEmpty(item.КатегорияДохода) ? 0 : item.КатегорияДохода.GetHashCode()) ^ 
                (string.IsNullOrEmpty(item.ТипДохода) ? 0 : item.ТипДохода.GetHashCode()) ^ 
                ((item.МестонахождениеИмущества?.Accept(this, arg)) ?? 0);
        }
        public int Visit(ДоходПолученныйОтПродажиЖилогоДомаСУчастком item, object arg)
        {
            return (string.IsNullOrEmpty(item.КатегорияДохода) ? 0 : item.КатегорияДохода.GetHashCode()) ^ 
                (string.IsNullOrEmpty(item.ТипДохода) ? 0 : item.ТипДохода.GetHashCode()) ^ 
                ((item.МестонахождениеИмущества?.Accept(this, arg)) ?? 0);
        }
        public int Visit(ДоходПолученныйОтПродажиЗемельногоУчастка item, object arg)
        {
            return (string.IsNullOrEmpty(item.КатегорияДохода) ? 0 : item.КатегорияДохода.GetHashCode()) ^ 
                (string.IsNullOrEmpty(item.ТипДохода) ? 0 : item.ТипДохода.GetHashCode()) ^
                ((item.МестонахождениеИмущества?.Accept(this, arg)) ?? 0);
        }
        public int Visit(ДоходПолученныйОтПродажиИногоИмущества item, object arg)
        {
            return (string.IsNullOrEmpty(item.КатегорияДохода) ? 0 : item.КатегорияДохода.GetHashCode()) 
                ^ (string.IsNullOrEmpty(item.ТипДохода) ? 0 : item.ТипДохода.GetHashCode()) 
                ^ (string.IsNullOrEmpty(item.НаименованиеИмущества) ? 0 : item.НаименованиеИмущества.GetHashCode());
        }
        public int Visit(ДоходПолученныйОтПродажиИногоНедвижимогоИмущества item, object arg)
        {
            return (string.IsNullOrEmpty(item.КатегорияДохода) ? 0 : item.КатегорияДохода.GetHashCode()) ^ 
                (string.IsNullOrEmpty(item.ТипДохода) ? 0 : item.ТипДохода.GetHashCode()) ^ 
                ((item.МестонахождениеИмущества?.Accept(this, arg)) ?? 0);
        }
        public int Visit(ДоходПолученныйОтПродажиКвартиры item, object arg)
        {
            return (string.IsNullOrEmpty(item.КатегорияДохода) ? 0 : item.КатегорияДохода.GetHashCode()) ^ 
                (string.IsNullOrEmpty(item.ТипДохода) ? 0 : item.ТипДохода.GetHashCode()) ^ 
                ((item.МестонахождениеИмущества?.Accept(this, arg)) ?? 0);
        }
        public int Visit(ДоходПолученныйОтПродажиТранспортногоСредства item, object arg)
        {
            return (string.IsNullOrEmpty(item.КатегорияДохода) ? 0 : item.КатегорияДохода.GetHashCode()) ^ 
                (string.IsNullOrEmpty(item.ТипДохода) ? 0 : item.ТипДохода.GetHashCode()) ^
                ((item.ТранспортноеСредство?.Accept(this, arg)) ?? 0);
        }
        /// <summary>
        /// The third field is НаименованиеОрганизации as a plain string. It is hashed directly and
        /// is not routed through the КоммерческаяОрганизация overload.
        /// </summary>
        public int Visit(ДоходПолученныйОтПродажиЦенныхБумаг item, object arg)
        {
            return (string.IsNullOrEmpty(item.КатегорияДохода) ? 0 : item.КатегорияДохода.GetHashCode()) ^ 
                (string.IsNullOrEmpty(item.ТипДохода) ? 0 : item.ТипДохода.GetHashCode()) ^
                (string.IsNullOrEmpty(item.НаименованиеОрганизации) ? 0 : item.НаименованиеОрганизации.GetHashCode());
        }
        /// <summary>
        /// Only category and type are hashed for this income. All incomes of this type that share
        /// both strings collide, whatever their other fields hold, and swapping the two values
        /// between the fields also leaves the hash unchanged.
        /// </summary>
        public int Visit(ДоходОтВкладовВБанкахИИныхКредитныхОрганизациях item, object arg)
        {
            return (string.IsNullOrEmpty(item.КатегорияДохода) ? 0 : item.КатегорияДохода.GetHashCode()) ^
                (string.IsNullOrEmpty(item.ТипДохода) ? 0 : item.ТипДохода.GetHashCode());
        }
        public int Visit(ДоходОтИнойТворческойДеятельности item, object arg)
        {
            return (string.IsNullOrEmpty(item.КатегорияДохода) ? 0 : item.КатегорияДохода.GetHashCode()) ^
                (string.IsNullOrEmpty(item.ТипДохода) ? 0 : item.ТипДохода.GetHashCode());
        }
        public int Visit(ДоходОтПедагогическойИНаучнойДеятельности item, object arg)
        {
            return (string.IsNullOrEmpty(item.КатегорияДохода) ? 0 : item.КатегорияДохода.GetHashCode()) ^
                (string.IsNullOrEmpty(item.ТипДохода) ? 0 : item.ТипДохода.GetHashCode());
        }
        public int Visit(ДоходОтЦенныхБумагИДолейУчастияВКоммерческихОрганизациях item, object arg)
        {
            return (string.IsNullOrEmpty(item.КатегорияДохода) ? 0 : item.КатегорияДохода.GetHashCode()) ^
                (string.IsNullOrEmpty(item.ТипДохода) ? 0 : item.ТипДохода.GetHashCode());
        }
        public int Visit(ДоходПоОсновномуМестуРаботы item, object arg)
        {
            return (string.IsNullOrEmpty(item.КатегорияДохода) ? 0 : item.КатегорияДохода.GetHashCode()) 
                ^ (string.IsNullOrEmpty(item.ТипДохода) ? 0 : item.ТипДохода.GetHashCode());
        }

        /// <summary>
        /// Same two-field rule as ДоходПоОсновномуМестуРаботы above; for a node with only ТипДохода
        /// set, the result is hash(ТипДохода).
        /// </summary>
        public int Visit(ДоходИной item, object arg)
        {
            return (string.IsNullOrEmpty(item.КатегорияДохода) ? 0 : item.КатегорияДохода.GetHashCode())
                ^ (string.IsNullOrEmpty(item.ТипДохода) ? 0 : item.ТипДохода.GetHashCode());
        }
        public int Visit(ДоходПолученныйОтПродажиИмущества item, object arg)
        {
            return (string.IsNullOrEmpty(item.КатегорияДохода) ? 0 : item.КатегорияДохода.GetHashCode())
                ^ (string.IsNullOrEmpty(item.ТипДохода) ? 0 : item.ТипДохода.GetHashCode())
                ^ (string.IsNullOrEmpty(item.НаименованиеИмущества) ? 0 : item.НаименованиеИмущества.GetHashCode());
        }
        public int Visit(ДоходПолученныйОтПродажиЦифровыхФинансовыхАктивовЦифровыхПрав item, object arg)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// The long name field is shared with the ДоходПолученныйОтПродажиЦифровыхПрав overload
        /// below, and the two bodies are identical. An income of either type holding the same three
        /// strings therefore gets the same hash.
        /// </summary>
        public int Visit(ДоходПолученныйОтПродажиЦифровыхФинансовыхАктивов item, object arg)
        {
            return (string.IsNullOrEmpty(item.КатегорияДохода) ? 0 : item.КатегорияДохода.GetHashCode())
                    ^ (string.IsNullOrEmpty(item.ТипДохода) ? 0 : item.ТипДохода.GetHashCode())
                    ^ (string.IsNullOrEmpty(item.НаименованиеЦифровогоФинансовогоАктиваИлиЦифровогоПрава) ? 0 : item.НаименованиеЦифровогоФинансовогоАктиваИлиЦифровогоПрава.GetHashCode());
        }

        public int Visit(ДоходПолученныйОтПродажиЦифровыхПрав item, object arg)
        {
            return (string.IsNullOrEmpty(item.КатегорияДохода) ? 0 : item.КатегорияДохода.GetHashCode())
                    ^ (string.IsNullOrEmpty(item.ТипДохода) ? 0 : item.ТипДохода.GetHashCode())
                    ^ (string.IsNullOrEmpty(item.НаименованиеЦифровогоФинансовогоАктиваИлиЦифровогоПрава) ? 0 : item.НаименованиеЦифровогоФинансовогоАктиваИлиЦифровогоПрава.GetHashCode());
        }

        /// <summary>
        /// This overload identifies the income by УникальноеУсловноеОбозначение instead of a name
        /// field. That is the same field the ЦифровыеУтилитарныеПрава overload further down uses on
        /// its own.
        /// </summary>
        public int Visit(ДоходПолученныйОтПродажиУтилитарныхЦифровыхПрав item, object arg)
        {
            return (string.IsNullOrEmpty(item.КатегорияДохода) ? 0 : item.КатегорияДохода.GetHashCode())
                    ^ (string.IsNullOrEmpty(item.ТипДохода) ? 0 : item.ТипДохода.GetHashCode())
                    ^ (string.IsNullOrEmpty(item.УникальноеУсловноеОбозначение) ? 0 : item.УникальноеУсловноеОбозначение.GetHashCode());
        }
        /// <summary>
        /// ВидЦифровойВалюты takes the third slot here; empty values drop out as in the other
        /// income overloads.
        /// </summary>
        public int Visit(ДоходПолученныйОтПродажиЦифровойВалюты item, object arg)
        {
            return (string.IsNullOrEmpty(item.КатегорияДохода) ? 0 : item.КатегорияДохода.GetHashCode())
                ^ (string.IsNullOrEmpty(item.ТипДохода) ? 0 : item.ТипДохода.GetHashCode())
                ^ (string.IsNullOrEmpty(item.ВидЦифровойВалюты) ? 0 : item.ВидЦифровойВалюты.GetHashCode());
        }
        /// <summary>
        /// Unlike most overloads here, only a null СуммаСредств maps to 0. Any other value is
        /// hashed by its own GetHashCode, with no emptiness check.
        /// </summary>
        public int Visit(ИсточникСредств item, object arg)
        {
            return (item.СуммаСредств == null) ? 0 : item.СуммаСредств.GetHashCode();
        }

        /// <summary>
        /// Here СуммаСредств goes through String.IsNullOrEmpty, so on this type it is a string, and
        /// both null and empty give 0.
        /// </summary>
        public int Visit(ИсточникСредствБазовый item, object arg)
        {
            return String.IsNullOrEmpty( item.СуммаСредств ) ? 0 : item.СуммаСредств.GetHashCode() ;
        }

        /// <summary>
        /// Each expense overload from here through Расход hashes Категория alone. Two expenses of
        /// the same type and category therefore always collide, regardless of their other fields.
        /// </summary>
        public int Visit(РасходНаПриобретениеЦенныхБумаг item, object arg)
        {
            return String.IsNullOrEmpty( item.Категория ) ? 0 : item.Категория.GetHashCode() ;
        }

        public int Visit(РасходНаПриобретениеЦифровойВалюты item, object arg)
        {
            return String.IsNullOrEmpty( item.Категория ) ? 0 : item.Категория.GetHashCode() ;
        }

        public int Visit(РасходНаПриобретениеЦифровогоФинансовогоАктива item, object arg)
        {
            return String.IsNullOrEmpty( item.Категория ) ? 0 : item.Категория.GetHashCode() ;
        }

        public int Visit(РасходНаПриобретениеТранспортногоСредства item, object arg)
        {
            return String.IsNullOrEmpty( item.Категория ) ? 0 : item.Категория.GetHashCode() ;
        }

        public int Visit(РасходНаПриобретениеИногоНедвижимогоИмущества item, object arg)
        {
            return String.IsNullOrEmpty( item.Категория ) ? 0 : item.Категория.GetHashCode() ;
        }

        public int Visit(РасходНаПриобретениеЗемельногоУчастка item, object arg)
        {
            return String.IsNullOrEmpty( item.Категория ) ? 0 : item.Категория.GetHashCode() ;
        }

        /// <summary>
        /// The general expense node follows the same Категория-only rule as its specialised forms
        /// above.
        /// </summary>
        public int Visit(Расход item, object arg)
        {
            return String.IsNullOrEmpty(item.Категория) ? 0 : item.Категория.GetHashCode();
        }

        public int Visit(ИнаяСобственность item, object arg)
        {
            throw new NotImplementedException() ;
        }
        /// <summary>
        /// Each property overload from Гараж through ТранспортноеСредство uses only
        /// КатегорияИмущества, and the Имущество overload below does the same. The hash therefore
        /// does not tell these types apart when their category strings match.
        /// </summary>
        public int Visit(Гараж item, object arg)
        {
            return string.IsNullOrEmpty(item.КатегорияИмущества) ? 0 : item.КатегорияИмущества.GetHashCode();
        }

        public int Visit(Дача item, object arg)
        {
            return string.IsNullOrEmpty(item.КатегорияИмущества) ? 0 : item.КатегорияИмущества.GetHashCode();
        }

        public int Visit(ДачныйДом item, object arg)
        {
            return string.IsNullOrEmpty(item.КатегорияИмущества) ? 0 : item.КатегорияИмущества.GetHashCode();
        }

        public int Visit(ЖилойДом item, object arg)
        {
            return string.IsNullOrEmpty(item.КатегорияИмущества) ? 0 : item.КатегорияИмущества.GetHashCode();
        }
        public int Visit(ЖилойДомИлиДача item, object arg)
        {
            return string.IsNullOrEmpty(item.КатегорияИмущества) ? 0 : item.КатегорияИмущества.GetHashCode();
        }

        public int Visit(ЗемельныйУчасток item, object arg)
        {
            return string.IsNullOrEmpty(item.КатегорияИмущества) ? 0 : item.КатегорияИмущества.GetHashCode();
        }

        public int Visit(Квартира item, object arg)
        {
            return string.IsNullOrEmpty(item.КатегорияИмущества) ? 0 : item.КатегорияИмущества.GetHashCode();
        }

        public int Visit(ИноеНедвижимоеИмущество item, object arg)
        {
            return string.IsNullOrEmpty(item.КатегорияИмущества) ? 0 : item.КатегорияИмущества.GetHashCode();
        }

        public int Visit(ТранспортноеСредство item, object arg)
        {
            return string.IsNullOrEmpty(item.КатегорияИмущества) ? 0 : item.КатегорияИмущества.GetHashCode();
        }

        /// <summary>
        /// Ownership is keyed on ВидСобственности only; an empty kind gives 0.
        /// </summary>
        public int Visit(Собственность item, object arg)
        {
            return string.IsNullOrEmpty(item.ВидСобственности) ? 0 : item.ВидСобственности.GetHashCode();
        }

        public int Visit(Имущество item, object arg)
        {
            return string.IsNullOrEmpty(item.КатегорияИмущества) ? 0 : item.КатегорияИмущества.GetHashCode();
        }

        public int Visit(ЦифровыеПрава item, object arg)
        {
            throw new NotImplementedException();
        }

        public int Visit(ЦифровыеАктивы item, object argr)
        {
            throw new NotImplementedException() ;
        }

        /// <summary>
        /// Keyed on НаименованиеЦифровогоАктива. ЦифровыеИныеПрава uses the same field and body, so
        /// nodes of both types with equal names yield equal hashes.
        /// </summary>
        public int Visit(ЦифровыеФинансовыеАктивы item, object arg)
        {
            return string.IsNullOrEmpty(item.НаименованиеЦифровогоАктива) ? 0 : item.НаименованиеЦифровогоАктива.GetHashCode();
        }

        public int Visit(ЦифровыеИныеПрава item, object arg)
        {
            return string.IsNullOrEmpty(item.НаименованиеЦифровогоАктива) ? 0 : item.НаименованиеЦифровогоАктива.GetHashCode();
        }
        /// <summary>
        /// Uses УникальноеУсловноеОбозначение, the same field the utilitarian-rights income
        /// overload above combines with category and type.
        /// </summary>
        public int Visit(ЦифровыеУтилитарныеПрава item, object argr)
        {
            return string.IsNullOrEmpty(item.УникальноеУсловноеОбозначение) ? 0 : item.УникальноеУсловноеОбозначение.GetHashCode();
        }

        public int Visit(ЦифроваяВалюта item, object arg)
        {
            return string.IsNullOrEmpty(item.НаименованиеЦифровойВалюты) ? 0 : item.НаименованиеЦифровойВалюты.GetHashCode();
        }

        /// <summary>
        /// КредитнаяОрганизация is a string here and gets the usual empty-to-0 rule. The opening
        /// date is combined directly through its own GetHashCode with no emptiness test, so it
        /// always contributes a part.
        /// </summary>
        public int Visit(Счет item, object arg)
        {
            return (string.IsNullOrEmpty(item.КредитнаяОрганизация) ? 0 : item.КредитнаяОрганизация.GetHashCode())
            ^ item.ДатаОткрытияСчета.GetHashCode();
        }

        /// <summary>
        /// Delegates wholly to the nested КоммерческаяОрганизация node through Accept, so the
        /// result equals whatever that node's overload returns. When it is handled by the
        /// КоммерческаяОрганизация overload, that is Имя ^ ОрганизационноПравоваяФорма. A missing
        /// organisation gives 0.
        /// </summary>
        public int Visit(УчастиеВКоммерческихОрганизацияхИФондах item, object arg)
        {
            return item.КоммерческаяОрганизация?.Accept(this, arg) ?? 0;
        }

        /// <summary>
        /// Name and issuer together form the key; for a security with only Эмитент set, the result
        /// is hash(Эмитент).
        /// </summary>
        public int Visit(ЦеннаяБумага item, object arg)
        {
            return (string.IsNullOrEmpty(item.Наименование) ? 0 : item.Наименование.GetHashCode())
            ^ (string.IsNullOrEmpty(item.Эмитент) ? 0 : item.Эмитент.GetHashCode());
        }

        /// <summary>
        /// An obligation is keyed on ВидОбязательства and КредиторИлиДолжник; swapping those two
        /// values gives the same hash.
        /// </summary>
        public int Visit(СрочноеОбязательство item, object arg)
        {
            return (string.IsNullOrEmpty(item.ВидОбязательства) ? 0 : item.ВидОбязательства.GetHashCode())
                ^ (string.IsNullOrEmpty(item.КредиторИлиДолжник) ? 0 : item.КредиторИлиДолжник.GetHashCode());
        }

        /// <summary>
        /// Two null-conditional steps apply: a null НедвижимоеИмущество and a null
        /// КатегорияИмущества both end in 0 through ??. An empty category is not filtered out and
        /// is hashed like any other string. The nested property is not routed through Accept; only
        /// its category string is read directly, so its own Visit overload is bypassed.
        /// </summary>
        public int Visit(Пользование item, object arg)
        {
            return item.НедвижимоеИмущество?.КатегорияИмущества?.GetHashCode() ?? 0;
        }

        /// <summary>
        /// A gift is hashed from its category, name and ОснованиеОтчуждения. The eight specialised
        /// gift overloads below repeat this body exactly, so gifts of different subtypes with the
        /// same three strings hash alike.
        /// </summary>
        public int Visit(Подарок item, object arg)
        {
            return (string.IsNullOrEmpty(item.КатегорияПодарка) ? 0 : item.КатегорияПодарка.GetHashCode())
                    ^ (string.IsNullOrEmpty(item.Наименование) ? 0 : item.Наименование.GetHashCode())
                    ^ (string.IsNullOrEmpty(item.ОснованиеОтчуждения) ? 0 : item.ОснованиеОтчуждения.GetHashCode());
        }
        public int Visit(ПодарокЗемельныйУчасток item, object arg)
        {
            return (string.IsNullOrEmpty(item.КатегорияПодарка) ? 0 : item.КатегорияПодарка.GetHashCode())
                    ^ (string.IsNullOrEmpty(item.Наименование) ? 0 : item.Наименование.GetHashCode())
                    ^ (string.IsNullOrEmpty(item.ОснованиеОтчуждения) ? 0 : item.ОснованиеОтчуждения.GetHashCode());
        }
        public int Visit(ПодарокИноеНедвижимоеИмущество item, object arg)
        {
            return (string.IsNullOrEmpty(item.КатегорияПодарка) ? 0 : item.КатегорияПодарка.GetHashCode())
                    ^ (string.IsNullOrEmpty(item.Наименование) ? 0 : item.Наименование.GetHashCode())
                    ^ (string.IsNullOrEmpty(item.ОснованиеОтчуждения) ? 0 : item.ОснованиеОтчуждения.GetHashCode());
        }
        public int Visit(ПодарокТранспортноеСредство item, object arg)
        {
            return (string.IsNullOrEmpty(item.КатегорияПодарка) ? 0 : item.КатегорияПодарка.GetHashCode())
                    ^ (string.IsNullOrEmpty(item.Наименование) ? 0 : item.Наименование.GetHashCode())
                    ^ (string.IsNullOrEmpty(item.ОснованиеОтчуждения) ? 0 : item.ОснованиеОтчуждения.GetHashCode());
        }
        public int Visit(ПодарокЦенныеБумаги item, object arg)
        {
            return (string.IsNullOrEmpty(item.КатегорияПодарка) ? 0 : item.КатегорияПодарка.GetHashCode())
                    ^ (string.IsNullOrEmpty(item.Наименование) ? 0 : item.Наименование.GetHashCode())
                    ^ (string.IsNullOrEmpty(item.ОснованиеОтчуждения) ? 0 : item.ОснованиеОтчуждения.GetHashCode());
        }
        public int Visit(ПодарокЦифроваяВалюта item, object arg)
        {
            return (string.IsNullOrEmpty(item.КатегорияПодарка) ? 0 : item.КатегорияПодарка.GetHashCode())
                    ^ (string.IsNullOrEmpty(item.Наименование) ? 0 : item.Наименование.GetHashCode())
                    ^ (string.IsNullOrEmpty(item.ОснованиеОтчуждения) ? 0 : item.ОснованиеОтчуждения.GetHashCode());
        }
        public int Visit(ПодарокЦифровыеУтилитарныеПрава item, object arg)
        {
            return (string.IsNullOrEmpty(item.КатегорияПодарка) ? 0 : item.КатегорияПодарка.GetHashCode())
                    ^ (string.IsNullOrEmpty(item.Наименование) ? 0 : item.Наименование.GetHashCode())
                    ^ (string.IsNullOrEmpty(item.ОснованиеОтчуждения) ? 0 : item.ОснованиеОтчуждения.GetHashCode());
        }
        public int Visit(ПодарокЦифровыеФинансовыеАктивы item, object arg)
        {
            return (string.IsNullOrEmpty(item.КатегорияПодарка) ? 0 : item.КатегорияПодарка.GetHashCode())
                    ^ (string.IsNullOrEmpty(item.Наименование) ? 0 : item.Наименование.GetHashCode())
                    ^ (string.IsNullOrEmpty(item.ОснованиеОтчуждения) ? 0 : item.ОснованиеОтчуждения.GetHashCode());
        }
        public int Visit(ПодарокЦифровыеИныеПрава item, object arg)
        {
            return (string.IsNullOrEmpty(item.КатегорияПодарка) ? 0 : item.КатегорияПодарка.GetHashCode())
                    ^ (string.IsNullOrEmpty(item.Наименование) ? 0 : item.Наименование.GetHashCode())
                    ^ (string.IsNullOrEmpty(item.ОснованиеОтчуждения) ? 0 : item.ОснованиеОтчуждения.GetHashCode());
        }
        /// <summary>
        /// КоммерческаяОрганизация, КредитнаяОрганизация and ЮридическоеЛицо all share this Имя ^
        /// ОрганизационноПравоваяФорма body, so organisations of these types with equal strings
        /// collide.
        /// </summary>
        public int Visit(КоммерческаяОрганизация item, object arg)
        {
            return (string.IsNullOrEmpty(item.Имя) ? 0 : item.Имя.GetHashCode())
                    ^ (string.IsNullOrEmpty(item.ОрганизационноПравоваяФорма) ? 0 : item.ОрганизационноПравоваяФорма.GetHashCode());
        }
        public int Visit(КредитнаяОрганизация item, object arg)
        {
            return (string.IsNullOrEmpty(item.Имя) ? 0 : item.Имя.GetHashCode())
                    ^ (string.IsNullOrEmpty(item.ОрганизационноПравоваяФорма) ? 0 : item.ОрганизационноПравоваяФорма.GetHashCode());
        }
        public int Visit(ЮридическоеЛицо item, object arg)
        {
            return (string.IsNullOrEmpty(item.Имя) ? 0 : item.Имя.GetHashCode())
                    ^ (string.IsNullOrEmpty(item.ОрганизационноПравоваяФорма) ? 0 : item.ОрганизационноПравоваяФорма.GetHashCode());
        }
        /// <summary>
        /// A person is keyed on name plus birth date. The date part has no emptiness check and
        /// always enters through its own GetHashCode.
        /// </summary>
        public int Visit(ФизическоеЛицо item, object arg)
        {
            return (string.IsNullOrEmpty(item.Имя) ? 0 : item.Имя.GetHashCode())
                     ^ item.ДатаРождения.GetHashCode();
        }

        public int Visit(Справка item, object arg)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Only these four address strings are read. An address with only Город set hashes to
        /// hash(Город), exactly like any other address in the same city with no street, house or
        /// apartment.
        /// </summary>
        public int Visit(Адрес item, object arg)
        {
            return (string.IsNullOrEmpty(item.Город) ? 0 : item.Город.GetHashCode()) 
                ^ (string.IsNullOrEmpty(item.Улица) ? 0 : item.Улица.GetHashCode()) 
                ^ (string.IsNullOrEmpty(item.Дом) ? 0 : item.Дом.GetHashCode()) 
                ^ (string.IsNullOrEmpty(item.Квартира) ? 0 : item.Квартира.GetHashCode()) ;
        }
        public int Visit(КЛАДР item, object arg)
        {
           throw new NotImplementedException();
        }

        /// <summary>
        /// An attachment is keyed on Наименование and ИмяФайла; with both empty the result is 0.
        /// </summary>
        public int Visit(Приложение item, object arg)
        {
            return (string.IsNullOrEmpty(item.Наименование) ? 0 : item.Наименование.GetHashCode())
                   ^ (string.IsNullOrEmpty(item.ИмяФайла) ? 0 : item.ИмяФайла.GetHashCode());
        }

        /// <summary>
        /// A gift's individual party is keyed on ФИО, Номер and Серия. Swapping the Номер and Серия
        /// values leaves the hash unchanged because XOR is symmetric.
        /// </summary>
        public int Visit(ФизическоеЛицоСубъектДарения item, object arg)
        {
            return (string.IsNullOrEmpty(item.ФИО) ? 0 : item.ФИО.GetHashCode())
                    ^ (string.IsNullOrEmpty(item.Номер) ? 0 : item.Номер.GetHashCode())
                    ^ (string.IsNullOrEmpty(item.Серия) ? 0 : item.Серия.GetHashCode());
        }
        public int Visit(ЮридическоеЛицоСубъектДарения item, object arg)
        {
            return (string.IsNullOrEmpty(item.Приобретатель) ? 0 : item.Приобретатель.GetHashCode())
                    ^ (string.IsNullOrEmpty(item.ЮрЛицо) ? 0 : item.ЮрЛицо.GetHashCode())
                    ^ (string.IsNullOrEmpty(item.ИНН) ? 0 : item.ИНН.GetHashCode())
                    ^ (string.IsNullOrEmpty(item.ЮрЛицо) ? 0 : item.ЮрЛицо.GetHashCode());
        }

        public int Visit(Пакет item, object arg)
        {
            throw new NotImplementedException();
        }

        public int Visit(EntityModel item, object arg)
        {
            throw new NotImplementedException();
        }
        public int Visit(BaseSection item, object arg)
        {
            throw new NotImplementedException();
        }
        public int Visit(СекцияТитульныйЛист item, object arg)
        {
            throw new NotImplementedException();
        }
        public int Visit(Документ item, object arg)
        {
            throw new NotImplementedException();
        }
        public int Visit(НедвижимоеИмущество item, object arg)
        {
           throw new NotImplementedException();
        }
        public int Visit(СубъектПрава item, object arg)
        {
           throw new NotImplementedException();
        }

        public int Visit(Доход item, object arg)
        {
            throw new NotImplementedException();
        }
        public int Visit(ДоходОсновнойБазовый item, object arg)
        {
            throw new NotImplementedException();
        }
        public int Visit(ДоходИнойБазовый item, object arg)
        {
            throw new NotImplementedException();
        }
        public int Visit(ДоходСвязанныйСНедвижимостью item, object arg)
        {
            throw new NotImplementedException();
        }

        public int Visit(Рецензия item, object arg)
        {
            throw new NotImplementedException();
        }
        public int Visit(КомментарийРецензии item, object arg)
        {
            throw new NotImplementedException();
        }
        public int Visit(Рецензии item, object arg)
        {
            throw new NotImplementedException();
        }
        public int Visit(SectionCollectionObjExtender item, object arg)
        {
            throw new NotImplementedException();
        }
        public int Visit(BaseModel item, object arg)
        {
            throw new NotImplementedException() ;
        }
        public int Visit(СправкаДоходыCollectionObj item, object arg)
        {
            throw new NotImplementedException();
        }
        public int Visit(СправкаНедвижимостьCollectionObj item, object arg)
        {
            throw new NotImplementedException();
        }

        public int Visit(СправкаПодаркиCollectionObj item, object arg)
        {
            throw new NotImplementedException();
        }

        public int Visit(СправкаРасходыCollectionObj item, object arg)
        {
            throw new NotImplementedException();
        }
        public int Visit(СправкаТранспортныеСредстваCollectionObj item, object arg)
        {
            throw new NotImplementedException();
        }
        public int Visit(СправкаСчетаCollectionObj item, object arg)
        {
            throw new NotImplementedException();
        }
    }
}
