using System.Xml.Serialization;

namespace Norrivio.Xsb.Model
{
	/// <summary>
	/// Иной вид дохода: «Доход, полученный от продажи земельного участка»
	/// </summary>
	/// <param name="ВидИногоДохода">Иной вид дохода</param>
	/// <param name="КатегорияДохода">Категория дохода</param>
	public class ДоходПолученныйОтПродажиЗемельногоУчастка : ДоходСвязанныйСНедвижимостью
	{
		/// <summary>
		/// Starts with a fresh ownership object, so the inherited ownership is set from the start.
		/// </summary>
		public ДоходПолученныйОтПродажиЗемельногоУчастка() => Собственность = new Собственность();

		/// <inheritdoc />
		public override ВидыИныхДоходов ВидИногоДохода { get; } = ВидыИныхДоходов.ДоходПолученныйОтПродажиЗемельногоУчастка;

		/// <inheritdoc />
		public override string КатегорияДохода => "Доход, полученный от продажи земельного участка";

		/// <inheritdoc />
		public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg)
			=> visitor.Visit(this, arg);
	}
}
