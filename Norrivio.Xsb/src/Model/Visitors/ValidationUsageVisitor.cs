/*
 * Walks the items of a declaration model and, for each item type that has fields to check, passes
 * labelled field values to a TreeWriter through chained Assert calls. Types with nothing to check,
 * such as Гараж, Дача and ЗемельныйУчасток, pass through untouched. A nested
 * КоммерческаяОрганизация is not checked here. It is handed back to the owning ValidationVisitor
 * through the writer's Execute, so the parent and this visitor work through the same writer. Every
 * Visit returns the item it was given and ignores its argument.
 */
using Norrivio.Xsb.Internal;

namespace Norrivio.Xsb.Model.Visitors
{
    /// <summary>
    /// Класс проверки использования полей
    /// </summary>
    internal class ValidationUsageVisitor : BaseVisitor<object, object>
    {
        /// <summary>
        /// Owning visitor, used only to route a nested commercial organization back through its
        /// VisitInternal.
        /// </summary>
        private readonly ValidationVisitor _parent;
        /// <summary>
        /// Receives every Assert and Execute call made by this visitor.
        /// </summary>
        private readonly TreeWriter _writer;

        /// <summary>
        /// Both references are stored as given, with no null check, so a null writer fails only at
        /// the first Visit that calls it.
        /// </summary>
        public ValidationUsageVisitor(ValidationVisitor parent, TreeWriter writer)
        {
            _parent = parent;
            _writer = writer;
        }

        /// <summary>
        /// Гараж
        /// </summary>
        public override object Visit(Гараж item, object arg)
        {
            // Nothing is checked for Гараж. The item is returned unchanged, as in the other empty
            // overrides below.
            return item;
        }

        /// <summary>
        /// Дача
        /// </summary>
        public override object Visit(Дача item, object arg)
        {
            return item;
        }

        /// <summary>
        /// Дачный дом
        /// </summary>
        public override object Visit(ДачныйДом item, object arg)
        {
            return item;
        }

        /// <summary>
        /// Жилой дом
        /// </summary>
        public override object Visit(ЖилойДом item, object arg)
        {
            return item;
        }

        /// <summary>
        /// Жилой дом или дача
        /// </summary>
        public override object Visit(ЖилойДомИлиДача item, object arg)
        {
            return item;
        }

        /// <summary>
        /// Земельный участок
        /// </summary>
        public override object Visit(ЗемельныйУчасток item, object arg)
        {
            return item;
        }

        /// <summary>
        /// Квартира
        /// </summary>
        public override object Visit(Квартира item, object arg)
        {
            // The null-conditional access means a missing МестонахождениеИмущества gives Assert a
            // null value instead of throwing before the call.
            _writer
                .Assert("Местонахождение имущества", item.МестонахождениеИмущества?.ДляПечати)
                .Assert("Площадь (кв.м)", item.Площадь);
            return item;
        }

        /// <summary>
        /// Иное недвижимое имущество
        /// </summary>
        public override object Visit(ИноеНедвижимоеИмущество item, object arg)
        {
            // Checks the same pair as Квартира, but labels the area only "Площадь", without the
            // unit.
            _writer
                .Assert("Местонахождение имущества", item.МестонахождениеИмущества?.ДляПечати)
                .Assert("Площадь", item.Площадь);
            return item;
        }

        /// <summary>
        /// Транспортное средство
        /// </summary>
        public override object Visit(ТранспортноеСредство item, object arg)
        {
            // The label "Год изготовления" is paired with ГодВыпуска. The cast to decimal? selects
            // the Assert overload for that type.
            _writer
                .Assert("Модель транспортного средства", item.МодельТранспортногоСредства)
                .Assert("Марка транспортного средства", item.МаркаТранспортногоСредства)
                .Assert("Год изготовления", (decimal?)item.ГодВыпуска);
            return item;
        }

        /// <summary>
        /// Коммерческая организация
        /// </summary>
        public override object Visit(КоммерческаяОрганизация item, object arg)
        {
            return item;
        }

        /// <summary>
        /// Участие в коммерческих организациях и фондах
        /// </summary>
        public override object Visit(УчастиеВКоммерческихОрганизацияхИФондах item, object arg)
        {
            // The nested organization is wrapped in a lambda and handed to Execute, so it is
            // visited only when the writer runs that lambda. The parent's VisitInternal then
            // receives the name "КоммерческаяОрганизация" together with the nested value.
            _writer
                .Execute(() => _parent.VisitInternal("КоммерческаяОрганизация", item.КоммерческаяОрганизация));
            return item;
        }

