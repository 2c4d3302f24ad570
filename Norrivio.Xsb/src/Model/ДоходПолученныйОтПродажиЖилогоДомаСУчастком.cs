/*
 * Income from selling a house together with its land plot; the constructor presets the ownership
 * to ИнаяСобственность rather than Собственность.
 */
namespace Norrivio.Xsb.Model
{
	/// <param name="ВидИногоДохода">Иной вид дохода</param>
	/// <param name="КатегорияДохода">Категория дохода</param>
	public class ДоходПолученныйОтПродажиЖилогоДомаСУчастком : ДоходСвязанныйСНедвижимостью
	{
		/// <summary>
		/// The preset object is assignable to the inherited Собственность property, so all
		/// inherited code reads it as usual.
		/// </summary>
		public ДоходПолученныйОтПродажиЖилогоДомаСУчастком() => Собственность = new ИнаяСобственность();

		/// <inheritdoc />
		public override ВидыИныхДоходов ВидИногоДохода => ВидыИныхДоходов.ДоходПолученныйОтПродажиЖилогоДомаСУчастком;

		/// <inheritdoc />
		public override string КатегорияДохода => "Доход, полученный от продажи жилого дома с участком";

		/// <inheritdoc />
		public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg)
			=> visitor.Visit(this, arg);
	}
}
