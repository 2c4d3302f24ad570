/*
 * Income from selling other property. It stores the property name and an ownership record, but it
 * does not override СведениеОДоходе. Its display text is therefore the Доход default, built from
 * the ИнойДоход enum name, and its name and ownership do not appear in it.
 */
using System.Xml.Serialization;

namespace Norrivio.Xsb.Model
{
	/// <summary>
	/// Иной вид дохода: «Доход, полученный от продажи имущества»
	/// </summary>
	/// <param name="ВидИногоДохода">Иной вид дохода</param>
	/// <param name="КатегорияДохода">Категория дохода</param>
	public class ДоходПолученныйОтПродажиИногоИмущества : ДоходИнойБазовый
	{
		private string наименованиеИмуществаField;
		/// <summary>
		/// No constructor creates this, so it is null until it is assigned or deserialized.
		/// </summary>
		private Собственность собственностьField;

		/// <inheritdoc />
		public override ВидыИныхДоходов ВидИногоДохода { get; } = ВидыИныхДоходов.ДоходПолученныйОтПродажиИмущества;

		/// <inheritdoc />
		public override string КатегорияДохода => "Доход, полученный от продажи имущества";

		/// <inheritdoc />
		public override ВидыДоходов ВидДохода { get; } = ВидыДоходов.ИнойДоход;

		/// <summary>
		/// Serialized and bindable, but not read by any display property in this class.
		/// </summary>
		public string НаименованиеИмущества
		{
			get => наименованиеИмуществаField;
			set
			{
				наименованиеИмуществаField = value;
				RaisePropertyChanged(nameof(НаименованиеИмущества));
			}
		}

		public Собственность Собственность
		{
			get => собственностьField;
			set
			{
				собственностьField = value;
				RaisePropertyChanged(nameof(Собственность));
			}
		}

		/// <inheritdoc />
		public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg)
			=> visitor.Visit(this, arg);
	}
}
