/*
 * Gives every model node type a Visit method that casts the node to a chosen base type and hands
 * it to a protected VisitInternal overload. The VisitInternal overloads form chains that step up
 * to the EntityModel overload, which throws NotSupportedException. A derived visitor overrides the
 * VisitInternal overload for a family, such as Доход or НедвижимоеИмущество, and so handles all of
 * that family's types at once. It can still override any single Visit method for one type. The
 * three review types throw straight from Visit and never reach VisitInternal.
 */
using System;

namespace Norrivio.Xsb.Model.Visitors
{
    /// <summary>
    /// TArg is the extra value passed with each node and TResult is what a visit returns. Nothing
    /// in this class uses either, so derived visitors choose their meaning.
    /// </summary>
    public abstract class BaseVisitor<TArg, TResult> : IModelNodeVisitor<TArg, TResult>
    {
        /// <summary>
        /// The cast in each Visit fixes which VisitInternal overload is called at compile time.
        /// Changing a cast moves that node type into another handling family.
        /// </summary>
        public virtual TResult Visit(ЛичныеДанные item, TArg arg)
        {
            return VisitInternal((EntityModel)item, arg);
        }

        public virtual TResult Visit(МестоРаботы item, TArg arg)
        {
            return VisitInternal((EntityModel)item, arg);
        }

        /// <summary>
        /// The four document types share the Документ overload, which then falls through to
        /// EntityModel.
        /// </summary>
        public virtual TResult Visit(Паспорт item, TArg arg)
        {
            return VisitInternal((Документ)item, arg);
        }

        public virtual TResult Visit(ДругойДокумент item, TArg arg)
        {
            return VisitInternal((Документ)item, arg);
        }

        public virtual TResult Visit(ИностранныйДокумент item, TArg arg)
        {
            return VisitInternal((Документ)item, arg);
        }

        public virtual TResult Visit(СвидетельствоОРождении item, TArg arg)
        {
            return VisitInternal((Документ)item, arg);
        }

        /// <summary>
        /// Most income types go to the general Доход overload. Income tied to real estate goes
        /// through ДоходСвязанныйСНедвижимостью first, so overriding that one overload catches only
        /// those types.
        /// </summary>
        public virtual TResult Visit(ДоходИной item, TArg arg)
        {
            return VisitInternal((Доход)item, arg);
        }

        public virtual TResult Visit(ДоходИнойПрочее item, TArg arg)
        {
            return VisitInternal((Доход)item, arg);
        }

        public virtual TResult Visit(ДоходОтВкладовВБанкахИИныхКредитныхОрганизациях item, TArg arg)
        {
            return VisitInternal((Доход)item, arg);
        }

        public virtual TResult Visit(ДоходОтИнойТворческойДеятельности item, TArg arg)
        {
            return VisitInternal((Доход)item, arg);
        }

        public virtual TResult Visit(ДоходОтПедагогическойИНаучнойДеятельности item, TArg arg)
        {
            return VisitInternal((Доход)item, arg);
        }

        public virtual TResult Visit(ДоходОтЦенныхБумагИДолейУчастияВКоммерческихОрганизациях item, TArg arg)
        {
            return VisitInternal((Доход)item, arg);
        }

        public virtual TResult Visit(ДоходПолученныйВПорядкеДарения item, TArg arg)
        {
            return VisitInternal((Доход)item, arg);
        }

        public virtual TResult Visit(ДоходПолученныйВПорядкеНаследования item, TArg arg)
        {
            return VisitInternal((Доход)item, arg);
        }

        public virtual TResult Visit(ДоходПолученныйОтФизическогоЛицаИной item, TArg arg)
        {
            return VisitInternal((Доход)item, arg);
        }

        public virtual TResult Visit(ДоходПолученныйОтСдачиИмуществаВАренду item, TArg arg)
        {
            return VisitInternal((Доход)item, arg);
        }

        /// <summary>
        /// The apartment rental case goes to ДоходСвязанныйСНедвижимостью and then on to Доход. For
        /// example, a visitor that overrides only VisitInternal(Доход) still handles it, one step
        /// later.
        /// </summary>
        public virtual TResult Visit(ДоходПолученныйОтСдачиКвартирыВАренду item, TArg arg)
        {
            return VisitInternal((ДоходСвязанныйСНедвижимостью)item, arg);
        }

