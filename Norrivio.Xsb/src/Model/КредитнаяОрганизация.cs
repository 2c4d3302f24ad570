namespace Norrivio.Xsb.Model;

using System.Xml.Serialization;

/// <summary>
/// Подарок кредитную (банковскую) организацию.
/// </summary>
public class КредитнаяОрганизация : СубъектПрава
{
    /// <summary>
    /// Unlike the commercial organisation, here this flag is a string rather than a bool, so the
    /// two types do not share a schema for it.
    /// </summary>
    private string акционерноеОбществоField;

    private string имяField;

    private string организационноПравоваяФормаField;

    /// <summary>
    /// Kept for serialisation; the display name below does not use the address or the legal form.
    /// </summary>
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

    /// <summary>
    /// Реализация паттерна "Посетитель"
    /// </summary>
    /// <typeparam name="TArg">Тип входных данных для посетителя.</typeparam>
    /// <typeparam name="TResult">Тип выходных данных посетителя</typeparam>
    /// <param name="visitor">Посетитель.</param>
    /// <param name="arg">Входные данные для посетителя.</param>
    /// <returns>Выходные данные посетителя.</returns>
    public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg)
    {
        return visitor.Visit(this, arg);
    }

    /// <summary>
    /// Наименование для печати
    /// </summary>
    public override string DisplayName => Имя;
}
