using System.Xml.Serialization;

namespace Norrivio.Xsb.Model
{
	/// <summary>
	/// Иной вид дохода: «Доход, полученный от продажи имущества»
	/// </summary>
	/// <param name="ВидИногоДохода">Иной вид дохода</param>
	/// <param name="КатегорияДохода">Категория дохода</param>
	/// <param name="СведениеОДоходе">Сведение о доходе</param>
	public class ДоходПолученныйОтПродажиИмущества : ДоходИнойБазовый
	{
		private string наименованиеИмуществаField;
		private Собственность собственностьField;

		/// <summary>
		/// The field is set directly, so no change notification is raised while the object is
		/// built.
		/// </summary>
		public ДоходПолученныйОтПродажиИмущества()
			=> собственностьField = new Собственность();

		/// <inheritdoc />
		public override ВидыИныхДоходов ВидИногоДохода { get; } = ВидыИныхДоходов.ДоходПолученныйОтПродажиИмущества;

		protected string СобственностьДляПечати
		{
			get
			{
				// СведениеОДоходе reaches this point even when ownership is null; a null
				// ownership yields an empty string.
				var инфо = Собственность?.ВидСобственностиДляПечати;
				if (!string.IsNullOrEmpty(инфо))
					return "Собственность: " + инфо;
				return string.Empty;
			}
		}

		/// <inheritdoc />
		public override string КатегорияДохода => "Доход, полученный от продажи имущества";

		/// <inheritdoc />
		public override ВидыДоходов ВидДохода { get; } = ВидыДоходов.ИнойДоход;

		/// <inheritdoc />
		public override string СведениеОДоходе
		{
			get
			{
				var lines = new System.Text.StringBuilder();
				lines.Append(КатегорияДохода);
				lines
					.AppendFormatIfNotEmpty(" ({0})", НаименованиеИмущества);
				// A null ownership also differs from "Индивидуальная", so it passes this test.
				if (Собственность?.ВидСобственности != "Индивидуальная")
				{
					lines.AppendFormatIfNotEmpty(", {0}", СобственностьДляПечати);
				}

				return lines.ToString();
			}
		}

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
