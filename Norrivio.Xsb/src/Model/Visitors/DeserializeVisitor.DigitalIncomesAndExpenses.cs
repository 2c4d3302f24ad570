/*
 * Fills already created model objects for digital-asset income, funding sources, acquisition
 * expenses, garages and dachas from the parsed node held in the shared ParsingObject state of the
 * visitor. Each Visit starts with ReadCommonAttributes on the item. Several then read a nested
 * object from the same node through VisitInternal or VisitAs, then call ReadObsoletAttributes.
 * Most finish by passing ReadAttributes a map from attribute name to a setter that converts an
 * XsbEntity and stores it on the item. The arg parameter is never read, and every method returns
 * the same instance it was given.
 */
using System.Linq;
using Norrivio.Xsb.Internal;
using Norrivio.Xsb.Internal.Model;

namespace Norrivio.Xsb.Model.Visitors;

internal partial class DeserializeVisitor : IModelNodeVisitor<object, object>
{
    public object Visit(ДоходПолученныйОтПродажиЦифровыхФинансовыхАктивов item, object arg)
    {
        // ReadCommonAttributes runs first here, as in every Visit of this class, before any
        // type-specific attribute is read.
        ReadCommonAttributes(item);

        // Only the income key is built with nameof, so renaming the ВеличинаДохода property also
        // changes the attribute name looked up in the source. The other keys are literal names
        // with underscores that differ from the property names they set.
        ReadAttributes(new Dictionary<string, Action<XsbEntity>>
        {
            [nameof(ДоходПолученныйОтПродажиЦифровыхФинансовыхАктивов.ВеличинаДохода)] = (entity) => item.ВеличинаДохода = entity.ConvertToDecimal(),
            ["Наименование_цифрового_финансового_актива"] = (entity) => item.НаименованиеЦифровогоФинансовогоАктиваИлиЦифровогоПрава = entity.ConvertToString(),
            ["Дата_отчуждения"] = (entity) => item.ДатаОтчуждения = entity.ConvertToDateTime(),
            ["Наименование_оператора"] = (entity) => item.НаименованиеОператора = entity.ConvertToString(),
            ["Страна_регистрации"] = (entity) => item.СтранаРегистрации = entity.ConvertToString(),
            ["Регистрационный_номер"] = (entity) => item.РегистрационныйНомер = entity.ConvertToString(),
            ["ИНН_оператора"] = (entity) => item.ИННОператора = entity.ConvertToString(),
            ["ОГРН_оператора"] = (entity) => item.ОГРНОператора = entity.ConvertToString(),
        });
        // The visited instance itself is returned, filled in place, rather than a new object.
        return item;
    }

    /// <summary>
    /// Same map as the financial-asset income. The only difference is that the name key
    /// "Наименование_цифрового_права" writes into the shared
    /// НаименованиеЦифровогоФинансовогоАктиваИлиЦифровогоПрава property.
    /// </summary>
    public object Visit(ДоходПолученныйОтПродажиЦифровыхПрав item, object arg)
    {
        ReadCommonAttributes(item);

        ReadAttributes(new Dictionary<string, Action<XsbEntity>>
        {
            [nameof(ДоходПолученныйОтПродажиЦифровыхПрав.ВеличинаДохода)] = (entity) => item.ВеличинаДохода = entity.ConvertToDecimal(),
            ["Наименование_цифрового_права"] = (entity) => item.НаименованиеЦифровогоФинансовогоАктиваИлиЦифровогоПрава = entity.ConvertToString(),
            ["Дата_отчуждения"] = (entity) => item.ДатаОтчуждения = entity.ConvertToDateTime(),
            ["Наименование_оператора"] = (entity) => item.НаименованиеОператора = entity.ConvertToString(),
            ["Страна_регистрации"] = (entity) => item.СтранаРегистрации = entity.ConvertToString(),
            ["Регистрационный_номер"] = (entity) => item.РегистрационныйНомер = entity.ConvertToString(),
            ["ИНН_оператора"] = (entity) => item.ИННОператора = entity.ConvertToString(),
            ["ОГРН_оператора"] = (entity) => item.ОГРНОператора = entity.ConvertToString(),
        });
        return item;
    }

    /// <summary>
    /// Unlike the two visits above, this map has no keys for registration country or registration
    /// number. The asset is named by "Уникальное_условное_обозначение" instead.
    /// </summary>
    public object Visit(ДоходПолученныйОтПродажиУтилитарныхЦифровыхПрав item, object arg)
    {
        ReadCommonAttributes(item);

