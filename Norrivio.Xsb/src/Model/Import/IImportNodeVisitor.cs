/*
 * Visitor for the import node model, paired with IImportNode.Accept: an implementer supplies one
 * Visit per import node type and returns a TResult built from the node and the argument. Overloads
 * come in plain and Конверт-prefixed forms, and C# picks among them by the compile-time type of
 * the argument.
 */
namespace Norrivio.Xsb.Model.Import
{
    /// <summary>
    /// Интерфейс посетителя (посетитель (Visitor) — поведенческий паттерн проектирования.
    /// Реализует операцию, которая будет выполняться над объектами обьявления)
    /// </summary>
    /// <typeparam name="TArg">Тип аргумента передаваемый спосетителю</typeparam>
    /// <typeparam name="TResult">Тип результается возвращаемый посетителем</typeparam>
    public interface IImportNodeVisitor<TArg, TResult>
    {
        #region Methods (26)

        // Public Methods (26) 

        TResult Visit(Конверт node, TArg arg);

        /// <summary>
        /// Type names here resolve first in Norrivio.Xsb.Model.Import and then in the enclosing
        /// Norrivio.Xsb.Model, so Доход, Адрес or Подарок may name a different type than in
        /// IModelNodeVisitor.
        /// </summary>
        TResult Visit(Доход node, TArg arg);

        TResult Visit(Адрес node, TArg arg);

        TResult Visit(Подарок node, TArg arg);

        TResult Visit(СрочноеОбязательство node, TArg arg);

        TResult Visit(Пользование node, TArg arg);

        TResult Visit(БанковскийСчёт node, TArg arg);

        TResult Visit(ОбьектНедвижимости node, TArg arg);

        TResult Visit(УчастиеВКоммерческихОрганизацияхИФондах node, TArg arg);

        TResult Visit(ЦеннаяБумага node, TArg arg);

        TResult Visit(ЦифроваяВалюта node, TArg arg);

        TResult Visit(ЦифровыеПрава node, TArg arg);

        TResult Visit(ЦифровыеУтилитарныеПрава node, TArg arg);

        TResult Visit(ЦифровыеАктивы node, TArg arg);

        TResult Visit(ЦифровыеФинансовыеАктивы node, TArg arg);

        TResult Visit(Расход node, TArg arg);

        TResult Visit(ТранспортноеСредство node, TArg arg);

        /// <summary>
        /// Each Конверт-prefixed overload from here on is separate from the same-named plain
        /// overload above; an implementer wanting shared handling forwards between them itself.
        /// </summary>
        TResult Visit(КонвертТранспортноеСредство node, TArg arg);

        TResult Visit(КонвертЦифровыеАктивы node, TArg arg);

        TResult Visit(КонвертЦифровыеУтилитарныеПрава node, TArg arg);

        TResult Visit(КонвертЦифроваяВалюта node, TArg arg);

        TResult Visit(КонвертУчастиеВКоммерческихОрганизацияхИФондах node, TArg arg);

        TResult Visit(КонвертЦеннаяБумага node, TArg arg);

        TResult Visit(КонвертПользование node, TArg arg);

        TResult Visit(КонвертСрочноеОбязательство node, TArg arg);

        TResult Visit(КонвертПодарок node, TArg arg);

        #endregion Methods 
    }
}
