/*
 * Declares the visitor half of double dispatch over the declaration model: IModelNode.Accept
 * receives an implementation of this interface together with an argument, and the implementer
 * supplies one Visit overload per node type, each computing a TResult from that node and the
 * argument. TArg and TResult are fixed when a class implements the interface, though one class may
 * implement it for several pairs. Adding an overload here forces every implementing class to add a
 * matching method before it compiles.
 */
namespace Norrivio.Xsb.Model
{
    /// <summary>
    /// Посетитель узлов модели декларации
    /// </summary>
    /// <typeparam name="TArg">Тип аргумента передаваемый посетителю</typeparam>
    /// <typeparam name="TResult">Тип результата возвращаемый посетителем</typeparam>
    public interface IModelNodeVisitor<TArg, TResult>
    {
        #region Methods (109)

        // Public Methods (109) 

        TResult Visit(Пакет node, TArg arg);

        /// <summary>
        /// Справка sits beside Пакет and the Справка...CollectionObj overloads further down, so one
        /// implementing class can handle Пакет, Справка and the collection objects together.
        /// </summary>
        TResult Visit(Справка node, TArg arg);

        /// <summary>
        /// C# picks among these overloads by the compile-time type of the argument, so a node held
        /// in a BaseModel or EntityModel variable reaches these general overloads even when its
        /// runtime type has an overload of its own further down.
        /// </summary>
        TResult Visit(BaseModel node, TArg arg);

        TResult Visit(EntityModel node, TArg arg);

        /// <summary>
        /// Рецензия and КомментарийРецензии here and Рецензии at the end are separate methods;
        /// whether visiting one calls into the others is up to the implementer.
        /// </summary>
        TResult Visit(КомментарийРецензии node, TArg arg);

        TResult Visit(Рецензия node, TArg arg);

        TResult Visit(ЦеннаяБумага node, TArg arg);

        TResult Visit(Счет node, TArg arg);

        TResult Visit(СрочноеОбязательство node, TArg arg);

        TResult Visit(Адрес node, TArg arg);

        /// <summary>
        /// КЛАДР has its own overload next to Адрес; whether visiting an Адрес also visits a КЛАДР
        /// is decided by the implementer, not by this interface.
        /// </summary>
        TResult Visit(КЛАДР node, TArg arg);

        TResult Visit(Расход node, TArg arg);

        TResult Visit(РасходНаПриобретениеЦифровойВалюты node, TArg arg);

        TResult Visit(ЦифроваяВалюта node, TArg arg);

        TResult Visit(ИсточникСредств node, TArg arg);

        TResult Visit(РасходНаПриобретениеЦифровогоФинансовогоАктива node, TArg arg);

        TResult Visit(ЦифровыеФинансовыеАктивы node, TArg arg);

        TResult Visit(ЦифровыеАктивы node, TArg arg);

        TResult Visit(ЦифровыеПрава node, TArg arg);

        TResult Visit(ЦифровыеУтилитарныеПрава node, TArg arg);

        TResult Visit(ЦифровыеИныеПрава node, TArg arg);

        TResult Visit(РасходНаПриобретениеЦенныхБумаг node, TArg arg);

        TResult Visit(РасходНаПриобретениеТранспортногоСредства node, TArg arg);

        TResult Visit(ТранспортноеСредство node, TArg arg);

        /// <summary>
        /// Имущество, НедвижимоеИмущество and ЖилойДомИлиДача each have an overload beside the more
        /// specific property types that follow; an implementer wanting shared handling must forward
        /// between overloads itself, since the interface declares no fallback.
        /// </summary>
        TResult Visit(Имущество node, TArg arg);

        TResult Visit(НедвижимоеИмущество node, TArg arg);

        TResult Visit(Квартира node, TArg arg);

        TResult Visit(ИноеНедвижимоеИмущество node, TArg arg);

        TResult Visit(ЗемельныйУчасток node, TArg arg);