        ReadAttributes(new Dictionary<string, Action<XsbEntity>>
        {
            [nameof(ДоходПолученныйОтПродажиУтилитарныхЦифровыхПрав.ВеличинаДохода)] = (entity) => item.ВеличинаДохода = entity.ConvertToDecimal(),
            ["Уникальное_условное_обозначение"] = (entity) => item.УникальноеУсловноеОбозначение = entity.ConvertToString(),
            ["Дата_отчуждения"] = (entity) => item.ДатаОтчуждения = entity.ConvertToDateTime(),
            ["Наименование_оператора"] = (entity) => item.НаименованиеОператора = entity.ConvertToString(),
            ["ИНН_оператора"] = (entity) => item.ИННОператора = entity.ConvertToString(),
            ["ОГРН_оператора"] = (entity) => item.ОГРНОператора = entity.ConvertToString(),
        });
        return item;
    }

    public object Visit(ДоходПолученныйОтПродажиЦифровойВалюты item, object arg)
    {
        ReadCommonAttributes(item);
        // ReadObsoletAttributes runs after the common attributes and before this map, so a key in
        // the map that is also handled there is written twice, and the value from the map is the
        // one that stays.
        ReadObsoletAttributes(item);

        ReadAttributes(new Dictionary<string, Action<XsbEntity>>
        {
            [nameof(ДоходПолученныйОтПродажиЦифровойВалюты.ВеличинаДохода)] = (entity) => item.ВеличинаДохода = entity.ConvertToDecimal(),
            ["Вид_цифровой_валюты"] = (entity) => item.ВидЦифровойВалюты = entity.ConvertToString(),
            ["Дата_отчуждения"] = (entity) => item.ДатаОтчуждения = entity.ConvertToDateTime(),
        });
        return item;
    }

    /// <summary>
    /// Builds the funding source from the child nodes "Источник" and "СуммаСредств" of the current
    /// node, searched by exact name. When either name appears more than once, only the first match
    /// is used.
    /// </summary>
    public object Visit(ИсточникСредств item, object arg)
    {
        ReadCommonAttributes(item);

        // проверяем узел Источник
        var sourceNode = ParsingObject.Items.FirstOrDefault(p => p.Name == "Источник");

        // Looked up once and shared by every branch below.
        var sumSourceNode = ParsingObject.Items.FirstOrDefault(p => p.Name == "СуммаСредств");

        // нет узла Источник - просто пишем СуммаСредств
        if (sourceNode == null)
        {
            // Without an "Источник" node, only the decimal amount is set, and only when its node
            // exists; item.Источник is left untouched.
            if (sumSourceNode != null)
            {
                item.СуммаСредств = XsbConverter.ToDecimal(sumSourceNode.Value);
            }
        }
        // есть узел Источник
        else
        {
            // A childless "Источник" node is plain text. It becomes an ИсточникСредствБазовый
            // whose Источник is that text. For example, text "зарплата" with a sum node "100"
            // gives Источник "зарплата" and the raw string "100" on the base object.
            if (sourceNode.Items.Count == 0)
            {
                var source = new ИсточникСредствБазовый
                {
                    Источник = sourceNode.Value,
                };
                if (sumSourceNode != null)
                {
                    // Stored as the raw node string, without decimal conversion. The decimal
                    // conversion for item.СуммаСредств happens after the branches.
                    source.СуммаСредств = sumSourceNode.Value;
                }

                item.Источник = source;
            }
            else
            {
                // разбираемся, какой тип у дочернего узла

                var child = sourceNode.Items.FirstOrDefault();
                
                // Only the first child decides the kind. Count is above zero here, so child is not
                // null. A name other than "Доход" or "СрочноеОбязательство" leaves item.Источник
                // unchanged.
                switch (child.Name)
                {
                    case "Доход":
                    {
                        // The "Доход" child goes through ConvertДоход, while a term obligation is
                        // read by the generic VisitAs.
                        item.Источник = ConvertДоход(child);
                        break;
                    }
                    case "СрочноеОбязательство":
                    {
                        item.Источник = VisitAs<СрочноеОбязательство>(child);
                        break;
                    }
                }
            }

            // This runs for both shapes of a present "Источник" node. Unlike the branch without
            // one, it calls ToDecimal even when the sum node is absent, passing null.
            item.СуммаСредств = XsbConverter.ToDecimal(sumSourceNode?.Value);
        }


