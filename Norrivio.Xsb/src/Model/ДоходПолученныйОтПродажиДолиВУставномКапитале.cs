/*
 * Income from selling a share in an organization's charter capital. It stores the organization's
 * name, a legal address, the share size as text, and an ownership record. Two readers format these
 * fields. НаименованиеИмущества gives just the organization part, through StringHelper chaining.
 * СведениеОДоходе prefixes the category, puts the same part in brackets and may add the ownership
 * form.
 */
using System.Xml.Serialization;
using Norrivio.Xsb.UtilsImport.Sys;

namespace Norrivio.Xsb.Model
{
	/// <summary>
	/// Иной вид дохода: «Доход, полученный от продажи доли участия в уставном капитале организаций»
	/// </summary>
	/// <param name="ВидИногоДохода">Иной вид дохода</param>
	/// <param name="КатегорияДохода">Категория дохода</param>
	/// <param name="СведениеОДоходе">Сведение о доходе</param>
	public class ДоходПолученныйОтПродажиДолиВУставномКапитале : ДоходИнойБазовый
	{
		private string наименованиеОрганизацииField;
		private string размерДолиВУставномКапиталеField;
		/// <summary>
		/// Not set in a constructor, so it starts as null, and the ownership part of the display
		/// text is then omitted.
		/// </summary>
		private Собственность собственностьField;
		private Адрес юридическийАдресField;

		/// <inheritdoc />
		public override ВидыИныхДоходов ВидИногоДохода { get; } = ВидыИныхДоходов.ДоходПолученныйОтПродажиДолиВУставномКапитале;

		/// <summary>
		/// Returns an empty string when the organization name is blank, even if an address or share
		/// size is set.
		/// </summary>
		public string НаименованиеИмущества
		{
			get
			{
				// Steps: the name, then the address after a space when one is set, then ", Размер
				// доли:", then " size" only if the size is non-empty. For example, name "Org" and
				// size "1/4" give "Org, Размер доли: 1/4". The address text is built before
				// AppendIf is called, so with no address it is just a space.
				if (!НаименованиеОрганизации.IsNullOrWhiteSpace())
					return StringHelper.AppendIfNotEmpty(StringHelper.AppendIf(StringHelper.AppendIfNotEmpty(StringHelper.CreateBuilder(), НаименованиеОрганизации), () => ЮридическийАдрес != null, " " + ЮридическийАдрес?.ДляПечати), ", Размер доли:").AppendFormatIfNotEmpty(" {0}", РазмерДолиВУставномКапитале)
						.ToString();

				return string.Empty;
			}
		}

		/// <inheritdoc />
		public override ВидыДоходов ВидДохода { get; } = ВидыДоходов.ИнойДоход;

		/// <inheritdoc />
		public override string КатегорияДохода => "Доход, полученный от продажи доли участия в уставном капитале организаций";

		/// <inheritdoc />
		public override string СведениеОДоходе
		{
			// The bracketed part appears only with an organization name. The ownership suffix is
			// independent of the name and depends only on the ownership form.
			get
			{
				var lines = new System.Text.StringBuilder();
				lines.Append(КатегорияДохода);

				if (!НаименованиеОрганизации.IsNullOrWhiteSpace())
				{
					lines.Append($" ({НаименованиеОрганизации}");
					if (ЮридическийАдрес != null)
					{
						lines.Append($" {ЮридическийАдрес.ДляПечати}");
					}

					// The label is appended even when the size is blank, which leaves "Размер
					// доли:" with nothing after it.
					lines.Append(", Размер доли:");
					if (!РазмерДолиВУставномКапитале.IsNullOrWhiteSpace())
					{
						lines.Append($" {РазмерДолиВУставномКапитале}");
					}

					lines.Append(")");
				}

				// A null ownership and the "Индивидуальная" form both leave the suffix out; any
				// other form, including an empty one, adds it.
				if (Собственность != null && Собственность.ВидСобственности != "Индивидуальная")
				{
					lines.Append($", Собственность: {Собственность?.ВидСобственностиДляПечати}");
				}

				// Unlike the gift and inheritance incomes, RemoveTrash is not applied here.
				return lines.ToString();
			}
		}

		public string НаименованиеОрганизации
		{
			get => наименованиеОрганизацииField;
			set
			{
				наименованиеОрганизацииField = value;
				RaisePropertyChanged(nameof(НаименованиеОрганизации));
			}
		}

		/// <summary>
		/// A string, not a number, so fractions or percent signs are stored as typed and are not
		/// validated.
		/// </summary>
		public string РазмерДолиВУставномКапитале
		{
			get => размерДолиВУставномКапиталеField;
			set
			{
				размерДолиВУставномКапиталеField = value;
				RaisePropertyChanged(nameof(РазмерДолиВУставномКапитале));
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

		/// <summary>
		/// Used only for its ДляПечати text inside the two display properties.
		/// </summary>
		public Адрес ЮридическийАдрес
		{
			get => юридическийАдресField;
			set
			{
				юридическийАдресField = value;
				RaisePropertyChanged(nameof(ЮридическийАдрес));
			}
		}

		/// <inheritdoc />
		public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg)
			=> visitor.Visit(this, arg);
	}
}
