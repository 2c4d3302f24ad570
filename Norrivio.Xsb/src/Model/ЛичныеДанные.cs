/*
 * Holds the personal-data block of a person: an identity document, a workplace, two addresses and
 * a СНИЛС string. Each setter stores its value and raises a change notification with the
 * property's name. Instances are referenced from the title section and from ФизическоеЛицо, and
 * the title section's merge shares them by reference rather than copying them.
 */
namespace Norrivio.Xsb.Model;

/// <remarks/>
public class ЛичныеДанные : EntityModel
{
    private Документ документУдостоверяющийЛичностьField;

    private МестоРаботы местоРаботыField;

    private Адрес регистрацияField;

    private Адрес фактическоеПроживаниеField;

    /// <summary>
    /// Kept as plain text; no format is checked here.
    /// </summary>
    private string сНИЛСField;

    /// <remarks/>
    public Документ ДокументУдостоверяющийЛичность
    {
        get => документУдостоверяющийЛичностьField;
        set
        {
            документУдостоверяющийЛичностьField = value;
            RaisePropertyChanged(nameof(ДокументУдостоверяющийЛичность));
        }
    }

    /// <remarks/>
    public МестоРаботы МестоРаботы
    {
        get => местоРаботыField;
        set
        {
            местоРаботыField = value;
            RaisePropertyChanged(nameof(МестоРаботы));
        }
    }

    /// <remarks/>
    public Адрес Регистрация
    {
        get => регистрацияField;
        set
        {
            регистрацияField = value;
            RaisePropertyChanged(nameof(Регистрация));
        }
    }

    /// <remarks/>
    public Адрес ФактическоеПроживание
    {
        get => фактическоеПроживаниеField;
        set
        {
            фактическоеПроживаниеField = value;
            RaisePropertyChanged(nameof(ФактическоеПроживание));
        }
    }

    /// <remarks/>
    public string СНИЛС
    {
        get => сНИЛСField;
        set
        {
            сНИЛСField = value;
            RaisePropertyChanged(nameof(СНИЛС));
        }
    }

    /// <summary>
    /// Accept hands this block to the visitor's overload for ЛичныеДанные. Visiting the nested
    /// document, workplace or addresses is left to the visitor.
    /// </summary>
    public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg)
    {
        return visitor.Visit(this, arg);
    }
    }