        return item;
    }

    public object Visit(РасходНаПриобретениеЦенныхБумаг item, object arg)
    {
        ReadCommonAttributes(item);

        // DefineActiveKind picks the concrete asset object from the current node. The two type
        // checks below then decide which attribute map runs.
        item.ЦенныеБумагиИлиУчастиеВКоммерческихОрганизацияхИФондах = DefineActiveKind(ParsingObject);

        ReadObsoletAttributes(item);

        // When DefineActiveKind returns neither checked type, ReadAttributes is not called.
        // ОснованиеПриобретения, СуммаСделки and ИсточникиСредств then stay as they were.
        if (item.ЦенныеБумагиИлиУчастиеВКоммерческихОрганизацияхИФондах is ЦеннаяБумага)
        {
            ReadAttributes(new Dictionary<string, Action<XsbEntity>>()
            {
                [nameof(РасходНаПриобретениеЦенныхБумаг.ОснованиеПриобретения)] = (entity) => item.ОснованиеПриобретения = entity.ConvertToString(),
                [nameof(РасходНаПриобретениеЦенныхБумаг.СуммаСделки)] = (entity) => item.СуммаСделки = entity.ConvertToDecimal(),
                ["ИсточникиСредств"] = (entity) =>
                {
                    // Funding sources are read as a collection of children named
                    // "ИсточникиСредств" into the existing item.ИсточникиСредств instance.
                    ReadAttributeAsChildrenCollection(
                        item.ИсточникиСредств,
                        entity,
                        "ИсточникиСредств");
                },
            });

            // Replaces the object from DefineActiveKind with one read by VisitAs from the same
            // node. Expense and security attributes therefore come from one flat node.
            item.ЦенныеБумагиИлиУчастиеВКоммерческихОрганизацияхИФондах = VisitAs<ЦеннаяБумага>(ParsingObject);
        }

        // Uses the same map as the security branch. This check runs after the reassignment above,
        // so it tests the object returned by VisitAs.
        if (item.ЦенныеБумагиИлиУчастиеВКоммерческихОрганизацияхИФондах is УчастиеВКоммерческихОрганизацияхИФондах)
        {
            ReadAttributes(new Dictionary<string, Action<XsbEntity>>()
            {
                [nameof(РасходНаПриобретениеЦенныхБумаг.ОснованиеПриобретения)] = (entity) => item.ОснованиеПриобретения = entity.ConvertToString(),
                [nameof(РасходНаПриобретениеЦенныхБумаг.СуммаСделки)] = (entity) => item.СуммаСделки = entity.ConvertToDecimal(),
                ["ИсточникиСредств"] = (entity) =>
                {
                    ReadAttributeAsChildrenCollection(
                        item.ИсточникиСредств,
                        entity,
                        "ИсточникиСредств");
                },
            });
            
            item.ЦенныеБумагиИлиУчастиеВКоммерческихОрганизацияхИФондах = VisitAs<УчастиеВКоммерческихОрганизацияхИФондах>(ParsingObject);
        }

        return item;
    }

    public object Visit(РасходНаПриобретениеТранспортногоСредства item, object arg)
    {
        ReadCommonAttributes(item);
        // Created here so that VisitInternal has a target to fill. An existing vehicle is reused
        // and filled again.
        if (item.ТранспортноеСредство == null)
        {
            item.ТранспортноеСредство = new ТранспортноеСредство();
        }

        // The vehicle and the expense fields below are read from the same ParsingObject node. The
        // vehicle is read first, before the obsolete and expense attributes.
        VisitInternal(item.ТранспортноеСредство, ParsingObject);

        ReadObsoletAttributes(item);

        ReadAttributes(new Dictionary<string, Action<XsbEntity>>
        {
            [nameof(РасходНаПриобретениеТранспортногоСредства.ОснованиеПриобретения)] = (entity) => item.ОснованиеПриобретения = entity.ConvertToString(),
            [nameof(РасходНаПриобретениеТранспортногоСредства.СуммаСделки)] = (entity) => item.СуммаСделки = entity.ConvertToDecimal(),
            ["ИсточникиСредств"] = (entity) =>
            {
                ReadAttributeAsChildrenCollection(
                    item.ИсточникиСредств,
                    entity,
                    "ИсточникиСредств");
            },
        });

