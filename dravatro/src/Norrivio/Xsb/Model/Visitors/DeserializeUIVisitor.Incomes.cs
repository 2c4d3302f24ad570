/*
 * Fills income and funds-source model objects from a parsed XsbEntity tree, as one part of a
 * visitor that implements IModelNodeVisitor. Each Visit first calls ReadCommonAttributes, then
 * hands ReadAttributes a table that maps child entity names to setter lambdas. Both calls work on
 * the shared ParsingObject field, which marks the entity being read. Methods that read a nested
 * entity point ParsingObject at the child and then restore the parent, so later reads see the
 * right node. Each method returns the same item it was given, now filled in.
 */
using System.Linq;
using Norrivio.Xsb.Internal;
using Newtonsoft.Json;
using Norrivio.Xsb.Internal.Model;
using Norrivio.Xsb.Model;
using Newtonsoft.Json.Converters;
using System.Dynamic;

namespace Norrivio.Xsb.Model.Visitors
{
	partial class DeserializeUIVisitor : IModelNodeVisitor<object, object>
	{
		public object Visit(ДоходПолученныйОтПродажиТранспортногоСредства item, object arg)
		{
			ReadCommonAttributes(item);
			// ParsingObject is changed on the next line, so the parent is saved here and restored
			// before ReadAttributes runs; otherwise the income's own attributes would be read from
			// the vehicle child, or from null.
			XsbEntity parent = ParsingObject;
			// FirstOrDefault yields null when no such child exists; then the vehicle visit is
			// skipped and ParsingObject stays null until the restore below.
			ParsingObject = ParsingObject.Items.FirstOrDefault(p => p.Name == "ТранспортноеСредство");
			if (ParsingObject != null)
				Visit(item.ТранспортноеСредство, arg);
			ParsingObject = parent;
			// Each key is a child entity name. Собственность passes the property's current value
			// to ConvertСобственность together with the entity.
			ReadAttributes(new Dictionary<string, Action<XsbEntity>>()
			{
				{ "ВеличинаДохода", (XsbEntity entity) => { item.ВеличинаДохода = entity.ConvertToDecimal(); } },
				{ "ИнаяКатегорияДохода", (XsbEntity entity) => { item.ИнаяКатегорияДохода = entity.ConvertToString(); } },
				{ "Собственность", (XsbEntity entity) => { item.Собственность = ConvertСобственность(entity, item.Собственность); } }
			});

			return item;
		}

		public object Visit(ДоходПолученныйОтПродажиЦенныхБумаг item, object arg)
		{
			ReadCommonAttributes(item);
			ReadAttributes(new Dictionary<string, Action<XsbEntity>>()
			{
				{ "ВеличинаДохода", (XsbEntity entity) => { item.ВеличинаДохода = entity.ConvertToDecimal(); } },
				{ "НаименованиеОрганизации", (XsbEntity entity) => { item.НаименованиеОрганизации = entity.ConvertToString(); } },
				{ "ЮридическийАдрес", (XsbEntity entity) => { item.ЮридическийАдрес = ReadAttributeAsComplexChild2<Адрес>(entity, nameof(item.ЮридическийАдрес), item.ЮридическийАдрес); } },
				{ "НаименованиеЦенныхБумаг", (XsbEntity entity) => { item.НаименованиеЦенныхБумаг = entity.ConvertToString(); } },
				{ "Собственность", (XsbEntity entity) => { item.Собственность = ConvertСобственность(entity, item.Собственность); } }
			});

			return item;
		}

		/// <summary>
		/// This overload and the five after it differ only in the model type; besides the common
		/// attributes, each reads just ВеличинаДохода as a decimal.
		/// </summary>
		public object Visit(ДоходОтВкладовВБанкахИИныхКредитныхОрганизациях item, object arg)
		{
			ReadCommonAttributes(item);
			ReadAttributes(new Dictionary<string, Action<XsbEntity>>()
			{
				{ "ВеличинаДохода", (XsbEntity entity) => { item.ВеличинаДохода = entity.ConvertToDecimal(); } }
			});

			return item;
		}

