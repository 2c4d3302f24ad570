/*
 * Abstract base for every income entry. It holds the one stored value every kind shares, the
 * amount, and leaves the kind, category and type labels to subclasses. The display text defaults
 * to the kind's enum name passed through FromCamleCaseToNormal, and ToString returns that same
 * text. The XmlInclude list tells XmlSerializer which concrete types may appear where a Доход is
 * declared. Without an entry, serializing an instance of that type through a Доход reference
 * fails. The list also names address, property and person types, so they are known to the same
 * serializer.
 */
using System.Xml.Serialization;
using Norrivio.Xsb.Utils;

namespace Norrivio.Xsb.Model
{
	/// <summary>
	/// Описывает доходы физического лица, а также доходы супруга и несовершеннолетних детей
	/// </summary>
	/// <param name="ВидДохода">Вид дохода</param>
	/// <param name="КатегорияДохода">Категория дохода</param>
	/// <param name="ТипДохода">Тип дохода</param>
	/// <param name="ВеличинаДохода">Величина дохода (в рублях)</param>
	[XmlInclude(typeof(ДоходИнойБазовый))]
	[XmlInclude(typeof(ДоходИнойПрочее))]
	[XmlInclude(typeof(ДоходОсновнойБазовый))]
	[XmlInclude(typeof(ДоходПолученныйВПорядкеДарения))]
	[XmlInclude(typeof(ДоходПолученныйВПорядкеНаследования))]
	[XmlInclude(typeof(ДоходПолученныйОтПродажиГаража))]
	[XmlInclude(typeof(ДоходПолученныйОтПродажиДолиВУставномКапитале))]
	[XmlInclude(typeof(ДоходПолученныйОтПродажиЖилогоДома))]
	[XmlInclude(typeof(ДоходПолученныйОтПродажиЖилогоДомаСУчастком))]
	[XmlInclude(typeof(ДоходПолученныйОтПродажиЗемельногоУчастка))]
	[XmlInclude(typeof(ДоходПолученныйОтПродажиИмущества))]
	[XmlInclude(typeof(ДоходПолученныйОтПродажиИногоИмущества))]
	[XmlInclude(typeof(ДоходПолученныйОтПродажиИногоНедвижимогоИмущества))]
	[XmlInclude(typeof(ДоходПолученныйОтПродажиКвартиры))]
	[XmlInclude(typeof(ДоходПолученныйОтПродажиТранспортногоСредства))]
	[XmlInclude(typeof(ДоходПолученныйОтПродажиУтилитарныхЦифровыхПрав))]
	[XmlInclude(typeof(ДоходПолученныйОтПродажиЦенныхБумаг))]
	[XmlInclude(typeof(ДоходПолученныйОтПродажиЦифровойВалюты))]
	[XmlInclude(typeof(ДоходПолученныйОтПродажиЦифровыхПрав))]
	[XmlInclude(typeof(ДоходПолученныйОтПродажиЦифровыхФинансовыхАктивов))]
	[XmlInclude(typeof(ДоходПолученныйОтПродажиЦифровыхФинансовыхАктивовЦифровыхПрав))]
	[XmlInclude(typeof(ДоходПолученныйОтСдачиИмуществаВАренду))]
	[XmlInclude(typeof(ДоходПолученныйОтСдачиКвартирыВАренду))]
	[XmlInclude(typeof(ДоходПолученныйОтСдачиНедвижимогоИмуществаВАренду))]
	[XmlInclude(typeof(ДоходПолученныйОтСдачиТранспортногоСредстваВАренду))]
	[XmlInclude(typeof(ДоходПолученныйОтФизическогоЛицаИной))]
	[XmlInclude(typeof(ДоходСвязанныйСНедвижимостью))]
	[XmlInclude(typeof(ДоходИной))]
	[XmlInclude(typeof(ДоходОтВкладовВБанкахИИныхКредитныхОрганизациях))]
	[XmlInclude(typeof(ДоходОтИнойТворческойДеятельности))]
	[XmlInclude(typeof(ДоходОтПедагогическойИНаучнойДеятельности))]
	[XmlInclude(typeof(ДоходОтЦенныхБумагИДолейУчастияВКоммерческихОрганизациях))]
	[XmlInclude(typeof(ДоходПоОсновномуМестуРаботы))]
	[XmlInclude(typeof(ФизическоеЛицо))]
	[XmlInclude(typeof(ЮридическоеЛицо))]
	[XmlInclude(typeof(ИнаяСобственность))]
	[XmlInclude(typeof(Собственность))]
	[XmlInclude(typeof(СубъектПрава))]
	[XmlInclude(typeof(Имущество))]
	[XmlInclude(typeof(ИноеНедвижимоеИмущество))]
	[XmlInclude(typeof(НедвижимоеИмущество))]
	[XmlInclude(typeof(Квартира))]
	[XmlInclude(typeof(ЗемельныйУчасток))]
	[XmlInclude(typeof(ЖилойДом))]
	[XmlInclude(typeof(Гараж))]
	[XmlInclude(typeof(ТранспортноеСредство))]
	[XmlInclude(typeof(Адрес))]
	[XmlInclude(typeof(КЛАДР))]
	[XmlInclude(typeof(ДоходОсновнойБазовый))]
	[XmlInclude(typeof(ДоходПоОсновномуМестуРаботы))]
	[XmlInclude(typeof(ДоходОтЦенныхБумагИДолейУчастияВКоммерческихОрганизациях))]
	[XmlInclude(typeof(ДоходОтПедагогическойИНаучнойДеятельности))]
	[XmlInclude(typeof(ДоходОтИнойТворческойДеятельности))]
	[XmlInclude(typeof(ДоходОтВкладовВБанкахИИныхКредитныхОрганизациях))]
	[XmlInclude(typeof(ДоходИной))]
	[XmlInclude(typeof(ДоходИнойПрочее))]
	[XmlInclude(typeof(ДоходИнойБазовый))]
	[XmlInclude(typeof(ДоходСвязанныйСНедвижимостью))]
	[XmlInclude(typeof(ДоходПолученныйОтСдачиНедвижимогоИмуществаВАренду))]
	[XmlInclude(typeof(ДоходПолученныйОтСдачиКвартирыВАренду))]
	[XmlInclude(typeof(ДоходПолученныйОтПродажиКвартиры))]
	[XmlInclude(typeof(ДоходПолученныйОтПродажиИногоНедвижимогоИмущества))]
	[XmlInclude(typeof(ДоходПолученныйОтПродажиЗемельногоУчастка))]
	[XmlInclude(typeof(ДоходПолученныйОтПродажиЖилогоДомаСУчастком))]
	[XmlInclude(typeof(ДоходПолученныйОтПродажиЖилогоДома))]
	[XmlInclude(typeof(ДоходПолученныйОтПродажиГаража))]
	[XmlInclude(typeof(ДоходПолученныйОтФизическогоЛицаИной))]
	[XmlInclude(typeof(ДоходПолученныйОтСдачиТранспортногоСредстваВАренду))]
	[XmlInclude(typeof(ДоходПолученныйОтСдачиИмуществаВАренду))]
	[XmlInclude(typeof(ДоходПолученныйОтПродажиЦифровыхФинансовыхАктивовЦифровыхПрав))]
	[XmlInclude(typeof(ДоходПолученныйОтПродажиЦифровыхФинансовыхАктивов))]
	[XmlInclude(typeof(ДоходПолученныйОтПродажиЦифровыхПрав))]
	[XmlInclude(typeof(ДоходПолученныйОтПродажиЦифровойВалюты))]
	[XmlInclude(typeof(ДоходПолученныйОтПродажиЦенныхБумаг))]
	[XmlInclude(typeof(ДоходПолученныйОтПродажиУтилитарныхЦифровыхПрав))]
	[XmlInclude(typeof(ДоходПолученныйОтПродажиТранспортногоСредства))]
	[XmlInclude(typeof(ДоходПолученныйОтПродажиИногоИмущества))]
	[XmlInclude(typeof(ДоходПолученныйОтПродажиИмущества))]
	[XmlInclude(typeof(ДоходПолученныйОтПродажиДолиВУставномКапитале))]
	[XmlInclude(typeof(ДоходПолученныйВПорядкеНаследования))]
	[XmlInclude(typeof(ДоходПолученныйВПорядкеДарения))]
	public abstract class Доход : EntityModel
	{
		// Backing store for the amount; null means no amount has been entered, which is distinct
		// from zero.
		private decimal? величинаДоходаField;