        public virtual TResult Visit(ДоходПолученныйОтСдачиНедвижимогоИмуществаВАренду item, TArg arg)
        {
            return VisitInternal((ДоходСвязанныйСНедвижимостью)item, arg);
        }

        /// <summary>
        /// Vehicle rental income is cast straight to Доход, so it skips the real-estate income
        /// overload, unlike the apartment and real-estate rental cases just above.
        /// </summary>
        public virtual TResult Visit(ДоходПолученныйОтСдачиТранспортногоСредстваВАренду item, TArg arg)
        {
            return VisitInternal((Доход)item, arg);
        }

        public virtual TResult Visit(ДоходПолученныйОтПродажиГаража item, TArg arg)
        {
            return VisitInternal((ДоходСвязанныйСНедвижимостью)item, arg);
        }

        public virtual TResult Visit(ДоходПолученныйОтПродажиДолиВУставномКапитале item, TArg arg)
        {
            return VisitInternal((Доход)item, arg);
        }

        public virtual TResult Visit(ДоходПолученныйОтПродажиЖилогоДома item, TArg arg)
        {
            return VisitInternal((ДоходСвязанныйСНедвижимостью)item, arg);
        }

        public virtual TResult Visit(ДоходПолученныйОтПродажиЖилогоДомаСУчастком item, TArg arg)
        {
            return VisitInternal((ДоходСвязанныйСНедвижимостью)item, arg);
        }

        public virtual TResult Visit(ДоходПолученныйОтПродажиЗемельногоУчастка item, TArg arg)
        {
            return VisitInternal((ДоходСвязанныйСНедвижимостью)item, arg);
        }

        public virtual TResult Visit(ДоходПолученныйОтПродажиИногоИмущества item, TArg arg)
        {
            return VisitInternal((Доход)item, arg);
        }

        public virtual TResult Visit(ДоходПолученныйОтПродажиИногоНедвижимогоИмущества item, TArg arg)
        {
            return VisitInternal((ДоходСвязанныйСНедвижимостью)item, arg);
        }

        public virtual TResult Visit(ДоходПолученныйОтПродажиКвартиры item, TArg arg)
        {
            return VisitInternal((ДоходСвязанныйСНедвижимостью)item, arg);
        }

        public virtual TResult Visit(ДоходПолученныйОтПродажиТранспортногоСредства item, TArg arg)
        {
            return VisitInternal((Доход)item, arg);
        }

        public virtual TResult Visit(ДоходПолученныйОтПродажиЦенныхБумаг item, TArg arg)
        {
            return VisitInternal((Доход)item, arg);
        }

        public virtual TResult Visit(ДоходПолученныйОтПродажиИмущества item, TArg arg)
        {
            return VisitInternal((Доход)item, arg);
        }

        public virtual TResult Visit(ДоходПоОсновномуМестуРаботы item, TArg arg)
        {
            return VisitInternal((Доход)item, arg);
        }

        public virtual TResult Visit(ДоходПолученныйОтПродажиЦифровыхФинансовыхАктивовЦифровыхПрав item, TArg arg)
        {
            return VisitInternal((Доход)item, arg);
        }

        public virtual TResult Visit(ДоходПолученныйОтПродажиЦифровыхФинансовыхАктивов item, TArg arg)
        {
            return VisitInternal((Доход)item, arg);
        }

        public virtual TResult Visit(ДоходПолученныйОтПродажиЦифровыхПрав item, TArg arg)
        {
            return VisitInternal((Доход)item, arg);
        }

        public virtual TResult Visit(ДоходПолученныйОтПродажиУтилитарныхЦифровыхПрав item, TArg arg)
        {
            return VisitInternal((Доход)item, arg);
        }

        public virtual TResult Visit(ДоходПолученныйОтПродажиЦифровойВалюты item, TArg arg)
        {
            return VisitInternal((Доход)item, arg);
        }

        /// <summary>
        /// Both funding-source types go straight to the EntityModel overload, so a visitor must
        /// override their Visit methods or the EntityModel overload to handle them.
        /// </summary>
        public virtual TResult Visit(ИсточникСредствБазовый item, TArg arg)
        {
            return VisitInternal((EntityModel)item, arg);
        }