		public object Visit(ДоходОтИнойТворческойДеятельности item, object arg)
		{
			ReadCommonAttributes(item);
			ReadAttributes(new Dictionary<string, Action<XsbEntity>>()
			{
				{ "ВеличинаДохода", (XsbEntity entity) => { item.ВеличинаДохода = entity.ConvertToDecimal(); } }
			});

			return item;
		}

		public object Visit(ДоходОтПедагогическойИНаучнойДеятельности item, object arg)
		{
			ReadCommonAttributes(item);
			ReadAttributes(new Dictionary<string, Action<XsbEntity>>()
			{
				{"ВеличинаДохода", (XsbEntity entity) => { item.ВеличинаДохода = entity.ConvertToDecimal(); }}
			});

			return item;
		}

		public object Visit(ДоходОтЦенныхБумагИДолейУчастияВКоммерческихОрганизациях item, object arg)
		{
			ReadCommonAttributes(item);
			ReadAttributes(new Dictionary<string, Action<XsbEntity>>()
			{
				{ "ВеличинаДохода", (XsbEntity entity) => { item.ВеличинаДохода = entity.ConvertToDecimal(); } }
			});

			return item;
		}

		public object Visit(ДоходПоОсновномуМестуРаботы item, object arg)
		{
			ReadCommonAttributes(item);
			ReadAttributes(new Dictionary<string, Action<XsbEntity>>()
			{
				{ "ВеличинаДохода", (XsbEntity entity) => { item.ВеличинаДохода = entity.ConvertToDecimal(); } }
			});

			return item;
		}

		public object Visit(ДоходИной item, object arg)
		{
			ReadCommonAttributes(item);
			ReadAttributes(new Dictionary<string, Action<XsbEntity>>()
			{
				{ "ВеличинаДохода", (XsbEntity entity) => { item.ВеличинаДохода = entity.ConvertToDecimal(); } }
			});

			return item;
		}

		public object Visit(ДоходПолученныйОтПродажиИмущества item, object arg)
		{
			ReadCommonAttributes(item);
			ReadAttributes(new Dictionary<string, Action<XsbEntity>>()
			{
				{ "ВеличинаДохода", (XsbEntity entity) => { item.ВеличинаДохода = entity.ConvertToDecimal(); } },
				{ "НаименованиеИмущества", (XsbEntity entity) => { item.НаименованиеИмущества = entity.ConvertToString(); } },
				{ "Собственность", (XsbEntity entity) => { item.Собственность = ConvertСобственность(entity, item.Собственность); } }
			});
			return item;
		}

		/// <summary>
		/// Every field except ВеличинаДохода is set through a cast to
		/// ДоходПолученныйОтПродажиЦифровыхФинансовыхАктивовЦифровыхПрав. The cast is evaluated
		/// inside each lambda, at the point where ReadAttributes invokes it.
		/// </summary>
		public object Visit(ДоходПолученныйОтПродажиЦифровыхФинансовыхАктивов item, object arg)
		{
			ReadCommonAttributes(item);
			ReadAttributes(new Dictionary<string, Action<XsbEntity>>()
			{
				{ "ВеличинаДохода", (XsbEntity entity) => { item.ВеличинаДохода = entity.ConvertToDecimal(); } },
				{ "НаименованиеЦифровогоФинансовогоАктиваИлиЦифровогоПрава", (XsbEntity entity) => { ((ДоходПолученныйОтПродажиЦифровыхФинансовыхАктивовЦифровыхПрав)item).НаименованиеЦифровогоФинансовогоАктиваИлиЦифровогоПрава = entity.ConvertToString(); } },
				{ "ДатаОтчуждения", (XsbEntity entity) => { ((ДоходПолученныйОтПродажиЦифровыхФинансовыхАктивовЦифровыхПрав)item).ДатаОтчуждения = entity.ConvertToDateTime(); } },
				{ "НаименованиеОператора", (XsbEntity entity) => { ((ДоходПолученныйОтПродажиЦифровыхФинансовыхАктивовЦифровыхПрав)item).НаименованиеОператора = entity.ConvertToString(); } },
				{ "СтранаРегистрации", (XsbEntity entity) => { ((ДоходПолученныйОтПродажиЦифровыхФинансовыхАктивовЦифровыхПрав)item).СтранаРегистрации = entity.ConvertToString(); } },
				{ "РегистрационныйНомер", (XsbEntity entity) => { ((ДоходПолученныйОтПродажиЦифровыхФинансовыхАктивовЦифровыхПрав)item).РегистрационныйНомер = entity.ConvertToString(); } },
				{ "ИННОператора", (XsbEntity entity) => { ((ДоходПолученныйОтПродажиЦифровыхФинансовыхАктивовЦифровыхПрав)item).ИННОператора = entity.ConvertToString(); } },
				{ "ОГРНОператора", (XsbEntity entity) => { ((ДоходПолученныйОтПродажиЦифровыхФинансовыхАктивовЦифровыхПрав)item).ОГРНОператора = entity.ConvertToString(); } }
			});

