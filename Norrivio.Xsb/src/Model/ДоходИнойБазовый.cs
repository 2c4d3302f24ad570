/*
 * Abstract middle layer for the "other income" kinds. It seals ТипДохода to one phrase, adds an
 * abstract ВидИногоДохода that each subclass fixes, and sets InitialOrder to 600. Its XmlInclude
 * list lets XmlSerializer accept the concrete subclasses where ДоходИнойБазовый is the declared
 * type. Accept is overridden again, so a visitor receives this layer's static type unless the
 * concrete class overrides it once more.
 */
using System.Xml.Serialization;

namespace Norrivio.Xsb.Model
{
	/// <summary>
	/// Помечает класс как иной вид дохода
	/// </summary>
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
	public abstract class ДоходИнойБазовый : Доход
	{
		/// <summary>
		/// Иной вид дохода
		/// </summary>
		public abstract ВидыИныхДоходов ВидИногоДохода { get; }

		/// <inheritdoc />
		public sealed override string ТипДохода => "Иной доход";

		// The value 600 matches ДоходИнойПрочее, which derives from Доход directly, so both kinds
		// of other income carry the same value.
		public override int InitialOrder { get; } = 600;

		/// <inheritdoc />
		public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg)
			=> visitor.Visit(this, arg);
	}
}
