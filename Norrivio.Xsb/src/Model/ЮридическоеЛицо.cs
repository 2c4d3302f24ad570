/*
 * Holds a ЮридическоеЛицо party with its name, ИНН, ОГРН, legal form and address. The properties
 * build print text from the form, the name and the address's ДляПечати text, and DisplayName
 * reuses the full print name.
 */
namespace Norrivio.Xsb.Model;

using Norrivio.Xsb.UtilsImport.Sys;

using System.Text;
using System.Xml.Serialization;

/// <remarks/>
public class ЮридическоеЛицо : СубъектПрава
{
    private string акционерноеОбществоField;

    private string имяField;

    private string иННField;

    private string оГРНField;

    private string организационноПравоваяФормаField;

    private Адрес юридическийАдресField;

    /// <remarks/>
    public string АкционерноеОбщество
    {
        get => акционерноеОбществоField;
        set
        {
            акционерноеОбществоField = value;
            RaisePropertyChanged(nameof(АкционерноеОбщество));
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
    public string ИНН
    {
        get => иННField;
        set
        {
            иННField = value;
            RaisePropertyChanged(nameof(ИНН));
        }
    }

    /// <remarks/>
    public string ОГРН
    {
        get => оГРНField;
        set
        {
            оГРНField = value;
            RaisePropertyChanged(nameof(ОГРН));
        }
    }

    /// <remarks/>
    public string ОрганизационноПравоваяФорма
    {
        get => организационноПравоваяФормаField;
        set
        {
            организационноПравоваяФормаField = value;
            RaisePropertyChanged(nameof(ОрганизационноПравоваяФорма));
        }
    }

    /// <remarks/>
    public Адрес ЮридическийАдрес
    {
        get => юридическийАдресField;
        set
        {
            юридическийАдресField = value;
            RaisePropertyChanged(nameof(ЮридическийАдрес));
    }
    }

    public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg)
    {
        return visitor.Visit(this, arg);
    }

    /// <summary>
    /// Наименование
    /// </summary>
    public string Наименование => Имя ?? "";

    /// <summary>
    /// Наименование юридического лица для печати.
    /// </summary>
    public string НаименованиеДляПечати
    {
        get
        {
            // A null or empty Имя returns the fixed message, so the address is not shown even when
            // it is set.
            if (Имя.IsNullOrEmpty())
                return "Юридическое лицо (Не указаны наименование и местонахождение организации)";

            var sb = new StringBuilder();

            // A whitespace-only Имя skips the form and the name but still lets the address
            // through. The name is followed by ", " so that the address can come straight after
            // it.
            if (!Имя.IsNullOrWhiteSpace())
                sb.AppendFormatIfNotEmpty("{0} ", ОрганизационноПравоваяФорма)
                    .AppendFormatIfNotEmpty("{0}, ", Имя);
            if (ЮридическийАдрес != null)
                sb.AppendIfNotEmpty(ЮридическийАдрес.ДляПечати);

            // The final trim removes stray separators at the ends. For example, "АО", "Бета" and
            // no address give "АО Бета, ", which becomes "АО Бета". Adding the address "A" gives
            // "АО Бета, A".
            return sb.ToString().Trim(new[] { ' ', ',' });
        }
    }

    public virtual string НаименованиеИОрганизационноПравоваяФормаДляПечати
    {
        get
        {
            if (string.IsNullOrEmpty(Имя))
                return "Юридическое лицо (Не указано наименование)";

            // A null form becomes empty, and Trim removes the leading space: a null form with
            // "Бета" gives "Бета". The property is virtual, so a subclass may replace this text.
            return $"{ОрганизационноПравоваяФорма ?? string.Empty} {Имя}".Trim();
        }
    }

    /// <summary>
    /// DisplayName uses the full print name, so it includes the address and is never null.
    /// </summary>
    public override string DisplayName => НаименованиеДляПечати;
}