        TResult Visit(ЖилойДомИлиДача node, TArg arg);

        TResult Visit(ЖилойДом node, TArg arg);

        TResult Visit(ДачныйДом node, TArg arg);

        TResult Visit(Дача node, TArg arg);

        TResult Visit(Гараж node, TArg arg);

        TResult Visit(РасходНаПриобретениеИногоНедвижимогоИмущества node, TArg arg);

        TResult Visit(РасходНаПриобретениеЗемельногоУчастка node, TArg arg);

        TResult Visit(Приложение node, TArg arg);

        TResult Visit(Пользование node, TArg arg);

        TResult Visit(Подарок node, TArg arg);

        /// <summary>
        /// СубъектПрава, ЮридическоеЛицо and ФизическоеЛицо each come with a separate
        /// СубъектДарения overload, so a visitor treating both alike still needs two methods per
        /// kind.
        /// </summary>
        TResult Visit(СубъектПрава node, TArg arg);

        TResult Visit(ЮридическоеЛицоСубъектДарения node, TArg arg);

        TResult Visit(ЮридическоеЛицо node, TArg arg);

        TResult Visit(ФизическоеЛицоСубъектДарения node, TArg arg);

        TResult Visit(ФизическоеЛицо node, TArg arg);

        TResult Visit(ЛичныеДанные node, TArg arg);

        /// <summary>
        /// Документ and the four document types below are separate overloads; which one runs
        /// follows the compile-time type at the call site.
        /// </summary>
        TResult Visit(Документ node, TArg arg);

        TResult Visit(СвидетельствоОРождении node, TArg arg);

        TResult Visit(Паспорт node, TArg arg);

        TResult Visit(ИностранныйДокумент node, TArg arg);

        TResult Visit(ДругойДокумент node, TArg arg);

        TResult Visit(МестоРаботы node, TArg arg);

        TResult Visit(КредитнаяОрганизация node, TArg arg);

        TResult Visit(КоммерческаяОрганизация node, TArg arg);

        TResult Visit(ПодарокЦифровыеФинансовыеАктивы node, TArg arg);

        TResult Visit(ПодарокЦифровыеУтилитарныеПрава node, TArg arg);

        TResult Visit(ПодарокЦифровыеИныеПрава node, TArg arg);

        TResult Visit(ПодарокЦифроваяВалюта node, TArg arg);

        TResult Visit(ПодарокЦенныеБумаги node, TArg arg);

        TResult Visit(ПодарокТранспортноеСредство node, TArg arg);

        TResult Visit(ПодарокИноеНедвижимоеИмущество node, TArg arg);

        TResult Visit(ПодарокЗемельныйУчасток node, TArg arg);

        TResult Visit(УчастиеВКоммерческихОрганизацияхИФондах node, TArg arg);

        TResult Visit(ИсточникСредствБазовый node, TArg arg);

        TResult Visit(Собственность node, TArg arg);

        TResult Visit(ИнаяСобственность node, TArg arg);

        /// <summary>
        /// The 34 income overloads from Доход through ДоходПолученныйВПорядкеДарения must each be
        /// implemented, even if an implementer handles most of them the same way.
        /// </summary>
        TResult Visit(Доход node, TArg arg);

        TResult Visit(ДоходОсновнойБазовый node, TArg arg);

        TResult Visit(ДоходПоОсновномуМестуРаботы node, TArg arg);

        TResult Visit(ДоходОтЦенныхБумагИДолейУчастияВКоммерческихОрганизациях node, TArg arg);

        TResult Visit(ДоходОтПедагогическойИНаучнойДеятельности node, TArg arg);

        TResult Visit(ДоходОтИнойТворческойДеятельности node, TArg arg);

        TResult Visit(ДоходОтВкладовВБанкахИИныхКредитныхОрганизациях node, TArg arg);

        TResult Visit(ДоходИной node, TArg arg);