        public virtual TResult Visit(ИсточникСредств item, TArg arg)
        {
            return VisitInternal((EntityModel)item, arg);
        }

        /// <summary>
        /// Every expense subtype is cast to Расход, so overriding VisitInternal(Расход) covers all
        /// six of them and the base Расход type too.
        /// </summary>
        public virtual TResult Visit(РасходНаПриобретениеЦенныхБумаг item, TArg arg)
        {
            return VisitInternal((Расход)item, arg);
        }

        public virtual TResult Visit(РасходНаПриобретениеТранспортногоСредства item, TArg arg)
        {
            return VisitInternal((Расход)item, arg);
        }

        public virtual TResult Visit(РасходНаПриобретениеИногоНедвижимогоИмущества item, TArg arg)
        {
            return VisitInternal((Расход)item, arg);
        }

        public virtual TResult Visit(РасходНаПриобретениеЗемельногоУчастка item, TArg arg)
        {
            return VisitInternal((Расход)item, arg);
        }

        public virtual TResult Visit(РасходНаПриобретениеЦифровойВалюты item, TArg arg)
        {
            return VisitInternal((Расход)item, arg);
        }

        public virtual TResult Visit(РасходНаПриобретениеЦифровогоФинансовогоАктива item, TArg arg)
        {
            return VisitInternal((Расход)item, arg);
        }

        /// <summary>
        /// No cast is needed here because the static type is already Расход, and overload
        /// resolution picks VisitInternal(Расход).
        /// </summary>
        public virtual TResult Visit(Расход item, TArg arg)
        {
            return VisitInternal(item, arg);
        }

        public virtual TResult Visit(Имущество item, TArg arg)
        {
            return VisitInternal(item, arg);
        }

        public virtual TResult Visit(Собственность item, TArg arg)
        {
            return VisitInternal(item, arg);
        }

        /// <summary>
        /// ИнаяСобственность joins the Собственность family, whose VisitInternal overload falls
        /// through to EntityModel.
        /// </summary>
        public virtual TResult Visit(ИнаяСобственность item, TArg arg)
        {
            return VisitInternal((Собственность)item, arg);
        }

        /// <summary>
        /// Each real-estate type takes the chain НедвижимоеИмущество, then Имущество, then
        /// EntityModel. For example, Квартира reaches the throwing EntityModel overload unless one
        /// of those three overloads is overridden.
        /// </summary>
        public virtual TResult Visit(Гараж item, TArg arg)
        {
            return VisitInternal((НедвижимоеИмущество)item, arg);
        }

        public virtual TResult Visit(Дача item, TArg arg)
        {
            return VisitInternal((НедвижимоеИмущество)item, arg);
        }

        public virtual TResult Visit(ДачныйДом item, TArg arg)
        {
            return VisitInternal((НедвижимоеИмущество)item, arg);
        }

        public virtual TResult Visit(ЖилойДом item, TArg arg)
        {
            return VisitInternal((НедвижимоеИмущество)item, arg);
        }

        public virtual TResult Visit(ЖилойДомИлиДача item, TArg arg)
        {
            return VisitInternal((НедвижимоеИмущество)item, arg);
        }

        public virtual TResult Visit(ЗемельныйУчасток item, TArg arg)
        {
            return VisitInternal((НедвижимоеИмущество)item, arg);
        }

        public virtual TResult Visit(ИноеНедвижимоеИмущество item, TArg arg)
        {
            return VisitInternal((НедвижимоеИмущество)item, arg);
        }

        public virtual TResult Visit(Квартира item, TArg arg)
        {
            return VisitInternal((НедвижимоеИмущество)item, arg);
        }

        /// <summary>
        /// A vehicle is cast to Имущество, so it skips the real-estate step but is still handled by
        /// an override of VisitInternal(Имущество).
        /// </summary>
        public virtual TResult Visit(ТранспортноеСредство item, TArg arg)
        {
            return VisitInternal((Имущество)item, arg);
        }

