namespace Norrivio.Xsb.Model;

/// <summary>
/// Собственность "Иное имущество" из раздела 1.2.1 справки БК.
/// </summary>
public class ИнаяСобственность : Собственность
{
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
