/*
 * Birth certificate document that adds a text key and a one-line description built from the
 * inherited document fields.
 */
namespace Norrivio.Xsb.Model
{
	public class СвидетельствоОРождении : Документ
	{
		/// <summary>
		/// Null series and number become empty text, and the date uses yyyy-MM-dd, so two
		/// certificates with equal fields yield the same key.
		/// </summary>
		public string Key => $"Свитетельство о рождении {Серия ?? ""} {Номер ?? ""} {ДатаВыдачи:yyyy-MM-dd}";

		/// <inheritdoc />
		public override string ИнформацияОДокументе => $"Свидетельство о рождении: {Серия}-{Номер}, {ДатаВыдачи}, {ОрганВыдавшийДокумент}";

		/// <inheritdoc />
		public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg)
			=> visitor.Visit(this, arg);
	}
}