        /// <summary>
        /// The digital asset and digital right types, accounts, holdings, securities, use rights
        /// and obligations have no family overload, and each goes straight to EntityModel.
        /// </summary>
        public virtual TResult Visit(ЦифровыеПрава item, TArg arg)
        {
            return VisitInternal((EntityModel)item, arg);
        }

        public virtual TResult Visit(ЦифровыеАктивы item, TArg arg)
        {
            return VisitInternal((EntityModel)item, arg);
        }

        public virtual TResult Visit(ЦифровыеФинансовыеАктивы item, TArg arg)
        {
            return VisitInternal((EntityModel)item, arg);
        }

        public virtual TResult Visit(ЦифровыеИныеПрава item, TArg arg)
        {
            return VisitInternal((EntityModel)item, arg);
        }

        public virtual TResult Visit(ЦифровыеУтилитарныеПрава item, TArg arg)
        {
            return VisitInternal((EntityModel)item, arg);
        }

        public virtual TResult Visit(ЦифроваяВалюта item, TArg arg)
        {
            return VisitInternal((EntityModel)item, arg);
        }

        public virtual TResult Visit(Счет item, TArg arg)
        {
            return VisitInternal((EntityModel)item, arg);
        }

        public virtual TResult Visit(УчастиеВКоммерческихОрганизацияхИФондах item, TArg arg)
        {
            return VisitInternal((EntityModel)item, arg);
        }

        public virtual TResult Visit(ЦеннаяБумага item, TArg arg)
        {
            return VisitInternal((EntityModel)item, arg);
        }

        public virtual TResult Visit(Пользование item, TArg arg)
        {
            return VisitInternal((EntityModel)item, arg);
        }

        public virtual TResult Visit(СрочноеОбязательство item, TArg arg)
        {
            return VisitInternal((EntityModel)item, arg);
        }

        /// <summary>
        /// Every gift subtype below is cast to Подарок, so one override of VisitInternal(Подарок)
        /// handles the base gift and all eight variants.
        /// </summary>
        public virtual TResult Visit(Подарок item, TArg arg)
        {
            return VisitInternal(item, arg);
        }

        public virtual TResult Visit(ПодарокЗемельныйУчасток item, TArg arg)
        {
            return VisitInternal((Подарок)item, arg);
        }

        public virtual TResult Visit(ПодарокИноеНедвижимоеИмущество item, TArg arg)
        {
            return VisitInternal((Подарок)item, arg);
        }

        public virtual TResult Visit(ПодарокТранспортноеСредство item, TArg arg)
        {
            return VisitInternal((Подарок)item, arg);
        }

        public virtual TResult Visit(ПодарокЦенныеБумаги item, TArg arg)
        {
            return VisitInternal((Подарок)item, arg);
        }

        public virtual TResult Visit(ПодарокЦифроваяВалюта item, TArg arg)
        {
            return VisitInternal((Подарок)item, arg);
        }

        public virtual TResult Visit(ПодарокЦифровыеУтилитарныеПрава item, TArg arg)
        {
            return VisitInternal((Подарок)item, arg);
        }

        public virtual TResult Visit(ПодарокЦифровыеФинансовыеАктивы item, TArg arg)
        {
            return VisitInternal((Подарок)item, arg);
        }

        public virtual TResult Visit(ПодарокЦифровыеИныеПрава item, TArg arg)
        {
            return VisitInternal((Подарок)item, arg);
        }

        /// <summary>
        /// Addresses and КЛАДР records have no family of their own and fall to the EntityModel
        /// overload.
        /// </summary>
        public virtual TResult Visit(Адрес item, TArg arg)
        {
            return VisitInternal((EntityModel)item, arg);
        }

        public virtual TResult Visit(КЛАДР item, TArg arg)
        {
            return VisitInternal((EntityModel)item, arg);
        }

        /// <summary>
        /// Organisations and persons, including the gift-subject variants, share the СубъектПрава
        /// overload.
        /// </summary>
        public virtual TResult Visit(КоммерческаяОрганизация item, TArg arg)
        {
            return VisitInternal((СубъектПрава)item, arg);
        }

        public virtual TResult Visit(КредитнаяОрганизация item, TArg arg)
        {
            return VisitInternal((СубъектПрава)item, arg);
        }

