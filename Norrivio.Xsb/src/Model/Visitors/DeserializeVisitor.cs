/*
 * Fills model nodes in place from XsbEntity values. Every Visit overload calls
 * ReadCommonAttributes on the node, then hands ReadAttributes a table that maps attribute names to
 * lambdas; each lambda converts an entity and assigns one property. The lambdas capture the node,
 * so all writes land on the caller's instance, and arg is ignored. Each overload returns the node
 * it was given. Nested addresses and workplaces go through ReadAttributeAsComplexChild. The
 * identity document is built by choosing a Документ subtype from a name-keyed factory table.
 * Income node types also call ReadObsoletAttributes before their own table.
 */
namespace Norrivio.Xsb.Model.Visitors {
	using System;
	using System.Collections.Generic;
	using Norrivio.Xsb.Internal.Model;
	internal partial class DeserializeVisitor : IModelNodeVisitor<object?, object?> {
		private const string ФизЛицо = "ФизЛицо";
		private const string ЮрЛицо = "ЮрЛицо";
		internal DeserializeVisitor(XsbEntity? parsingObject) {
			ParsingObject = parsingObject;
		}
		/// <summary>
		/// Set only by the constructor, since the setter is private, and may be null when the
		/// visitor is built without an entity.
		/// </summary>
		internal XsbEntity? ParsingObject { get; private set; }
		/// <summary>
		/// Паспорт and СвидетельствоОРождении read the same eleven attributes: five about the
		/// document (type, issuer, series, number, issue date) and six about the holder. Each
		/// dictionary key is the attribute name its setter is bound to, so a key must match the
		/// source name exactly.
		/// </summary>
		public object? Visit(Паспорт item, object? arg) {
			ReadCommonAttributes(item);
			this.ReadAttributes(
				new Dictionary<string, Action<XsbEntity>> {
					{ "Тип", entity => item.Тип = entity.ConvertToString() },
					{ "ОрганВыдавшийДокумент", entity => item.ОрганВыдавшийДокумент = entity.ConvertToString() },
					{ "Серия", entity => item.Серия = entity.ConvertToString() },
					{ "Номер", entity => item.Номер = entity.ConvertToString() },
					{ "ДатаВыдачи", entity => item.ДатаВыдачи = entity.ConvertToDateTime() },

					{ "Фамилия", entity => item.Фамилия = entity.ConvertToString() },
					{ "Имя", entity => item.Имя = entity.ConvertToString() },
					{ "Отчество", entity => item.Отчество = entity.ConvertToString() },
					{ "ОтчествоОтсутствует", entity => item.ОтчествоОтсутствует = entity.ConvertToBool() },
					{ "ДатаРождения", entity => item.ДатаРождения = entity.ConvertToDateTime() },
					{ "Пол", entity => item.Пол = entity.ConvertToEnum<Пол>() }
				}
			);
			// Returns the reference that was passed in, not a copy, so the result and the argument
			// are the same object.
			return item;
		}
		/// <summary>
		/// Personal data mixes scalar and nested values. СНИЛС is a plain string, Регистрация and
		/// ФактическоеПроживание are both read as Адрес, and МестоРаботы is read as its own node
		/// type. Each nested value goes through ReadAttributeAsComplexChild with the attribute name
		/// repeated as the second argument.
		/// </summary>
		public object? Visit(ЛичныеДанные item, object? arg) {
			ReadCommonAttributes(item);
			// For ДокументУдостоверяющийЛичность, only the first child of the attribute entity is
			// passed on. The factory table offers exactly four subtypes: Паспорт, ДругойДокумент,
			// ИностранныйДокумент and СвидетельствоОРождении. Another document kind needs its own
			// entry here before it can be created.
			this.ReadAttributes(
				new Dictionary<string, Action<XsbEntity>> {
					{ "СНИЛС", entity => item.СНИЛС = entity.ConvertToString() },
					{
						"Регистрация", entity => item.Регистрация =
							ReadAttributeAsComplexChild<Адрес>(entity, "Регистрация")
					},
					{
						"ФактическоеПроживание", entity => item.ФактическоеПроживание =
							ReadAttributeAsComplexChild<Адрес>(entity, "ФактическоеПроживание")
					},
					{
						"МестоРаботы", entity => item.МестоРаботы =
							ReadAttributeAsComplexChild<МестоРаботы>(entity, "МестоРаботы")
					},
					{
						"ДокументУдостоверяющийЛичность", entity => item.ДокументУдостоверяющийЛичность =
							ReadComplexObjectFromFactoryMethod(
								new Dictionary<string, Func<Документ>> {
									{ "Паспорт", () => new Паспорт() },
									{ "ДругойДокумент", () => new ДругойДокумент() },
									{ "ИностранныйДокумент", () => new ИностранныйДокумент() },
									{ "СвидетельствоОРождении", () => new СвидетельствоОРождении() }
								},
								entity.Items.First()
							)
					}
				}
			);
			return item;
		}
		/// <summary>
		/// Reads the same eleven attributes as Паспорт, plus Примечание, for twelve in all.
		/// </summary>
		public object? Visit(ДругойДокумент item, object? arg) {
			ReadCommonAttributes(item);
			this.ReadAttributes(
				new Dictionary<string, Action<XsbEntity>> {
					{ "Тип", entity => item.Тип = entity.ConvertToString() },
					{ "ОрганВыдавшийДокумент", entity => item.ОрганВыдавшийДокумент = entity.ConvertToString() },
					{ "Серия", entity => item.Серия = entity.ConvertToString() },
					{ "Номер", entity => item.Номер = entity.ConvertToString() },
					{ "ДатаВыдачи", entity => item.ДатаВыдачи = entity.ConvertToDateTime() },

					{ "Фамилия", entity => item.Фамилия = entity.ConvertToString() },
					{ "Имя", entity => item.Имя = entity.ConvertToString() },
					{ "Отчество", entity => item.Отчество = entity.ConvertToString() },
					{ "ОтчествоОтсутствует", entity => item.ОтчествоОтсутствует = entity.ConvertToBool() },
					{ "ДатаРождения", entity => item.ДатаРождения = entity.ConvertToDateTime() },
					{ "Пол", entity => item.Пол = entity.ConvertToEnum<Пол>() },
					{ "Примечание", entity => item.Примечание = entity.ConvertToString() }
				}
			);
			return item;
		}
		/// <summary>
		/// Adds Страна to the ДругойДокумент set, giving thirteen attributes. The five document
		/// fields and six holder fields are repeated word for word across all four document
		/// overloads, so renaming a shared attribute means editing each of the four tables.
		/// </summary>
		public object? Visit(ИностранныйДокумент item, object? arg) {
			ReadCommonAttributes(item);
			this.ReadAttributes(
				new Dictionary<string, Action<XsbEntity>> {
					{ "Тип", entity => item.Тип = entity.ConvertToString() },
					{ "ОрганВыдавшийДокумент", entity => item.ОрганВыдавшийДокумент = entity.ConvertToString() },
					{ "Серия", entity => item.Серия = entity.ConvertToString() },
					{ "Номер", entity => item.Номер = entity.ConvertToString() },
					{ "ДатаВыдачи", entity => item.ДатаВыдачи = entity.ConvertToDateTime() },

					{ "Фамилия", entity => item.Фамилия = entity.ConvertToString() },
					{ "Имя", entity => item.Имя = entity.ConvertToString() },
					{ "Отчество", entity => item.Отчество = entity.ConvertToString() },
					{ "ОтчествоОтсутствует", entity => item.ОтчествоОтсутствует = entity.ConvertToBool() },
					{ "ДатаРождения", entity => item.ДатаРождения = entity.ConvertToDateTime() },
					{ "Пол", entity => item.Пол = entity.ConvertToEnum<Пол>() },
					{ "Примечание", entity => item.Примечание = entity.ConvertToString() },
					{ "Страна", entity => item.Страна = entity.ConvertToString() }
				}
			);
			return item;
		}
		/// <summary>
		/// Every workplace attribute is read as a string, Имеется included. None of them goes
		/// through a bool or date conversion.
		/// </summary>
		public object? Visit(МестоРаботы item, object? arg) {
			ReadCommonAttributes(item);
			this.ReadAttributes(
				new Dictionary<string, Action<XsbEntity>> {
					{ "Имеется", entity => item.Имеется = entity.ConvertToString() },
					{ "НазваниеОрганизации", entity => item.НазваниеОрганизации = entity.ConvertToString() },
					{ "Должность", entity => item.Должность = entity.ConvertToString() },
					{ "ДолжностьПретендуемая", entity => item.ДолжностьПретендуемая = entity.ConvertToString() },
					{ "РодЗанятий", entity => item.РодЗанятий = entity.ConvertToString() }
				}
			);
			return item;
		}
		public object? Visit(СвидетельствоОРождении item, object? arg) {
			ReadCommonAttributes(item);
			this.ReadAttributes(
				new Dictionary<string, Action<XsbEntity>> {
					{ "Тип", entity => item.Тип = entity.ConvertToString() },
					{ "ОрганВыдавшийДокумент", entity => item.ОрганВыдавшийДокумент = entity.ConvertToString() },
					{ "Серия", entity => item.Серия = entity.ConvertToString() },
					{ "Номер", entity => item.Номер = entity.ConvertToString() },
					{ "ДатаВыдачи", entity => item.ДатаВыдачи = entity.ConvertToDateTime() },

					{ "Фамилия", entity => item.Фамилия = entity.ConvertToString() },
					{ "Имя", entity => item.Имя = entity.ConvertToString() },
					{ "Отчество", entity => item.Отчество = entity.ConvertToString() },
					{ "ОтчествоОтсутствует", entity => item.ОтчествоОтсутствует = entity.ConvertToBool() },
					{ "ДатаРождения", entity => item.ДатаРождения = entity.ConvertToDateTime() },
					{ "Пол", entity => item.Пол = entity.ConvertToEnum<Пол>() }
				}
			);
			return item;
		}
		/// <summary>
		/// Each of the six income overloads calls ReadObsoletAttributes between
		/// ReadCommonAttributes and its own table. The document, personal-data and workplace
		/// overloads do not. Gift and inheritance income read the same four attributes: the amount
		/// as a decimal, then name, birth date and explanation.
		/// </summary>
		public object? Visit(ДоходПолученныйВПорядкеДарения item, object? arg) {
			ReadCommonAttributes(item);
			ReadObsoletAttributes(item);
			this.ReadAttributes(
				new Dictionary<string, Action<XsbEntity>> {
					{ "ВеличинаДохода", entity => item.ВеличинаДохода = entity.ConvertToDecimal() },
					{ "Имя", entity => item.Имя = entity.ConvertToString() },
					{ "ДатаРождения", entity => item.ДатаРождения = entity.ConvertToDateTime() },
					{ "Пояснения", entity => item.Пояснения = entity.ConvertToString() }
				}
			);
			return item;
		}
		public object? Visit(ДоходПолученныйВПорядкеНаследования item, object? arg) {
			ReadCommonAttributes(item);
			ReadObsoletAttributes(item);
			this.ReadAttributes(
				new Dictionary<string, Action<XsbEntity>> {
					{ "ВеличинаДохода", entity => item.ВеличинаДохода = entity.ConvertToDecimal() },
					{ "Имя", entity => item.Имя = entity.ConvertToString() },
					{ "ДатаРождения", entity => item.ДатаРождения = entity.ConvertToDateTime() },
					{ "Пояснения", entity => item.Пояснения = entity.ConvertToString() }
				}
			);
			return item;
		}
		/// <summary>
		/// The source attribute КатегорияДохода is stored in the property ИнаяКатегорияДохода, so
		/// the key and the property name differ. ДоходИнойПрочее uses the same mapping and the same
		/// five attributes.
		/// </summary>
		public object? Visit(ДоходПолученныйОтФизическогоЛицаИной item, object? arg) {
			ReadCommonAttributes(item);
			ReadObsoletAttributes(item);
			this.ReadAttributes(
				new Dictionary<string, Action<XsbEntity>> {
					{ "ВеличинаДохода", entity => item.ВеличинаДохода = entity.ConvertToDecimal() },
					{ "Имя", entity => item.Имя = entity.ConvertToString() },
					{ "ДатаРождения", entity => item.ДатаРождения = entity.ConvertToDateTime() },
					{ "Пояснения", entity => item.Пояснения = entity.ConvertToString() },
					{ "КатегорияДохода", entity => item.ИнаяКатегорияДохода = entity.ConvertToString() }
				}
			);
			return item;
		}
		public object? Visit(ДоходИнойПрочее item, object? arg) {
			ReadCommonAttributes(item);
			ReadObsoletAttributes(item);
			this.ReadAttributes(
				new Dictionary<string, Action<XsbEntity>> {
					{ "ВеличинаДохода", entity => item.ВеличинаДохода = entity.ConvertToDecimal() },
					{ "Имя", entity => item.Имя = entity.ConvertToString() },
					{ "ДатаРождения", entity => item.ДатаРождения = entity.ConvertToDateTime() },
					{ "Пояснения", entity => item.Пояснения = entity.ConvertToString() },
					{ "КатегорияДохода", entity => item.ИнаяКатегорияДохода = entity.ConvertToString() }
				}
			);
			return item;
		}
		/// <summary>
		/// Property rental reads only three attributes. Собственность is converted by
		/// ConvertСобственность on this visitor, not by an extension on the entity.
		/// </summary>
		public object? Visit(ДоходПолученныйОтСдачиИмуществаВАренду item, object? arg) {
			ReadCommonAttributes(item);
			ReadObsoletAttributes(item);
			this.ReadAttributes(
				new Dictionary<string, Action<XsbEntity>> {
					{ "ВеличинаДохода", entity => item.ВеличинаДохода = entity.ConvertToDecimal() },
					{ "НаименованиеИмущества", entity => item.НаименованиеИмущества = entity.ConvertToString() },
					{ "Собственность", entity => item.Собственность = ConvertСобственность(entity) }
				}
			);
			return item;
		}
		/// <summary>
		/// Flat rental adds Площадь as a decimal and Пояснения as a string.
		/// МестонахождениеИмущества is read as a nested Адрес, the same way as the addresses in
		/// personal data.
		/// </summary>
		public object? Visit(ДоходПолученныйОтСдачиКвартирыВАренду item, object? arg) {
			ReadCommonAttributes(item);
			ReadObsoletAttributes(item);
			this.ReadAttributes(
				new Dictionary<string, Action<XsbEntity>> {
					{ "ВеличинаДохода", entity => item.ВеличинаДохода = entity.ConvertToDecimal() },
					{
						"МестонахождениеИмущества", entity => item.МестонахождениеИмущества =
							ReadAttributeAsComplexChild<Адрес>(entity, "МестонахождениеИмущества")
					},
					{ "Собственность", entity => item.Собственность = ConvertСобственность(entity) },
					{ "Площадь", entity => item.Площадь = entity.ConvertToDecimal() },
					{ "Пояснения", entity => item.Пояснения = entity.ConvertToString() }
				}
			);
			return item;
		}
	}
}
