namespace Norrivio.Xsb.Model
{
	/// <summary>
	/// Иной вид дохода: «Доход, полученный от продажи гаража»
	/// </summary>
	/// <param name="ВидИногоДохода">Иной вид дохода</param>
	/// <param name="КатегорияДохода">Категория дохода</param>
	public class ДоходПолученныйОтПродажиГаража : ДоходСвязанныйСНедвижимостью
	{
		/// <summary>
		/// Starts with a fresh ownership object, so the inherited ownership is never null right
		/// after construction.
		/// </summary>
		public ДоходПолученныйОтПродажиГаража() => Собственность = new Собственность();

		/// <inheritdoc />
		public override ВидыИныхДоходов ВидИногоДохода { get; } = ВидыИныхДоходов.ДоходПолученныйОтПродажиГаража;

		/// <inheritdoc />
		public override string КатегорияДохода => "Доход, полученный от продажи гаража";

		/// <inheritdoc />
		public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg)
			=> visitor.Visit(this, arg);
	}
}