        public virtual TResult Visit(ФизическоеЛицо item, TArg arg)
        {
            return VisitInternal((СубъектПрава)item, arg);
        }

        public virtual TResult Visit(ЮридическоеЛицо item, TArg arg)
        {
            return VisitInternal((СубъектПрава)item, arg);
        }

        public virtual TResult Visit(ФизическоеЛицоСубъектДарения item, TArg arg)
        {
            return VisitInternal((СубъектПрава)item, arg);
        }

        public virtual TResult Visit(ЮридическоеЛицоСубъектДарения item, TArg arg)
        {
            return VisitInternal((СубъектПрава)item, arg);
        }

        /// <summary>
        /// Пакет, Справка and Приложение go straight to EntityModel, so a visitor that walks whole
        /// reports overrides these Visit methods itself.
        /// </summary>
        public virtual TResult Visit(Пакет item, TArg arg)
        {
            return VisitInternal((EntityModel)item, arg);
        }

        public virtual TResult Visit(Справка item, TArg arg)
        {
            return VisitInternal((EntityModel)item, arg);
        }

        /// <summary>
        /// This method is not virtual, so a derived visitor can change what happens here only by
        /// overriding VisitInternal(EntityModel).
        /// </summary>
        public TResult Visit(SectionCollectionObjExtender item, TArg arg)
        {
            return VisitInternal((EntityModel)item, arg);
        }

        public virtual TResult Visit(Приложение item, TArg arg)
        {
            return VisitInternal((EntityModel)item, arg);
        }

        /// <summary>
        /// This is the catch-all entry for a node whose static type is only EntityModel.
        /// </summary>
        public virtual TResult Visit(EntityModel item, TArg arg)
        {
            return VisitInternal(item, arg);
        }

        /// <summary>
        /// The title-page section is cast to BaseSection and handled with all other sections.
        /// </summary>
        public virtual TResult Visit(СекцияТитульныйЛист item, TArg arg)
        {
            return VisitInternal((BaseSection)item, arg);
        }

        public virtual TResult Visit(BaseSection item, TArg arg)
        {
            return VisitInternal(item, arg);
        }

        /// <summary>
        /// The Visit methods for intermediate base types call the overload of the same type, so
        /// visiting a node typed as its base still enters the family chain.
        /// </summary>
        public virtual TResult Visit(Документ item, TArg arg)
        {
            return VisitInternal(item, arg);
        }

        public virtual TResult Visit(НедвижимоеИмущество item, TArg arg)
        {
            return VisitInternal(item, arg);
        }

        public virtual TResult Visit(СубъектПрава item, TArg arg)
        {
            return VisitInternal(item, arg);
        }

        /// <summary>
        /// A node typed only as Доход starts at the general income overload and skips the
        /// real-estate income step.
        /// </summary>
        public virtual TResult Visit(Доход item, TArg arg)
        {
            return VisitInternal(item, arg);
        }

        /// <summary>
        /// Both basic income types join the general Доход family.
        /// </summary>
        public virtual TResult Visit(ДоходОсновнойБазовый item, TArg arg)
        {
            return VisitInternal((Доход)item, arg);
        }

        public virtual TResult Visit(ДоходИнойБазовый item, TArg arg)
        {
            return VisitInternal((Доход)item, arg);
        }

        /// <summary>
        /// Entry for the real-estate income family itself, which then goes through
        /// VisitInternal(ДоходСвязанныйСНедвижимостью) and so on to Доход.
        /// </summary>
        public virtual TResult Visit(ДоходСвязанныйСНедвижимостью item, TArg arg)
        {
            return VisitInternal(item, arg);
        }

        /// <summary>
        /// The review types never reach VisitInternal, so overriding a family overload does not
        /// cover them. A visitor that must handle them overrides these three Visit methods.
        /// </summary>
        public virtual TResult Visit(Рецензия item, TArg arg)
        {
            throw new NotSupportedException();
        }

        public virtual TResult Visit(КомментарийРецензии item, TArg arg)
        {
            throw new NotSupportedException();
        }

        public virtual TResult Visit(Рецензии item, TArg arg)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// BaseModel is cast to EntityModel, so it reaches only the final overload in the chain.
        /// </summary>
        public virtual TResult Visit(BaseModel item, TArg arg)
        {
            return VisitInternal((EntityModel)item, arg);
        }

