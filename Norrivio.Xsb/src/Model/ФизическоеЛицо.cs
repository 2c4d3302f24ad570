/*
 * Holds a ФизическоеЛицо party with a name, a birth date and a ЛичныеДанные block. DisplayName
 * builds a print label from the name and, when set, the date.
 */
namespace Norrivio.Xsb.Model;

using System;
using System.Xml.Serialization;

/// <remarks/>
public class ФизическоеЛицо : СубъектПрава
{
    /// <summary>
    /// DateTime.MinValue, the default, means no date is set, and DisplayName then omits it.
    /// </summary>
    private System.DateTime датаРожденияField;

    private string имяField;

    private ЛичныеДанные личныеДанныеField;

    /// <remarks/>
    [XmlElement(DataType = "date")]
    public System.DateTime ДатаРождения
    {
        get => датаРожденияField;
        set
        {
            датаРожденияField = value;
            RaisePropertyChanged(nameof(ДатаРождения));
        }
    }

    /// <remarks/>
    public string Имя
    {
        get => имяField;
        set
        {
            имяField = value;
            RaisePropertyChanged(nameof(Имя));
        }
    }

    /// <remarks/>
    public ЛичныеДанные ЛичныеДанные
    {
        get => личныеДанныеField;
        set
        {
            личныеДанныеField = value;
            RaisePropertyChanged(nameof(ЛичныеДанные));
        }
    }

    public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg)
    {
        return visitor.Visit(this, arg);
    }

    public override string DisplayName
    {
        get
        {
            // When Имя is non-empty, it is trimmed of spaces and commas at both ends, and ",
            // dd.MM.yyyy г." is added when a date is set. For example, " А Б," with the date
            // 05.03.1980 gives "А Б, 05.03.1980 г.". The date text is formatted before AppendIf
            // runs, and only the check is deferred.
            if (!string.IsNullOrEmpty(Имя))
                return
                    StringHelper.CreateBuilder()
                        .Append(Имя.Trim(new[] { ' ', ',' }))
                        .AppendIf(() => ДатаРождения != DateTime.MinValue, $", {ДатаРождения:dd.MM.yyyy} г.")
                        .ToString();
            return "Физическое лицо (Не указаны ФИО)";
        }
    }
    }
