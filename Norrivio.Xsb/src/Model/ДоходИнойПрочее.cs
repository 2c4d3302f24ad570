/*
 * Free-form other income, where the user supplies the category text and an explanation. It derives
 * from Доход directly rather than from ДоходИнойБазовый, so its ВидИногоДохода is a plain property
 * and its ТипДохода is declared here. Name and birth date are stored and serialized, but the
 * display text does not use them.
 */
using System;
using System.Xml.Serialization;
using Norrivio.Xsb.Utils;
using Norrivio.Xsb.UtilsImport.Sys;

namespace Norrivio.Xsb.Model
{
	//**			Иной доход **//
	/// <summary>
	/// Доход, полученный от иных источников (ценные бумаги/цифровые права и т.д.)
	/// </summary>
	public class ДоходИнойПрочее : Доход
	{
		/// <summary>
		/// Non-nullable, so an unset date stays DateTime.MinValue and is still written to XML.
		/// </summary>
		private DateTime датаРожденияField;
		private string имяField;
		private string поясненияField;
		/// <summary>
		/// КатегорияДохода returns this value, so the category is whatever the user entered and may
		/// be null.
		/// </summary>
		private string инаяКатегорияДоходаField;

		/// <summary>
		/// Иной вид дохода
		/// </summary>
		public ВидыИныхДоходов ВидИногоДохода { get; } = ВидыИныхДоходов.ИнойДоход;

		/// <inheritdoc />
		public override string ТипДохода => "Иной доход";

		/// <inheritdoc />
		public override string КатегорияДохода => ИнаяКатегорияДохода;

		/// <inheritdoc />
		public override ВидыДоходов ВидДохода => ВидыДоходов.ИнойДоход;

		/// <inheritdoc />
		public override string СведениеОДоходе
		{
			// Only the category and the explanation reach the display text; Имя and ДатаРождения
			// are not part of it.
			get
			{
				var lines = StringHelper.CreateBuilder();

				// The explanation is added after a ", " separator through AppendIfNotEmpty, and
				// RemoveTrash then post-processes the joined text.
				return StringHelper.AppendIfNotEmpty(lines.AppendIfNotEmpty(КатегорияДохода), ", ", Пояснения)
					.ToString()
					.RemoveTrash();
			}
		}

		/// <summary>
		/// DataType "date" writes only the date part in xs:date form, so any time of day is lost on
		/// a round trip.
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

		public string Пояснения
		{
			get => поясненияField;
			set
			{
				поясненияField = value;
				RaisePropertyChanged(nameof(Пояснения));
			}
		}

		public string ИнаяКатегорияДохода
		{
			get => инаяКатегорияДоходаField;
			set
			{
				инаяКатегорияДоходаField = value;
				RaisePropertyChanged(nameof(ИнаяКатегорияДохода));
			}
		}

		/// <summary>
		/// The same value as ДоходИнойБазовый, restated here because this class does not inherit
		/// from it.
		/// </summary>
		public override int InitialOrder { get; } = 600;

		/// <inheritdoc />
		public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg)
			=> visitor.Visit(this, arg);
	}
}