        /// <summary>
        /// Each per-report collection object is cast straight to EntityModel and gets no family
        /// overload.
        /// </summary>
        public virtual TResult Visit(СправкаДоходыCollectionObj item, TArg arg)
        {
            return VisitInternal((EntityModel)item, arg);
        }

        public virtual TResult Visit(СправкаНедвижимостьCollectionObj item, TArg arg)
        {
            return VisitInternal((EntityModel)item, arg);
        }

        public virtual TResult Visit(СправкаПодаркиCollectionObj item, TArg arg)
        {
            return VisitInternal((EntityModel)item, arg);
        }

        public virtual TResult Visit(СправкаРасходыCollectionObj item, TArg arg)
        {
            return VisitInternal((EntityModel)item, arg);
        }

        public virtual TResult Visit(СправкаТранспортныеСредстваCollectionObj item, TArg arg)
        {
            return VisitInternal((EntityModel)item, arg);
        }

        public virtual TResult Visit(СправкаСчетаCollectionObj item, TArg arg)
        {
            return VisitInternal((EntityModel)item, arg);
        }

        /// <summary>
        /// This is the end of every chain. Any node type that no override handles on its way up
        /// arrives here and throws NotSupportedException.
        /// </summary>
        protected virtual TResult VisitInternal(EntityModel item, TArg arg)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Each family overload after this one only passes its node one step up its chain. With no
        /// overrides, every call ends in the exception above.
        /// </summary>
        protected virtual TResult VisitInternal(Документ item, TArg arg)
        {
            return VisitInternal((EntityModel)item, arg);
        }

        /// <summary>
        /// Both the general income path and the real-estate income path end here before reaching
        /// EntityModel.
        /// </summary>
        protected virtual TResult VisitInternal(Доход item, TArg arg)
        {
            return VisitInternal((EntityModel)item, arg);
        }

        /// <summary>
        /// Real-estate income steps up to Доход, so a visitor can override this overload for
        /// special handling and keep the general Доход handling for other income.
        /// </summary>
        protected virtual TResult VisitInternal(ДоходСвязанныйСНедвижимостью item, TArg arg)
        {
            return VisitInternal((Доход)item, arg);
        }

        /// <summary>
        /// Vehicles join the chain here, and real estate arrives from the НедвижимоеИмущество
        /// overload below.
        /// </summary>
        protected virtual TResult VisitInternal(Имущество item, TArg arg)
        {
            return VisitInternal((EntityModel)item, arg);
        }

        /// <summary>
        /// Real estate steps up to Имущество before reaching EntityModel, one step longer than the
        /// other families.
        /// </summary>
        protected virtual TResult VisitInternal(НедвижимоеИмущество item, TArg arg)
        {
            return VisitInternal((Имущество)item, arg);
        }

        /// <summary>
        /// The gift family ends at EntityModel, with no shared parent overload.
        /// </summary>
        protected virtual TResult VisitInternal(Подарок item, TArg arg)
        {
            return VisitInternal((EntityModel)item, arg);
        }

        /// <summary>
        /// The expense family likewise ends straight at EntityModel.
        /// </summary>
        protected virtual TResult VisitInternal(Расход item, TArg arg)
        {
            return VisitInternal((EntityModel)item, arg);
        }

        /// <summary>
        /// The property-ownership family, with ИнаяСобственность, ends at EntityModel.
        /// </summary>
        protected virtual TResult VisitInternal(Собственность item, TArg arg)
        {
            return VisitInternal((EntityModel)item, arg);
        }

        /// <summary>
        /// Legal subjects, whether persons or organisations, end at EntityModel.
        /// </summary>
        protected virtual TResult VisitInternal(СубъектПрава item, TArg arg)
        {
            return VisitInternal((EntityModel)item, arg);
        }

        /// <summary>
        /// All sections, including the title page, end at EntityModel unless a visitor overrides
        /// this overload.
        /// </summary>
        protected virtual TResult VisitInternal(BaseSection item, TArg arg)
        {
            return VisitInternal((EntityModel)item, arg);
        }
    }
}
