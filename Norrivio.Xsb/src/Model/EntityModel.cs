/*
 * Base class for every model entity that the XML model serializes. The XmlInclude list registers
 * the derived types with XmlSerializer. The class keeps per-instance runtime state that is never
 * serialized: comparison data, ordering, reviews and flags. Only the Id attribute is written to
 * XML, and its setter raises PropertyChanged for bound views. Accept sends a visitor to the Visit
 * overload for the node's static type, and subclasses override it with the same one-line body so
 * that the overload for their own type is chosen.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Xml.Serialization;
using Norrivio.Xsb.Model.Visitors;

namespace Norrivio.Xsb.Model;

// XmlSerializer serializes only types it knows at construction time, so each type that can occur
// where a member is declared as EntityModel has to be reachable from these includes. Such a value
// is then written with an xsi:type attribute naming its concrete class. A derived type that is not
// listed makes serialization fail with an InvalidOperationException.
[XmlInclude(typeof(BaseModel))]
[XmlInclude(typeof(BaseSection))]
[XmlInclude(typeof(Собственность))]
[XmlInclude(typeof(Имущество))]
[XmlInclude(typeof(СрочноеОбязательство))]
[XmlInclude(typeof(Расход))]
[XmlInclude(typeof(КоммерческаяОрганизация))]
[XmlInclude(typeof(ИнаяСобственность))]
[XmlInclude(typeof(Доход))]
[XmlInclude(typeof(ЮридическоеЛицо))]
[XmlInclude(typeof(ФизическоеЛицо))]
[XmlInclude(typeof(СубъектПрава))]
[XmlInclude(typeof(Подарок))]
[XmlInclude(typeof(ДоходПолученныйВПорядкеДарения))]
[XmlInclude(typeof(ДоходПолученныйВПорядкеНаследования))]
[XmlInclude(typeof(ДоходПолученныйОтПродажиДолиВУставномКапитале))]
[XmlInclude(typeof(ДоходПолученныйОтПродажиИмущества))]
[XmlInclude(typeof(ДоходПолученныйОтПродажиИногоИмущества))]
[XmlInclude(typeof(ДоходПолученныйОтПродажиТранспортногоСредства))]
[XmlInclude(typeof(ДоходПолученныйОтПродажиУтилитарныхЦифровыхПрав))]
[XmlInclude(typeof(ДоходПолученныйОтПродажиЦенныхБумаг))]
[XmlInclude(typeof(ДоходПолученныйОтПродажиЦифровойВалюты))]
[XmlInclude(typeof(ДоходПолученныйОтПродажиЦифровыхПрав))]
[XmlInclude(typeof(ДоходПолученныйОтПродажиЦифровыхФинансовыхАктивов))]
[XmlInclude(typeof(ДоходПолученныйОтПродажиЦифровыхФинансовыхАктивовЦифровыхПрав))]
[XmlInclude(typeof(ДоходПолученныйОтСдачиИмуществаВАренду))]
[XmlInclude(typeof(ДоходПолученныйОтСдачиТранспортногоСредстваВАренду))]
[XmlInclude(typeof(ДоходПолученныйОтФизическогоЛицаИной))]
[XmlInclude(typeof(ДоходПолученныйОтПродажиГаража))]
[XmlInclude(typeof(ДоходПолученныйОтПродажиЖилогоДома))]
[XmlInclude(typeof(ДоходПолученныйОтПродажиЖилогоДомаСУчастком))]
[XmlInclude(typeof(ДоходПолученныйОтПродажиЗемельногоУчастка))]
[XmlInclude(typeof(ДоходПолученныйОтПродажиИногоНедвижимогоИмущества))]
[XmlInclude(typeof(ДоходПолученныйОтПродажиКвартиры))]
[XmlInclude(typeof(ДоходПолученныйОтСдачиИмуществаВАренду))]
[XmlInclude(typeof(ДоходПолученныйОтСдачиКвартирыВАренду))]
[XmlInclude(typeof(ДоходПолученныйОтСдачиНедвижимогоИмуществаВАренду))]
[XmlInclude(typeof(ДоходСвязанныйСНедвижимостью))]
[XmlInclude(typeof(ДоходИнойБазовый))]
[XmlInclude(typeof(ДоходИнойПрочее))]
[XmlInclude(typeof(ДоходИной))]
[XmlInclude(typeof(ДоходОтВкладовВБанкахИИныхКредитныхОрганизациях))]
[XmlInclude(typeof(ДоходОтИнойТворческойДеятельности))]
[XmlInclude(typeof(ДоходОтПедагогическойИНаучнойДеятельности))]
[XmlInclude(typeof(ДоходОтЦенныхБумагИДолейУчастияВКоммерческихОрганизациях))]
[XmlInclude(typeof(ДоходПоОсновномуМестуРаботы))]
[XmlInclude(typeof(ДоходОсновнойБазовый))]
[XmlInclude(typeof(Имущество))]
[XmlInclude(typeof(ИнаяСобственность))]
[XmlInclude(typeof(Собственность))]
[XmlInclude(typeof(Гараж))]
[XmlInclude(typeof(Дача))]
[XmlInclude(typeof(ДачныйДом))]
[XmlInclude(typeof(ЖилойДом))]
[XmlInclude(typeof(ЖилойДомИлиДача))]
[XmlInclude(typeof(ЗемельныйУчасток))]
[XmlInclude(typeof(ИноеНедвижимоеИмущество))]
[XmlInclude(typeof(Квартира))]
[XmlInclude(typeof(НедвижимоеИмущество))]
[XmlInclude(typeof(ТранспортноеСредство))]
[XmlInclude(typeof(Документ))]
[XmlInclude(typeof(ДругойДокумент))]
[XmlInclude(typeof(ИностранныйДокумент))]
[XmlInclude(typeof(Паспорт))]
[XmlInclude(typeof(СвидетельствоОРождении))]
[XmlInclude(typeof(КредитнаяОрганизация))]
[XmlInclude(typeof(ИсточникСредств))]
[XmlInclude(typeof(ИсточникСредствБазовый))]
[XmlInclude(typeof(Пакет))]
[XmlInclude(typeof(Справка))]
[XmlInclude(typeof(УчастиеВКоммерческихОрганизацияхИФондах))]
[XmlInclude(typeof(Подарок))]
[XmlInclude(typeof(ПодарокТранспортноеСредство))]
[XmlInclude(typeof(ПодарокЦенныеБумаги))]
[XmlInclude(typeof(ПодарокИноеНедвижимоеИмущество))]
[XmlInclude(typeof(ПодарокЗемельныйУчасток))]
[XmlInclude(typeof(ПодарокЦифровыеФинансовыеАктивы))]
[XmlInclude(typeof(ПодарокЦифровыеУтилитарныеПрава))]
[XmlInclude(typeof(ПодарокЦифровыеИныеПрава))]
[XmlInclude(typeof(ПодарокЦифроваяВалюта))]
[XmlInclude(typeof(ЦифровыеПрава))]
[XmlInclude(typeof(ЦифровыеИныеПрава))]
[XmlInclude(typeof(ЦифроваяВалюта))]
[XmlInclude(typeof(ЦифровыеФинансовыеАктивы))]
[XmlInclude(typeof(ЦифровыеАктивы))]
[XmlInclude(typeof(ЦифровыеУтилитарныеПрава))]
[XmlInclude(typeof(Пользование))]
[XmlInclude(typeof(Приложение))]
[XmlInclude(typeof(РасходНаПриобретениеЗемельногоУчастка))]
[XmlInclude(typeof(РасходНаПриобретениеИногоНедвижимогоИмущества))]
[XmlInclude(typeof(РасходНаПриобретениеТранспортногоСредства))]
[XmlInclude(typeof(РасходНаПриобретениеЦенныхБумаг))]
[XmlInclude(typeof(РасходНаПриобретениеЦифровогоФинансовогоАктива))]
[XmlInclude(typeof(РасходНаПриобретениеЦифровойВалюты))]
[XmlInclude(typeof(ЦеннаяБумага))]
[XmlInclude(typeof(ЮридическоеЛицоСубъектДарения))]
[XmlInclude(typeof(ФизическоеЛицоСубъектДарения))]
[XmlInclude(typeof(СекцияТитульныйЛист))]
[XmlInclude(typeof(ЮридическоеЛицо))]
[XmlInclude(typeof(ФизическоеЛицо))]
[XmlInclude(typeof(Адрес))]
[XmlInclude(typeof(КЛАДР))]
[XmlInclude(typeof(SectionCollectionObjExtender))]
[XmlInclude(typeof(ДоходИной))]
[XmlInclude(typeof(Счет))]
[XmlInclude(typeof(МестоРаботы))]
[XmlInclude(typeof(ЛичныеДанные))]
public abstract class EntityModel : IModelNode, INotifyPropertyChanged
{
    // Backing store for Id; it is written only through the Id setter, so every change goes through
    // RaisePropertyChanged.
    string idField;

    // Members marked XmlIgnore are neither written nor read, so a freshly deserialized object has
    // defaults here: null references, 0, false.
    [XmlIgnore]
    public CompareGroup CompareGroup { get; set; }

    // The base value is int.MaxValue and subclasses may override it; in any ascending sort on this
    // value, a type without an override comes after all those that have one.
    [XmlIgnore]
    public virtual int InitialOrder { get; } = int.MaxValue;

    // Order has no initializer and is independent of InitialOrder, so it stays 0 until assigned.
    [XmlIgnore]
    public virtual int Order { get; set; }

    [XmlIgnore]
    public object compareResult { get; set; }

    // Not initialized here, so it is null until some caller assigns a collection.
    [XmlIgnore]
    public  ObservableCollection<Рецензия> reviews { get; set; }

    [XmlIgnore]
    public bool IsDuplicate { get; set; }

    [XmlIgnore]
    public bool isImported { get; set; }

    [XmlIgnore]
    public string КС { get; set; }

    [XmlIgnore]
    public string Фильтр { get; set; }

    // Returns the runtime class name, not the declared one. An object created as
    // ПодарокЗемельныйУчасток yields "ПодарокЗемельныйУчасток" even when it is held in an
    // EntityModel variable.
    [XmlIgnore]
    public string Type
    {
        get
        {
            return this.GetType().Name;
        }
    }

    public event PropertyChangedEventHandler PropertyChanged;

    // The handler is copied to a local first, so a subscriber that detaches between the null check
    // and the call cannot turn the invocation into a null dereference. With no subscribers the
    // method does nothing. The name is a plain string and must match the property exactly for
    // bindings to refresh.
    protected void RaisePropertyChanged(string propertyName)
    {
        PropertyChangedEventHandler eh = PropertyChanged;

        if (eh == null)
            return;

        eh(this, new PropertyChangedEventArgs(propertyName));
    }

    // Serialized as an XML attribute on the entity's element rather than as a child element. The
    // setter raises the event even when the new value equals the old one.
    [XmlAttribute]
    public string Id
    {
        get
        {
            return this.idField;
        }
        set
        {
            this.idField = value;
            RaisePropertyChanged("Id");
        }
    }

    // Double dispatch. Here `this` is statically EntityModel, so the visitor's overload that
    // accepts EntityModel runs. A subclass that does not override Accept lands in that general
    // overload instead of a type-specific one.
    public virtual TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg)
    {
        return visitor.Visit(this, arg);
    }
}