		/// <summary>
		/// Величина дохода (в рублях)
		/// </summary>
		[XmlElement(IsNullable = true)]
		public decimal? ВеличинаДохода
		{
			// The getter returns the stored value unchanged; rounding or validation is not done
			// here.
			get => величинаДоходаField;
			set
			{
				величинаДоходаField = value;
				// The notification is raised after the field is assigned, so a handler that reads
				// ВеличинаДохода sees the new value.
				RaisePropertyChanged(nameof(ВеличинаДохода));
			}
		}

		// Each subclass fixes this to one ВидыДоходов member, and the default СведениеОДоходе is
		// built from its name.
		public abstract ВидыДоходов ВидДохода { get; }

		// The category is a fixed phrase in most subclasses, but ДоходИнойПрочее returns
		// user-entered text, so callers must handle null.
		public abstract string КатегорияДохода { get; }

		// ДоходИнойБазовый seals this to one phrase, so only types that derive from Доход directly
		// can choose another value.
		public abstract string ТипДохода { get; }

		// XmlIgnore keeps this out of the serialized XML, so after deserialization it holds the
		// default text unless code sets it again.
		[XmlIgnore]
		public virtual string Наименование { get; set; } = "Не удалось определить категорию!";

		// Derived text with no backing field; subclasses that build richer text override it and
		// often end with RemoveTrash.
		public virtual string СведениеОДоходе => ВидДохода.ToString().FromCamleCaseToNormal();

		// List and combo displays that call ToString show the same text as СведениеОДоходе,
		// including every subclass override.
		public override string ToString() => СведениеОДоходе;

		/// <inheritdoc />
		public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg)
			=> visitor.Visit(this, arg);
	}
}
