namespace Norrivio.Xsb.Model;

/// <summary>
/// Приложение.
/// </summary>
public class Приложение : EntityModel
{
    /// <summary>
    /// The file name is stored as given; nothing here checks that it exists or is unique among
    /// attachments.
    /// </summary>
    private string имяФайлаField;

    /// <summary>
    /// Nullable so that an unknown page count can be kept apart from zero; with IsNullable the
    /// serializer writes a nil element rather than dropping it.
    /// </summary>
    private uint? количествоЛистовField;

    private string наименованиеField;

    private string счетField;

    /// <remarks/>
    public string ИмяФайла
    {
        get => имяФайлаField;
        set
        {
            имяФайлаField = value;
            RaisePropertyChanged(nameof(ИмяФайла));
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
    public uint? КоличествоЛистов
    {
        get => количествоЛистовField;
        set
        {
            // Raised on every assignment, including assigning null, so bound views refresh when
            // the count is cleared.
            количествоЛистовField = value;
            RaisePropertyChanged(nameof(КоличествоЛистов));
        }
    }

    /// <remarks/>
    public string Наименование
    {
        get => наименованиеField;
        set
        {
            наименованиеField = value;
            RaisePropertyChanged(nameof(Наименование));
        }
    }

    /// <remarks/>
    public string Счет
    {
        get => счетField;
        set
        {
            счетField = value;
            RaisePropertyChanged(nameof(Счет));
        }
    }

    /// <summary>
    /// Конструктор по умолчанию.
    /// </summary>
    public Приложение()
    {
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
}