        TResult Visit(ДоходИнойПрочее node, TArg arg);

        TResult Visit(ДоходИнойБазовый node, TArg arg);

        TResult Visit(ДоходСвязанныйСНедвижимостью node, TArg arg);

        TResult Visit(ДоходПолученныйОтСдачиНедвижимогоИмуществаВАренду node, TArg arg);

        TResult Visit(ДоходПолученныйОтСдачиКвартирыВАренду node, TArg arg);

        TResult Visit(ДоходПолученныйОтПродажиКвартиры node, TArg arg);

        TResult Visit(ДоходПолученныйОтПродажиИногоНедвижимогоИмущества node, TArg arg);

        TResult Visit(ДоходПолученныйОтПродажиЗемельногоУчастка node, TArg arg);

        TResult Visit(ДоходПолученныйОтПродажиЖилогоДомаСУчастком node, TArg arg);

        TResult Visit(ДоходПолученныйОтПродажиЖилогоДома node, TArg arg);

        TResult Visit(ДоходПолученныйОтПродажиГаража node, TArg arg);

        TResult Visit(ДоходПолученныйОтФизическогоЛицаИной node, TArg arg);

        TResult Visit(ДоходПолученныйОтСдачиТранспортногоСредстваВАренду node, TArg arg);

        TResult Visit(ДоходПолученныйОтСдачиИмуществаВАренду node, TArg arg);

        TResult Visit(ДоходПолученныйОтПродажиЦифровыхФинансовыхАктивовЦифровыхПрав node, TArg arg);

        TResult Visit(ДоходПолученныйОтПродажиЦифровыхФинансовыхАктивов node, TArg arg);

        TResult Visit(ДоходПолученныйОтПродажиЦифровыхПрав node, TArg arg);

        TResult Visit(ДоходПолученныйОтПродажиЦифровойВалюты node, TArg arg);

        TResult Visit(ДоходПолученныйОтПродажиЦенныхБумаг node, TArg arg);

        TResult Visit(ДоходПолученныйОтПродажиУтилитарныхЦифровыхПрав node, TArg arg);

        TResult Visit(ДоходПолученныйОтПродажиТранспортногоСредства node, TArg arg);

        TResult Visit(ДоходПолученныйОтПродажиИногоИмущества node, TArg arg);

        TResult Visit(ДоходПолученныйОтПродажиИмущества node, TArg arg);

        TResult Visit(ДоходПолученныйОтПродажиДолиВУставномКапитале node, TArg arg);

        TResult Visit(ДоходПолученныйВПорядкеНаследования node, TArg arg);

        TResult Visit(ДоходПолученныйВПорядкеДарения node, TArg arg);

        /// <summary>
        /// From here the overloads take section-level types rather than single entries, so one
        /// visitor walking a declaration receives both kinds through this interface.
        /// </summary>
        TResult Visit(SectionCollectionObjExtender node, TArg arg);

        TResult Visit(BaseSection node, TArg arg);

        TResult Visit(СекцияТитульныйЛист node, TArg arg);

        /// <summary>
        /// One overload per Справка...CollectionObj type (Доходы, Недвижимость, Подарки, Расходы,
        /// Счета, ТранспортныеСредства); adding another such collection means adding an overload
        /// here and in every implementer.
        /// </summary>
        TResult Visit(СправкаДоходыCollectionObj node, TArg arg);

        TResult Visit(СправкаНедвижимостьCollectionObj node, TArg arg);

        TResult Visit(СправкаПодаркиCollectionObj node, TArg arg);

        TResult Visit(СправкаРасходыCollectionObj node, TArg arg);

        TResult Visit(СправкаСчетаCollectionObj node, TArg arg);

        TResult Visit(СправкаТранспортныеСредстваCollectionObj node, TArg arg);

        TResult Visit(Рецензии node, TArg arg);

        #endregion Methods 
    }
}
