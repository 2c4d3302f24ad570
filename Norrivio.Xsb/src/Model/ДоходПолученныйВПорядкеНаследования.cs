/*
 * Income received by inheritance. It keeps the gift layout of category, explanation, and a
 * bracketed name with a birth date. The checks differ, though: a blank name is skipped, and the
 * date is non-nullable, so DateTime.MinValue stands for "no date".
 */
using System;
using System.Xml.Serialization;
using Norrivio.Xsb.UtilsImport.Sys;

namespace Norrivio.Xsb.Model
{
	/// <summary>
	/// Иной вид дохода: «Доход, полученный в порядке наследования»
	/// </summary>
	/// <param name="ВидИногоДохода">Иной вид дохода</param>
	/// <param name="КатегорияДохода">Категория дохода</param>
	/// <param name="СведениеОДоходе">Сведение о доходе</param>
	public class ДоходПолученныйВПорядкеНаследования : ДоходИнойБазовый
	{
		private string поясненияField;
		/// <summary>
		/// Default value DateTime.MinValue; the display code treats that value as "not entered".
		/// </summary>
		private DateTime датаРожденияField;
		private string имяField;

		/// <inheritdoc />
		public override ВидыИныхДоходов ВидИногоДохода { get; } = ВидыИныхДоходов.ДоходПолученныйВПорядкеНаследования;

		/// <inheritdoc />
		public override string КатегорияДохода => "Доход, полученный в порядке наследования";

		/// <inheritdoc />
		public override string СведениеОДоходе
		{
			// For example, with no explanation, a name "N" and 1 July 1985, the text reads
			// "…наследования (N 01.07.1985 г.)". With a blank name the bracket part is dropped
			// entirely.
			get
			{
				var lines = new System.Text.StringBuilder();
				lines.Append(КатегорияДохода);
				if (!Пояснения.IsNullOrWhiteSpace())
				{
					lines.Append($", {Пояснения}");
				}

				// Null, empty and whitespace names are all skipped, so no empty brackets appear.
				if (!Имя.IsNullOrWhiteSpace())
				{
					lines.Append($" ({Имя}");
					// The only "no date" value is MinValue, because the property cannot be null.
					if (ДатаРождения != DateTime.MinValue)
					{
						lines.Append($" {ДатаРождения:dd.MM.yyyy} г.");
					}

					lines.Append(")");
				}

				// RemoveTrash post-processes the result, as in the gift income.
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
		/// Always serialized, so an unset date is written as 0001-01-01.
		/// </summary>
		[XmlElement(DataType = "date")]
		public DateTime ДатаРождения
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
