/*
 * Serializes a declaration model into XSB objects by walking it as a visitor. Each Visit overload
 * opens an object on one shared XsbWriter, tags it with the entity's Id, appends attributes and
 * nested children in a fixed order, and closes it again. Nested children go through VisitInternal
 * or VisitAll, which wrap them in a named container attribute and dispatch back into this visitor.
 * WriteAttrs instead hands an entity to the UsageVisitor, so its output goes to the writer while
 * the caller's object is still open. Each writing overload pairs its Begin with an End before the
 * next sibling starts, and GetXml reads the result back from the writer.
 */
using Norrivio.Xsb.Internal;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Norrivio.Xsb.Model.Visitors
{
    /// <summary>
    /// Implements the model's visitor interface with object as both argument and result. Overloads
    /// that write an object return the visited item unchanged and ignore arg. Пользование forwards
    /// arg to the usage visitor, and the two gift-recipient overloads return whatever the usage
    /// visitor returns.
    /// </summary>
    internal class SerializeVisitor : IModelNodeVisitor<object, object>
    {
        /// <summary>
        /// A second visitor built around this instance and the same writer. WriteAttrs, Пользование
        /// and the gift-recipient overloads dispatch into it without opening an object here, so
        /// whatever it writes goes into the object the caller currently has open.
        /// </summary>
        private readonly IModelNodeVisitor<object, object> _usageVisitor;
        /// <summary>
        /// The one writer this class shares with _usageVisitor. It carries the open-object and
        /// open-attribute state, so every BeginXsbObject/EndXsbObject and
        /// BeginXsbAttribute/EndXsbAttribute pair in this class nests on it and has to stay
        /// balanced.
        /// </summary>
        private readonly XsbWriter _writer;

        /// <summary>
        /// The writer is created first because UsageVisitor takes it in its constructor. After
        /// that, both visitors append to the same output.
        /// </summary>
        public SerializeVisitor()
        {
            _writer = new XsbWriter();
            _usageVisitor = new UsageVisitor(this, _writer);
        }

        /// <summary>
        /// The identity document, the registration and the actual-residence address are written as
        /// nested containers, then СНИЛС as a plain attribute, then the workplace. VisitInternal
        /// drops any null child, so a person with no registration gets no Регистрация container at
        /// all. The identity document is dispatched through Accept, so its runtime type picks the
        /// matching document overload below.
        /// </summary>
        public object Visit(ЛичныеДанные item, object arg)
        {
            BeginXsbObject(item, "ЛичныеДанные")
                .Execute(() => VisitInternal("ДокументУдостоверяющийЛичность", item.ДокументУдостоверяющийЛичность))
                .Execute(() => VisitInternal("Регистрация", item.Регистрация))
                .Execute(() => VisitInternal("ФактическоеПроживание", item.ФактическоеПроживание))
                .AddXsbAttribute("СНИЛС", item.СНИЛС)
                .Execute(() => VisitInternal("МестоРаботы", item.МестоРаботы))
                .EndXsbObject();
            return item;
        }

        /// <summary>
        /// Flat object with no nested children. РодЗанятийДляПечати alone carries PrintOn |
        /// StoreOff; every other field goes with the writer's default options.
        /// </summary>
        public object Visit(МестоРаботы item, object arg)
        {
            BeginXsbObject(item, "МестоРаботы")
                .AddXsbAttribute("Должность", item.Должность)
                .AddXsbAttribute("ДолжностьПретендуемая", item.ДолжностьПретендуемая)
                .AddXsbAttribute("Имеется", item.Имеется)
                .AddXsbAttribute("НазваниеОрганизации", item.НазваниеОрганизации)
                .AddXsbAttribute("РодЗанятий", item.РодЗанятий)
                .AddXsbAttribute("РодЗанятийДляПечати", item.РодЗанятийДляПечати, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .EndXsbObject();
            return item;
        }

        /// <summary>
        /// The identity documents share one field set. Паспорт and СвидетельствоОРождении are
        /// identical apart from the object name. ДругойДокумент adds Примечание after Тип, and
        /// ИностранныйДокумент adds Страна and Примечание and moves ДатаВыдачи ahead of the issuing
        /// authority.
        /// </summary>
        public object Visit(Паспорт item, object arg)
        {
            BeginXsbObject(item, "Паспорт")
                .AddXsbAttribute("Тип", item.Тип)
                .AddXsbAttribute("ОрганВыдавшийДокумент", item.ОрганВыдавшийДокумент)
                .AddXsbAttribute("Серия", item.Серия)
                .AddXsbAttribute("Номер", item.Номер)
                .AddXsbAttribute("Фамилия", item.Фамилия)
                .AddXsbAttribute("Имя", item.Имя)
                .AddXsbAttribute("Отчество", item.Отчество)
                .AddXsbAttribute("ОтчествоОтсутствует", item.ОтчествоОтсутствует)
                .AddXsbAttribute("ДатаВыдачи", item.ДатаВыдачи)
                .AddXsbAttribute("ДатаРождения", item.ДатаРождения)
                .AddXsbAttribute("Пол", item.Пол)
                .EndXsbObject();
            return item;
        }

        /// <summary>
        /// Same fields as Паспорт, plus Примечание as the second attribute, directly after Тип.
        /// </summary>
        public object Visit(ДругойДокумент item, object arg)
        {
            BeginXsbObject(item, "ДругойДокумент")
                .AddXsbAttribute("Тип", item.Тип)
                .AddXsbAttribute("Примечание", item.Примечание)
                .AddXsbAttribute("ОрганВыдавшийДокумент", item.ОрганВыдавшийДокумент)
                .AddXsbAttribute("Серия", item.Серия)
                .AddXsbAttribute("Номер", item.Номер)
                .AddXsbAttribute("Фамилия", item.Фамилия)
                .AddXsbAttribute("Имя", item.Имя)
                .AddXsbAttribute("Отчество", item.Отчество)
                .AddXsbAttribute("ОтчествоОтсутствует", item.ОтчествоОтсутствует)
                .AddXsbAttribute("ДатаВыдачи", item.ДатаВыдачи)
                .AddXsbAttribute("ДатаРождения", item.ДатаРождения)
                .AddXsbAttribute("Пол", item.Пол)
                .EndXsbObject();
            return item;
        }

        /// <summary>
        /// Here ДатаВыдачи comes fourth, before ОрганВыдавшийДокумент and the series and number,
        /// rather than after Отчество as in the other document kinds.
        /// </summary>
        public object Visit(ИностранныйДокумент item, object arg)
        {
            BeginXsbObject(item, "ИностранныйДокумент")
                .AddXsbAttribute("Тип", item.Тип)
                .AddXsbAttribute("Страна", item.Страна)
                .AddXsbAttribute("Примечание", item.Примечание)
                .AddXsbAttribute("ДатаВыдачи", item.ДатаВыдачи)
                .AddXsbAttribute("ОрганВыдавшийДокумент", item.ОрганВыдавшийДокумент)
                .AddXsbAttribute("Серия", item.Серия)
                .AddXsbAttribute("Номер", item.Номер)
                .AddXsbAttribute("Фамилия", item.Фамилия)
                .AddXsbAttribute("Имя", item.Имя)
                .AddXsbAttribute("Отчество", item.Отчество)
                .AddXsbAttribute("ОтчествоОтсутствует", item.ОтчествоОтсутствует)
                .AddXsbAttribute("ДатаРождения", item.ДатаРождения)
                .AddXsbAttribute("Пол", item.Пол)
                .EndXsbObject();
            return item;
        }

        /// <summary>
        /// Field for field the same layout as Паспорт, under the object name
        /// СвидетельствоОРождении.
        /// </summary>
        public object Visit(СвидетельствоОРождении item, object arg)
        {
            BeginXsbObject(item, "СвидетельствоОРождении")
                .AddXsbAttribute("Тип", item.Тип)
                .AddXsbAttribute("ОрганВыдавшийДокумент", item.ОрганВыдавшийДокумент)
                .AddXsbAttribute("Серия", item.Серия)
                .AddXsbAttribute("Номер", item.Номер)
                .AddXsbAttribute("Фамилия", item.Фамилия)
                .AddXsbAttribute("Имя", item.Имя)
                .AddXsbAttribute("Отчество", item.Отчество)
                .AddXsbAttribute("ОтчествоОтсутствует", item.ОтчествоОтсутствует)
                .AddXsbAttribute("ДатаВыдачи", item.ДатаВыдачи)
                .AddXsbAttribute("ДатаРождения", item.ДатаРождения)
                .AddXsbAttribute("Пол", item.Пол)
                .EndXsbObject();
            return item;
        }

        /// <summary>
        /// Every income subtype is written as an object named Доход, so the element name alone does
        /// not tell the subtypes apart. The attributes that differ are ВидДохода and
        /// ВидИногоДохода. WriteFilter runs first, so Фильтр follows ИД as an XML attribute. In
        /// this variant ВидИногоДохода carries StoreOn and СведениеОДоходе only StoreOff, without
        /// the PrintOn most other incomes give it. The record ends with WriteКС.
        /// </summary>
        public object Visit(ДоходИнойПрочее item, object arg)
        {
            BeginXsbObject(item, "Доход")
                .Execute(() => WriteFilter(item))
                .AddXsbAttribute("ВеличинаДохода", item.ВеличинаДохода, XsbOptions.PrintOn)
                .AddXsbAttribute("КатегорияДохода", item.КатегорияДохода)
                .AddXsbAttribute("Пояснения", item.Пояснения)
                .AddXsbAttribute("СведениеОДоходе", item.СведениеОДоходе, XsbOptions.StoreOff)
                .AddXsbAttribute("ВидДохода", item.ВидДохода)
                .AddXsbAttribute("ВидИногоДохода", item.ВидИногоДохода, XsbOptions.StoreOn)
                .Execute(() => WriteКС(item))
                .EndXsbObject();
            return item;
        }

        /// <summary>
        /// This is the smallest income shape: ВеличинаДохода with PrintOn, СведениеОДоходе with
        /// PrintOn | StoreOff, and ВидДохода. The creative, teaching and securities incomes and
        /// ДоходПоОсновномуМестуРаботы write exactly these three attributes in the same order.
        /// </summary>
        public object Visit(ДоходОтВкладовВБанкахИИныхКредитныхОрганизациях item, object arg)
        {
            BeginXsbObject(item, "Доход")
                .Execute(() => WriteFilter(item))
                .AddXsbAttribute("ВеличинаДохода", item.ВеличинаДохода, XsbOptions.PrintOn)
                .AddXsbAttribute("СведениеОДоходе", item.СведениеОДоходе, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .AddXsbAttribute("ВидДохода", item.ВидДохода)
                .EndXsbObject();
            return item;
        }

        /// <summary>
        /// Same three attributes as the bank-deposit income; only the visited type differs.
        /// </summary>
        public object Visit(ДоходОтИнойТворческойДеятельности item, object arg)
        {
            BeginXsbObject(item, "Доход")
                .Execute(() => WriteFilter(item))
                .AddXsbAttribute("ВеличинаДохода", item.ВеличинаДохода, XsbOptions.PrintOn)
                .AddXsbAttribute("СведениеОДоходе", item.СведениеОДоходе, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .AddXsbAttribute("ВидДохода", item.ВидДохода)
                .EndXsbObject();
            return item;
        }

        /// <summary>
        /// Same three attributes as the bank-deposit income; only the visited type differs.
        /// </summary>
        public object Visit(ДоходОтПедагогическойИНаучнойДеятельности item, object arg)
        {
            BeginXsbObject(item, "Доход")
                .Execute(() => WriteFilter(item))
                .AddXsbAttribute("ВеличинаДохода", item.ВеличинаДохода, XsbOptions.PrintOn)
                .AddXsbAttribute("СведениеОДоходе", item.СведениеОДоходе, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .AddXsbAttribute("ВидДохода", item.ВидДохода)
                .EndXsbObject();
            return item;
        }

        /// <summary>
        /// The shape matches the other simple income types.
        /// </summary>
        public object Visit(ДоходОтЦенныхБумагИДолейУчастияВКоммерческихОрганизациях item, object arg)
        {
            BeginXsbObject(item, "Доход")
                .Execute(() => WriteFilter(item))
                .AddXsbAttribute("ВеличинаДохода", item.ВеличинаДохода, XsbOptions.PrintOn)
                .AddXsbAttribute("СведениеОДоходе", item.СведениеОДоходе, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .AddXsbAttribute("ВидДохода", item.ВидДохода)
                .EndXsbObject();
            return item;
        }
        /// <summary>
        /// The gift and inheritance incomes add the giver's Имя and ДатаРождения and close with
        /// WriteКС. The gift variant leads with ВеличинаДохода. The inheritance variant below leads
        /// with ВидИногоДохода under StoreOn and writes the amount later.
        /// </summary>
        public object Visit(ДоходПолученныйВПорядкеДарения item, object arg)
        {
            BeginXsbObject(item, "Доход")
                .Execute(() => WriteFilter(item))
                .AddXsbAttribute("ВеличинаДохода", item.ВеличинаДохода, XsbOptions.PrintOn)
                .AddXsbAttribute("КатегорияДохода", item.КатегорияДохода)
                .AddXsbAttribute("ВидИногоДохода", item.ВидИногоДохода)
                .AddXsbAttribute("ДатаРождения", item.ДатаРождения)
                .AddXsbAttribute("Имя", item.Имя)
                .AddXsbAttribute("СведениеОДоходе", item.СведениеОДоходе, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .AddXsbAttribute("ВидДохода", item.ВидДохода)
                .AddXsbAttribute("Пояснения", item.Пояснения)
                .Execute(() => WriteКС(item))
                .EndXsbObject();
            return item;
        }
        /// <summary>
        /// The field set matches the gift income, but the order differs: ВидИногоДохода with
        /// StoreOn comes first, and ВеличинаДохода follows СведениеОДоходе.
        /// </summary>
        public object Visit(ДоходПолученныйВПорядкеНаследования item, object arg)
        {
            BeginXsbObject(item, "Доход")
                .Execute(() => WriteFilter(item))
                .AddXsbAttribute("ВидИногоДохода", item.ВидИногоДохода, XsbOptions.StoreOn)
                .AddXsbAttribute("КатегорияДохода", item.КатегорияДохода)
                .AddXsbAttribute("Имя", item.Имя)
                .AddXsbAttribute("ДатаРождения", item.ДатаРождения)
                .AddXsbAttribute("СведениеОДоходе", item.СведениеОДоходе, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .AddXsbAttribute("ВеличинаДохода", item.ВеличинаДохода, XsbOptions.PrintOn)
                .AddXsbAttribute("Пояснения", item.Пояснения)
                .AddXsbAttribute("ВидДохода", item.ВидДохода)
                .Execute(() => WriteКС(item))
                .EndXsbObject();
            return item;
        }

        /// <summary>
        /// Property-sale incomes nest the ownership record under Собственность before the amount,
        /// and the property location under МестонахождениеИмущества; VisitInternal skips either one
        /// when it is null. Площадь carries PrintOff. СведенияОДоходеБезАдреса takes the PrintOn |
        /// StoreOff pair here, while СведениеОДоходе uses default options, which is the reverse of
        /// the simple incomes.
        /// </summary>
        public object Visit(ДоходПолученныйОтПродажиГаража item, object arg)
        {
            BeginXsbObject(item, "Доход")
                .Execute(() => WriteFilter(item))
                .Execute(() => VisitInternal("Собственность", item.Собственность))
                .AddXsbAttribute("ВеличинаДохода", item.ВеличинаДохода, XsbOptions.PrintOn)
                .AddXsbAttribute("КатегорияДохода", item.КатегорияДохода)
                .AddXsbAttribute("ВидИногоДохода", item.ВидИногоДохода)
                .Execute(() => VisitInternal("МестонахождениеИмущества", item.МестонахождениеИмущества))
                .AddXsbAttribute("Площадь", item.Площадь, XsbOptions.PrintOff)
                .AddXsbAttribute("СведенияОДоходеБезАдреса", item.СведенияОДоходеБезАдреса, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .AddXsbAttribute("СведениеОДоходе", item.СведениеОДоходе)
                .AddXsbAttribute("ВидДохода", item.ВидДохода)
                .EndXsbObject();
            return item;
        }
        /// <summary>
        /// Share sales write the organisation name and its nested ЮридическийАдрес before the
        /// Собственность container, so ownership comes after the amount rather than first.
        /// РазмерДолиВУставномКапитале follows the ownership, and the record ends with WriteКС.
        /// </summary>
        public object Visit(ДоходПолученныйОтПродажиДолиВУставномКапитале item, object arg)
        {
            BeginXsbObject(item, "Доход")
                .Execute(() => WriteFilter(item))
                .AddXsbAttribute("ВеличинаДохода", item.ВеличинаДохода, XsbOptions.PrintOn)
                .AddXsbAttribute("КатегорияДохода", item.КатегорияДохода)
                .AddXsbAttribute("ВидИногоДохода", item.ВидИногоДохода)
                .AddXsbAttribute("НаименованиеИмущества", item.НаименованиеИмущества)
                .AddXsbAttribute("НаименованиеОрганизации", item.НаименованиеОрганизации)
                .Execute(() => VisitInternal("ЮридическийАдрес", item.ЮридическийАдрес))
                .Execute(() => VisitInternal("Собственность", item.Собственность))
                .AddXsbAttribute("РазмерДолиВУставномКапитале", item.РазмерДолиВУставномКапитале)
                .AddXsbAttribute("СведениеОДоходе", item.СведениеОДоходе, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .AddXsbAttribute("ВидДохода", item.ВидДохода)
                .Execute(() => WriteКС(item))
                .EndXsbObject();
            return item;
        }
        /// <summary>
        /// Field for field the same as the garage sale, including the placement of the nested
        /// Собственность and МестонахождениеИмущества containers.
        /// </summary>
        public object Visit(ДоходПолученныйОтПродажиЖилогоДома item, object arg)
        {
            BeginXsbObject(item, "Доход")
                .Execute(() => WriteFilter(item))
                .Execute(() => VisitInternal("Собственность", item.Собственность))
                .AddXsbAttribute("ВеличинаДохода", item.ВеличинаДохода, XsbOptions.PrintOn)
                .AddXsbAttribute("КатегорияДохода", item.КатегорияДохода)
                .AddXsbAttribute("ВидИногоДохода", item.ВидИногоДохода)
                .Execute(() => VisitInternal("МестонахождениеИмущества", item.МестонахождениеИмущества))
                .AddXsbAttribute("Площадь", item.Площадь, XsbOptions.PrintOff)
                .AddXsbAttribute("СведенияОДоходеБезАдреса", item.СведенияОДоходеБезАдреса, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .AddXsbAttribute("СведениеОДоходе", item.СведениеОДоходе)
                .AddXsbAttribute("ВидДохода", item.ВидДохода)
                .EndXsbObject();
            return item;
        }
        /// <summary>
        /// The house-sale layout plus two attributes: НаименованиеНедвижимогоИмущества after the
        /// location container, and Пояснения after Площадь.
        /// </summary>
        public object Visit(ДоходПолученныйОтПродажиЖилогоДомаСУчастком item, object arg)
        {
            BeginXsbObject(item, "Доход")
                .Execute(() => WriteFilter(item))
                .Execute(() => VisitInternal("Собственность", item.Собственность))
                .AddXsbAttribute("ВеличинаДохода", item.ВеличинаДохода, XsbOptions.PrintOn)
                .AddXsbAttribute("КатегорияДохода", item.КатегорияДохода)
                .AddXsbAttribute("ВидИногоДохода", item.ВидИногоДохода)
                .Execute(() => VisitInternal("МестонахождениеИмущества", item.МестонахождениеИмущества))
                .AddXsbAttribute("НаименованиеНедвижимогоИмущества", item.НаименованиеНедвижимогоИмущества)
                .AddXsbAttribute("Площадь", item.Площадь, XsbOptions.PrintOff)
                .AddXsbAttribute("Пояснения", item.Пояснения)
                .AddXsbAttribute("СведенияОДоходеБезАдреса", item.СведенияОДоходеБезАдреса, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .AddXsbAttribute("СведениеОДоходе", item.СведениеОДоходе)
                .AddXsbAttribute("ВидДохода", item.ВидДохода)
                .EndXsbObject();
            return item;
        }
        /// <summary>
        /// Same attribute order as the garage and house sales; only the visited type differs.
        /// </summary>
        public object Visit(ДоходПолученныйОтПродажиЗемельногоУчастка item, object arg)
        {
            BeginXsbObject(item, "Доход")
                .Execute(() => WriteFilter(item))
                .Execute(() => VisitInternal("Собственность", item.Собственность))
                .AddXsbAttribute("ВеличинаДохода", item.ВеличинаДохода, XsbOptions.PrintOn)
                .AddXsbAttribute("КатегорияДохода", item.КатегорияДохода)
                .AddXsbAttribute("ВидИногоДохода", item.ВидИногоДохода)
                .Execute(() => VisitInternal("МестонахождениеИмущества", item.МестонахождениеИмущества))
                .AddXsbAttribute("Площадь", item.Площадь, XsbOptions.PrintOff)
                .AddXsbAttribute("СведенияОДоходеБезАдреса", item.СведенияОДоходеБезАдреса, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .AddXsbAttribute("СведениеОДоходе", item.СведениеОДоходе)
                .AddXsbAttribute("ВидДохода", item.ВидДохода)
                .EndXsbObject();
            return item;
        }
        /// <summary>
        /// A movable-property sale has no location or area, only НаименованиеИмущества.
        /// КатегорияДохода carries StoreOff, as it does in the other-property and other-real-estate
        /// sales, but not in the garage, house, land or flat sales.
        /// </summary>
        public object Visit(ДоходПолученныйОтПродажиИмущества item, object arg)
        {
            BeginXsbObject(item, "Доход")
                .Execute(() => WriteFilter(item))
                .Execute(() => VisitInternal("Собственность", item.Собственность))
                .AddXsbAttribute("ВеличинаДохода", item.ВеличинаДохода, XsbOptions.PrintOn)
                .AddXsbAttribute("КатегорияДохода", item.КатегорияДохода, XsbOptions.StoreOff)
                .AddXsbAttribute("ВидИногоДохода", item.ВидИногоДохода)
                .AddXsbAttribute("НаименованиеИмущества", item.НаименованиеИмущества)
                .AddXsbAttribute("СведениеОДоходе", item.СведениеОДоходе, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .AddXsbAttribute("ВидДохода", item.ВидДохода)
                .EndXsbObject();
            return item;
        }
        /// <summary>
        /// The older kind of the property sale, written like ДоходПолученныйОтПродажиИмущества.
        /// Its ВидИногоДохода value names the newer kind, so the kind this type is read back from
        /// is written as a fixed literal.
        /// </summary>
        public object Visit(ДоходПолученныйОтПродажиИногоИмущества item, object arg)
        {
            // The fixed ВидИногоДохода text equals this class's own name. Every other attribute
            // matches the movable-property sale above.
            BeginXsbObject(item, "Доход")
                .Execute(() => WriteFilter(item))
                .Execute(() => VisitInternal("Собственность", item.Собственность))
                .AddXsbAttribute("ВеличинаДохода", item.ВеличинаДохода, XsbOptions.PrintOn)
                .AddXsbAttribute("КатегорияДохода", item.КатегорияДохода, XsbOptions.StoreOff)
                .AddXsbAttribute("ВидИногоДохода", "ДоходПолученныйОтПродажиИногоИмущества")
                .AddXsbAttribute("НаименованиеИмущества", item.НаименованиеИмущества)
                .AddXsbAttribute("СведениеОДоходе", item.СведениеОДоходе, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .AddXsbAttribute("ВидДохода", item.ВидДохода)
                .EndXsbObject();
            return item;
        }
        /// <summary>
        /// Like the house sales, but КатегорияДохода carries StoreOff. Пояснения and
        /// НаименованиеНедвижимогоИмущества sit between Площадь and the two income descriptions.
        /// </summary>
        public object Visit(ДоходПолученныйОтПродажиИногоНедвижимогоИмущества item, object arg)
        {
            BeginXsbObject(item, "Доход")
                .Execute(() => WriteFilter(item))
                .Execute(() => VisitInternal("Собственность", item.Собственность))
                .AddXsbAttribute("ВеличинаДохода", item.ВеличинаДохода, XsbOptions.PrintOn)
                .AddXsbAttribute("КатегорияДохода", item.КатегорияДохода, XsbOptions.StoreOff)
                .AddXsbAttribute("ВидИногоДохода", item.ВидИногоДохода)
                .Execute(() => VisitInternal("МестонахождениеИмущества", item.МестонахождениеИмущества))
                .AddXsbAttribute("Площадь", item.Площадь, XsbOptions.PrintOff)
                .AddXsbAttribute("Пояснения", item.Пояснения)
                .AddXsbAttribute("НаименованиеНедвижимогоИмущества", item.НаименованиеНедвижимогоИмущества)
                .AddXsbAttribute("СведенияОДоходеБезАдреса", item.СведенияОДоходеБезАдреса, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .AddXsbAttribute("СведениеОДоходе", item.СведениеОДоходе)
                .AddXsbAttribute("ВидДохода", item.ВидДохода)
                .EndXsbObject();
            return item;
        }
        /// <summary>
        /// Field for field the same as the garage and house sales.
        /// </summary>
        public object Visit(ДоходПолученныйОтПродажиКвартиры item, object arg)
        {
            BeginXsbObject(item, "Доход")
                .Execute(() => WriteFilter(item))
                .Execute(() => VisitInternal("Собственность", item.Собственность))
                .AddXsbAttribute("ВеличинаДохода", item.ВеличинаДохода, XsbOptions.PrintOn)
                .AddXsbAttribute("КатегорияДохода", item.КатегорияДохода)
                .AddXsbAttribute("ВидИногоДохода", item.ВидИногоДохода)
                .Execute(() => VisitInternal("МестонахождениеИмущества", item.МестонахождениеИмущества))
                .AddXsbAttribute("Площадь", item.Площадь, XsbOptions.PrintOff)
                .AddXsbAttribute("СведенияОДоходеБезАдреса", item.СведенияОДоходеБезАдреса, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .AddXsbAttribute("СведениеОДоходе", item.СведениеОДоходе)
                .AddXsbAttribute("ВидДохода", item.ВидДохода)
                .EndXsbObject();
            return item;
        }
        /// <summary>
        /// The securities sale nests the issuer's ЮридическийАдрес between НаименованиеОрганизации
        /// and НаименованиеЦенныхБумаг; a null address leaves no container there.
        /// </summary>
        public object Visit(ДоходПолученныйОтПродажиЦенныхБумаг item, object arg)
        {
            BeginXsbObject(item, "Доход")
                .Execute(() => WriteFilter(item))
                .Execute(() => VisitInternal("Собственность", item.Собственность))
                .AddXsbAttribute("ВеличинаДохода", item.ВеличинаДохода, XsbOptions.PrintOn)
                .AddXsbAttribute("КатегорияДохода", item.КатегорияДохода)
                .AddXsbAttribute("ВидИногоДохода", item.ВидИногоДохода)
                .AddXsbAttribute("НаименованиеИмущества", item.НаименованиеИмущества)
                .AddXsbAttribute("НаименованиеОрганизации", item.НаименованиеОрганизации)
                .Execute(() => VisitInternal("ЮридическийАдрес", item.ЮридическийАдрес))
                .AddXsbAttribute("НаименованиеЦенныхБумаг", item.НаименованиеЦенныхБумаг)
                .AddXsbAttribute("СведениеОДоходе", item.СведениеОДоходе, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .AddXsbAttribute("ВидДохода", item.ВидДохода)
                .EndXsbObject();
            return item;
        }

        public object Visit(ДоходПолученныйОтПродажиТранспортногоСредства item, object arg)
        {
            // The vehicle is read into тс once and dereferenced directly, so
            // item.ТранспортноеСредство must not be null here. Its five descriptive fields are
            // written flat into the income object, not as a nested ТранспортноеСредство object.
            ТранспортноеСредство тс = item.ТранспортноеСредство;
            BeginXsbObject(item, "Доход")
                .Execute(() => WriteFilter(item))
                .Execute(() => VisitInternal("Собственность", item.Собственность))
                .AddXsbAttribute("ВеличинаДохода", item.ВеличинаДохода, XsbOptions.PrintOn)
                .AddXsbAttribute("КатегорияДохода", item.КатегорияДохода)
                .AddXsbAttribute("ВидИногоДохода", item.ВидИногоДохода)
                .AddXsbAttribute("ВидТранспортногоСредства", тс.ВидТранспортногоСредства)
                .AddXsbAttribute("ГодВыпуска", тс.ГодВыпуска)
                .AddXsbAttribute("МаркаТранспортногоСредства", тс.МаркаТранспортногоСредства)
                .AddXsbAttribute("МодельТранспортногоСредства", тс.МодельТранспортногоСредства)
                .AddXsbAttribute("НаименованиеТранспортногоСредства", тс.НаименованиеТранспортногоСредства)
                .AddXsbAttribute("НаименованиеИМаркаТранспортногоСредстваДляПечати", item.НаименованиеИМаркаТранспортногоСредстваДляПечати, XsbOptions.StoreOff)
                .AddXsbAttribute("СведениеОДоходе", item.СведениеОДоходе, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .AddXsbAttribute("ВидДохода", item.ВидДохода)
                .EndXsbObject();
            return item;
        }

        /// <summary>
        /// The general rental income has no КатегорияДохода and no location; apart from that it
        /// matches the movable-property sale.
        /// </summary>
        public object Visit(ДоходПолученныйОтСдачиИмуществаВАренду item, object arg)
        {
            BeginXsbObject(item, "Доход")
                .Execute(() => WriteFilter(item))
                .Execute(() => VisitInternal("Собственность", item.Собственность))
                .AddXsbAttribute("ВеличинаДохода", item.ВеличинаДохода, XsbOptions.PrintOn)
                .AddXsbAttribute("ВидИногоДохода", item.ВидИногоДохода)
                .AddXsbAttribute("НаименованиеИмущества", item.НаименованиеИмущества)
                .AddXsbAttribute("СведениеОДоходе", item.СведениеОДоходе, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .AddXsbAttribute("ВидДохода", item.ВидДохода)
                .EndXsbObject();
            return item;
        }
        /// <summary>
        /// In the flat-rental income the print options are swapped: СведенияОДоходеБезАдреса has
        /// only PrintOn, while СведениеОДоходе has PrintOn | StoreOff. Пояснения is written last.
        /// </summary>
        public object Visit(ДоходПолученныйОтСдачиКвартирыВАренду item, object arg)
        {
            BeginXsbObject(item, "Доход")
                .Execute(() => WriteFilter(item))
                .Execute(() => VisitInternal("Собственность", item.Собственность))
                .AddXsbAttribute("ВеличинаДохода", item.ВеличинаДохода, XsbOptions.PrintOn)
                .AddXsbAttribute("КатегорияДохода", item.КатегорияДохода)
                .AddXsbAttribute("ВидИногоДохода", item.ВидИногоДохода)
                .Execute(() => VisitInternal("МестонахождениеИмущества", item.МестонахождениеИмущества))
                .AddXsbAttribute("Площадь", item.Площадь, XsbOptions.PrintOff)
                .AddXsbAttribute("СведенияОДоходеБезАдреса", item.СведенияОДоходеБезАдреса, XsbOptions.PrintOn)
                .AddXsbAttribute("СведениеОДоходе", item.СведениеОДоходе, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .AddXsbAttribute("ВидДохода", item.ВидДохода)
                .AddXsbAttribute("Пояснения", item.Пояснения)
                .EndXsbObject();
            return item;
        }
        /// <summary>
        /// The order differs from the sales. The address-free description, Пояснения and the
        /// property name come before the nested location, and КатегорияДохода and ВидИногоДохода
        /// follow Площадь.
        /// </summary>
        public object Visit(ДоходПолученныйОтСдачиНедвижимогоИмуществаВАренду item, object arg)
        {
            BeginXsbObject(item, "Доход")
                .Execute(() => WriteFilter(item))
                .Execute(() => VisitInternal("Собственность", item.Собственность))
                .AddXsbAttribute("ВеличинаДохода", item.ВеличинаДохода, XsbOptions.PrintOn)
                .AddXsbAttribute("СведенияОДоходеБезАдреса", item.СведенияОДоходеБезАдреса, XsbOptions.PrintOn)
                .AddXsbAttribute("Пояснения", item.Пояснения)
                .AddXsbAttribute("НаименованиеНедвижимогоИмущества", item.НаименованиеНедвижимогоИмущества)
                .Execute(() => VisitInternal("МестонахождениеИмущества", item.МестонахождениеИмущества))
                .AddXsbAttribute("Площадь", item.Площадь, XsbOptions.PrintOff)
                .AddXsbAttribute("КатегорияДохода", item.КатегорияДохода)
                .AddXsbAttribute("ВидИногоДохода", item.ВидИногоДохода)
                .AddXsbAttribute("СведениеОДоходе", item.СведениеОДоходе, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .AddXsbAttribute("ВидДохода", item.ВидДохода)
                .EndXsbObject();
            return item;
        }
        public object Visit(ДоходПолученныйОтСдачиТранспортногоСредстваВАренду item, object arg)
        {
            // As in the vehicle sale, тс must be non-null. Here ВидТранспортногоСредства is the
            // first attribute after Фильтр, ahead of the Собственность container, and the other
            // vehicle fields are interleaved with the income fields in an order of their own.
            ТранспортноеСредство тс = item.ТранспортноеСредство;
            BeginXsbObject(item, "Доход")
                .Execute(() => WriteFilter(item))
                .AddXsbAttribute("ВидТранспортногоСредства", тс.ВидТранспортногоСредства)
                .Execute(() => VisitInternal("Собственность", item.Собственность))
                .AddXsbAttribute("ВеличинаДохода", item.ВеличинаДохода, XsbOptions.PrintOn)
                .AddXsbAttribute("НаименованиеИМаркаТранспортногоСредстваДляПечати", item.НаименованиеИМаркаТранспортногоСредстваДляПечати, XsbOptions.StoreOff)
                .AddXsbAttribute("МодельТранспортногоСредства", тс.МодельТранспортногоСредства)
                .AddXsbAttribute("МаркаТранспортногоСредства", тс.МаркаТранспортногоСредства)
                .AddXsbAttribute("ГодВыпуска", тс.ГодВыпуска)
                .AddXsbAttribute("КатегорияДохода", item.КатегорияДохода)
                .AddXsbAttribute("НаименованиеТранспортногоСредства", тс.НаименованиеТранспортногоСредства)
                .AddXsbAttribute("ВидИногоДохода", item.ВидИногоДохода)
                .AddXsbAttribute("СведениеОДоходе", item.СведениеОДоходе, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .AddXsbAttribute("ВидДохода", item.ВидДохода)
                .EndXsbObject();
            return item;
        }
        /// <summary>
        /// Same attribute set as the gift income, but Имя precedes ДатаРождения and Пояснения
        /// precedes ВидДохода. WriteКС closes it.
        /// </summary>
        public object Visit(ДоходПолученныйОтФизическогоЛицаИной item, object arg)
        {
            BeginXsbObject(item, "Доход")
                .Execute(() => WriteFilter(item))
                .AddXsbAttribute("ВеличинаДохода", item.ВеличинаДохода, XsbOptions.PrintOn)
                .AddXsbAttribute("КатегорияДохода", item.КатегорияДохода)
                .AddXsbAttribute("ВидИногоДохода", item.ВидИногоДохода)
                .AddXsbAttribute("Имя", item.Имя)
                .AddXsbAttribute("ДатаРождения", item.ДатаРождения)
                .AddXsbAttribute("СведениеОДоходе", item.СведениеОДоходе, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .AddXsbAttribute("Пояснения", item.Пояснения)
                .AddXsbAttribute("ВидДохода", item.ВидДохода)
                .Execute(() => WriteКС(item))
                .EndXsbObject();
            return item;
        }
        /// <summary>
        /// Same three attributes as the simple incomes; this income has no КатегорияДохода or
        /// ВидИногоДохода.
        /// </summary>
        public object Visit(ДоходПоОсновномуМестуРаботы item, object arg)
        {
            BeginXsbObject(item, "Доход")
                .Execute(() => WriteFilter(item))
                .AddXsbAttribute("ВеличинаДохода", item.ВеличинаДохода, XsbOptions.PrintOn)
                .AddXsbAttribute("СведениеОДоходе", item.СведениеОДоходе, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .AddXsbAttribute("ВидДохода", item.ВидДохода)
                .EndXsbObject();
            return item;
        }

        /// <summary>
        /// ВидДохода is ИнойДоход, which readers resolve through ВидИногоДохода. The type has no
        /// own ВидИногоДохода, so the old-format literal "ИнойДоход" is written.
        /// </summary>
        public object Visit(ДоходИной item, object arg)
        {
            // ВидИногоДохода is written after ВидДохода here, with StoreOn, and СведениеОДоходе
            // carries StoreOff without PrintOn.
            BeginXsbObject(item, "Доход")
                .Execute(() => WriteFilter(item))
                .AddXsbAttribute("ВеличинаДохода", item.ВеличинаДохода, XsbOptions.PrintOn)
                .AddXsbAttribute("КатегорияДохода", item.КатегорияДохода)
                .AddXsbAttribute("СведениеОДоходе", item.СведениеОДоходе, XsbOptions.StoreOff)
                .AddXsbAttribute("ВидДохода", item.ВидДохода)
                .AddXsbAttribute("ВидИногоДохода", "ИнойДоход", XsbOptions.StoreOn)
                .Execute(() => WriteКС(item))
                .EndXsbObject();
            return item;
        }

        /// <summary>
        /// The digital-asset incomes write a fixed ВидИногоДохода text, with an underscore after
        /// Продажи, instead of a model value. They also write model properties under
        /// underscore-separated attribute names. The financial-asset and digital-rights variants
        /// both take НаименованиеЦифровогоФинансовогоАктиваИлиЦифровогоПрава, but write it as
        /// Наименование_цифрового_финансового_актива and Наименование_цифрового_права respectively.
        /// </summary>
        public object Visit(ДоходПолученныйОтПродажиЦифровыхФинансовыхАктивов item, object arg)
        {
            BeginXsbObject(item, "Доход")
                .Execute(() => WriteFilter(item))
                .AddXsbAttribute("ВеличинаДохода", item.ВеличинаДохода, XsbOptions.PrintOn)
                .AddXsbAttribute("КатегорияДохода", item.КатегорияДохода)
                .AddXsbAttribute("ВидИногоДохода", "ДоходПолученныйОтПродажи_ЦифровыхФинансовыхАктивов")
                .AddXsbAttribute("НаименованиеИмущества", item.НаименованиеИмущества)
                .AddXsbAttribute("Наименование_цифрового_финансового_актива", item.НаименованиеЦифровогоФинансовогоАктиваИлиЦифровогоПрава)
                .AddXsbAttribute("Дата_отчуждения", item.ДатаОтчуждения)
                .AddXsbAttribute("Наименование_оператора", item.НаименованиеОператора)
                .AddXsbAttribute("Страна_регистрации", item.СтранаРегистрации)
                .AddXsbAttribute("Регистрационный_номер", item.РегистрационныйНомер)
                .AddXsbAttribute("ИНН_оператора", item.ИННОператора)
                .AddXsbAttribute("ОГРН_оператора", item.ОГРНОператора)
                .AddXsbAttribute("СведениеОДоходе", item.СведениеОДоходе, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .AddXsbAttribute("ВидДохода", item.ВидДохода)
                .EndXsbObject();
            return item;
        }

        /// <summary>
        /// Identical to the financial-asset income except for the ВидИногоДохода text and the
        /// attribute name Наименование_цифрового_права.
        /// </summary>
        public object Visit(ДоходПолученныйОтПродажиЦифровыхПрав item, object arg)
        {
            BeginXsbObject(item, "Доход")
                .Execute(() => WriteFilter(item))
                .AddXsbAttribute("ВеличинаДохода", item.ВеличинаДохода, XsbOptions.PrintOn)
                .AddXsbAttribute("КатегорияДохода", item.КатегорияДохода)
                .AddXsbAttribute("ВидИногоДохода", "ДоходПолученныйОтПродажи_ЦифровыхПрав")
                .AddXsbAttribute("НаименованиеИмущества", item.НаименованиеИмущества)
                .AddXsbAttribute("Наименование_цифрового_права", item.НаименованиеЦифровогоФинансовогоАктиваИлиЦифровогоПрава)
                .AddXsbAttribute("Дата_отчуждения", item.ДатаОтчуждения)
                .AddXsbAttribute("Наименование_оператора", item.НаименованиеОператора)
                .AddXsbAttribute("Страна_регистрации", item.СтранаРегистрации)
                .AddXsbAttribute("Регистрационный_номер", item.РегистрационныйНомер)
                .AddXsbAttribute("ИНН_оператора", item.ИННОператора)
                .AddXsbAttribute("ОГРН_оператора", item.ОГРНОператора)
                .AddXsbAttribute("СведениеОДоходе", item.СведениеОДоходе, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .AddXsbAttribute("ВидДохода", item.ВидДохода)
                .EndXsbObject();
            return item;
        }

        /// <summary>
        /// Utilitarian rights write Уникальное_условное_обозначение in place of an asset name, and
        /// leave out Страна_регистрации and Регистрационный_номер.
        /// </summary>
        public object Visit(ДоходПолученныйОтПродажиУтилитарныхЦифровыхПрав item, object arg)
        {
            BeginXsbObject(item, "Доход")
                .Execute(() => WriteFilter(item))
                .AddXsbAttribute("ВеличинаДохода", item.ВеличинаДохода, XsbOptions.PrintOn)
                .AddXsbAttribute("КатегорияДохода", item.КатегорияДохода)
                .AddXsbAttribute("ВидИногоДохода", "ДоходПолученныйОтПродажи_УтилитарныхЦифровыхПрав")
                .AddXsbAttribute("НаименованиеИмущества", item.НаименованиеИмущества)
                .AddXsbAttribute("Уникальное_условное_обозначение", item.УникальноеУсловноеОбозначение)
                .AddXsbAttribute("Дата_отчуждения", item.ДатаОтчуждения)
                .AddXsbAttribute("Наименование_оператора", item.НаименованиеОператора)
                .AddXsbAttribute("ИНН_оператора", item.ИННОператора)
                .AddXsbAttribute("ОГРН_оператора", item.ОГРНОператора)
                .AddXsbAttribute("СведениеОДоходе", item.СведениеОДоходе, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .AddXsbAttribute("ВидДохода", item.ВидДохода)
                .EndXsbObject();
            return item;
        }

        /// <summary>
        /// The digital-currency income has no operator fields. Only Вид_цифровой_валюты and
        /// Дата_отчуждения follow НаименованиеИмущества.
        /// </summary>
        public object Visit(ДоходПолученныйОтПродажиЦифровойВалюты item, object arg)
        {
            BeginXsbObject(item, "Доход")
                .Execute(() => WriteFilter(item))
                .AddXsbAttribute("ВеличинаДохода", item.ВеличинаДохода, XsbOptions.PrintOn)
                .AddXsbAttribute("КатегорияДохода", item.КатегорияДохода)
                .AddXsbAttribute("ВидИногоДохода", "ДоходПолученныйОтПродажи_ЦифровойВалюты")
                .AddXsbAttribute("НаименованиеИмущества", item.НаименованиеИмущества)
                .AddXsbAttribute("Вид_цифровой_валюты", item.ВидЦифровойВалюты)
                .AddXsbAttribute("Дата_отчуждения", item.ДатаОтчуждения)
                .AddXsbAttribute("СведениеОДоходе", item.СведениеОДоходе, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .AddXsbAttribute("ВидДохода", item.ВидДохода)
                .EndXsbObject();
            return item;
        }

        /// <summary>
        /// Nests the source under an Источник container, then writes СуммаСредств. When Источник is
        /// null, VisitInternal skips it and only the amount is written.
        /// </summary>
        public object Visit(ИсточникСредств item, object arg)
        {
            BeginXsbObject(item, "ИсточникСредств")
                .Execute(() => VisitInternal("Источник", item.Источник))
                .AddXsbAttribute("СуммаСредств", item.СуммаСредств)
                .EndXsbObject();
            return item;
        }
        public object Visit(ИсточникСредствБазовый item, object arg)
        {
            // Opens no object and writes no ИД. The source is set straight on the writer as a
            // value, so when this is reached through VisitInternal("Источник", ...) it fills that
            // container attribute, which was opened with a null value.
            _writer.SetValue(item.Источник);
            return item;
        }
        /// <summary>
        /// An expense of unknown kind writes only the part common to all expenses.
        /// </summary>
        public object Visit(Расход item, object arg)
        {
            BeginXsbObject(item, "Расход")
                .AddXsbAttribute("Наименование", item.Наименование, XsbOptions.StoreOff)
                .AddXsbAttribute("СуммаСделки", item.СуммаСделки, XsbOptions.StoreOn)
                .AddXsbAttribute("СуммаСделкиДляПечати", item.СуммаСделкиДляПечати, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .Execute(() => WriteКС(item))
                .EndXsbObject();
            return item;
        }
        /// <summary>
        /// Each acquisition expense writes the same head: ОснованиеПриобретения, Наименование with
        /// StoreOff, СуммаСделки with StoreOn, its print form, and ИсточникСредствДляПечати under
        /// the attribute name ИсточникСредств. The structured sources follow in a separate
        /// ИсточникиСредств container with StoreOn, which VisitAll leaves out when the list is
        /// empty. After КС, the acquired asset is written flat through WriteAttrs, which writes
        /// nothing if the asset is null.
        /// </summary>
        public object Visit(РасходНаПриобретениеЦенныхБумаг item, object arg)
        {
            BeginXsbObject(item, "Расход")
                .AddXsbAttribute("ОснованиеПриобретения", item.ОснованиеПриобретения)
                .AddXsbAttribute("Наименование", item.Наименование, XsbOptions.StoreOff)
                .AddXsbAttribute("СуммаСделки", item.СуммаСделки, XsbOptions.StoreOn)
                .AddXsbAttribute("СуммаСделкиДляПечати", item.СуммаСделкиДляПечати, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .AddXsbAttribute("ИсточникСредств", item.ИсточникСредствДляПечати, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .Execute(() => VisitAll("ИсточникиСредств", item.ИсточникиСредств, XsbOptions.StoreOn))
                .Execute(() => WriteКС(item))
                .Execute(() => WriteAttrs(item.ЦенныеБумагиИлиУчастиеВКоммерческихОрганизацияхИФондах))
                .EndXsbObject();
            return item;
        }
        public object Visit(РасходНаПриобретениеТранспортногоСредства item, object arg)
        {
            // The vehicle must be non-null, because its ВидТранспортногоСредства is read directly
            // for the very first attribute of the expense. The later WriteAttrs(тс) then passes
            // the whole vehicle to the usage visitor.
            ТранспортноеСредство тс = item.ТранспортноеСредство;
            BeginXsbObject(item, "Расход")
                .AddXsbAttribute("ВидТранспортногоСредства", тс.ВидТранспортногоСредства, XsbOptions.StoreOn)
                .AddXsbAttribute("ОснованиеПриобретения", item.ОснованиеПриобретения)
                .AddXsbAttribute("Наименование", item.Наименование, XsbOptions.StoreOff)
                .AddXsbAttribute("СуммаСделки", item.СуммаСделки, XsbOptions.StoreOn)
                .AddXsbAttribute("СуммаСделкиДляПечати", item.СуммаСделкиДляПечати, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .AddXsbAttribute("ИсточникСредств", item.ИсточникСредствДляПечати, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .Execute(() => VisitAll("ИсточникиСредств", item.ИсточникиСредств, XsbOptions.StoreOn))
                .Execute(() => WriteКС(item))
                .Execute(() => WriteAttrs(тс))
                .EndXsbObject();
            return item;
        }
        /// <summary>
        /// The acquired real estate is held as НедвижимоеИмущество and passed to WriteAttrs after
        /// КС, so the usage visitor dispatches on its runtime type.
        /// </summary>
        public object Visit(РасходНаПриобретениеИногоНедвижимогоИмущества item, object arg)
        {
            НедвижимоеИмущество имущество = item.ИноеНедвижимоеИмущество;
            BeginXsbObject(item, "Расход")
                .AddXsbAttribute("ОснованиеПриобретения", item.ОснованиеПриобретения)
                .AddXsbAttribute("Наименование", item.Наименование, XsbOptions.StoreOff)
                .AddXsbAttribute("СуммаСделки", item.СуммаСделки, XsbOptions.StoreOn)
                .AddXsbAttribute("СуммаСделкиДляПечати", item.СуммаСделкиДляПечати, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .AddXsbAttribute("ИсточникСредств", item.ИсточникСредствДляПечати, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .Execute(() => VisitAll("ИсточникиСредств", item.ИсточникиСредств, XsbOptions.StoreOn))
                .Execute(() => WriteКС(item))
                .Execute(() => WriteAttrs(имущество))
                .EndXsbObject();
            return item;

        }
        public object Visit(РасходНаПриобретениеЗемельногоУчастка item, object arg)
        {
            // Here the land plot is written inline rather than through WriteAttrs. Its attributes
            // follow the same order as Visit(ЗемельныйУчасток), but without that overload's
            // Наименование, because the expense has already written its own Наименование. The plot
            // must be non-null, since its members are read directly, and its location is nested as
            // МестонахождениеИмущества.
            ЗемельныйУчасток участок = item.ЗемельныйУчасток;
            BeginXsbObject(item, "Расход")
                .AddXsbAttribute("ОснованиеПриобретения", item.ОснованиеПриобретения)
                .AddXsbAttribute("Наименование", item.Наименование, XsbOptions.StoreOff)
                .AddXsbAttribute("СуммаСделки", item.СуммаСделки, XsbOptions.StoreOn)
                .AddXsbAttribute("СуммаСделкиДляПечати", item.СуммаСделкиДляПечати, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .AddXsbAttribute("ИсточникСредств", item.ИсточникСредствДляПечати, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .Execute(() => VisitAll("ИсточникиСредств", item.ИсточникиСредств, XsbOptions.StoreOn))
                .Execute(() => WriteКС(item))
                .AddXsbAttribute("НаименованиеНедвижимогоИмущества", участок.НаименованиеНедвижимогоИмущества)
                .AddXsbAttribute("ВидИмущества", участок.ВидИмущества)
                .AddXsbAttribute("ВидНедвижимогоИмущества", участок.ВидНедвижимогоИмущества)
                .Execute(() => VisitInternal("МестонахождениеИмущества", участок.МестонахождениеИмущества))
                .AddXsbAttribute("Площадь", участок.Площадь, XsbOptions.PrintOff)
                .AddXsbAttribute("НаименованиеНедвижимогоИмуществаСПояснением", участок.НаименованиеНедвижимогоИмуществаСПояснением, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .AddXsbAttribute("НаименованиеИмущества", участок.НаименованиеИмущества, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .AddXsbAttribute("ВидАктива", участок.ВидАктива)
                .AddXsbAttribute("НаименованиеИмуществаБезАдреса", участок.НаименованиеИмуществаБезАдреса, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .AddXsbAttribute("Пояснения", участок.Пояснения)
                .AddXsbAttribute("НеПредусмотреноУказаниеПлощади", участок.НеПредусмотреноУказаниеПлощади)
                .AddXsbAttribute("ПлощадьДляПечати", участок.ПлощадьДляПечати, XsbOptions.StoreOff)
                .EndXsbObject();
            return item;
        }
        /// <summary>
        /// Adds Примечание before the sources list. The currency itself goes flat through
        /// WriteAttrs at the end; a null currency adds nothing.
        /// </summary>
        public object Visit(РасходНаПриобретениеЦифровойВалюты item, object arg)
        {
            BeginXsbObject(item, "Расход")
                .AddXsbAttribute("ОснованиеПриобретения", item.ОснованиеПриобретения)
                .AddXsbAttribute("Наименование", item.Наименование, XsbOptions.StoreOff)
                .AddXsbAttribute("СуммаСделки", item.СуммаСделки, XsbOptions.StoreOn)
                .AddXsbAttribute("СуммаСделкиДляПечати", item.СуммаСделкиДляПечати, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .AddXsbAttribute("ИсточникСредств", item.ИсточникСредствДляПечати, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .AddXsbAttribute("Примечание", item.Примечание)
                .Execute(() => VisitAll("ИсточникиСредств", item.ИсточникиСредств, XsbOptions.StoreOn))
                .Execute(() => WriteКС(item))
                .Execute(() => WriteAttrs(item.ЦифроваяВалюта))
                .EndXsbObject();
            return item;
        }
        /// <summary>
        /// Adds Реквизиты_записи and Примечание before the sources list. The assets are written
        /// flat through WriteAttrs after КС.
        /// </summary>
        public object Visit(РасходНаПриобретениеЦифровогоФинансовогоАктива item, object arg)
        {
            BeginXsbObject(item, "Расход")
                .AddXsbAttribute("ОснованиеПриобретения", item.ОснованиеПриобретения)
                .AddXsbAttribute("Наименование", item.Наименование, XsbOptions.StoreOff)
                .AddXsbAttribute("СуммаСделки", item.СуммаСделки, XsbOptions.StoreOn)
                .AddXsbAttribute("СуммаСделкиДляПечати", item.СуммаСделкиДляПечати, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .AddXsbAttribute("ИсточникСредств", item.ИсточникСредствДляПечати, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .AddXsbAttribute("Реквизиты_записи", item.Реквизиты_записи)
                .AddXsbAttribute("Примечание", item.Примечание)
                .Execute(() => VisitAll("ИсточникиСредств", item.ИсточникиСредств, XsbOptions.StoreOn))
                .Execute(() => WriteКС(item))
                .Execute(() => WriteAttrs(item.ЦифровыеФинансовыеАктивы))
                .EndXsbObject();
            return item;
        }

        /// <summary>
        /// Real-estate objects share one field set: a nested location, Площадь with PrintOff, and
        /// the composed print names with PrintOn | StoreOff. The object name, the placement of
        /// ВидИмущества and ВидНедвижимогоИмущества, and a few options vary by type. Each of them
        /// ends with ПлощадьДляПечати and Наименование, both with StoreOff.
        /// </summary>
        public object Visit(ЗемельныйУчасток item, object arg)
        {
            BeginXsbObject(item, "ЗемельныйУчасток")
                .AddXsbAttribute("НаименованиеНедвижимогоИмущества", item.НаименованиеНедвижимогоИмущества)
                .AddXsbAttribute("ВидИмущества", item.ВидИмущества)
                .AddXsbAttribute("ВидНедвижимогоИмущества", item.ВидНедвижимогоИмущества)
                .Execute(() => VisitInternal("МестонахождениеИмущества", item.МестонахождениеИмущества))
                .AddXsbAttribute("Площадь", item.Площадь, XsbOptions.PrintOff)
                .AddXsbAttribute("НаименованиеНедвижимогоИмуществаСПояснением", item.НаименованиеНедвижимогоИмуществаСПояснением, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .AddXsbAttribute("НаименованиеИмущества", item.НаименованиеИмущества, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .AddXsbAttribute("ВидАктива", item.ВидАктива)
                .AddXsbAttribute("НаименованиеИмуществаБезАдреса", item.НаименованиеИмуществаБезАдреса, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .AddXsbAttribute("Пояснения", item.Пояснения)
                .AddXsbAttribute("НеПредусмотреноУказаниеПлощади", item.НеПредусмотреноУказаниеПлощади)
                .AddXsbAttribute("ПлощадьДляПечати", item.ПлощадьДляПечати, XsbOptions.StoreOff)
                .AddXsbAttribute("Наименование", item.Наименование, XsbOptions.StoreOff)
                .EndXsbObject();
            return item;
        }

        /// <summary>
        /// The flat differs from the other real estate: НаименованиеИмущества carries only
        /// StoreOff, not PrintOn | StoreOff, and there is no Пояснения attribute.
        /// </summary>
        public object Visit(Квартира item, object arg)
        {
            BeginXsbObject(item, "Квартира")
                .AddXsbAttribute("ВидНедвижимогоИмущества", item.ВидНедвижимогоИмущества)
                .AddXsbAttribute("НаименованиеНедвижимогоИмущества", item.НаименованиеНедвижимогоИмущества)
                .AddXsbAttribute("НаименованиеИмущества", item.НаименованиеИмущества, XsbOptions.StoreOff)
                .AddXsbAttribute("ВидИмущества", item.ВидИмущества)
                .Execute(() => VisitInternal("МестонахождениеИмущества", item.МестонахождениеИмущества))
                .AddXsbAttribute("Площадь", item.Площадь, XsbOptions.PrintOff)
                .AddXsbAttribute("НаименованиеНедвижимогоИмуществаСПояснением", item.НаименованиеНедвижимогоИмуществаСПояснением, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .AddXsbAttribute("ВидАктива", item.ВидАктива)
                .AddXsbAttribute("НаименованиеИмуществаБезАдреса", item.НаименованиеИмуществаБезАдреса, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .AddXsbAttribute("НеПредусмотреноУказаниеПлощади", item.НеПредусмотреноУказаниеПлощади)
                .AddXsbAttribute("ПлощадьДляПечати", item.ПлощадьДляПечати, XsbOptions.StoreOff)
                .AddXsbAttribute("Наименование", item.Наименование, XsbOptions.StoreOff)
                .EndXsbObject();
            return item;
        }
        /// <summary>
        /// The location is nested first. ВидНедвижимогоИмущества carries PrintOff | StoreOn, as in
        /// Гараж and ЖилойДомИлиДача, while Дача, ДачныйДом and ИноеНедвижимоеИмущество give it
        /// PrintOff alone. ВидИмущества is written last.
        /// </summary>
        public object Visit(ЖилойДом item, object arg)
        {
            BeginXsbObject(item, "ЖилойДом")
                .Execute(() => VisitInternal("МестонахождениеИмущества", item.МестонахождениеИмущества))
                .AddXsbAttribute("ВидНедвижимогоИмущества", item.ВидНедвижимогоИмущества, XsbOptions.PrintOff | XsbOptions.StoreOn)
                .AddXsbAttribute("Площадь", item.Площадь, XsbOptions.PrintOff)
                .AddXsbAttribute("НаименованиеНедвижимогоИмущества", item.НаименованиеНедвижимогоИмущества)
                .AddXsbAttribute("НаименованиеНедвижимогоИмуществаСПояснением", item.НаименованиеНедвижимогоИмуществаСПояснением, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .AddXsbAttribute("НаименованиеИмущества", item.НаименованиеИмущества, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .AddXsbAttribute("ВидАктива", item.ВидАктива)
                .AddXsbAttribute("НаименованиеИмуществаБезАдреса", item.НаименованиеИмуществаБезАдреса, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .AddXsbAttribute("Пояснения", item.Пояснения)
                .AddXsbAttribute("НеПредусмотреноУказаниеПлощади", item.НеПредусмотреноУказаниеПлощади)
                .AddXsbAttribute("ПлощадьДляПечати", item.ПлощадьДляПечати, XsbOptions.StoreOff)
                .AddXsbAttribute("Наименование", item.Наименование, XsbOptions.StoreOff)
                .AddXsbAttribute("ВидИмущества", item.ВидИмущества)
                .EndXsbObject();
            return item;
        }
        public object Visit(Дача item, object arg)
        {
            // ВидИмущества comes second here, whereas ЖилойДом, ЖилойДомИлиДача, Гараж and
            // ИноеНедвижимоеИмущество write it last.
            BeginXsbObject(item, "Дача")
                .AddXsbAttribute("НаименованиеНедвижимогоИмущества", item.НаименованиеНедвижимогоИмущества)
                .AddXsbAttribute("ВидИмущества", item.ВидИмущества)
                .AddXsbAttribute("ВидНедвижимогоИмущества", item.ВидНедвижимогоИмущества, XsbOptions.PrintOff)
                .Execute(() => VisitInternal("МестонахождениеИмущества", item.МестонахождениеИмущества))
                .AddXsbAttribute("Площадь", item.Площадь, XsbOptions.PrintOff)
                .AddXsbAttribute("НаименованиеНедвижимогоИмуществаСПояснением", item.НаименованиеНедвижимогоИмуществаСПояснением, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .AddXsbAttribute("НаименованиеИмущества", item.НаименованиеИмущества, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .AddXsbAttribute("ВидАктива", item.ВидАктива)
                .AddXsbAttribute("НаименованиеИмуществаБезАдреса", item.НаименованиеИмуществаБезАдреса, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .AddXsbAttribute("Пояснения", item.Пояснения)
                .AddXsbAttribute("НеПредусмотреноУказаниеПлощади", item.НеПредусмотреноУказаниеПлощади)
                .AddXsbAttribute("ПлощадьДляПечати", item.ПлощадьДляПечати, XsbOptions.StoreOff)
                .AddXsbAttribute("Наименование", item.Наименование, XsbOptions.StoreOff)
                .EndXsbObject();
            return item;

        }
        /// <summary>
        /// The same layout as Дача under its own name.
        /// </summary>
        public object Visit(ДачныйДом item, object arg)
        {
            BeginXsbObject(item, "ДачныйДом")
                .AddXsbAttribute("НаименованиеНедвижимогоИмущества", item.НаименованиеНедвижимогоИмущества)
                .AddXsbAttribute("ВидИмущества", item.ВидИмущества)
                .AddXsbAttribute("ВидНедвижимогоИмущества", item.ВидНедвижимогоИмущества, XsbOptions.PrintOff)
                .Execute(() => VisitInternal("МестонахождениеИмущества", item.МестонахождениеИмущества))
                .AddXsbAttribute("Площадь", item.Площадь, XsbOptions.PrintOff)
                .AddXsbAttribute("НаименованиеНедвижимогоИмуществаСПояснением", item.НаименованиеНедвижимогоИмуществаСПояснением, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .AddXsbAttribute("НаименованиеИмущества", item.НаименованиеИмущества, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .AddXsbAttribute("ВидАктива", item.ВидАктива)
                .AddXsbAttribute("НаименованиеИмуществаБезАдреса", item.НаименованиеИмуществаБезАдреса, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .AddXsbAttribute("Пояснения", item.Пояснения)
                .AddXsbAttribute("НеПредусмотреноУказаниеПлощади", item.НеПредусмотреноУказаниеПлощади)
                .AddXsbAttribute("ПлощадьДляПечати", item.ПлощадьДляПечати, XsbOptions.StoreOff)
                .AddXsbAttribute("Наименование", item.Наименование, XsbOptions.StoreOff)
                .EndXsbObject();
            return item;
        }
        /// <summary>
        /// Same fields and options as ЖилойДом, with ВидНедвижимогоИмущества moved ahead of the
        /// location container.
        /// </summary>
        public object Visit(ЖилойДомИлиДача item, object arg)
        {
            BeginXsbObject(item, "ЖилойДомИлиДача")
                .AddXsbAttribute("ВидНедвижимогоИмущества", item.ВидНедвижимогоИмущества, XsbOptions.PrintOff | XsbOptions.StoreOn)
                .Execute(() => VisitInternal("МестонахождениеИмущества", item.МестонахождениеИмущества))
                .AddXsbAttribute("Площадь", item.Площадь, XsbOptions.PrintOff)
                .AddXsbAttribute("НаименованиеНедвижимогоИмущества", item.НаименованиеНедвижимогоИмущества)
                .AddXsbAttribute("НаименованиеНедвижимогоИмуществаСПояснением", item.НаименованиеНедвижимогоИмуществаСПояснением, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .AddXsbAttribute("НаименованиеИмущества", item.НаименованиеИмущества, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .AddXsbAttribute("ВидАктива", item.ВидАктива)
                .AddXsbAttribute("НаименованиеИмуществаБезАдреса", item.НаименованиеИмуществаБезАдреса, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .AddXsbAttribute("Пояснения", item.Пояснения)
                .AddXsbAttribute("НеПредусмотреноУказаниеПлощади", item.НеПредусмотреноУказаниеПлощади)
                .AddXsbAttribute("ПлощадьДляПечати", item.ПлощадьДляПечати, XsbOptions.StoreOff)
                .AddXsbAttribute("Наименование", item.Наименование, XsbOptions.StoreOff)
                .AddXsbAttribute("ВидИмущества", item.ВидИмущества)
                .EndXsbObject();
            return item;
        }
        /// <summary>
        /// НаименованиеНедвижимогоИмущества comes before Площадь here, the reverse of ЖилойДом.
        /// ВидИмущества is again the final attribute.
        /// </summary>
        public object Visit(Гараж item, object arg)
        {
            BeginXsbObject(item, "Гараж")
                .AddXsbAttribute("ВидНедвижимогоИмущества", item.ВидНедвижимогоИмущества, XsbOptions.PrintOff | XsbOptions.StoreOn)
                .Execute(() => VisitInternal("МестонахождениеИмущества", item.МестонахождениеИмущества))
                .AddXsbAttribute("НаименованиеНедвижимогоИмущества", item.НаименованиеНедвижимогоИмущества)
                .AddXsbAttribute("Площадь", item.Площадь, XsbOptions.PrintOff)
                .AddXsbAttribute("НаименованиеНедвижимогоИмуществаСПояснением", item.НаименованиеНедвижимогоИмуществаСПояснением, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .AddXsbAttribute("НаименованиеИмущества", item.НаименованиеИмущества, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .AddXsbAttribute("ВидАктива", item.ВидАктива)
                .AddXsbAttribute("НаименованиеИмуществаБезАдреса", item.НаименованиеИмуществаБезАдреса, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .AddXsbAttribute("Пояснения", item.Пояснения)
                .AddXsbAttribute("НеПредусмотреноУказаниеПлощади", item.НеПредусмотреноУказаниеПлощади)
                .AddXsbAttribute("ПлощадьДляПечати", item.ПлощадьДляПечати, XsbOptions.StoreOff)
                .AddXsbAttribute("Наименование", item.Наименование, XsbOptions.StoreOff)
                .AddXsbAttribute("ВидИмущества", item.ВидИмущества)

                .EndXsbObject();
            return item;
        }
        /// <summary>
        /// Writes the object under the general name НедвижимоеИмущество rather than the visited
        /// type's name. The location container comes first, then Площадь and
        /// ВидНедвижимогоИмущества, both with PrintOff.
        /// </summary>
        public object Visit(ИноеНедвижимоеИмущество item, object arg)
        {
            BeginXsbObject(item, "НедвижимоеИмущество")
                .Execute(() => VisitInternal("МестонахождениеИмущества", item.МестонахождениеИмущества))
                .AddXsbAttribute("Площадь", item.Площадь, XsbOptions.PrintOff)
                .AddXsbAttribute("ВидНедвижимогоИмущества", item.ВидНедвижимогоИмущества, XsbOptions.PrintOff)
                .AddXsbAttribute("НаименованиеНедвижимогоИмущества", item.НаименованиеНедвижимогоИмущества)
                .AddXsbAttribute("НаименованиеНедвижимогоИмуществаСПояснением", item.НаименованиеНедвижимогоИмуществаСПояснением, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .AddXsbAttribute("НаименованиеИмущества", item.НаименованиеИмущества, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .AddXsbAttribute("ВидАктива", item.ВидАктива)
                .AddXsbAttribute("НаименованиеИмуществаБезАдреса", item.НаименованиеИмуществаБезАдреса, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .AddXsbAttribute("Пояснения", item.Пояснения)
                .AddXsbAttribute("НеПредусмотреноУказаниеПлощади", item.НеПредусмотреноУказаниеПлощади)
                .AddXsbAttribute("ПлощадьДляПечати", item.ПлощадьДляПечати, XsbOptions.StoreOff)
                .AddXsbAttribute("Наименование", item.Наименование, XsbOptions.StoreOff)
                .AddXsbAttribute("ВидИмущества", item.ВидИмущества)
                .EndXsbObject();
            return item;
        }
        /// <summary>
        /// The five identifying fields carry StoreOn, and the composed name-and-make carries
        /// PrintOn | StoreOff. Собственность writes ВидТранспортногоСредства once more on its own
        /// object before nesting this one.
        /// </summary>
        public object Visit(ТранспортноеСредство item, object arg)
        {
            BeginXsbObject(item, "ТранспортноеСредство")
                .AddXsbAttribute("ВидТранспортногоСредства", item.ВидТранспортногоСредства, XsbOptions.StoreOn)
                .AddXsbAttribute("МодельТранспортногоСредства", item.МодельТранспортногоСредства, XsbOptions.StoreOn)
                .AddXsbAttribute("МаркаТранспортногоСредства", item.МаркаТранспортногоСредства, XsbOptions.StoreOn)
                .AddXsbAttribute("ГодВыпуска", item.ГодВыпуска, XsbOptions.StoreOn)
                .AddXsbAttribute("НаименованиеТранспортногоСредства", item.НаименованиеТранспортногоСредства, XsbOptions.StoreOn)
                .AddXsbAttribute("НаименованиеИМаркаТранспортногоСредстваДляПечати", item.НаименованиеИМаркаТранспортногоСредстваДляПечати, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .AddXsbAttribute("ВидИмущества", item.ВидИмущества)
                .AddXsbAttribute("Наименование", item.Наименование, XsbOptions.StoreOff)
                .AddXsbAttribute("МестоРегистрации", item.МестоРегистрации)
                .AddXsbAttribute("РегистрационныйНомер", item.РегистрационныйНомер)
                .AddXsbAttribute("ВидАктива", item.ВидАктива)
                .EndXsbObject();
            return item;
        }

        public object Visit(Собственность item, object arg)
        {
            // The branch compares ВидСобственности with one exact text using ordinal string
            // equality, so a value that differs in case or spacing, or null, takes the ordinary
            // branch. For example, "Иное (см. Пояснения)" yields an ИнаяСобственность object
            // without ИныеЛица or РазмерДоли; any other value yields a Собственность object.
            if (item.ВидСобственности != "Иное (см. Пояснения)")
            {
                // The as cast leaves тс null for any other kind of asset, and the Execute lambda
                // then writes nothing. Only vehicles get the extra ВидТранспортногоСредства at the
                // head of the ownership object.
                ТранспортноеСредство тс = item.Имущество as ТранспортноеСредство;
                // The asset appears twice: first nested under the Имущество container, and at the
                // end flat through WriteAttrs. Fields of one asset are therefore present both
                // inside the child object and on the ownership object itself. ИныеЛица is left out
                // by VisitAll when empty.
                BeginXsbObject(item, "Собственность")
                    .Execute(() =>
                    {
                        // The attribute is written straight on _writer inside the lambda, because
                        // the fluent chain has no conditional step. It still lands in the
                        // Собственность object opened just above.
                        if (тс != null)
                            _writer.AddXsbAttribute("ВидТранспортногоСредства", тс.ВидТранспортногоСредства, XsbOptions.StoreOn);
                    })
                    .Execute(() => VisitInternal("Имущество", item.Имущество))
                    .AddXsbAttribute("ОснованиеПриобретенияИИсточникСредств", item.ОснованиеПриобретенияИИсточникСредств)
                    .AddXsbAttribute("ВидСобственности", item.ВидСобственности)
                    .AddXsbAttribute("ВидСобственностиДляПечати", item.ВидСобственностиДляПечати, XsbOptions.StoreOff)
                    .Execute(() => VisitAll("ИныеЛица", item.ИныеЛица))
                    .Execute(() => WriteКС(item))
                    .AddXsbAttribute("РазмерДоли", item.РазмерДоли)
                    .Execute(() => WriteAttrs(item.Имущество))
                    .EndXsbObject();
            }
            else
            {
                // Mirrors Visit(ИнаяСобственность) field for field, so a Собственность carrying
                // the fixed text and a real ИнаяСобственность produce the same shape.
                BeginXsbObject(item, "ИнаяСобственность")
                    .Execute(() => VisitInternal("Имущество", item.Имущество))
                    .AddXsbAttribute("ОснованиеПриобретенияИИсточникСредств", item.ОснованиеПриобретенияИИсточникСредств)
                    .AddXsbAttribute("ВидСобственностиДляПечати", item.ВидСобственностиДляПечати, XsbOptions.StoreOff)
                    .AddXsbAttribute("ВидСобственности", item.ВидСобственности)
                    .Execute(() => WriteКС(item))
                    .EndXsbObject();
            }


            return item;
        }

        /// <summary>
        /// Only the nested asset, the acquisition basis, the two ВидСобственности forms and КС are
        /// written. There are no co-owners or share.
        /// </summary>
        public object Visit(ИнаяСобственность item, object arg)
        {
            BeginXsbObject(item, "ИнаяСобственность")
                .Execute(() => VisitInternal("Имущество", item.Имущество))
                .AddXsbAttribute("ОснованиеПриобретенияИИсточникСредств", item.ОснованиеПриобретенияИИсточникСредств)
                .AddXsbAttribute("ВидСобственностиДляПечати", item.ВидСобственностиДляПечати, XsbOptions.StoreOff)
                .AddXsbAttribute("ВидСобственности", item.ВидСобственности)
                .Execute(() => WriteКС(item))
                .EndXsbObject();
            return item;
        }

        /// <summary>
        /// The digital assets write ВидАктива as a literal equal to the object name, and use
        /// underscore-separated attribute names that differ from the model property names; for
        /// example, НаименованиеЦифровогоАктива is written as
        /// Наименование_цифрового_финансового_актива.
        /// </summary>
        public object Visit(ЦифровыеФинансовыеАктивы item, object arg)
        {
            BeginXsbObject(item, "Цифровые_финансовые_активы")
                .AddXsbAttribute("ВидАктива", "Цифровые_финансовые_активы")
                .AddXsbAttribute("Наименование_цифрового_финансового_актива", item.НаименованиеЦифровогоАктива)
                .AddXsbAttribute("Дата_приобретения", item.ДатаПриобретения)
                .AddXsbAttribute("Дата_отчуждения", item.ДатаОтчуждения)
                .AddXsbAttribute("Общее_количество", item.ОбщееКоличество)
                .AddXsbAttribute("Наименование_оператора", item.НаименованиеОператора)
                .AddXsbAttribute("Страна_регистрации", item.СтранаРегистрации)
                .AddXsbAttribute("Регистрационный_номер", item.РегистрационныйНомер)
                .AddXsbAttribute("ИНН_оператора", item.ИННОператора)
                .AddXsbAttribute("ОГРН_оператора", item.ОГРНОператора)
                .Execute(() => WriteКС(item))
                .EndXsbObject();
            return item;
        }
        /// <summary>
        /// Same fields as the financial assets. Only the object name, the ВидАктива literal and the
        /// name attribute Наименование_цифрового_права differ.
        /// </summary>
        public object Visit(ЦифровыеИныеПрава item, object arg)
        {
            BeginXsbObject(item, "Цифровые_иные_права")
                .AddXsbAttribute("ВидАктива", "Цифровые_иные_права")
                .AddXsbAttribute("Наименование_цифрового_права", item.НаименованиеЦифровогоАктива)
                .AddXsbAttribute("Дата_приобретения", item.ДатаПриобретения)
                .AddXsbAttribute("Дата_отчуждения", item.ДатаОтчуждения)
                .AddXsbAttribute("Общее_количество", item.ОбщееКоличество)
                .AddXsbAttribute("Наименование_оператора", item.НаименованиеОператора)
                .AddXsbAttribute("Страна_регистрации", item.СтранаРегистрации)
                .AddXsbAttribute("Регистрационный_номер", item.РегистрационныйНомер)
                .AddXsbAttribute("ИНН_оператора", item.ИННОператора)
                .AddXsbAttribute("ОГРН_оператора", item.ОГРНОператора)
                .Execute(() => WriteКС(item))
                .EndXsbObject();
            return item;
        }

        /// <summary>
        /// Uses Уникальное_условное_обозначение and Объем_инвестиций in place of a name and a
        /// count, and has no Страна_регистрации or Регистрационный_номер.
        /// </summary>
        public object Visit(ЦифровыеУтилитарныеПрава item, object arg)
        {
            BeginXsbObject(item, "Утилитарные_цифровые_права")
                .AddXsbAttribute("ВидАктива", "Утилитарные_цифровые_права")
                .AddXsbAttribute("Уникальное_условное_обозначение", item.УникальноеУсловноеОбозначение)
                .AddXsbAttribute("Дата_приобретения", item.ДатаПриобретения)
                .AddXsbAttribute("Дата_отчуждения", item.ДатаОтчуждения)
                .AddXsbAttribute("Объем_инвестиций", item.ОбъемИнвестиций)
                .AddXsbAttribute("Наименование_оператора", item.НаименованиеОператора)
                .AddXsbAttribute("ИНН_оператора", item.ИННОператора)
                .AddXsbAttribute("ОГРН_оператора", item.ОГРНОператора)
                .Execute(() => WriteКС(item))
                .EndXsbObject();
            return item;
        }

        /// <summary>
        /// No operator fields here. Идентификационный_номер and Дата_транзакции follow the count,
        /// and КС closes the object.
        /// </summary>
        public object Visit(ЦифроваяВалюта item, object arg)
        {
            BeginXsbObject(item, "Цифровая_валюта")
                .AddXsbAttribute("ВидАктива", "Цифровая_валюта")
                .AddXsbAttribute("Наименование_цифровой_валюты", item.НаименованиеЦифровойВалюты)
                .AddXsbAttribute("Дата_приобретения", item.ДатаПриобретения)
                .AddXsbAttribute("Дата_отчуждения", item.ДатаОтчуждения)
                .AddXsbAttribute("Общее_количество", item.ОбщееКоличество)
                .AddXsbAttribute("Идентификационный_номер", item.ИдентификационныйНомер)
                .AddXsbAttribute("Дата_транзакции", item.ДатаТранзакции)
                .Execute(() => WriteКС(item))
                .EndXsbObject();
            return item;
        }

        /// <summary>
        /// Идентификатор carries PrintOff | StoreOff. The three composed print fields for kind and
        /// currency, bank and opening date carry PrintOn | StoreOff, while
        /// СуммаПоступившихСредствДляПечати carries StoreOff alone.
        /// </summary>
        public object Visit(Счет item, object arg)
        {
            BeginXsbObject(item, "Счет")
                .AddXsbAttribute("ВалютаСчета", item.ВалютаСчета)
                .AddXsbAttribute("ВидСчета", item.ВидСчета)
                .AddXsbAttribute("ДатаОткрытияСчета", item.ДатаОткрытияСчета)
                .AddXsbAttribute("КредитнаяОрганизация", item.КредитнаяОрганизация)
                .AddXsbAttribute("ОстатокНаСчете", item.ОстатокНаСчете)
                .AddXsbAttribute("Пояснения", item.Пояснения)
                .AddXsbAttribute("СуммаНеПревышаетОбщийДоход", item.СуммаНеПревышаетОбщийДоход)
                .AddXsbAttribute("СуммаПоступившихСредств", item.СуммаПоступившихСредств)
                .AddXsbAttribute("НомерВыписки", item.НомерВыписки)
                .AddXsbAttribute("ДатаВыписки", item.ДатаВыписки)
                .AddXsbAttribute("КоличествоЛистовВыписки", item.КоличествоЛистовВыписки)
                .AddXsbAttribute("Идентификатор", item.Идентификатор, XsbOptions.PrintOff | XsbOptions.StoreOff)
                .AddXsbAttribute("ВидСчетаИВалютаДляПечати", item.ВидСчетаИВалютаДляПечати, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .AddXsbAttribute("КредитнаяОрганизацияДляПечати", item.КредитнаяОрганизацияДляПечати, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .AddXsbAttribute("ДатаОткрытияСчетаДляПечати", item.ДатаОткрытияСчетаДляПечати, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .AddXsbAttribute("СуммаПоступившихСредствДляПечати", item.СуммаПоступившихСредствДляПечати, XsbOptions.StoreOff)
                .Execute(() => WriteКС(item))
                .EndXsbObject();
            return item;
        }

        /// <summary>
        /// The kind, face value, count and total value carry PrintOn. The composed
        /// ВидЦеннойБумагиДляПечати and Наименование carry StoreOff.
        /// </summary>
        public object Visit(ЦеннаяБумага item, object arg)
        {
            BeginXsbObject(item, "ЦеннаяБумага")
                .AddXsbAttribute("ВидЦеннойБумаги", item.ВидЦеннойБумаги, XsbOptions.PrintOn)
                .AddXsbAttribute("НоминальнаяВеличинаОбязательства", item.НоминальнаяВеличинаОбязательства, XsbOptions.PrintOn)
                .AddXsbAttribute("ОбщееКоличество", item.ОбщееКоличество, XsbOptions.PrintOn)
                .AddXsbAttribute("ОбщаяСтоимость", item.ОбщаяСтоимость, XsbOptions.PrintOn)
                .AddXsbAttribute("Эмитент", item.Эмитент)
                .AddXsbAttribute("ВидЦеннойБумагиДляПечати", item.ВидЦеннойБумагиДляПечати, XsbOptions.StoreOff)
                .AddXsbAttribute("ВидАктива", item.ВидАктива)
                .AddXsbAttribute("Наименование", item.Наименование, XsbOptions.StoreOff)
                .Execute(() => WriteКС(item))
                .EndXsbObject();
            return item;
        }

        public object Visit(УчастиеВКоммерческихОрганизацияхИФондах item, object arg)
        {
            // The organisation is written twice: first as a nested КоммерческаяОрганизация
            // container, then flat through WriteAttrs after КС. A null organisation drops both.
            BeginXsbObject(item, "УчастиеВКоммерческихОрганизацияхИФондах")
                .Execute(() => VisitInternal("КоммерческаяОрганизация", item.КоммерческаяОрганизация))
                .AddXsbAttribute("ДоляУчастия", item.ДоляУчастия)
                .AddXsbAttribute("ВидАкции", item.ВидАкции)
                .AddXsbAttribute("КоличествоАкций", item.КоличествоАкций)
                .AddXsbAttribute("НоминальнаяСтоимостьАкции", item.НоминальнаяСтоимостьАкции)
                .AddXsbAttribute("ОбщаяСтоимость", item.ОбщаяСтоимость)
                .AddXsbAttribute("ОснованиеУчастия", item.ОснованиеУчастия)
                .AddXsbAttribute("ДоляУчастияДляПечати", item.ДоляУчастияДляПечати, XsbOptions.StoreOff)
                .AddXsbAttribute("Наименование", item.Наименование, XsbOptions.StoreOff)
                .AddXsbAttribute("ВидАктива", item.ВидАктива)
                .Execute(() => WriteКС(item))
                .Execute(() => WriteAttrs(item.КоммерческаяОрганизация))
                .EndXsbObject();
            return item;
        }
        /// <summary>
        /// The used property goes through the usage visitor as the last step before closing, with
        /// arg passed along. There is no null check as in WriteAttrs, so НедвижимоеИмущество must
        /// be set.
        /// </summary>
        public object Visit(Пользование item, object arg)
        {
            BeginXsbObject(item, "Пользование")
                .AddXsbAttribute("ВидПользования", item.ВидПользования)
                .AddXsbAttribute("Конец", item.Конец)
                .AddXsbAttribute("Начало", item.Начало)
                .AddXsbAttribute("ВидИСрокиПользованияДляПечати", item.ВидИСрокиПользованияДляПечати, XsbOptions.StoreOff)
                .AddXsbAttribute("НаименованиеНедвижимогоИмуществаСПояснением", item.НаименованиеНедвижимогоИмуществаСПояснением, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .AddXsbAttribute("ОснованиеПользования", item.ОснованиеПользования)
                .AddXsbAttribute("ТипПредоставившейСтороны", item.ТипПредоставившейСтороны)
                .AddXsbAttribute("ФИО", item.ФИО)
                .AddXsbAttribute("ДатаРождения", item.ДатаРождения)
                .AddXsbAttribute("НаименованиеЮрЛица", item.НаименованиеЮрЛица)
                .AddXsbAttribute("ИНН", item.ИНН)
                .AddXsbAttribute("ОГРН", item.ОГРН)
                .AddXsbAttribute("СторонаПредоставившаяИмущество", item.СторонаПредоставившаяИмущество)
                .Execute(() => WriteКС(item))
                .Execute(() => item.НедвижимоеИмущество.Accept(_usageVisitor, arg))
                .EndXsbObject();
            return item;
        }
        public object Visit(СрочноеОбязательство item, object arg)
        {
            // Starts with Фильтр like the incomes. The counterpart is described by legal-entity
            // fields, person fields and a nested Адрес, all written whatever
            // ТипВторойСтороныОбязательства says. The composed print forms with PrintOn | StoreOff
            // follow.
            BeginXsbObject(item, "СрочноеОбязательство")
                .Execute(() => WriteFilter(item))
                .AddXsbAttribute("ВидОбязательства", item.ВидОбязательства, XsbOptions.StoreOn)
                .AddXsbAttribute("ПоясненияОбязательства", item.ПоясненияОбязательства, XsbOptions.StoreOn)
                .AddXsbAttribute("ТипВторойСтороныОбязательства", item.ТипВторойСтороныОбязательства)
                .AddXsbAttribute("ВтораяСторонаОбязательства", item.ВтораяСторонаОбязательства, XsbOptions.PrintOff | XsbOptions.StoreOn)
                .AddXsbAttribute("ЮрЛицо", item.ЮрЛицо)
                .AddXsbAttribute("ИНН", item.ИНН)
                .AddXsbAttribute("ОГРН", item.ОГРН)
                .AddXsbAttribute("ФИО", item.ФИО)
                .AddXsbAttribute("ДатаРождения", item.ДатаРождения)
                .Execute(() => VisitInternal("Адрес", item.Адрес))
                .AddXsbAttribute("КредиторИлиДолжник", item.КредиторИлиДолжник, XsbOptions.StoreOn)
                .AddXsbAttribute("УточнениеСтатусаВторойСтороны", item.УточнениеСтатусаВторойСтороны, XsbOptions.StoreOn)
                .AddXsbAttribute("СодержаниеОбязательства", item.СодержаниеОбязательства, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .AddXsbAttribute("ВтораяСторонаОбязательстваДляПечати", item.ВтораяСторонаОбязательстваДляПечати, XsbOptions.PrintOn | XsbOptions.StoreOff)
                .AddXsbAttribute("ОснованиеВозникновения", item.ОснованиеВозникновения)
                .AddXsbAttribute("СуммаОбязательства", item.СуммаОбязательства)
                .AddXsbAttribute("РазмерОбязательства", item.РазмерОбязательства)
                .AddXsbAttribute("СуммаИРазмерОбязательстваДляПечати", item.СуммаИРазмерОбязательстваДляПечати, XsbOptions.StoreOff)
                .AddXsbAttribute("УсловиеОбязательства", item.УсловиеОбязательства)
                .Execute(() => WriteКС(item))
                .EndXsbObject();
            return item;
        }
        public object Visit(ПодарокИноеНедвижимоеИмущество item, object arg)
        {
            // Every typed gift writes the same head: ОснованиеОтчуждения, ЮрФизЛицо, the recipient
            // flat through WriteAttrs, Приобретатель, Наименование and КС. The gifted asset
            // follows, also flat through WriteAttrs. Neither the recipient nor the asset opens a
            // nested container here, and WriteAttrs skips either one when it is null.
            НедвижимоеИмущество имущество = item.ИноеНедвижимоеИмущество;
            СубъектПрава приобретатель = item.ПриобретательИмущества;
            BeginXsbObject(item, "Подарок")
                .AddXsbAttribute("ОснованиеОтчуждения", item.ОснованиеОтчуждения)
                .AddXsbAttribute("ЮрФизЛицо", item.ЮрФизЛицо)
                .Execute(() => WriteAttrs(приобретатель))
                .AddXsbAttribute("Приобретатель", item.Приобретатель)
                .AddXsbAttribute("Наименование", item.Наименование, XsbOptions.StoreOff)
                .Execute(() => WriteКС(item))
                .Execute(() => WriteAttrs(имущество))
                .EndXsbObject();
            return item;


        }

        public object Visit(ПодарокЗемельныйУчасток item, object arg)
        {
            // Same head as the other gifts. The land plot goes flat through WriteAttrs last.
            ЗемельныйУчасток  имущество = item.ЗемельныйУчасток;
            СубъектПрава приобретатель = item.ПриобретательИмущества;
            BeginXsbObject(item, "Подарок")
                .AddXsbAttribute("ОснованиеОтчуждения", item.ОснованиеОтчуждения)
                .AddXsbAttribute("ЮрФизЛицо", item.ЮрФизЛицо)
                .Execute(() => WriteAttrs(приобретатель))
                .AddXsbAttribute("Приобретатель", item.Приобретатель)
                .AddXsbAttribute("Наименование", item.Наименование, XsbOptions.StoreOff)
                .Execute(() => WriteКС(item))
                .Execute(() => WriteAttrs(имущество))
                .EndXsbObject();
            return item;
        }

        public object Visit(ПодарокТранспортноеСредство item, object arg)
        {
            // The null-conditional lets a gift without a vehicle still be written, with null
            // passed for ВидТранспортногоСредства as its first attribute. WriteAttrs(тс) then
            // skips the vehicle.
            ТранспортноеСредство тс = item.ТранспортноеСредство;
            СубъектПрава приобретатель = item.ПриобретательИмущества;
            BeginXsbObject(item, "Подарок")
                .AddXsbAttribute("ВидТранспортногоСредства", тс?.ВидТранспортногоСредства, XsbOptions.StoreOn)
                .AddXsbAttribute("ОснованиеОтчуждения", item.ОснованиеОтчуждения)
                .AddXsbAttribute("ЮрФизЛицо", item.ЮрФизЛицо)
                .Execute(() => WriteAttrs(приобретатель))
                .AddXsbAttribute("Приобретатель", item.Приобретатель)
                .AddXsbAttribute("Наименование", item.Наименование, XsbOptions.StoreOff)
                .Execute(() => WriteКС(item))
                .Execute(() => WriteAttrs(тс))
                .EndXsbObject();
            return item;


        }

        public object Visit(ПодарокЦенныеБумаги item, object arg)
        {
            // The asset is held as EntityModel, so WriteAttrs dispatches it to whichever security
            // or participation type it is at run time.
            EntityModel цб = item.ЦенныеБумагиИлиУчастиеВКоммерческихОрганизацияхИФондах;
            СубъектПрава приобретатель = item.ПриобретательИмущества;
            BeginXsbObject(item, "Подарок")
                .AddXsbAttribute("ОснованиеОтчуждения", item.ОснованиеОтчуждения)
                .AddXsbAttribute("ЮрФизЛицо", item.ЮрФизЛицо)
                .Execute(() => WriteAttrs(приобретатель))
                .AddXsbAttribute("Приобретатель", item.Приобретатель)
                .AddXsbAttribute("Наименование", item.Наименование, XsbOptions.StoreOff)
                .Execute(() => WriteКС(item))
                .Execute(() => WriteAttrs(цб))
                .EndXsbObject();
            return item;

        }
        public object Visit(ПодарокЦифроваяВалюта item, object arg)
        {
            // Same head as the other gifts. The digital currency goes flat through WriteAttrs
            // after КС.
            ЦифроваяВалюта цв = item.ЦифроваяВалюта;
            СубъектПрава приобретатель = item.ПриобретательИмущества;
            BeginXsbObject(item, "Подарок")
                .AddXsbAttribute("ОснованиеОтчуждения", item.ОснованиеОтчуждения)
                .AddXsbAttribute("ЮрФизЛицо", item.ЮрФизЛицо)
                .Execute(() => WriteAttrs(приобретатель))
                .AddXsbAttribute("Приобретатель", item.Приобретатель)
                .AddXsbAttribute("Наименование", item.Наименование, XsbOptions.StoreOff)
                .Execute(() => WriteКС(item))
                .Execute(() => WriteAttrs(цв))
                .EndXsbObject();
            return item;
        }

        public object Visit(ПодарокЦифровыеУтилитарныеПрава item, object arg)
        {
            // Same head as the other gifts, with the utilitarian digital rights written flat at
            // the end.
            ЦифровыеУтилитарныеПрава цп = item.ЦифровыеУтилитарныеПрава;
            СубъектПрава приобретатель = item.ПриобретательИмущества;
            BeginXsbObject(item, "Подарок")
                .AddXsbAttribute("ОснованиеОтчуждения", item.ОснованиеОтчуждения)
                .AddXsbAttribute("ЮрФизЛицо", item.ЮрФизЛицо)
                .Execute(() => WriteAttrs(приобретатель))
                .AddXsbAttribute("Приобретатель", item.Приобретатель)
                .AddXsbAttribute("Наименование", item.Наименование, XsbOptions.StoreOff)
                .Execute(() => WriteКС(item))
                .Execute(() => WriteAttrs(цп))
                .EndXsbObject();
            return item;
        }

        public object Visit(ПодарокЦифровыеФинансовыеАктивы item, object arg)
        {
            // Same head as the other gifts, with the digital financial assets written flat at the
            // end.
            ЦифровыеФинансовыеАктивы активы = item.ЦифровыеФинансовыеАктивы;
            СубъектПрава приобретатель = item.ПриобретательИмущества;
            BeginXsbObject(item, "Подарок")
                .AddXsbAttribute("ОснованиеОтчуждения", item.ОснованиеОтчуждения)
                .AddXsbAttribute("ЮрФизЛицо", item.ЮрФизЛицо)
                .Execute(() => WriteAttrs(приобретатель))
                .AddXsbAttribute("Приобретатель", item.Приобретатель)
                .AddXsbAttribute("Наименование", item.Наименование, XsbOptions.StoreOff)
                .Execute(() => WriteКС(item))
                .Execute(() => WriteAttrs(активы))
                .EndXsbObject();
            return item;
        }

        public object Visit(ПодарокЦифровыеИныеПрава item, object arg)
        {
            // Same head as the other gifts, with the other digital rights written flat at the end.
            ЦифровыеИныеПрава права = item.ЦифровыеИныеПрава;
            СубъектПрава приобретатель = item.ПриобретательИмущества;
            BeginXsbObject(item, "Подарок")
                .AddXsbAttribute("ОснованиеОтчуждения", item.ОснованиеОтчуждения)
                .AddXsbAttribute("ЮрФизЛицо", item.ЮрФизЛицо)
                .Execute(() => WriteAttrs(приобретатель))
                .AddXsbAttribute("Приобретатель", item.Приобретатель)
                .AddXsbAttribute("Наименование", item.Наименование, XsbOptions.StoreOff)
                .Execute(() => WriteКС(item))
                .Execute(() => WriteAttrs(права))
                .EndXsbObject();
            return item;
        }

        /// <summary>
        /// A gift of unknown kind writes only the common part: the recipient and no property.
        /// </summary>
        public object Visit(Подарок item, object arg)
        {
            СубъектПрава приобретатель = item.ПриобретательИмущества;
            BeginXsbObject(item, "Подарок")
                .AddXsbAttribute("ОснованиеОтчуждения", item.ОснованиеОтчуждения)
                .AddXsbAttribute("ЮрФизЛицо", item.ЮрФизЛицо)
                .Execute(() => WriteAttrs(приобретатель))
                .AddXsbAttribute("Приобретатель", item.Приобретатель)
                .AddXsbAttribute("Наименование", item.Наименование, XsbOptions.StoreOff)
                .Execute(() => WriteКС(item))
                .EndXsbObject();
            return item;
        }

        /// <summary>
        /// Gift recipients have no object of their own; their fields go flat into the gift.
        /// </summary>
        public object Visit(ФизическоеЛицоСубъектДарения item, object arg) => item.Accept(_usageVisitor, arg);

        /// <summary>
        /// Opens nothing and returns whatever the usage visitor returns, not item. Reaching this
        /// from this visitor therefore sends the legal entity's fields into the currently open
        /// object.
        /// </summary>
        public object Visit(ЮридическоеЛицоСубъектДарения item, object arg) => item.Accept(_usageVisitor, arg);

        public object Visit(Пакет item, object arg)
        {
            // The null-conditional turns a missing title page into a null comparison, which is
            // false. For example, with two certificates, one filled НаСебя and one with no
            // ТитульныйЛист, the first flag is true and the second false.
            bool имеетсяСправкаНаСебя = item.Справки.Any(x =>
                x.ТитульныйЛист?.ЗаполняетсяНа == ЗаполняетсяНа.НаСебя);
            bool имеетсяСправкаНаСупругуИлиСупруга = item.Справки.Any(x =>
                x.ТитульныйЛист?.ЗаполняетсяНа == ЗаполняетсяНа.НаСупругаИлиСупругу);

            // Версия and Программа go out as XML attributes beside ИД. The two flags are written
            // after the Справки container, with StoreOn.
            BeginXsbObject(item, "Пакет")
                .AddXmlAttribute("Версия", item.Версия)
                .AddXmlAttribute("Программа", item.Программа)
                .Execute(() => VisitAll("Справки", item.Справки))
                .AddXsbAttribute("ИмеетсяСправкаНаСебя", имеетсяСправкаНаСебя, XsbOptions.StoreOn)
                .AddXsbAttribute("ИмеетсяСправкаНаСупругуИлиСупруга", имеетсяСправкаНаСупругуИлиСупруга, XsbOptions.StoreOn)
                .EndXsbObject();
            return item;
        }
        public object Visit(Справка item, object arg)
        {
            // The title page is dereferenced directly for each attribute below, so ТитульныйЛист
            // must be non-null for every certificate that is serialized.
            СекцияТитульныйЛист т = item.ТитульныйЛист;
            // Счета and the two personal-data containers come before the title-page attributes;
            // the asset, obligation, attachment and gift sections come after them. VisitAll leaves
            // out each empty section, and ЗаполняетсяНа is written as its enum member name.
            BeginXsbObject(item, "Справка")
                .Execute(() => VisitAll("Счета", item.Счета))
                .Execute(() => VisitInternal("ЛичныеДанные", т.ЛичныеДанные))
                .Execute(() => VisitInternal("ЛичныеДанныеЗаявителя", т.ЛичныеДанныеЗаявителя))
                .AddXsbAttribute("ДатаОтчета", т.ДатаОтчета)
                .AddXsbAttribute("ДатаПодписи", т.ДатаПодписи)
                .AddXsbAttribute("ДатаУтвержденияДолжности", т.ДатаУтвержденияДолжности)
                .AddXsbAttribute("ДостоверностьИПолнотуНастоящихСведенийПодтверждаю", т.ДостоверностьИПолнотуНастоящихСведенийПодтверждаю)
                .AddXsbAttribute("КоличествоЛистовПриложения", т.КоличествоЛистовПриложения)
                .AddXsbAttribute("НазваниеПринтера", т.НазваниеПринтера, XsbOptions.PrintOff)
                .AddXsbAttribute("НаименованиеКадровогоПодразделения", т.НаименованиеКадровогоПодразделения)
                .AddXsbAttribute("ОснованиеПодачиСправки", т.ОснованиеПодачиСправки, XsbOptions.StoreOn)
                .AddXsbAttribute("ОтчетныйПериодКонец", т.ОтчетныйПериодКонец)
                .AddXsbAttribute("ОтчетныйПериодНачало", т.ОтчетныйПериодНачало)
                .AddXsbAttribute("ПравовыеОснованияДляПредоставленияСведенийОРасходахОтсутствуют", т.ПравовыеОснованияДляПредоставленияСведенийОРасходахОтсутствуют)
                .AddXsbAttribute("Уточнение", т.Уточнение)
                .AddXsbAttribute("ЗаполняетсяНа", т.ЗаполняетсяНа.ToString())
                .AddXsbAttribute("ТипДолжностиЗаявителя", т.ТипДолжностиЗаявителя)
                .AddXsbAttribute("ПризнакЗаполненияОсновныхДанных", т.ПризнакЗаполненияОсновныхДанных)
                .AddXsbAttribute("МеткаВремени", item.МеткаВремени.ToString("s"))
                .AddXsbAttribute("ИноеОснованиеПодачиСправки", т.ИноеОснованиеПодачиСправки)
                .Execute(() => VisitAll("Расходы", item.Расходы))
                .Execute(() => VisitAll("Доходы", item.Доходы))
                .Execute(() => VisitAll("НедвижимоеИмущество", item.Недвижимость))
                .Execute(() => VisitAll("НедвижимоеИмуществоВПользовании", item.Пользование))
                .Execute(() => VisitAll("ТранспортныеСредства", item.ТранспортныеСредства))
                .Execute(() => VisitAll("Цифровые_финансовые_активы_цифровые_права", item.ЦифровыеАктивы))
                .Execute(() => VisitAll("Утилитарные_цифровые_права", item.ЦифровыеУтилитарныеПрава))
                .Execute(() => VisitAll("Цифровая_валюта", item.ЦифроваяВалюта))
                .Execute(() => VisitAll("ЦенныеБумаги", item.Акции))
                .Execute(() => VisitAll("ИныеЦенныеБумаги", item.ЦенныеБумаги))
                .Execute(() => VisitAll("СрочныеОбязательства", item.СрочныеОбязательства))
                .Execute(() => VisitAll("Приложения", item.Приложения, XsbOptions.StoreOff))
                .Execute(() => VisitAll("Подарки", item.Подарки))
                .AddXsbAttribute("СуммарнаяДекларированнаяСтоимостьЦенныхБумаг", item.СуммарнаяДекларированнаяСтоимостьЦенныхБумаг)
                .EndXsbObject();
            // МеткаВремени was formatted with the standard "s" pattern, yyyy-MM-ddTHH:mm:ss with
            // no offset. Приложения is the only section whose container carries StoreOff.
            return item;
        }

        public object Visit(Адрес item, object arg)
        {
            // ДляПечати is the only field with StoreOff | PrintOn. The address components carry
            // StoreOn, and КЛАДР is nested with StoreOn on its container, which VisitInternal
            // leaves out when Кладр is null.
            BeginXsbObject(item, "Адрес")
                .AddXsbAttribute("ДляПечати", item.ДляПечати, XsbOptions.StoreOff | XsbOptions.PrintOn)
                .AddXsbAttribute("Страна", item.Страна, XsbOptions.StoreOn)
                .AddXsbAttribute("Индекс", item.Индекс, XsbOptions.StoreOn)
                .AddXsbAttribute("Регион", item.Регион, XsbOptions.StoreOn)
                .AddXsbAttribute("Район", item.Район, XsbOptions.StoreOn)
                .AddXsbAttribute("Город", item.Город, XsbOptions.StoreOn)
                .AddXsbAttribute("Улица", item.Улица, XsbOptions.StoreOn)
                .AddXsbAttribute("Дом", item.Дом, XsbOptions.StoreOn)
                .AddXsbAttribute("Корпус", item.Корпус, XsbOptions.StoreOn)
                .AddXsbAttribute("Строение", item.Строение, XsbOptions.StoreOn)
                .AddXsbAttribute("Квартира", item.Квартира, XsbOptions.StoreOn)
                .AddXsbAttribute("ДополнительнаяИнформация", item.ДополнительнаяИнформация, XsbOptions.StoreOn)
                .Execute(() => VisitInternal("КЛАДР", item.Кладр, XsbOptions.StoreOn))
                .EndXsbObject();
            return item;
        }

        public object Visit(КЛАДР item, object arg)
        {
            // Writes four fields named Поле through AddXsbField rather than AddXsbAttribute. They
            // are keyed "4", "8", "16" and "32", and take their values from the Код properties
            // with the matching suffixes.
            BeginXsbObject(item, "КЛАДР")
                .AddXsbField("Поле", "4", item.Код4)
                .AddXsbField("Поле", "8", item.Код8)
                .AddXsbField("Поле", "16", item.Код16)
                .AddXsbField("Поле", "32", item.Код32)
                .EndXsbObject();
            return item;
        }

        public object Visit(КоммерческаяОрганизация item, object arg)
        {
            // УставнойКапитал alone carries PrintOn. The two composed print names carry StoreOff,
            // and the legal address is nested and skipped when null.
            BeginXsbObject(item, "КоммерческаяОрганизация")
                .AddXsbAttribute("УставнойКапитал", item.УставнойКапитал, XsbOptions.PrintOn)
                .AddXsbAttribute("Имя", item.Имя)
                .AddXsbAttribute("НаименованиеИОрганизационноПравоваяФормаДляПечати", item.НаименованиеИОрганизационноПравоваяФормаДляПечати, XsbOptions.StoreOff)
                .AddXsbAttribute("НаименованиеДляПечати", item.НаименованиеДляПечати, XsbOptions.StoreOff)
                .Execute(() => VisitInternal("ЮридическийАдрес", item.ЮридическийАдрес))
                .AddXsbAttribute("ОрганизационноПравоваяФорма", item.ОрганизационноПравоваяФорма)
                .AddXsbAttribute("АкционерноеОбщество", item.АкционерноеОбщество)
                .EndXsbObject();
            return item;
        }
        public object Visit(ЮридическоеЛицо item, object arg)
        {
            // Unlike in КоммерческаяОрганизация, НаименованиеИОрганизационноПравоваяФормаДляПечати
            // uses default options here rather than StoreOff. There is no УставнойКапитал.
            BeginXsbObject(item, "ЮридическоеЛицо")
                .AddXsbAttribute("Наименование", item.Наименование)
                .AddXsbAttribute("НаименованиеДляПечати", item.НаименованиеДляПечати, XsbOptions.StoreOff)
                .AddXsbAttribute("НаименованиеИОрганизационноПравоваяФормаДляПечати", item.НаименованиеИОрганизационноПравоваяФормаДляПечати)
                .Execute(() => VisitInternal("ЮридическийАдрес", item.ЮридическийАдрес))
                .AddXsbAttribute("ОрганизационноПравоваяФорма", item.ОрганизационноПравоваяФорма)
                .AddXsbAttribute("АкционерноеОбщество", item.АкционерноеОбщество)
                .EndXsbObject();
            return item;
        }

        public object Visit(ФизическоеЛицо item, object arg)
        {
            // The birth date goes through XsbConverter.ToString, with a null DateTime? as the
            // second argument, before being written as a plain attribute.
            BeginXsbObject(item, "ФизическоеЛицо")
                .AddXsbAttribute("Имя", item.Имя)
                .AddXsbAttribute("ДатаРождения", XsbConverter.ToString(item.ДатаРождения, default(System.DateTime?)))
                .EndXsbObject();
            return item;
        }
        public object Visit(Приложение item, object arg)
        {
            // Every field carries PrintOff, and Счет adds StoreOff. Наименование is passed through
            // RemoveTrash before being written.
            BeginXsbObject(item, "Приложение")
                .AddXsbAttribute("Наименование", item.Наименование.RemoveTrash(), XsbOptions.PrintOff)
                .AddXsbAttribute("ИмяФайла", item.ИмяФайла, XsbOptions.PrintOff)
                .AddXsbAttribute("КоличествоЛистов", item.КоличествоЛистов, XsbOptions.PrintOff)
                .AddXsbAttribute("Счет", item.Счет, XsbOptions.PrintOff | XsbOptions.StoreOff)
                .Execute(() => WriteКС(item))
                .EndXsbObject();
            return item;
        }

        /// <summary>
        /// Base types, sections, containers and reviews below are never written as XSB objects and
        /// throw NotImplementedException.
        /// </summary>
        public object Visit(EntityModel item, object arg)
        {
            throw new NotImplementedException();
        }

        public object Visit(BaseModel item, object arg)
        {
            throw new NotImplementedException();
        }

        public object Visit(BaseSection item, object arg)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Visit(Справка) reads the title-page fields itself from т and never calls Accept on the
        /// section.
        /// </summary>
        public object Visit(СекцияТитульныйЛист item, object arg)
        {
            throw new NotImplementedException();
        }

        public object Visit(SectionCollectionObjExtender item, object arg)
        {
            throw new NotImplementedException();
        }

        public object Visit(СправкаДоходыCollectionObj item, object arg)
        {
            throw new NotImplementedException();
        }

        public object Visit(СправкаНедвижимостьCollectionObj item, object arg)
        {
            throw new NotImplementedException();
        }

        public object Visit(СправкаПодаркиCollectionObj item, object arg)
        {
            throw new NotImplementedException();
        }

        public object Visit(СправкаРасходыCollectionObj item, object arg)
        {
            throw new NotImplementedException();
        }

        public object Visit(СправкаСчетаCollectionObj item, object arg)
        {
            throw new NotImplementedException();
        }

        public object Visit(СправкаТранспортныеСредстваCollectionObj item, object arg)
        {
            throw new NotImplementedException();
        }

        public object Visit(Документ item, object arg)
        {
            throw new NotImplementedException();
        }

        public object Visit(Доход item, object arg)
        {
            throw new NotImplementedException();
        }

        public object Visit(ДоходОсновнойБазовый item, object arg)
        {
            throw new NotImplementedException();
        }

        public object Visit(ДоходИнойБазовый item, object arg)
        {
            throw new NotImplementedException();
        }

        public object Visit(ДоходСвязанныйСНедвижимостью item, object arg)
        {
            throw new NotImplementedException();
        }

        public object Visit(ДоходПолученныйОтПродажиЦифровыхФинансовыхАктивовЦифровыхПрав item, object arg)
        {
            throw new NotImplementedException();
        }

        public object Visit(Имущество item, object arg)
        {
            throw new NotImplementedException();
        }

        public object Visit(НедвижимоеИмущество item, object arg)
        {
            throw new NotImplementedException();
        }

        public object Visit(СубъектПрава item, object arg)
        {
            throw new NotImplementedException();
        }

        public object Visit(ЦифровыеПрава item, object arg)
        {
            throw new NotImplementedException();
        }

        public object Visit(ЦифровыеАктивы item, object arg)
        {
            throw new NotImplementedException();
        }

        public object Visit(КредитнаяОрганизация item, object arg)
        {
            throw new NotImplementedException();
        }

        public object Visit(Рецензия item, object arg)
        {
            throw new NotImplementedException();
        }

        public object Visit(КомментарийРецензии item, object arg)
        {
            throw new NotImplementedException();
        }

        public object Visit(Рецензии item, object arg)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Reads from the shared writer's LastEntity. This visitor itself never resets the writer,
        /// so the result depends on what has been visited through this instance; call it after the
        /// top-level Accept returns.
        /// </summary>
        public XElement GetXml() => _writer.LastEntity.GetXml();

        /// <summary>
        /// Wraps one child in a container attribute. It opens the attribute with a null value and
        /// the given options, dispatches the child to this visitor so its object forms the content,
        /// then closes the attribute. A null child writes nothing, not even an empty container:
        /// VisitInternal("Адрес", null) returns at once, while a set address yields an Адрес
        /// container around one Адрес object.
        /// </summary>
        internal void VisitInternal(string containerName, EntityModel child, XsbOptions options = XsbOptions.None)
        {
            if (child == null)
                return;

            _writer.BeginXsbAttribute(containerName, null, options);
            // Passes null as arg. Of the overloads that can be reached this way, only Пользование
            // and the gift-recipient ones pass arg on.
            child.Accept(this, null);
            _writer.EndXsbAttribute();
        }

        /// <summary>
        /// Every object opened here carries its entity's Id as the XML attribute ИД, ahead of any
        /// attribute the caller chains on. The returned writer is what the Visit methods chain on.
        /// </summary>
        private XsbWriter BeginXsbObject(EntityModel entity, string name)
            => _writer.BeginXsbObject(name)
                .AddXmlAttribute("ИД", entity.Id);

        private void VisitAll(string containerName, IEnumerable<EntityModel> children, XsbOptions options = XsbOptions.None)
        {
            // ToList enumerates the sequence only once, so a lazy query is not run separately for
            // Any and for the loop. A null sequence throws from ToList.
            var list = children.ToList();
            // An empty list writes nothing, so an absent section leaves no empty container.
            if (!list.Any())
                return;

            _writer.BeginXsbAttribute(containerName, null, options);
            // Children go in source order inside one container, and each dispatches to its own
            // overload. A list of mixed income types therefore yields several Доход objects side
            // by side.
            foreach (EntityModel child in list)
            {
                child.Accept(this, null);
            }
            _writer.EndXsbAttribute();
        }

        private void WriteAttrs(EntityModel item)
        {
            // Dispatches to the usage visitor rather than to this one, so no object or container
            // is opened. A null item is ignored.
            item?.Accept(_usageVisitor, null);
        }

        private void WriteFilter(EntityModel item)
        {
            // Фильтр goes out through AddXmlAttribute, the same call used for ИД, Версия and
            // Программа, while field values use AddXsbAttribute. The item must be non-null.
            _writer.AddXmlAttribute("Фильтр", item.Фильтр);
        }

        private void WriteКС(EntityModel item)
        {
            // Writes item.КС as an XSB attribute named КС with PrintOff | StoreOn. Every caller in
            // this class invokes it while its own object is still open.
            _writer.AddXsbAttribute("КС", item.КС, XsbOptions.PrintOff | XsbOptions.StoreOn);
        }
    }
}