        /// <summary>
        /// Ценная бумага
        /// </summary>
        public override object Visit(ЦеннаяБумага item, object arg)
        {
            // Quantity and issuer are the only fields checked for ЦеннаяБумага.
            _writer
               .Assert("Общее количество", item.ОбщееКоличество)
               .Assert("Лицо, выпустившее ценную бумагу", item.Эмитент);
            return item;
        }

        /// <summary>
        /// Физическое лицо
        /// </summary>
        public override object Visit(ФизическоеЛицоСубъектДарения item, object arg)
        {
            // Both dates are turned into text with the sortable "s" format before they reach
            // Assert. A null date stays null through the null-conditional call, as does a missing
            // АдресРегистрации. The eight checks run in the order of the chain.
            _writer
               .Assert("ФИО", item.ФИО)
               .Assert("Дата рождения", item.ДатаРождения?.ToString("s"))
               .Assert("Документ физ. лица", item.ТипДокумента)
               .Assert("Серия", item.Серия)
               .Assert("Номер", item.Номер)
               .Assert("Дата выдачи", item.ДатаВыдачи?.ToString("s"))
               .Assert("Кем выдан", item.КемВыдан)
               .Assert("Адрес регистрации", item.АдресРегистрации?.ДляПечати);
            return item;
        }

        /// <summary>
        /// Юридическое лицо
        /// </summary>
        public override object Visit(ЮридическоеЛицоСубъектДарения item, object arg)
        {
            // For a legal entity, only the name, ИНН and ОГРН are checked.
            _writer
               .Assert("Наименование юр. лица", item.ЮрЛицо)
               .Assert("ИНН", item.ИНН)
               .Assert("ОГРН", item.ОГРН);
            return item;
        }

        /// <summary>
        /// Цифровые финансовые активы
        /// </summary>
        public override object Visit(ЦифровыеФинансовыеАктивы item, object arg)
        {
            // ЦифровыеФинансовыеАктивы and ЦифровыеИныеПрава check the same four properties. Only
            // the label of the first one differs.
            _writer
                .Assert("Наименование цифрового финансового актива", item.НаименованиеЦифровогоАктива)
                .Assert("Дата отчуждения", item.ДатаОтчуждения)
                .Assert("Наименование оператора информационной системы", item.НаименованиеОператора)
                .Assert("Страна регистрации оператора", item.СтранаРегистрации);
            return item;
        }

        /// <summary>
        /// Цифровые иные права
        /// </summary>
        public override object Visit(ЦифровыеИныеПрава item, object arg)
        {
            _writer
                .Assert("Наименование цифрового права", item.НаименованиеЦифровогоАктива)
                .Assert("Дата отчуждения", item.ДатаОтчуждения)
                .Assert("Наименование оператора информационной системы", item.НаименованиеОператора)
                .Assert("Страна регистрации оператора", item.СтранаРегистрации);
            return item;
        }

        /// <summary>
        /// Цифровые утилитарные права
        /// </summary>
        public override object Visit(ЦифровыеУтилитарныеПрава item, object arg)
        {
            // Unlike the other digital assets, this checks the operator's ИНН and ОГРН instead of
            // its country of registration. The operator is labelled as an investment platform
            // operator.
            _writer
                .Assert("Уникальное условное обозначение", item.УникальноеУсловноеОбозначение)
                .Assert("Дата отчуждения", item.ДатаОтчуждения)
                .Assert("Наименование оператора инвестиционной платформы", item.НаименованиеОператора)
                .Assert("ИНН оператора", item.ИННОператора)
                .Assert("ОГРН оператора", item.ОГРНОператора);
            return item;
        }

        /// <summary>
        /// Цифровая валюта
        /// </summary>
        public override object Visit(ЦифроваяВалюта item, object arg)
        {
            // Only the currency name and ДатаОтчуждения are checked; no operator fields are
            // asserted.
            _writer
                .Assert("Наименование цифровой валюты", item.НаименованиеЦифровойВалюты)
                .Assert("Дата отчуждения", item.ДатаОтчуждения);
            return item;
        }
    }
}