			return item;
		}

		/// <summary>
		/// Uses the same key table as the financial-asset overload above, so the two kinds of
		/// income read identical fields through the same cast type.
		/// </summary>
		public object Visit(ДоходПолученныйОтПродажиЦифровыхПрав item, object arg)
		{
			ReadCommonAttributes(item);
			ReadAttributes(new Dictionary<string, Action<XsbEntity>>()
			{
				{ "ВеличинаДохода", (XsbEntity entity) => { item.ВеличинаДохода = entity.ConvertToDecimal(); } },
				{ "НаименованиеЦифровогоФинансовогоАктиваИлиЦифровогоПрава", (XsbEntity entity) => { ((ДоходПолученныйОтПродажиЦифровыхФинансовыхАктивовЦифровыхПрав)item).НаименованиеЦифровогоФинансовогоАктиваИлиЦифровогоПрава = entity.ConvertToString(); } },
				{ "ДатаОтчуждения", (XsbEntity entity) => { ((ДоходПолученныйОтПродажиЦифровыхФинансовыхАктивовЦифровыхПрав)item).ДатаОтчуждения = entity.ConvertToDateTime(); } },
				{ "НаименованиеОператора", (XsbEntity entity) => { ((ДоходПолученныйОтПродажиЦифровыхФинансовыхАктивовЦифровыхПрав)item).НаименованиеОператора = entity.ConvertToString(); } },
				{ "СтранаРегистрации", (XsbEntity entity) => { ((ДоходПолученныйОтПродажиЦифровыхФинансовыхАктивовЦифровыхПрав)item).СтранаРегистрации = entity.ConvertToString(); } },
				{ "РегистрационныйНомер", (XsbEntity entity) => { ((ДоходПолученныйОтПродажиЦифровыхФинансовыхАктивовЦифровыхПрав)item).РегистрационныйНомер = entity.ConvertToString(); } },
				{ "ИННОператора", (XsbEntity entity) => { ((ДоходПолученныйОтПродажиЦифровыхФинансовыхАктивовЦифровыхПрав)item).ИННОператора = entity.ConvertToString(); } },
				{ "ОГРНОператора", (XsbEntity entity) => { ((ДоходПолученныйОтПродажиЦифровыхФинансовыхАктивовЦифровыхПрав)item).ОГРНОператора = entity.ConvertToString(); } }
			});

			return item;
		}

		/// <summary>
		/// Fields are set directly on item with no cast. This table has no СтранаРегистрации or
		/// РегистрационныйНомер keys.
		/// </summary>
		public object Visit(ДоходПолученныйОтПродажиУтилитарныхЦифровыхПрав item, object arg)
		{
			ReadCommonAttributes(item);
			ReadAttributes(new Dictionary<string, Action<XsbEntity>>()
			{
				{ "ВеличинаДохода", (XsbEntity entity) => { item.ВеличинаДохода = entity.ConvertToDecimal(); } },
				{ "УникальноеУсловноеОбозначение", (XsbEntity entity) => { item.УникальноеУсловноеОбозначение = entity.ConvertToString(); } },
				{ "ДатаОтчуждения", (XsbEntity entity) => { item.ДатаОтчуждения = entity.ConvertToDateTime(); } },
				{ "НаименованиеОператора", (XsbEntity entity) => { item.НаименованиеОператора = entity.ConvertToString(); } },
				{ "ИННОператора", (XsbEntity entity) => { item.ИННОператора = entity.ConvertToString(); } },
				{ "ОГРНОператора", (XsbEntity entity) => { item.ОГРНОператора = entity.ConvertToString(); } }
			});

