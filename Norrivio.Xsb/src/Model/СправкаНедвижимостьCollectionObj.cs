/*
 * Groups five BaseModel slots, one per Недвижимость category named by the properties, into one
 * object that XmlSerializer treats as an anonymous type. Each setter stores its slot and raises a
 * change notification under its name, and Accept hands the whole group to a visitor.
 */
namespace Norrivio.Xsb.Model;

/// <remarks/>
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public class СправкаНедвижимостьCollectionObj : BaseModel
{
    private BaseModel земельныйУчастокField;

    private BaseModel жилойДомИлиДачаField;

    private BaseModel квартираField;

    private BaseModel гаражField;

    private BaseModel иноеНедвижимоеИмуществоField;

    /// <remarks/>
    public BaseModel ЗемельныйУчасток
    {
        get => земельныйУчастокField;
        set
        {
            земельныйУчастокField = value;
            RaisePropertyChanged(nameof(ЗемельныйУчасток));
        }
    }

    /// <remarks/>
    public BaseModel ЖилойДомИлиДача
    {
        get => жилойДомИлиДачаField;
        set
        {
            жилойДомИлиДачаField = value;
            RaisePropertyChanged(nameof(ЖилойДомИлиДача));
        }
    }

    /// <remarks/>
    public BaseModel Квартира
    {
        get => квартираField;
        set
        {
            квартираField = value;
            RaisePropertyChanged(nameof(Квартира));
        }
    }

    /// <remarks/>
    public BaseModel Гараж
    {
        get => гаражField;
        set
        {
            гаражField = value;
            RaisePropertyChanged(nameof(Гараж));
        }
    }

    /// <remarks/>
    public BaseModel ИноеНедвижимоеИмущество
    {
        get => иноеНедвижимоеИмуществоField;
        set
        {
            иноеНедвижимоеИмуществоField = value;
            RaisePropertyChanged(nameof(ИноеНедвижимоеИмущество));
    }
    }

    /// <summary>
    /// Sends the visitor to its overload for this type. Visiting the five slots, if that is wanted,
    /// is up to the visitor.
    /// </summary>
    public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg)
    {
        return visitor.Visit(this, arg);
    }

    /// <summary>
    /// Конструктор по умолчанию.
    /// </summary>
    public СправкаНедвижимостьCollectionObj()
    {
        // Each slot starts as its own empty BaseModel. The fields are assigned directly, so no
        // notifications fire. Code reading a fresh instance can rely on all five being non-null,
        // though a setter can later store null.
        гаражField = new BaseModel();
        жилойДомИлиДачаField = new BaseModel();
        земельныйУчастокField = new BaseModel();
        иноеНедвижимоеИмуществоField = new BaseModel();
        квартираField = new BaseModel();
    }
}
