namespace Norrivio.Xsb.Model;

/// <summary>
/// Коды КЛАДР.
/// </summary>
public class КЛАДР : EntityModel
{
    /// <summary>
    /// Each code is held as an unparsed string and is written to XML as it is set; the setters
    /// below neither trim nor validate it.
    /// </summary>
    private string код32Field;

    private string код16Field;

    private string код8Field;

    private string код4Field;

    /// <remarks/>
    public string Код32
    {
        get => код32Field;
        set
        {
            // Every setter raises the change notification even when the new value equals the old
            // one, so listeners must tolerate repeated events.
            код32Field = value;
            RaisePropertyChanged(nameof(Код32));
        }
    }

    /// <remarks/>
    public string Код16
    {
        get => код16Field;
        set
        {
            код16Field = value;
            RaisePropertyChanged(nameof(Код16));
        }
    }

    /// <remarks/>
    public string Код8
    {
        get => код8Field;
        set
        {
            код8Field = value;
            RaisePropertyChanged(nameof(Код8));
        }
    }

    /// <remarks/>
    public string Код4
    {
        get => код4Field;
        set
        {
            код4Field = value;
            RaisePropertyChanged(nameof(Код4));
        }
    }

    /// <summary>
    /// Конструктор по умолчанию.
    /// </summary>
    public КЛАДР()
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
