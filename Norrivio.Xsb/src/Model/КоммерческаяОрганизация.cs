/*
 * Holds the data of a КоммерческаяОрганизация as a СубъектПрава. Each setter stores its value and
 * then raises a property-changed notification under the property's own name. Accept routes a
 * visitor to its overload for this type. Two read-only properties build print text from
 * ОрганизационноПравоваяФорма, Имя and, for one of them, the address's ДляПечати text. Both fall
 * back to a fixed message when Имя is blank. DisplayName returns Имя unchanged.
 */
namespace Norrivio.Xsb.Model;

using Norrivio.Xsb.UtilsImport.Sys;

using System.Xml.Serialization;

/// <summary>
/// Подарок коммерческой организации.
/// </summary>
public class КоммерческаяОрганизация : СубъектПрава
{
    private bool акционерноеОбществоField;

    private string имяField;

    private string организационноПравоваяФормаField;

    /// <summary>
    /// Nullable so that an unknown capital stays distinct from zero. Because the property carries
    /// IsNullable = true, XmlSerializer writes a null value as an element marked xsi:nil instead of
    /// leaving the element out.
    /// </summary>
    private decimal? уставнойКапиталField;

    private Адрес юридическийАдресField;

    /// <remarks/>
    public bool АкционерноеОбщество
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
    [XmlElement(IsNullable=true)]
    public decimal? УставнойКапитал
    {
        get => уставнойКапиталField;
        set
        {
            уставнойКапиталField = value;
            RaisePropertyChanged(nameof(УставнойКапитал));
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
    /// Наименование для печати.
    /// </summary>
    public string НаименованиеДляПечати
    {
        get
        {
            // Builds "form name, address". For example, ОрганизационноПравоваяФорма "ООО", Имя
            // "Альфа" and address print text "A" give "ООО Альфа, A". A null ЮридическийАдрес
            // passes null to the last append. When Имя is blank, the fallback message is returned,
            // and any address that is set is not shown.
            if (!this.Имя.IsNullOrWhiteSpace())
                return StringHelper.CreateBuilder()
                    .AppendFormatIfNotEmpty("{0} ", ОрганизационноПравоваяФорма)
                    .AppendIfNotEmpty(Имя)
                    .AppendFormatIfNotEmpty(", {0}", ЮридическийАдрес?.ДляПечати).ToString();
            return "Коммерческая организация (Не указаны наименование и местонахождение организации)";
        }
    }

    public string НаименованиеИОрганизационноПравоваяФормаДляПечати
    {
        get
        {
            // Same rule as the full print name, but without the address. "ООО" and "Альфа" give
            // "ООО Альфа".
            if (!Имя.IsNullOrWhiteSpace())
                return StringHelper.CreateBuilder()
                    .AppendFormatIfNotEmpty("{0} ", ОрганизационноПравоваяФорма)
                    .AppendIfNotEmpty(Имя).ToString();
            return "Коммерческая организация (Не указано наименование)";
        }
    }

    /// <summary>
    /// DisplayName is the raw Имя, so it can be null or blank, unlike the two print properties
    /// above.
    /// </summary>
    public override string DisplayName => Имя;
}
