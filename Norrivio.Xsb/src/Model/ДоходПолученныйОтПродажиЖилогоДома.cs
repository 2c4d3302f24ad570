namespace Norrivio.Xsb.Model
{
	/// <summary>
	/// Иной вид дохода: «Доход, полученный от продажи жилого дома»
	/// </summary>
	/// <param name="ВидИногоДохода">Иной вид дохода</param>
	/// <param name="КатегорияДохода">Категория дохода</param>
	public class ДоходПолученныйОтПродажиЖилогоДома : ДоходСвязанныйСНедвижимостью
	{
		/// <summary>
		/// Starts with a fresh ownership object, so the description can read it without a null
		/// check.
		/// </summary>
		public ДоходПолученныйОтПродажиЖилогоДома() => Собственность = new Собственность();

		/// <summary>
		/// Иной вид дохода
		/// </summary>
		public override ВидыИныхДоходов ВидИногоДохода => ВидыИныхДоходов.ДоходПолученныйОтПродажиЖилогоДома;

		/// <inheritdoc />
		public override string КатегорияДохода => "Доход, полученный от продажи жилого дома";

		/// <inheritdoc />
		public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg)
			=> visitor.Visit(this, arg);
	}
}