        return item;
    }

    public object Visit(РасходНаПриобретениеИногоНедвижимогоИмущества item, object arg)
    {
        ReadCommonAttributes(item);
        // Created before the attribute map because ReadAttributeAsChildrenCollection receives this
        // collection instance as its target.
        if (item.ИсточникиСредств == null)
        {
            item.ИсточникиСредств = new();
        }

        // DefineRealEstate chooses the concrete property object from the node. Any previous value
        // of ИноеНедвижимоеИмущество is replaced, not reused.
        item.ИноеНедвижимоеИмущество = DefineRealEstate(ParsingObject);

        // The explicit type argument makes VisitInternal treat the chosen object as
        // НедвижимоеИмущество, whatever concrete type DefineRealEstate returned.
        VisitInternal<НедвижимоеИмущество>(item.ИноеНедвижимоеИмущество, ParsingObject);

        ReadObsoletAttributes(item);

        ReadAttributes(new Dictionary<string, Action<XsbEntity>>
        {
            [nameof(РасходНаПриобретениеИногоНедвижимогоИмущества.ОснованиеПриобретения)] = (entity) => item.ОснованиеПриобретения = entity.ConvertToString(),
            [nameof(РасходНаПриобретениеИногоНедвижимогоИмущества.СуммаСделки)] = (entity) => item.СуммаСделки = entity.ConvertToDecimal(),
            ["ИсточникиСредств"] = (entity) =>
            {
                ReadAttributeAsChildrenCollection(
                    item.ИсточникиСредств,
                    entity,
                    "ИсточникиСредств");
            },
        });

        return item;
    }

    public object Visit(РасходНаПриобретениеЗемельногоУчастка item, object arg)
    {
        ReadCommonAttributes(item);
        if (item.ИсточникиСредств == null)
        {
            item.ИсточникиСредств = new();
        }

        // The land plot is read from the same node as the expense attributes, before the obsolete
        // and map-based reads.
        VisitInternal(item.ЗемельныйУчасток, ParsingObject);

        ReadObsoletAttributes(item);

        ReadAttributes(new Dictionary<string, Action<XsbEntity>>
        {
            [nameof(РасходНаПриобретениеЗемельногоУчастка.ОснованиеПриобретения)] = (entity) => item.ОснованиеПриобретения = entity.ConvertToString(),
            [nameof(РасходНаПриобретениеЗемельногоУчастка.СуммаСделки)] = (entity) => item.СуммаСделки = entity.ConvertToDecimal(),
            ["ИсточникиСредств"] = (entity) =>
            {
                ReadAttributeAsChildrenCollection(
                    item.ИсточникиСредств,
                    entity,
                    "ИсточникиСредств");
            },
        });

        return item;
    }

    public object Visit(РасходНаПриобретениеЦифровойВалюты item, object arg)
    {
        ReadCommonAttributes(item);
        if (item.ИсточникиСредств == null)
        {
            item.ИсточникиСредств = new();
        }

        // Created if missing so that VisitInternal has an object to fill from the current node.
        if (item.ЦифроваяВалюта == null)
        {
            item.ЦифроваяВалюта = new();
        }

        VisitInternal(item.ЦифроваяВалюта, ParsingObject);

        ReadObsoletAttributes(item);

        // This map has no ОснованиеПриобретения key, unlike the property expenses, but it adds
        // Примечание.
        ReadAttributes(new Dictionary<string, Action<XsbEntity>>
        {
            [nameof(РасходНаПриобретениеЦифровойВалюты.СуммаСделки)] = (entity) => item.СуммаСделки = entity.ConvertToDecimal(),
            ["ИсточникиСредств"] = (entity) =>
            {
                ReadAttributeAsChildrenCollection(
                    item.ИсточникиСредств,
                    entity,
                    "ИсточникиСредств");
            },
            [nameof(РасходНаПриобретениеЦифровойВалюты.Примечание)] = (entity) => item.Примечание = entity.ConvertToString(),
        });

        return item;
    }

    public object Visit(РасходНаПриобретениеЦифровогоФинансовогоАктива item, object arg)
    {
        ReadCommonAttributes(item);
        if (item.ИсточникиСредств == null)
        {
            item.ИсточникиСредств = new();
        }