			return item;
		}

		/// <summary>
		/// Reads the amount, the currency kind as text, and the disposal date through
		/// ConvertToDateTime.
		/// </summary>
		public object Visit(ДоходПолученныйОтПродажиЦифровойВалюты item, object arg)
		{
			ReadCommonAttributes(item);
			ReadAttributes(new Dictionary<string, Action<XsbEntity>>()
			{
				{ "ВеличинаДохода", (XsbEntity entity) => { item.ВеличинаДохода = entity.ConvertToDecimal(); } },
				{ "ВидЦифровойВалюты", (XsbEntity entity) => { item.ВидЦифровойВалюты = entity.ConvertToString(); } },
				{ "ДатаОтчуждения", (XsbEntity entity) => { item.ДатаОтчуждения = entity.ConvertToDateTime(); } }
			});

			return item;
		}

		/// <summary>
		/// Reads the total amount, then decides which of three kinds of source the Источник child
		/// describes and fills item.Источник to match.
		/// </summary>
		public object Visit(ИсточникСредств item, object arg)
		{
			ReadCommonAttributes(item);

			// The amount is kept as the raw string so that, further down, it can fill a basic
			// source's СуммаСредств when the source child has no amount of its own.
			string? amount = ParsingObject.Items.FirstOrDefault(p => p.Name == "СуммаСредств")?.ConvertToString();
			if (amount != null)
				item.СуммаСредств = XsbConverter.ToDecimal(amount);
			// When there is no Источник child, item.Источник is left as it was.
			XsbEntity? source = ParsingObject.Items.FirstOrDefault(p => p.Name == "Источник");
			if (source != null)
			{
				XsbEntity? nested = source.Items.FirstOrDefault(p => p.Name == "Источник");
				// A basic source is chosen when the child has its own nested Источник, or when the
				// existing value is already basic. A second read therefore updates an existing
				// basic source even if the nested name is missing.
				if (nested != null || item.Источник is ИсточникСредствБазовый)
				{
					// Any other existing type is replaced. For example, an existing Доход is
					// discarded when the child carries a nested Источник.
					if (item.Источник is not ИсточникСредствБазовый)
						item.Источник = new ИсточникСредствБазовый();
					if (nested != null)
						((ИсточникСредствБазовый)item.Источник).Источник = nested.ConvertToString();
					
					// Fallback example: the outer СуммаСредств is "100" and the source has no
					// inner one, so the basic source's СуммаСредств becomes "100". An inner value,
					// when present, takes precedence.
					XsbEntity? subamount = source.Items.FirstOrDefault(p => p.Name == "СуммаСредств");
					if (subamount != null)
						((ИсточникСредствБазовый)item.Источник).СуммаСредств = subamount.ConvertToString();
					else if (amount != null)
						((ИсточникСредствБазовый)item.Источник).СуммаСредств = amount;
					// ParsingObject is switched to the source child so its common attributes come
					// from there. It is restored right after, before anything else reads it.
					var parent = ParsingObject;
					ParsingObject = source;
					ReadCommonAttributes((ИсточникСредствБазовый)item.Источник);
					ParsingObject = parent;
				}
				else if (source.Items.FirstOrDefault(p => p.Name == "ВидДохода") != null || item.Источник is Доход)
					item.Источник = ConvertДоход(source, item.Источник as Доход);
				else if (source.Items.FirstOrDefault(p => p.Name == "ВидОбязательства") != null || item.Источник is СрочноеОбязательство)
					item.Источник = VisitAs<СрочноеОбязательство>(source, (СрочноеОбязательство?)item.Источник);
				else
					throw new XsbParserException("Источник не имеет свойств ВидДохода или ВидОбязательства");
			}

			return item;
		}
	}
}
