/*
 * Groups eight BaseModel slots, one per Подарок category named by the properties, into an object
 * that XmlSerializer treats as an anonymous type. Each setter replaces a slot and raises a change
 * notification under the property's name. The constructor gives every slot a fresh empty
 * BaseModel, and Accept lets a visitor handle the group as a whole.
 */
namespace Norrivio.Xsb.Model;

/// <remarks/>
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public class СправкаПодаркиCollectionObj : BaseModel
{
    private BaseModel подарокЗемельныйУчастокField;

    private BaseModel подарокИноеНедвижимоеИмуществоField;

    private BaseModel подарокТранспортноеСредствоField;

    private BaseModel подарокЦенныеБумагиField;

    /// <summary>
    /// The four Цифров slots follow the same pattern as the others. Each is a separate BaseModel,
    /// so entries placed in one are never visible through another.
    /// </summary>
    private BaseModel подарокЦифровыеФинансовыеАктивыField;

    private BaseModel подарокЦифровыеИныеПраваField;

    private BaseModel подарокЦифровыеУтилитарныеПраваField;

    private BaseModel подарокЦифроваяВалютаField;

    /// <remarks/>
    public BaseModel ПодарокЗемельныйУчасток
    {
        get => подарокЗемельныйУчастокField;
        set
        {
            подарокЗемельныйУчастокField = value;
            RaisePropertyChanged(nameof(ПодарокЗемельныйУчасток));
        }
    }

    /// <remarks/>
    public BaseModel ПодарокИноеНедвижимоеИмущество
    {
        get => подарокИноеНедвижимоеИмуществоField;
        set
        {
            подарокИноеНедвижимоеИмуществоField = value;
            RaisePropertyChanged(nameof(ПодарокИноеНедвижимоеИмущество));
        }
    }

    /// <remarks/>
    public BaseModel ПодарокТранспортноеСредство
    {
        get => подарокТранспортноеСредствоField;
        set
        {
            подарокТранспортноеСредствоField = value;
            RaisePropertyChanged(nameof(ПодарокТранспортноеСредство));
        }
    }

    /// <remarks/>
    public BaseModel ПодарокЦенныеБумаги
    {
        get => подарокЦенныеБумагиField;
        set
        {
            подарокЦенныеБумагиField = value;
            RaisePropertyChanged(nameof(ПодарокЦенныеБумаги));
        }
    }

    /// <remarks/>
    public BaseModel ПодарокЦифровыеФинансовыеАктивы
    {
        get => подарокЦифровыеФинансовыеАктивыField;
        set
        {
            подарокЦифровыеФинансовыеАктивыField = value;
            RaisePropertyChanged(nameof(ПодарокЦифровыеФинансовыеАктивы));
        }
    }

    /// <remarks/>
    public BaseModel ПодарокЦифровыеИныеПрава
    {
        get => подарокЦифровыеИныеПраваField;
        set
        {
            подарокЦифровыеИныеПраваField = value;
            RaisePropertyChanged(nameof(ПодарокЦифровыеИныеПрава));
        }
    }

    /// <remarks/>
    public BaseModel ПодарокЦифровыеУтилитарныеПрава
    {
        get => подарокЦифровыеУтилитарныеПраваField;
        set
        {
            подарокЦифровыеУтилитарныеПраваField = value;
            RaisePropertyChanged(nameof(ПодарокЦифровыеУтилитарныеПрава));
        }
    }

    /// <remarks/>
    public BaseModel ПодарокЦифроваяВалюта
    {
        get => подарокЦифроваяВалютаField;
        set
        {
            подарокЦифроваяВалютаField = value;
            RaisePropertyChanged(nameof(ПодарокЦифроваяВалюта));
    }
    }

    /// <summary>
    /// Only this object is passed to the visitor. The visitor reaches the eight slots through the
    /// properties if it needs them.
    /// </summary>
    public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg)
    {
        return visitor.Visit(this, arg);
    }

    /// <summary>
    /// Конструктор по умолчанию.
    /// </summary>
    public СправкаПодаркиCollectionObj()
    {
        // All eight fields get distinct empty BaseModel instances, assigned directly so no change
        // notifications fire during construction. A new instance therefore never has a null slot
        // until a setter stores one.
        подарокЗемельныйУчастокField = new BaseModel();
        подарокИноеНедвижимоеИмуществоField = new BaseModel();
        подарокТранспортноеСредствоField = new BaseModel();
        подарокЦенныеБумагиField = new BaseModel();
        подарокЦифроваяВалютаField = new BaseModel();
        подарокЦифровыеИныеПраваField = new BaseModel();
        подарокЦифровыеУтилитарныеПраваField = new BaseModel();
        подарокЦифровыеФинансовыеАктивыField = new BaseModel();
    }
}
