/*
 * Groups income entries for XmlSerializer as an anonymous schema type. It holds a single BaseModel
 * slot, ДоходИной, and exposes itself to visitors through Accept.
 */
namespace Norrivio.Xsb.Model;

/// <remarks/>
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public class СправкаДоходыCollectionObj : BaseModel
{
    private BaseModel доходИнойField;

    /// <remarks/>
    public BaseModel ДоходИной
    {
        get => доходИнойField;
        set
        {
            доходИнойField = value;
            RaisePropertyChanged(nameof(ДоходИной));
        }
    }

    public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg)
    {
        return visitor.Visit(this, arg);
    }

    /// <summary>
    /// Конструктор по умолчанию.
    /// </summary>
    public СправкаДоходыCollectionObj()
    {
        // Assigned through the field, so construction raises no change notification and the slot
        // starts non-null.
        доходИнойField = new BaseModel();
    }
}
