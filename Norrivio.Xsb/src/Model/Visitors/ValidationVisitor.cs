/*
 * Walks a declaration model as a visitor and records required-field checks into a tree built by
 * one shared TreeWriter. Each Visit overload usually opens a labelled node, asserts field values,
 * descends into child entities through VisitInternal or VisitAll, and then closes the node, so
 * Begin and End calls pair up within each method. Property kinds open no node of their own and
 * write into whatever node the caller has open, and some nested details go to a second visitor
 * that shares the same writer. While a package is walked, CurrentDeclaration holds the index of
 * the declaration in progress. After traversal, getFieldsValidationTree asks the writer to delete
 * unused nodes and returns its root element.
 */
using Norrivio.Xsb.Internal;
using Norrivio.Xsb.Internal.Model;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Norrivio.Xsb.Model.Visitors
{
    /// <summary>
    /// The tree keeps growing across Visit calls on the same instance; nothing in this class resets
    /// the writer or its root element. The instance also acts as the callback object that both the
    /// writer and the usage visitor receive.
    /// </summary>
    public class ValidationVisitor : IModelNodeVisitor<object, object>, IVisitorCallback
    {        
        /// <summary>
        /// Marker compared with МестоРаботы.Имеется in the title-page checks of Visit(Справка). The
        /// test is exact string equality, so any other text, and null, counts as not equal.
        /// </summary>
        public static string DA = "Да";
        /// <summary>
        /// VisitAll sets this only when a collection's first element is a Справка, so it starts at
        /// 0 and keeps its last value once a package has been walked. Example: a package of three
        /// declarations sets it to 0, 1 and 2 in turn and leaves it at 2.
        /// </summary>
        public int CurrentDeclaration { get; private set; }
        /// <summary>
        /// Handles nested details such as property descriptions, gift recipients and digital
        /// holdings. It is built with this instance and the same writer, so both visitors add to
        /// one tree.
        /// </summary>
        private readonly IModelNodeVisitor<object, object> _usageVisitor;
        /// <summary>
        /// Holds the tree under construction and the current open node. Overloads that call Assert
        /// without BeginTreeNode write into the node their caller opened.
        /// </summary>
        private readonly TreeWriter _writer;

        /// <summary>
        /// Created in the constructor, so it is not null until a caller replaces it.
        /// </summary>
        public FieldsValidationStatus FieldsStatus { get; set; }


        /// <summary>
        /// The writer is created before the usage visitor because the usage visitor receives it in
        /// its constructor.
        /// </summary>
        public ValidationVisitor()
        {
            FieldsStatus = new FieldsValidationStatus();
            _writer = new TreeWriter(this);
            _usageVisitor = new ValidationUsageVisitor(this, _writer);           
        }

        public object Visit(ЛичныеДанные item, object arg)
        {
            // The identity document, registration and workplace go through VisitInternal, which
            // skips nulls, so their overloads open child nodes here only when present.
            // ФактическоеПроживание and СНИЛС are asserted directly.
            BeginTreeNode("Личные данные")                
                .Execute(() => VisitInternal("ДокументУдостоверяющийЛичность", item.ДокументУдостоверяющийЛичность))
                .Execute(() => VisitInternal("Регистрация", item.Регистрация))                
                .Assert("ФактическоеПроживание", item.ФактическоеПроживание)
                .Assert("СНИЛС", item.СНИЛС)
                .Execute(() => VisitInternal("МестоРаботы", item.МестоРаботы))
            .EndTreeNode();

            return item;
        }

        public object Visit(МестоРаботы item, object arg)
        {
            // Opens and closes an empty node; the workplace fields themselves are checked on the
            // title page in Visit(Справка).
            BeginTreeNode("Место работы")                
            .EndTreeNode();

            return item;
        }

        public object Visit(Паспорт item, object arg)
        {
            // A passport is checked for issuing body, series and number, holder name, dates and
            // sex.
            BeginTreeNode("Паспорт")
                .Assert("Орган выдавший документ", item.ОрганВыдавшийДокумент)
                .Assert("Серия", item.Серия)
                .Assert("Номер", item.Номер)
                .Assert("Фамилия", item.Фамилия)
                .Assert("Имя", item.Имя)
                .Execute(() =>
                {
                    // The patronymic is asserted only when the absence flag compares equal to
                    // false; when the flag is set, a blank patronymic records nothing. The call
                    // goes straight to the writer from inside the chain, between this node's Begin
                    // and End.
                    if (item.ОтчествоОтсутствует == false)
                        _writer.Assert("Отчество", item.Отчество);
                })
                .Assert("Дата выдачи", item.ДатаВыдачи)
                .Assert("Дата рождения", item.ДатаРождения)
                .Assert("Пол", item.Пол)
            .EndTreeNode();

            return item;
        }

        public object Visit(ДругойДокумент item, object arg)
        {
            // Unlike a passport, this document kind has a note instead of issuing body, series and
            // number.
            BeginTreeNode("Другой документ")
                .Assert("Примечание", item.Примечание)
                .Assert("Фамилия", item.Фамилия)
                .Assert("Имя", item.Имя)
                .Execute(() =>
                {
                    // Same patronymic rule as for a passport.
                    if (item.ОтчествоОтсутствует == false)
                        _writer.Assert("Отчество", item.Отчество);
                })
                .Assert("Дата выдачи", item.ДатаВыдачи)
                .Assert("Дата рождения", item.ДатаРождения)
                .Assert("Пол", item.Пол)
            .EndTreeNode();
                        
            return item;
        }

        public object Visit(ИностранныйДокумент item, object arg)
        {
            // A foreign document is checked for country, note, name and birth date, without issue
            // date or sex.
            BeginTreeNode("Иностранный документ")
                .Assert("Страна", item.Страна)
                .Assert("Примечание", item.Примечание)                
                .Assert("Фамилия", item.Фамилия)
                .Assert("Имя", item.Имя)
                .Execute(() =>
                {
                    // Same patronymic rule as for a passport.
                    if (item.ОтчествоОтсутствует == false)
                        _writer.Assert("Отчество", item.Отчество);
                })
                .Assert("Дата рождения", item.ДатаРождения)
            .EndTreeNode();

            return item;
        }

        public object Visit(СвидетельствоОРождении item, object arg)
        {
            // A birth certificate gets the passport checks without sex.
            BeginTreeNode("Свидетельство о рождении")
                .Assert("Орган выдавший документ", item.ОрганВыдавшийДокумент)
                .Assert("Серия", item.Серия)
                .Assert("Номер", item.Номер)
                .Assert("Фамилия", item.Фамилия)
                .Assert("Имя", item.Имя)
                .Execute(() =>
                {
                    // Same patronymic rule as for a passport.
                    if (item.ОтчествоОтсутствует == false)
                        _writer.Assert("Отчество", item.Отчество);
                })
                .Assert("Дата выдачи", item.ДатаВыдачи)
                .Assert("Дата рождения", item.ДатаРождения)
            .EndTreeNode();

            return item;
        }

        public object Visit(ДоходИнойПрочее item, object arg)
        {
            // Only the amount is checked for this income kind.
            BeginTreeNode("Доход иной")
                .Assert("Величина дохода", item.ВеличинаДохода)
            .EndTreeNode();

            return item;
        }

        /// <summary>
        /// Returns without opening a node, so this income kind adds nothing to the tree.
        /// </summary>
        public object Visit(ДоходОтВкладовВБанкахИИныхКредитныхОрганизациях item, object arg)
        {
            return item;
        }

        /// <summary>
        /// Returns without opening a node; this income kind adds nothing.
        /// </summary>
        public object Visit(ДоходОтИнойТворческойДеятельности item, object arg)
        {
            return item;
        }

        /// <summary>
        /// Returns without opening a node; this income kind adds nothing.
        /// </summary>
        public object Visit(ДоходОтПедагогическойИНаучнойДеятельности item, object arg)
        {
            return item;
        }

        /// <summary>
        /// Returns without opening a node; this income kind adds nothing.
        /// </summary>
        public object Visit(ДоходОтЦенныхБумагИДолейУчастияВКоммерческихОрганизациях item, object arg)
        {
            return item;
        }

        public object Visit(ДоходПолученныйВПорядкеДарения item, object arg)
        {
            BeginTreeNode("Доход, полученный в порядке дарения")
                .Assert("Величина дохода", item.ВеличинаДохода)
            .EndTreeNode();

            return item;
        }

        public object Visit(ДоходПолученныйВПорядкеНаследования item, object arg)
        {
            BeginTreeNode("Доход, полученный в порядке наследования")
                .Assert("Величина дохода", item.ВеличинаДохода)
            .EndTreeNode();

            return item;
        }

        public object Visit(ДоходПолученныйОтПродажиГаража item, object arg)
        {
            BeginTreeNode("Доход, полученный от продажи гаража")
                .Assert("Величина дохода", item.ВеличинаДохода)
            .EndTreeNode();

            return item;
        }

        public object Visit(ДоходПолученныйОтПродажиДолиВУставномКапитале item, object arg)
        {
            // A share sale needs the amount, the organisation name and the size of the share.
            BeginTreeNode("Доход, полученный от продажи доли в уставном капитале")
                .Assert("Величина дохода", item.ВеличинаДохода)
                .Assert("Наименование организации", item.НаименованиеОрганизации)
                .Assert("Размер доли в уставном капитале", item.РазмерДолиВУставномКапитале)
            .EndTreeNode();

            return item;
        }

        public object Visit(ДоходПолученныйОтПродажиЖилогоДома item, object arg)
        {
            BeginTreeNode("Доход, полученный от продажи жилого дома")
                .Assert("Величина дохода", item.ВеличинаДохода)
            .EndTreeNode();

            return item;
        }

        public object Visit(ДоходПолученныйОтПродажиЖилогоДомаСУчастком item, object arg)
        {
            BeginTreeNode("Доход, полученный от продажи жилого дома с участком")
                .Assert("Величина дохода", item.ВеличинаДохода)
                .Assert("Наименование недвижимого имущества", item.НаименованиеНедвижимогоИмущества)
            .EndTreeNode();

            return item;
        }

        public object Visit(ДоходПолученныйОтПродажиЗемельногоУчастка item, object arg)
        {
            BeginTreeNode("Доход, полученный от продажи земельного участка")
                .Assert("Величина дохода", item.ВеличинаДохода)
            .EndTreeNode();

            return item;
        }

        public object Visit(ДоходПолученныйОтПродажиИмущества item, object arg)
        {
            BeginTreeNode("Доход, полученный от продажи имущества")
                .Assert("Величина дохода", item.ВеличинаДохода)
                .Assert("Наименование имущества", item.НаименованиеИмущества)
            .EndTreeNode();

            return item;
        }

        public object Visit(ДоходПолученныйОтПродажиИногоИмущества item, object arg)
        {
            // Uses the same node label as the generic property sale above, so both kinds appear
            // alike in the tree.
            BeginTreeNode("Доход, полученный от продажи имущества")
                .Assert("Величина дохода", item.ВеличинаДохода)
                .Assert("Наименование имущества", item.НаименованиеИмущества)
            .EndTreeNode();

            return item;
        }

        public object Visit(ДоходПолученныйОтПродажиИногоНедвижимогоИмущества item, object arg)
        {
            BeginTreeNode("Доход, полученный от продажи иного недвижимого имущества")
                .Assert("Величина дохода", item.ВеличинаДохода)
                .Assert("Наименование недвижимого имущества", item.НаименованиеНедвижимогоИмущества)
            .EndTreeNode();

            return item;
        }

        public object Visit(ДоходПолученныйОтПродажиКвартиры item, object arg)
        {
            BeginTreeNode("Доход, полученный от продажи квартиры")
                .Assert("Величина дохода", item.ВеличинаДохода)
            .EndTreeNode();

            return item;
        }

        public object Visit(ДоходПолученныйОтПродажиЦенныхБумаг item, object arg)
        {
            BeginTreeNode("Доход, полученный от продажи ценных бумаг")
                .Assert("Величина дохода", item.ВеличинаДохода)
                .Assert("Наименование организации", item.НаименованиеОрганизации)
                .Assert("Наименование ценных бумаг", item.НаименованиеЦенныхБумаг)
            .EndTreeNode();

            return item;
        }

        public object Visit(ДоходПолученныйОтПродажиТранспортногоСредства item, object arg)
        {
            BeginTreeNode("Доход, полученый от продажи транспортного средства")
                .Assert("Величина дохода", item.ВеличинаДохода)
            .EndTreeNode();

            return item;
        }

        public object Visit(ДоходПолученныйОтСдачиИмуществаВАренду item, object arg)
        {
            BeginTreeNode("Доход, полученный от сдачи имущества в аренду")
                .Assert("Величина дохода", item.ВеличинаДохода)
                .Assert("Наименование имущества", item.НаименованиеИмущества)
            .EndTreeNode();

            return item;
        }

        public object Visit(ДоходПолученныйОтСдачиКвартирыВАренду item, object arg)
        {
            BeginTreeNode("Доход, полученный от сдави квартиры в аренду")
                .Assert("Величина дохода", item.ВеличинаДохода)
            .EndTreeNode();

            return item;
        }

        public object Visit(ДоходПолученныйОтСдачиНедвижимогоИмуществаВАренду item, object arg)
        {
            BeginTreeNode("Доход, полученный от сдачи иного недвижимого имущества в аренду")
                .Assert("Величина дохода", item.ВеличинаДохода)
                .Assert("Наименование недвижимого имущества", item.НаименованиеНедвижимогоИмущества)
            .EndTreeNode();

            return item;
        }

        public object Visit(ДоходПолученныйОтСдачиТранспортногоСредстваВАренду item, object arg)
        {
            BeginTreeNode("Доход, полученный от сдачи транспортного средства в аренду")
                .Assert("Величина дохода", item.ВеличинаДохода)
            .EndTreeNode();

            return item;
        }

        public object Visit(ДоходПолученныйОтФизическогоЛицаИной item, object arg)
        {
            // КатегорияДохода is shown under the label for income kind.
            BeginTreeNode("Иной доход, полученый от физического лица")
                .Assert("Величина дохода", item.ВеличинаДохода)
                .Assert("Вид дохода", item.КатегорияДохода)
            .EndTreeNode();

            return item;
        }

        /// <summary>
        /// Income from the main workplace adds nothing to the tree.
        /// </summary>
        public object Visit(ДоходПоОсновномуМестуРаботы item, object arg)
        {
            return item;
        }

        public object Visit(ДоходИной item, object arg)
        {
            BeginTreeNode("Доход иной")
                .Assert("Величина дохода", item.ВеличинаДохода)
            .EndTreeNode();

            return item;
        }

        public object Visit(ДоходПолученныйОтПродажиЦифровыхФинансовыхАктивов item, object arg)
        {
            // A digital-asset sale is checked for name, disposal date and the operator's name and
            // country of registration.
            BeginTreeNode("Доход, полученный от продажи цифровых финансовых активов")
                .Assert("ВеличинаДохода", item.ВеличинаДохода)
                .Assert("Наименование цифрового финансового актива", item.НаименованиеЦифровогоФинансовогоАктиваИлиЦифровогоПрава)
                .Assert("Дата отчуждения", item.ДатаОтчуждения)
                .Assert("Наименование оператора информационной системы", item.НаименованиеОператора)
                .Assert("Страна регистрации оператора", item.СтранаРегистрации)
            .EndTreeNode();

            return item;
        }

        public object Visit(ДоходПолученныйОтПродажиЦифровыхПрав item, object arg)
        {
            BeginTreeNode("Доход, полученный от продажи цифровых прав")
                .Assert("Величина дохода", item.ВеличинаДохода)
                .Assert("Наименование цифрового права", item.НаименованиеЦифровогоФинансовогоАктиваИлиЦифровогоПрава)
                .Assert("Дата отчуждения", item.ДатаОтчуждения)
                .Assert("Наименование оператора информационной системы", item.НаименованиеОператора)
                .Assert("Страна регистрации оператора", item.СтранаРегистрации)
            .EndTreeNode();

            return item;
        }

        public object Visit(ДоходПолученныйОтПродажиУтилитарныхЦифровыхПрав item, object arg)
        {
            // Utilitarian rights always require the operator's ИНН and ОГРН; there is no
            // country-based branch as there is for other digital holdings.
            BeginTreeNode("Доход, полученный от продажи утилитарных цифровых прав")
                .Assert("Величина дохода", item.ВеличинаДохода)
                .Assert("Уникальное условное обозначение", item.УникальноеУсловноеОбозначение)
                .Assert("Дата отчуждения", item.ДатаОтчуждения)
                .Assert("Наименование оператора инвестиционной платформы", item.НаименованиеОператора)
                .Assert("ИНН оператора", item.ИННОператора)
                .Assert("ОГРН оператора", item.ОГРНОператора)
            .EndTreeNode();

            return item;
        }

        public object Visit(ДоходПолученныйОтПродажиЦифровойВалюты item, object arg)
        {
            // A digital-currency sale needs its amount, currency kind and disposal date.
            BeginTreeNode("Доход, полученный от продажи цифровой валюты")
                .Assert("Величина дохода", item.ВеличинаДохода)
                .Assert("Вид цифровой валюты", item.ВидЦифровойВалюты)
                .Assert("Дата отчуждения", item.ДатаОтчуждения)
            .EndTreeNode();

            return item;
        }

        public object Visit(ИсточникСредств item, object arg)
        {
            // Funding sources add nothing themselves. Expenses pass them through VisitAll, which
            // still opens a container node whenever the list is non-empty.
            return item;
        }

        public object Visit(ИсточникСредствБазовый item, object arg)
        {
            return item;
        }

        /// <summary>
        /// An expense of unknown kind is checked only for the common deal amount.
        /// </summary>
        public object Visit(Расход item, object arg)
        {
            // The node label includes Наименование, so two expenses of this base kind are told
            // apart by name.
            BeginTreeNode($"Расход ({item.Наименование})")
                .Assert("Сумма сделки", item.СуммаСделки)
            .EndTreeNode();

            return item;
        }

        public object Visit(РасходНаПриобретениеЦенныхБумаг item, object arg)
        {
            // When the holding is a ЦеннаяБумага, its own string form goes into the label; for any
            // other holding, or null, the label gets an empty string. The (object) cast gives both
            // branches of the conditional one type.
            var itemName = $"Расход (Ценные бумаги: \"Вид ценной бумаги: {(item.ЦенныеБумагиИлиУчастиеВКоммерческихОрганизацияхИФондах is ЦеннаяБумага бумага ? (object)бумага : "")}\"";

            // The deal fields are checked first, then the funding sources as a child node, then
            // the holding's own fields through the usage visitor, which adds nothing when the
            // holding is null.
            BeginTreeNode(itemName)
                .Assert("Основание приобретения", item.ОснованиеПриобретения)
                .Assert("Сумма сделки", item.СуммаСделки)
                .Assert("Источник средств", item.ИсточникСредствДляПечати)
                .Execute(() => VisitAll("ИсточникиСредств", item.ИсточникиСредств))
                .Execute(() => AssertAll(item.ЦенныеБумагиИлиУчастиеВКоммерческихОрганизацияхИФондах))
            .EndTreeNode();

            return item;
        }

        public object Visit(РасходНаПриобретениеТранспортногоСредства item, object arg)
        {
            var транспорт = item.ТранспортноеСредство;
            // The label reads НаименованиеДляОтчета without a null check, so ТранспортноеСредство
            // must be set for this expense kind.
            var itemName = $"Расход (Имущество: \"{транспорт.НаименованиеДляОтчета}\")";

            BeginTreeNode(itemName)
                .Assert("Основание приобретения", item.ОснованиеПриобретения)
                .Assert("Сумма сделки", item.СуммаСделки)
                .Assert("Источник получения средств", item.ИсточникСредствДляПечати)
                .Execute(() => VisitAll("ИсточникиСредств", item.ИсточникиСредств))
                .Execute(() => AssertAll(транспорт))
            .EndTreeNode();

            return item;
        }

        public object Visit(РасходНаПриобретениеИногоНедвижимогоИмущества item, object arg)
        {
            _ = item.ИноеНедвижимоеИмущество;

            var itemName = $"Расход (Недвижимое имущество: {item.Наименование})";

            // Real-estate expenses check the name alongside the deal fields; the property object's
            // own fields are not asserted here.
            BeginTreeNode(itemName)
                .Assert("Основание приобретения", item.ОснованиеПриобретения)
                .Assert("Наименование недвижимого имущества", item.Наименование)
                .Assert("Сумма cделки", item.СуммаСделки)
                .Assert("Источник получения средств", item.ИсточникСредствДляПечати)
                .Execute(() => VisitAll("ИсточникиСредств", item.ИсточникиСредств))
            .EndTreeNode();


            return item;
        }

        public object Visit(РасходНаПриобретениеЗемельногоУчастка item, object arg)
        {
            // ЗемельныйУчасток is later read without a null check for ВидНедвижимогоИмущества, so
            // it must be set. Its location still goes through the null-skipping VisitInternal.
            var участок = item.ЗемельныйУчасток;
            var itemName = $"Расход (Недвижимое имущество: {item.Наименование})";

            BeginTreeNode(itemName)
                .Assert("Основание приобретения", item.ОснованиеПриобретения)
                .Assert("Вид земельного участка", item.Наименование)
                .Assert("Сумма сделки", item.СуммаСделки)
                .Assert("Источник получения средств", item.ИсточникСредствДляПечати)
                .Execute(() => VisitAll("ИсточникиСредств", item.ИсточникиСредств))
                .Assert("ВидНедвижимогоИмущества", участок.ВидНедвижимогоИмущества)
                .Execute(() => VisitInternal("МестонахождениеИмущества", участок.МестонахождениеИмущества))
            .EndTreeNode();

            return item;
        }

        public object Visit(РасходНаПриобретениеЦифровойВалюты item, object arg)
        {
            var itemName = $"Расход (Цифровая валюта: \"{item.Наименование}\"";

            // ЦифроваяВалюта is dereferenced for three asserts, so it must be non-null for this
            // expense kind.
            BeginTreeNode(itemName)
                .Assert("Наименование цифровой валюты", item.ЦифроваяВалюта.Наименование)
                .Assert("Сумма сделки", item.СуммаСделки)
                .Assert("Источник получения средств", item.ИсточникСредствДляПечати)
                .Execute(() => VisitAll("ИсточникиСредств", item.ИсточникиСредств))
                .Assert("Дата транзакции", item.ЦифроваяВалюта.ДатаТранзакции)
                .Assert("Идентификационный номер", item.ЦифроваяВалюта.ИдентификационныйНомер)
            .EndTreeNode();

            return item;
        }

        public object Visit(РасходНаПриобретениеЦифровогоФинансовогоАктива item, object arg)
        {
            var itemName = $"Расход (Цифровые финансовые активы: \"{item.Наименование}\"";

            // ЦифровыеФинансовыеАктивы is dereferenced for the operator fields, so it must be
            // non-null. The record details are checked before the funding sources node is added.
            BeginTreeNode(itemName)
                .Assert("Наименование цифрового финансового актива", item.ЦифровыеФинансовыеАктивы.Наименование)
                .Assert("Наименование оператора информационной системы", item.ЦифровыеФинансовыеАктивы.НаименованиеОператора)
                .Assert("Страна регистрации оператора", item.ЦифровыеФинансовыеАктивы.СтранаРегистрации)
                .Assert("Сумма сделки", item.СуммаСделки)
                .Assert("Источник получения средств", item.ИсточникСредствДляПечати)
                .Assert("Реквизиты записи", item.Реквизиты_записи)
                .Execute(() => VisitAll("ИсточникиСредств", item.ИсточникиСредств))
            .EndTreeNode();

            return item;
        }

        public object Visit(ЗемельныйУчасток item, object arg)
        {
            // Property kinds open no node of their own. When reached from Visit(Собственность)
            // through VisitInternal, their assertions land inside its ownership node. The location
            // is passed through ?.ДляПечати, so a missing address is asserted as null.
            _writer
                .Assert("Вид земельного участка", item.НаименованиеНедвижимогоИмущества)
                .Assert("Местонахождение имущества", item.МестонахождениеИмущества?.ДляПечати)
                .Assert("Площадь (кв.м)", item.Площадь);

            return item;
        }

        public object Visit(Квартира item, object arg)
        {
            // Dwellings are checked for address text and area only.
            _writer
                .Assert("Местонахождение имущества", item.МестонахождениеИмущества?.ДляПечати)
                .Assert("Площадь", item.Площадь);

            return item;
        }

        public object Visit(ЖилойДом item, object arg)
        {
            _writer
                .Assert("Местонахождение имущества", item.МестонахождениеИмущества?.ДляПечати)
                .Assert("Площадь", item.Площадь);

            return item;
        }

        public object Visit(Дача item, object arg)
        {
            _writer
                .Assert("Местонахождение имущества", item.МестонахождениеИмущества?.ДляПечати)
                .Assert("Площадь", item.Площадь);

            return item;
        }

        public object Visit(ДачныйДом item, object arg)
        {
            _writer
                .Assert("Местонахождение имущества", item.МестонахождениеИмущества?.ДляПечати)
                .Assert("Площадь", item.Площадь);

            return item;
        }

        public object Visit(ЖилойДомИлиДача item, object arg)
        {
            // Combined house-or-dacha records also need the property name.
            _writer
                .Assert("Местонахождение имущества", item.МестонахождениеИмущества?.ДляПечати)
                .Assert("Площадь", item.Площадь)
                .Assert("Наименование недвижимого имущества", item.НаименованиеНедвижимогоИмущества);

            return item;
        }

        public object Visit(Гараж item, object arg)
        {
            _writer
                .Assert("Местонахождение имущества", item.МестонахождениеИмущества?.ДляПечати)
                .Assert("Площадь", item.Площадь);

            return item;
        }
                
        public object Visit(ИноеНедвижимоеИмущество item, object arg)
        {
            // Other real estate, like the combined house-or-dacha kind, also needs its name.
            _writer
                .Assert("Местонахождение имущества", item.МестонахождениеИмущества?.ДляПечати)
                .Assert("Площадь", item.Площадь)
                .Assert("Наименование недвижимого имущества", item.НаименованиеНедвижимогоИмущества);

            return item;
        }

        public object Visit(ТранспортноеСредство item, object arg)
        {
            // Vehicles write model, year and registration place into the caller's node.
            _writer
                .Assert("Модель транспортного средства", item.МодельТранспортногоСредства)
                .Assert("Год выпуска", item.ГодВыпуска)
                .Assert("Место регистрации", item.МестоРегистрации);

            return item;
        }
        
        public object Visit(Собственность item, object arg)
        {
            // Without property there is nothing to label or check, so no node is opened.
            if (item.Имущество == null) return item;

            // The as cast gives null for real estate, and a null value turns on the
            // acquisition-basis check in both branches below.
            var транспорт = item.Имущество as ТранспортноеСредство;

            // Exact string comparison: only this one ownership kind takes the short branch. In the
            // main branch, the share size is checked only for Долевая and the co-owner count only
            // for Совместная. Any other kind gets neither. A null co-owner list is asserted as
            // null.
            if (item.ВидСобственности != "Иное (см. Пояснения)")
            {
                var недвижимость = item.Имущество as НедвижимоеИмущество;
                // For real estate, the label adds area and name. Otherwise Имущество is cast to
                // ТранспортноеСредство, which throws InvalidCastException when the property is
                // neither type.
                var f = BeginTreeNode($"Собственность: {item.Имущество?.ВидИмущества} {(недвижимость != null ? $"{недвижимость.ПлощадьДляПечати} {недвижимость.НаименованиеИмущества}" : ((ТранспортноеСредство)item.Имущество).НаименованиеДляОтчета)}")
                    .Execute(() => VisitInternal("Имущество", item.Имущество))
                    .If(() => транспорт == null)
                        .Assert("Основание приобретения и источник средств", item.ОснованиеПриобретенияИИсточникСредств)
                    .EndIf()
                    .If(() => item.ВидСобственности == "Долевая")
                        .Assert("Размер доли", item.РазмерДоли)
                    .EndIf()
                    .If(() => item.ВидСобственности == "Совместная")
                        .Assert("Иные лица", item.ИныеЛица?.Count)
                    .EndIf()
                .EndTreeNode();
            }
            else
            {
                // Other ownership gets the same property and basis checks but no share or co-owner
                // checks.
                BeginTreeNode("Иная cобственность")
                    .Execute(() => VisitInternal("Имущество", item.Имущество))
                    .If(() => транспорт == null)
                        .Assert("Основание приобретения и источник средств", item.ОснованиеПриобретенияИИсточникСредств)
                    .EndIf()
                .EndTreeNode();
            }


            return item;
        }

        public object Visit(ИнаяСобственность item, object arg)
        {
            // Returns without opening a node.
            return item;
        }

        public object Visit(ЦифровыеФинансовыеАктивы item, object arg)
        {
            // The operator identifiers depend on the country. Exactly Российская Федерация
            // requires ИНН and ОГРН, and any other value, including null, requires the
            // registration number instead. The two If blocks are complementary, so exactly one set
            // is checked.
            BeginTreeNode("Цифровые финансовые активы")
                .Assert("Наименование цифрового финансового актива", item.НаименованиеЦифровогоАктива)
                .Assert("Дата приобретения", item.ДатаПриобретения)
                .Assert("Наименование оператора информационной системы", item.НаименованиеОператора)
                .Assert("Страна регистрации оператора", item.СтранаРегистрации)
                .If(() => item.СтранаРегистрации == "Российская Федерация")
                    .Assert("ИНН оператора", item.ИННОператора)
                    .Assert("ОГРН оператора", item.ОГРНОператора)
                .EndIf()
                .If(() => item.СтранаРегистрации != "Российская Федерация")
                    .Assert("Регистрационный номер оператора", item.РегистрационныйНомер)
                .EndIf()
            .EndTreeNode();

            return item;
        }

        public object Visit(ЦифровыеИныеПрава item, object arg)
        {
            // Same country rule for operator identifiers as for digital financial assets.
            BeginTreeNode("Цифровые_иные_права")
                .Assert("Наименование цифрового права", item.НаименованиеЦифровогоАктива)
                .Assert("Дата приобретения", item.ДатаПриобретения)
                .Assert("Наименование оператора информационной системы", item.НаименованиеОператора)
                .Assert("Страна регистрации оператора", item.СтранаРегистрации)
                .If(() => item.СтранаРегистрации == "Российская Федерация")
                    .Assert("ИНН оператора", item.ИННОператора)
                    .Assert("ОГРН оператора", item.ОГРНОператора)
                .EndIf()
                .If(() => item.СтранаРегистрации != "Российская Федерация")
                    .Assert("Регистрационный номер оператора", item.РегистрационныйНомер)
                .EndIf()
            .EndTreeNode();

            return item;
        }

        public object Visit(ЦифровыеУтилитарныеПрава item, object arg)
        {
            // Always requires ИНН and ОГРН, with no country branch.
            BeginTreeNode("Утилитарные цифровые права")
                .Assert("Уникальное условное обозначение", item.УникальноеУсловноеОбозначение)
                .Assert("Дата приобретения", item.ДатаПриобретения)
                .Assert("Наименование оператора инвестиционной платформы", item.НаименованиеОператора)
                .Assert("ИНН оператора", item.ИННОператора)
                .Assert("ОГРН оператора", item.ОГРНОператора)
            .EndTreeNode();

            return item;
        }

        public object Visit(ЦифроваяВалюта item, object arg)
        {
            BeginTreeNode("Цифровая валюта")
                .Assert("Наименование цифровой валюты", item.НаименованиеЦифровойВалюты)
                .Assert("Дата приобретения", item.ДатаПриобретения)
            .EndTreeNode();
            
            return item;
        }

        public object Visit(Счет item, object arg)
        {
            // The label combines bank, balance, account kind and currency, and opening date, so
            // accounts stay distinguishable in the tree.
            BeginTreeNode($"Счет ({item.КредитнаяОрганизацияДляПечати} ({item.ОстатокНаСчете}) {item.ВидСчетаИВалютаДляПечати}, открыт {item.ДатаОткрытияСчетаДляПечати})")
                .Assert("Дата открытия счета", item.ДатаОткрытияСчета)
                .Assert("Остаток на счете", item.ОстатокНаСчете)
                .Assert("Сумма поступивших средств", item.СуммаПоступившихСредств)
                .Assert("Наименование и адрес банка или иной кредитной организации", item.КредитнаяОрганизацияДляПечати)
            .EndTreeNode();

            return item;
        }

        public object Visit(ЦеннаяБумага item, object arg)
        {
            // A security is checked for nominal value, quantity, total value and issuer.
            BeginTreeNode("Ценная бумага")
                .Assert("Номинальная величина обязательства (руб.)", item.НоминальнаяВеличинаОбязательства)
                .Assert("Общее количество", item.ОбщееКоличество)
                .Assert("Общая стоимость (руб.)", item.ОбщаяСтоимость)
                .Assert("Лицо, выпустившее ценную бумагу", item.Эмитент)
            .EndTreeNode();

            return item;
        }

        public object Visit(УчастиеВКоммерческихОрганизацияхИФондах item, object arg)
        {
            // The organisation is visited inside this node, and Visit(КоммерческаяОрганизация)
            // writes its fields here without opening its own node.
            BeginTreeNode("Участие в коммерческих организациях и фондах")
                .Execute(() => VisitInternal("КоммерческаяОрганизация", item.КоммерческаяОрганизация))
                .Assert("Количество акций", item.КоличествоАкций)
                .Assert("Номинальная стоимость акции", item.НоминальнаяСтоимостьАкции)
                .Assert("Общая стоимость", item.ОбщаяСтоимость)
                .Assert("Основание участия", item.ОснованиеУчастия)
            .EndTreeNode();

            return item;
        }

        public object Visit(Пользование item, object arg)
        {
            // The property's own fields come from the usage visitor, run last so they follow the
            // usage fields inside the same node.
            var f = BeginTreeNode($"Пользование: {item.НаименованиеНедвижимогоИмуществаСПояснением}, категория {item.НедвижимоеИмущество.КатегорияИмущества}, площадь {item.НедвижимоеИмущество.ПлощадьДляПечати}")
                .Assert("Вид пользования", item.ВидПользования)
                .Assert("Окончание пользования", item.Конец)
                .Assert("Начало пользования", item.Начало)
                .Assert("Основание пользования", item.ОснованиеПользования)
                .Execute(() => item.НедвижимоеИмущество?.Accept(_usageVisitor, arg))
            .EndTreeNode();

            return item;
        }

        public object Visit(СрочноеОбязательство item, object arg)
        {
            // The label strings together kind, counterparty, basis, amounts and terms, so separate
            // obligations can be told apart.
            BeginTreeNode($"Срочное обязательство: {item.ВидОбязательства} {item.ПоясненияОбязательства}, {item.УточнениеСтатусаВторойСтороны}, {item.ВтораяСторонаОбязательства}, {item.ОснованиеВозникновения}, ({item.СуммаОбязательстваДляПечати}/{item.РазмерОбязательстваДляПечати}), {item.УсловиеОбязательства}")
                    .Assert("Вид обязательства", item.ВидОбязательства)

                    .Execute(() =>
                    {
                        // Only the exact value ФизЛицо selects the personal-name check. Any other
                        // value, including null, is treated as an organisation, so ИНН and ОГРН
                        // are asserted.
                        if (item.ТипВторойСтороныОбязательства == "ФизЛицо")
                            _writer.Assert("ФИО", item.ФИО);
                        else
                            _writer.Assert("ИНН", item.ИНН).Assert("ОГРН", item.ОГРН);
                    })

                    .Assert("Адрес", item.Адрес?.ДляПечати)
                    .Assert("Основание возникновения", item.ОснованиеВозникновения)
                    .Assert("Сумма основного обязательства (руб.)", item.СуммаОбязательства)
                    .Assert("Размер обязательства по состоянию на отчетную дату", item.РазмерОбязательства)
                    .Assert("Условие обязательства", item.УсловиеОбязательства)
                .EndTreeNode();

            return item;
        }

        public object Visit(ПодарокИноеНедвижимоеИмущество item, object arg)
        {
            var _ = item.ИноеНедвижимоеИмущество;
            // Gift nodes share a pattern. The recipient is asserted as a whole and then handed to
            // the usage visitor, so its fields are checked inside the same gift node. A null
            // recipient is asserted as null, and the ?. skips the detail check.
            var приобретатель = item.ПриобретательИмущества;
            var itemName = $"Подарок (Иное недвижимое имущество: {item.Наименование})";

            BeginTreeNode(itemName)
                .Assert("ОснованиеОтчуждения", item.ОснованиеОтчуждения)
                .Assert("Приобретатель имущества", приобретатель)
                .Execute(() => приобретатель?.Accept(_usageVisitor, arg))
                .EndTreeNode();

            return item;
        }

        public object Visit(ПодарокЗемельныйУчасток item, object arg)
        {
            // The land plot is dereferenced for its kind without a null check, so it must be set
            // for this gift kind.
            var участок = item.ЗемельныйУчасток;
            var приобретатель = item.ПриобретательИмущества;
            var itemName = $"Подарок (Земельный участок: {item.Наименование})";

            BeginTreeNode(itemName)
                .Assert("Основание отчуждения", item.ОснованиеОтчуждения)
                .Assert("Вид земельного участка", участок.НаименованиеНедвижимогоИмущества)
                .Assert("Приобретатель имущества", приобретатель)
                .Execute(() => приобретатель?.Accept(_usageVisitor, arg))
                .EndTreeNode();

            return item;
        }

        public object Visit(ПодарокТранспортноеСредство item, object arg)
        {
            var тс = item.ТранспортноеСредство;
            var приобретатель = item.ПриобретательИмущества;
            // The vehicle is null-checked everywhere here. A gift without one still gets a node,
            // and interpolating null gives an empty name in the label.
            var itemName = $"Подарок (Транспортное средство: {тс?.НаименованиеИМаркаТранспортногоСредстваДляПечати})";

            BeginTreeNode(itemName)
                .Assert("Описание транспортного средства", тс)
                .Execute(() => тс?.Accept(_usageVisitor, arg))
                .Assert("Основание отчуждения", item.ОснованиеОтчуждения)
                .Assert("Приобретатель имущества", приобретатель)
                .Execute(() => приобретатель?.Accept(_usageVisitor, arg))
                .EndTreeNode();

            return item;
        }

        public object Visit(ПодарокЦенныеБумаги item, object arg)
        {
            var бумаги = item.ЦенныеБумагиИлиУчастиеВКоммерческихОрганизацияхИФондах;
            var приобретатель = item.ПриобретательИмущества;
            var itemName = $"Подарок (Ценные бумаги: {item.Наименование})";

            // The chain is left open on purpose, because the type-specific asserts below must land
            // inside this gift node.
            BeginTreeNode(itemName)
                .Assert("Основание отчуждения", item.ОснованиеОтчуждения)
                .Execute(() => приобретатель?.Accept(_usageVisitor, arg))
                .Assert("Приобретатель имущества", приобретатель)
                .Assert("Описание документа", бумаги);

            // A security adds its issuer, and a participation adds the organisation name and share
            // count. A holding of any other type, or null, gets only the generic description
            // check.
            if (бумаги is ЦеннаяБумага бумага)
                _writer.Assert("Лицо, выпустившее ценную бумагу", бумага.Эмитент);

            if (бумаги is УчастиеВКоммерческихОрганизацияхИФондах участие)
                _writer
                    .Assert("Наименование организации", участие.КоммерческаяОрганизация?.Имя)
                    .Assert("Количество акций", участие.КоличествоАкций);

            // Closes the gift node only after the type-specific asserts, so they are recorded
            // inside it.
            EndTreeNode();

            return item;
        }

        public object Visit(ПодарокЦифроваяВалюта item, object arg)
        {
            var цв = item.ЦифроваяВалюта;
            var приобретатель = item.ПриобретательИмущества;
            var itemName = $"Подарок (Цифровая валюта: {item.Наименование})";

            // Both the recipient and the currency record go through the usage visitor, recipient
            // first, inside this node.
            BeginTreeNode(itemName)
                .Assert("Основание отчуждения", item.ОснованиеОтчуждения)
                .Assert("Приобретатель имущества", приобретатель)
                .Assert("Описание документа", цв)
                .Execute(() => приобретатель?.Accept(_usageVisitor, arg))
                .Execute(() => цв?.Accept(_usageVisitor, arg))
                .EndTreeNode();

            return item;
        }

        public object Visit(ПодарокЦифровыеУтилитарныеПрава item, object arg)
        {
            var цп = item.ЦифровыеУтилитарныеПрава;
            var приобретатель = item.ПриобретательИмущества;
            var itemName = $"Подарок (Цифровые утилитарные права: {item.Наименование})";

            // Same pattern as the currency gift, with the utilitarian rights record as the detail.
            BeginTreeNode(itemName)
                .Assert("Основание отчуждения", item.ОснованиеОтчуждения)
                .Assert("Приобретатель имущества", приобретатель)
                .Assert("Описание документа", цп)
                .Execute(() => приобретатель?.Accept(_usageVisitor, arg))
                .Execute(() => цп?.Accept(_usageVisitor, arg))
                .EndTreeNode();

            return item;
        }

        public object Visit(ПодарокЦифровыеФинансовыеАктивы item, object arg)
        {
            var активы = item.ЦифровыеФинансовыеАктивы;
            var приобретатель = item.ПриобретательИмущества;
            var ItemName = $"Подарок (Цифровые финансовые активы: {item.Наименование})";

            // Same pattern as the currency gift, with the digital financial assets record as the
            // detail.
            BeginTreeNode(ItemName)
                .Assert("Основание отчуждения", item.ОснованиеОтчуждения)
                .Assert("Приобретатель имущества", приобретатель)
                .Assert("Описание документа", активы)
                .Execute(() => приобретатель?.Accept(_usageVisitor, arg))
                .Execute(() => активы?.Accept(_usageVisitor, arg))
                .EndTreeNode();

            return item;
        }

        public object Visit(ПодарокЦифровыеИныеПрава item, object arg)
        {
            var права = item.ЦифровыеИныеПрава;
            var приобретатель = item.ПриобретательИмущества;
            var itemName = $"Подарок (Иные цифровые права, включающие цифровые финансовые активы: {item.Наименование})";

            // Same pattern as the currency gift, with the other digital rights record as the
            // detail.
            BeginTreeNode(itemName)
                .Assert("Основание отчуждения имущества (права)", item.ОснованиеОтчуждения)
                .Assert("Приобретатель имущества", приобретатель)
                .Assert("Описание документа", права)
                .Execute(() => приобретатель?.Accept(_usageVisitor, arg))
                .Execute(() => права?.Accept(_usageVisitor, arg))
                .EndTreeNode();

            return item;
        }

        /// <summary>
        /// A gift of unknown kind gets only the checks common to all gifts.
        /// </summary>
        public object Visit(Подарок item, object arg)
        {
            var приобретатель = item.ПриобретательИмущества;

            // Checks only the basis and the recipient, since the specific property is unknown.
            BeginTreeNode($"Подарок ({item.Наименование})")
                .Assert("Основание отчуждения", item.ОснованиеОтчуждения)
                .Assert("Приобретатель имущества", приобретатель)
                .Execute(() => приобретатель?.Accept(_usageVisitor, arg))
                .EndTreeNode();

            return item;
        }

        /// <summary>
        /// Gift recipients are checked by the usage visitor, inside the node the caller has open.
        /// </summary>
        public object Visit(ФизическоеЛицоСубъектДарения item, object arg) => item.Accept(_usageVisitor, arg);

        /// <summary>
        /// Same delegation as for physical-person recipients.
        /// </summary>
        public object Visit(ЮридическоеЛицоСубъектДарения item, object arg) => item.Accept(_usageVisitor, arg);

        public object Visit(Пакет item, object arg)
        {
            // The container node appears only if the package holds at least one declaration.
            // Because the first child is a Справка, VisitAll also updates CurrentDeclaration
            // before each declaration.
            VisitAll("Пакет справок", item.Справки);
            return item;
        }

        public object Visit(Справка item, object arg)
        {
            // The title page is captured once and read by every closure in the chain below.
            var ТитульныйЛист = item.ТитульныйЛист;
            // The node layout is the declaration, then the title page with five workplace or
            // occupation nodes and both personal-data blocks, then sections 1 to 7. The section 3,
            // 5 and 6 parents are always opened; their subsections, like sections 1, 2, 4 and 7,
            // appear only when VisitAll finds items.
            BeginTreeNode(item.DeclarationDescription())
                .BeginTreeNode("Титульный лист", ТипРаздела.ТитульныйЛист)
                    .BeginTreeNode("Место работы заявителя")
                    .Execute(() => 
                    {                        
                        // Applies only when the applicants file for themselves. If their workplace
                        // flag equals DA, the organisation name and position must be filled in.
                        if (ТитульныйЛист.ЗаполняетсяНа == ЗаполняетсяНа.НаСебя)
                        {
                            if (ТитульныйЛист.ЛичныеДанныеЗаявителя?.МестоРаботы?.Имеется == DA)
                            {
                                // AddTreeLeaf records the missing field by name, because the blank
                                // check is made here rather than by Assert.
                                if (IsNullOrWhiteSpace(ТитульныйЛист.ЛичныеДанныеЗаявителя.МестоРаботы.НазваниеОрганизации)) _writer.AddTreeLeaf("Название организации");
                                if (IsNullOrWhiteSpace(ТитульныйЛист.ЛичныеДанныеЗаявителя.МестоРаботы.Должность)) _writer.AddTreeLeaf("Должность");
                            }
                        }
                    })
                    .EndTreeNode()
                    .BeginTreeNode("Род занятий заявителя")
                    .Execute(() => 
                    {
                        if (ТитульныйЛист.ЗаполняетсяНа == ЗаполняетсяНа.НаСебя)
                        {
                            // Occupation is the alternative to a workplace. It is required when
                            // the flag is anything other than DA, including when МестоРаботы is
                            // null. Example: a flag of null with a blank РодЗанятий adds one leaf.
                            if (ТитульныйЛист.ЛичныеДанныеЗаявителя.МестоРаботы?.Имеется != DA)
                            {
                                if (IsNullOrWhiteSpace(ТитульныйЛист.ЛичныеДанныеЗаявителя?.МестоРаботы?.РодЗанятий)) _writer.AddTreeLeaf("Род занятий");
                            }
                        }
                    })
                    .EndTreeNode()
                    .BeginTreeNode("Должность, на замещение которой претендует гражданин")
                    .Execute(() => 
                    {
                        // The sought position is checked only for this exact submission basis, and
                        // it is read from the applicant's workplace.
                        if (ТитульныйЛист.ОснованиеПодачиСправки == "ВРамкахРассмотренияКандидатаНаГосударственнуюДолжность")
                        {
                            if (IsNullOrWhiteSpace(ТитульныйЛист.ЛичныеДанныеЗаявителя.МестоРаботы?.ДолжностьПретендуемая)) _writer.AddTreeLeaf("Претендуемая должность");
                        }
                    })
                    .EndTreeNode()
                    .BeginTreeNode("Место работы")
                    .Execute(() =>
                    {
                        // The next two nodes mirror the applicant checks for declarations filed on
                        // someone else, reading ЛичныеДанные instead.
                        if (ТитульныйЛист.ЗаполняетсяНа != ЗаполняетсяНа.НаСебя)
                        {
                            if (ТитульныйЛист.ЛичныеДанные?.МестоРаботы?.Имеется == DA)
                            {
                                if (IsNullOrWhiteSpace(ТитульныйЛист.ЛичныеДанные.МестоРаботы.НазваниеОрганизации)) _writer.AddTreeLeaf("Название организации");
                                if (IsNullOrWhiteSpace(ТитульныйЛист.ЛичныеДанные.МестоРаботы.Должность)) _writer.AddTreeLeaf("Должность");
                            }
                        }

                    })
                    .EndTreeNode()
                    .BeginTreeNode("Род занятий")
                    .Execute(() => 
                    {
                        if (ТитульныйЛист.ЗаполняетсяНа != ЗаполняетсяНа.НаСебя)
                        {
                            // As for the applicant, occupation is required whenever the workplace
                            // flag is not DA.
                            if (ТитульныйЛист.ЛичныеДанные?.МестоРаботы?.Имеется != DA)
                            {
                                if (IsNullOrWhiteSpace(ТитульныйЛист.ЛичныеДанные?.МестоРаботы?.РодЗанятий)) _writer.AddTreeLeaf("Род занятий");
                            }
                        }
                    })
                    .EndTreeNode()
                    .Execute(() => VisitInternal("ЛичныеДанные", ТитульныйЛист.ЛичныеДанные))
                    .Execute(() => VisitInternal("ЛичныеДанныеЗаявителя", ТитульныйЛист.ЛичныеДанныеЗаявителя))
                .EndTreeNode()
                .Execute(() => VisitAll("Раздел 1. Сведения о доходах", item.Доходы, ТипРаздела.Доходы))
                .Execute(() => VisitAll("Раздел 2. Сведения о расходах", item.Расходы, ТипРаздела.Расходы))
                .BeginTreeNode("Раздел 3. Сведения об имуществе")
                    .Execute(() => VisitAll("3.1. Недвижимое имущество", item.Недвижимость, ТипРаздела.НедвижимоеИмущество))
                    .Execute(() => VisitAll("3.2. Транспортные средства", item.ТранспортныеСредства, ТипРаздела.ТранспортныеСредства))
                    .Execute(() => VisitAll("3.3. Цифровые финансовые активы, цифровые права, включающие одновременно цифровые финансовые активы и иные права", item.ЦифровыеАктивы, ТипРаздела.Цифровые_финансовые_активы_цифровые_права))
                    .Execute(() => VisitAll("3.4. Утилитарные цифровые права", item.ЦифровыеУтилитарныеПрава, ТипРаздела.Утилитарные_цифровые_права))
                    .Execute(() => VisitAll("3.5. Цифровая валюта", item.ЦифроваяВалюта, ТипРаздела.Цифровая_валюта))
                .EndTreeNode()
                .Execute(() => VisitAll("Раздел 4. Сведения о счетах в банках и иных кредитных организациях", item.Счета, ТипРаздела.СведенияОСчетахВБанкахИИныхКредитныхОрганизациях))
                .BeginTreeNode("Раздел 5. Сведения о ценных бумагах")
                    .Execute(() => VisitAll("5.1. Акции и иное участие в коммерческих организациях и фондах", item.Акции, ТипРаздела.АкцииИИноеУчастиеВКоммерческихОрганизацияхИФондах))
                    .Execute(() => VisitAll("5.2. Иные ценные бумаги", item.ЦенныеБумаги, ТипРаздела.ИныеЦенныеБумаги))
                .EndTreeNode()
                .BeginTreeNode("Раздел 6. Сведения об обязательствах имущественного характера")
                    .Execute(() => VisitAll("6.1. Объекты недвижимого имущества, находящиеся в пользовании", item.Пользование, ТипРаздела.ОбъектыНедвижимогоИмуществаНаходящиесяВПользовании))
                    .Execute(() => VisitAll("6.2. Срочные обязательства финансового характера", item.СрочныеОбязательства, ТипРаздела.СрочныеОбязательстваФинансовогоХарактера))
                .EndTreeNode()
                .Execute(() => VisitAll("Раздел 7. Безвозмездные сделки", item.Подарки, ТипРаздела.Подарки))

            .EndTreeNode();

            return item;
        }

        public object Visit(Адрес item, object arg)
        {
            // Addresses add nothing on their own. Entities that need one assert its ДляПечати text
            // instead.
            return item;
        }

        public object Visit(КЛАДР item, object arg)
        {
            // Returns without opening a node.
            return item;
        }

        public object Visit(КоммерческаяОрганизация item, object arg)
        {
            // Writes into the caller's open node. Within
            // Visit(УчастиеВКоммерческихОрганизацияхИФондах), that is the participation node.
            _writer
                .Assert("Уставной капитал (руб.)", item.УставнойКапитал)
                .Assert("Наименование организации", item.Имя)
                .Assert("Местонахождение организации", item.ЮридическийАдрес?.ДляПечати);

            return item;
        }

        public object Visit(ЮридическоеЛицо item, object arg)
        {
            // The legal address goes through VisitInternal, which skips nulls.
            BeginTreeNode("Юридическое лицо")
                .Execute(() => VisitInternal("ЮридическийАдрес", item.ЮридическийАдрес))
            .EndTreeNode();

            return item;
        }

        public object Visit(ФизическоеЛицо item, object arg)
        {
            // Opens and closes a node with no checks of its own.
            BeginTreeNode("Физическое лицо")
            .EndTreeNode();

            return item;
        }

        public object Visit(Приложение item, object arg)
        {
            // Opens and closes a node with no checks of its own.
            BeginTreeNode("Приложение")
            .EndTreeNode();

            return item;
        }

        /// <summary>
        /// Base types, sections, containers and reviews below are never reached through Accept and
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
        /// Dispatches a child back through Accept to its matching Visit overload, passing a null
        /// argument. A null child adds nothing.
        /// </summary>
        internal void VisitInternal(string containerName, EntityModel child, XsbOptions options = XsbOptions.None)
        {
            if (child == null)
                return;

            child.Accept(this, null);
        }

        /// <summary>
        /// Thin wrappers that return the writer, so the fluent chains in the Visit overloads can
        /// continue or close from here.
        /// </summary>
        private TreeWriter BeginTreeNode(string source, ТипРаздела sectionType = ТипРаздела.НеЗадан)
        {
            return _writer.BeginTreeNode(source, sectionType);
        }

        private TreeWriter EndTreeNode()
        {
            return _writer.EndTreeNode();
        }

        /// <summary>
        /// Opens a container node for a non-empty collection and visits each element inside it, in
        /// order.
        /// </summary>
        private void VisitAll(string containerName, IEnumerable<EntityModel> children, ТипРаздела sectionType = ТипРаздела.НеЗадан)
        {
            // The collection is copied to a list once, so the emptiness check and the loop
            // enumerate the source only a single time.
            var childrenList = children.ToList();

            // An empty collection returns before any node is opened, so empty sections leave no
            // container behind.
            if (!childrenList.Any()) return;

            // Only the first element is tested, so a collection whose first item is a Справка is
            // treated as a package for every index.
            bool многоту = childrenList[0] is Справка;

            BeginTreeNode(containerName, sectionType);

            for (int i = 0; i < childrenList.Count; i++)
            {
                // Set before Accept, so code reached while visiting declaration i sees index i.
                if (многоту)
                    CurrentDeclaration = i;

                childrenList[i].Accept(this, null);
            }

            EndTreeNode();
        }

        private void AssertAll(EntityModel item)
        {
            // Hands the entity to the usage visitor. A null entity adds nothing.
            item?.Accept(_usageVisitor, null);
        }
        private static bool IsNullOrWhiteSpace(string value)
        {
            // Example: null, "" and "  " all give true, and " x " gives false because Trim leaves
            // "x".
            return value == null || value.Trim().Length == 0;
        }

        public TreeElement getFieldsValidationTree()
        {
            // Meant to be called after traversal. The writer's DeleteUnusedNodes runs before its
            // root element is returned.
            _writer.DeleteUnusedNodes();

            return _writer.RootElement;
        }
    }
}
