/*
 * Passport document that contributes only a one-line description built from the inherited series,
 * number, issue date and issuing authority, plus visitor dispatch.
 */
namespace Norrivio.Xsb.Model
{
	public class Паспорт : Документ
	{
		/// <inheritdoc />
		public override string ИнформацияОДокументе => $"Паспорт: {Серия}-{Номер}, выдан {ДатаВыдачи}, {ОрганВыдавшийДокумент}";

		/// <inheritdoc />
		public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg)
			=> visitor.Visit(this, arg);
	}
}
