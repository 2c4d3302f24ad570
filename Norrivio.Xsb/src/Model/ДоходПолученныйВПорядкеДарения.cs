/*
 * Income received as a gift. It stores an explanation and the name and optional birth date of a
 * person. The display text joins the fixed category, the explanation and a bracketed name with the
 * date.
 */
using System;
using System.Xml.Serialization;
using Norrivio.Xsb.UtilsImport.Sys;

namespace Norrivio.Xsb.Model
{
	/// <summary>
	/// Иной вид дохода: «Доход, полученный в порядке дарения»
	/// </summary>
	public class ДоходПолученныйВПорядкеДарения : ДоходИнойБазовый
	{
		private string поясненияField;
		/// <summary>
		/// Nullable here, unlike the inheritance income, so "no date" can be either null or
		/// DateTime.MinValue.
		/// </summary>
		private DateTime? датаРожденияField;
		private string имяField;

		/// <inheritdoc />
		public override ВидыИныхДоходов ВидИногоДохода { get; } = ВидыИныхДоходов.ДоходПолученныйВПорядкеДарения;

		/// <inheritdoc />
		public override string КатегорияДохода => "Доход, полученный в порядке дарения";

		/// <inheritdoc />
		public override string СведениеОДоходе
		{
			// The order is category, then ", explanation", then " (name date г.)". For example,
			// with an explanation of "flat", a name "N" and 5 March 1990, the text reads
			// "…дарения, flat (N 05.03.1990 г.)".
			get
			{
				var lines = new System.Text.StringBuilder();
				lines.Append(КатегорияДохода);
				if (!Пояснения.IsNullOrWhiteSpace())
				{
					lines.Append($", {Пояснения}");
				}

				// Only null is tested, so an empty or blank name still opens a bracket and yields
				// " ()".
				if (Имя != null)
				{
					lines.Append($" ({Имя}");
					// The date is skipped when it is null or when it still holds
					// DateTime.MinValue.
					if (!(ДатаРождения is null) && ДатаРождения != DateTime.MinValue)
					{
						lines.Append($" {ДатаРождения:dd.MM.yyyy} г.");
					}

					lines.Append(")");
				}

				// RemoveTrash post-processes the assembled text before it is returned.
				return lines.ToString().RemoveTrash();
			}
		}

		/// <inheritdoc />
		public override ВидыДоходов ВидДохода { get; } = ВидыДоходов.ИнойДоход;

		public string Пояснения
		{
			get => поясненияField;
			set
			{
				поясненияField = value;
				RaisePropertyChanged(nameof(Пояснения));
			}
		}

		/// <summary>
		/// With IsNullable, a null date is written as an xsi:nil element rather than left out.
		/// </summary>
		[XmlElement(DataType = "date", IsNullable = true)]
		public DateTime? ДатаРождения
		{
			get => датаРожденияField;
			set
			{
				датаРожденияField = value;
				RaisePropertyChanged(nameof(ДатаРождения));
			}
		}

		public string Имя
		{
			get => имяField;
			set
			{
				имяField = value;
				RaisePropertyChanged(nameof(Имя));
			}
		}

		/// <inheritdoc />
		public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg)
			=> visitor.Visit(this, arg);
	}
}