        // Created if missing before VisitInternal fills it from the same node as the expense
        // fields.
        if (item.ЦифровыеФинансовыеАктивы == null)
        {
            item.ЦифровыеФинансовыеАктивы = new();
        }

        VisitInternal(item.ЦифровыеФинансовыеАктивы, ParsingObject);

        ReadObsoletAttributes(item);

        // Here the funding-sources key comes from nameof of the property. The child name passed
        // below is still the literal "ИсточникиСредств". This map also reads Реквизиты_записи and
        // Примечание as strings.
        ReadAttributes(new Dictionary<string, Action<XsbEntity>>
        {
            [nameof(РасходНаПриобретениеЦифровогоФинансовогоАктива.СуммаСделки)] = (entity) => item.СуммаСделки = entity.ConvertToDecimal(),
            [nameof(РасходНаПриобретениеЦифровогоФинансовогоАктива.ИсточникиСредств)] = (entity) =>
            {
                ReadAttributeAsChildrenCollection(
                    item.ИсточникиСредств,
                    entity,
                    "ИсточникиСредств");
            },
            [nameof(РасходНаПриобретениеЦифровогоФинансовогоАктива.Реквизиты_записи)] = (entity) => item.Реквизиты_записи = entity.ConvertToString(),
            [nameof(РасходНаПриобретениеЦифровогоФинансовогоАктива.Примечание)] = (entity) => item.Примечание = entity.ConvertToString(),
        });

        return item;
    }

    public object Visit(Гараж item, object arg)
    {
        ReadCommonAttributes(item);

        // НеПредусмотреноУказаниеПлощади is read as a bool next to Площадь. Each flows in
        // independently, and the code does not enforce any rule between them.
        ReadAttributes(new Dictionary<string, Action<XsbEntity>>
        {
            ["ВидНедвижимогоИмущества"] = (entity) => item.ВидНедвижимогоИмущества = entity.ConvertToString(),
            ["Площадь"] = (entity) => item.Площадь = entity.ConvertToDecimal(),
            ["НаименованиеНедвижимогоИмущества"] = (entity) => item.НаименованиеНедвижимогоИмущества = entity.ConvertToString(),
            ["ВидАктива"] = (entity) => item.ВидАктива = entity.ConvertToString(),
            ["НеПредусмотреноУказаниеПлощади"] = (entity) => item.НеПредусмотреноУказаниеПлощади = entity.ConvertToBool(),
            ["ВидИмущества"] = (entity) => item.ВидИмущества = entity.ConvertToString(),
            ["Пояснения"] = (entity) => item.Пояснения = entity.ConvertToString(),
            ["МестонахождениеИмущества"] = (entity) =>
            {
                // The location is read as a nested Адрес built from the child named
                // "МестонахождениеИмущества", replacing any previous address object.
                item.МестонахождениеИмущества = ReadAttributeAsComplexChild<Адрес>(
                    entity,
                    "МестонахождениеИмущества");
            },
        });
        return item;
    }

    public object Visit(Дача item, object arg)
    {
        ReadCommonAttributes(item);

        // Uses the same keys and conversions as the garage map, so a change to one usually needs
        // the same change here.
        ReadAttributes(new Dictionary<string, Action<XsbEntity>>
        {
            ["ВидНедвижимогоИмущества"] = (entity) => item.ВидНедвижимогоИмущества = entity.ConvertToString(),
            ["Площадь"] = (entity) => item.Площадь = entity.ConvertToDecimal(),
            ["НаименованиеНедвижимогоИмущества"] = (entity) => item.НаименованиеНедвижимогоИмущества = entity.ConvertToString(),
            ["ВидАктива"] = (entity) => item.ВидАктива = entity.ConvertToString(),
            ["НеПредусмотреноУказаниеПлощади"] = (entity) => item.НеПредусмотреноУказаниеПлощади = entity.ConvertToBool(),
            ["ВидИмущества"] = (entity) => item.ВидИмущества = entity.ConvertToString(),
            ["Пояснения"] = (entity) => item.Пояснения = entity.ConvertToString(),
            ["МестонахождениеИмущества"] = (entity) =>
            {
                // Read as a nested Адрес, the same way as for a garage.
                item.МестонахождениеИмущества = ReadAttributeAsComplexChild<Адрес>(
                    entity,
                    "МестонахождениеИмущества");
            },
        });
        return item;
    }
}
