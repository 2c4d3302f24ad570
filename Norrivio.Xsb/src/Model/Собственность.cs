/*
 * Ownership record linking a property item to its ownership kind, share size, co-owners, notes and
 * acquisition basis, with change notifications on every stored property. Two read-only getters
 * translate the stored kind into printed wording; they differ only in that the print variant lists
 * the co-owners for joint ownership. The XmlInclude entry lets XmlSerializer handle
 * ИнаяСобственность wherever Собственность is declared.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Serialization;
using Norrivio.Xsb.UtilsImport.Sys;

namespace Norrivio.Xsb.Model
{
/// <summary>
/// XmlSerializer needs this entry to write and read back an ИнаяСобственность held in a member
/// typed Собственность.
/// </summary>
[XmlInclude(typeof(ИнаяСобственность))]
public class Собственность : EntityModel
{
    private string видСобственностиField;

    private Имущество имуществоField;

    /// <summary>
    /// Co-owners; the list is created in the constructor and read only by ВидСобственностиДляПечати
    /// for joint ownership.
    /// </summary>
    private ObservableCollection<СубъектПрава> иныеЛицаField;

    private string основаниеПриобретенияИИсточникСредствField;

    private string поясненияField;

    /// <summary>
    /// The share size is kept as text; the display getters strip leading and trailing spaces and
    /// commas from it.
    /// </summary>
    private string размерДолиField;

    /// <summary>
    /// Инициализирует новый экземпляр класса <see cref="Собственность"/>.
    /// </summary>
    public Собственность()
    {
        this.иныеЛицаField = new ObservableCollection<СубъектПрава>();
    }

    /// <summary>
    /// Вид собственности для отчета
    /// </summary>
    public string ВидСобственностиДляОтчета
    {
        get
        {
            var n = StringHelper.CreateBuilder();
            // Matches the exact, case-sensitive strings "Долевая" and "Совместная"; any other
            // value, null included, falls to default and goes through AppendIfNotEmpty. For
            // example, "Долевая" with share " 1/2," prints "Общая долевая (1/2)".
            switch (this.ВидСобственности)
            {
                case "Долевая":
                    n.Append("Общая долевая")
                        .AppendFormatIfNotEmpty(" ({0})", this.РазмерДоли?.Trim(new[] { ' ', ',' }));

                    break;
                case "Совместная":
                    n.Append("Общая совместная");
                    break;
                default:
                    n.AppendIfNotEmpty(this.ВидСобственности);
                    break;
            }
            return n.ToString();
        }
    }


    /// <summary>
    /// Вид собственности для печати
    /// </summary>
    public string ВидСобственностиДляПечати
    {
        get
        {
            var n = StringHelper.CreateBuilder();
            // Same mapping as ВидСобственностиДляОтчета, except for the joint-ownership case
            // below.
            switch (this.ВидСобственности)
            {
                case "Долевая":
                    n.Append("Общая долевая")
                        .AppendFormatIfNotEmpty(" ({0})", this.РазмерДоли?.Trim(new[] { ' ', ',' }));

                    break;
                case "Совместная":
                    n.Append("Общая совместная");
                    // Co-owners are listed only when the collection is non-null and non-empty,
                    // e.g. two entries with DisplayName "A" and "B" give "Общая совместная (A,
                    // B)"; otherwise the text stops at the kind.
                    if (this.ИныеЛица != null && this.ИныеЛица.Count > 0)
                    {
                        n.AppendFormat(" ({0})", this.ИныеЛица.Select(i => i.DisplayName).Join(", "));
                    }

                    break;
                default:
                    n.AppendIfNotEmpty(this.ВидСобственности);
                    break;
            }
            return n.ToString();
        }
    }
    

    /// <remarks/>
    public string ВидСобственности
    {
        get
        {
            return this.видСобственностиField;
        }
        set
        {
            this.видСобственностиField = value;
            this.RaisePropertyChanged("ВидСобственности");
        }
    }

    /// <remarks/>
    public Имущество Имущество
    {
        get
        {
            return this.имуществоField;
        }
        set
        {
            // The item may be any Имущество subclass registered through XmlInclude on Имущество.
            this.имуществоField = value;
            this.RaisePropertyChanged("Имущество");
        }
    }
    
    /// <remarks/>
    public ObservableCollection<СубъектПрава> ИныеЛица
    {
        get
        {
            return this.иныеЛицаField;
        }
        set
        {
            // The setter accepts null, which is why ВидСобственностиДляПечати checks for null
            // before counting.
            this.иныеЛицаField = value;
            this.RaisePropertyChanged("ИныеЛица");
        }
    }

    /// <remarks/>
    public string ОснованиеПриобретенияИИсточникСредств
    {
        get
        {
            return this.основаниеПриобретенияИИсточникСредствField;
        }
        set
        {
            this.основаниеПриобретенияИИсточникСредствField = value;
            this.RaisePropertyChanged("ОснованиеПриобретенияИИсточникСредств");
        }
    }

    /// <remarks/>
    public string Пояснения
    {
        get
        {
            return this.поясненияField;
        }
        set
        {
            this.поясненияField = value;
            this.RaisePropertyChanged("Пояснения");
        }
    }

    /// <remarks/>
    public string РазмерДоли
    {
        get
        {
            return this.размерДолиField;
        }
        set
        {
            this.размерДолиField = value;
            this.RaisePropertyChanged("РазмерДоли");
        }
    }

    /// <inheritdoc />
    public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg)
    {
        return visitor.Visit(this, arg);
    }
}
}
