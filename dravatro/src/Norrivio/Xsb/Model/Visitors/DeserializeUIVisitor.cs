/*
 * Fills already created model nodes from the entity held in ParsingObject, one Visit overload per
 * node type. Each overload first runs ReadCommonAttributes on the node, then passes ReadAttributes
 * a map from attribute name to a setter that converts an XsbEntity and writes one property of that
 * node. Every overload returns the same node instance it was given. The arg parameter is ignored,
 * except by the ЛичныеДанные overload, which forwards it. The packet and index given to the
 * constructor stay in fields for the visitor's whole lifetime.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Norrivio.Xsb.Internal.Model;
using Norrivio.Xsb.Model;

namespace Norrivio.Xsb.Model.Visitors
{
    /// <summary>
    /// Восстановление объектов модели из представления для десериализации из UI (JSON-нотации).
    /// </summary>
    internal partial class DeserializeUIVisitor : IModelNodeVisitor<object, object>
    {
        private const string ФизЛицо = "ФизЛицо";
        private const string ЮрЛицо = "ЮрЛицо";
        private Пакет _packet;
        private int _indexСправка;

        /// <summary>
        /// Stores all three arguments as given, without null checks. When the caller omits
        /// indexСправка it stays -1, and no Visit method here changes it.
        /// </summary>
        internal DeserializeUIVisitor(XsbEntity parsingObject, Пакет packet, int indexСправка = -1)
        {
            ParsingObject = parsingObject;
            _packet = packet;
            _indexСправка = indexСправка;
        }

        /// <summary>
        /// Has a private setter, so outside code can read the source entity but cannot swap it for
        /// another one after construction.
        /// </summary>
        internal XsbEntity ParsingObject { get; private set; }

        public object Visit(Паспорт item, object arg)
        {
            // Common attributes are handled before the type-specific map is built, so the map's
            // setters are applied only after ReadCommonAttributes has returned.
            ReadCommonAttributes(item); 

            // A new map is built on every call because each lambda captures this particular item,
            // so the map cannot be cached and reused for another node. For example, an entity
            // found under "Пол" goes through ConvertToEnum<Пол> and lands in item.Пол. Of the text
            // fields, only Серия goes through ConvertToStringNoSpace; the rest use
            // ConvertToString.
            ReadAttributes(new Dictionary<string, Action<XsbEntity>>
            {
                {
                    "Тип", entity => item.Тип = entity.ConvertToString()
                },
                {
                    "ОрганВыдавшийДокумент", entity => item.ОрганВыдавшийДокумент = entity.ConvertToString()
                },
                {
                    "Серия", entity => item.Серия = entity.ConvertToStringNoSpace()
                },
                {
                    "Номер", entity => item.Номер = entity.ConvertToString()
                },
                {
                    "ДатаВыдачи", entity => item.ДатаВыдачи = entity.ConvertToDateTime()
                },
                {
                    "Фамилия", entity => item.Фамилия = entity.ConvertToString()
                },
                {
                    "Имя", entity => item.Имя = entity.ConvertToString()
                },
                {
                    "Отчество", entity => item.Отчество = entity.ConvertToString()
                },
                {
                    "ОтчествоОтсутствует", entity => item.ОтчествоОтсутствует = entity.ConvertToBool()
                },
                {
                    "ДатаРождения", entity => item.ДатаРождения = entity.ConvertToDateTime()
                },
                {
                    "Пол", entity => item.Пол = entity.ConvertToEnum<Пол>()
                }
            });

            // Returns the argument itself, now filled in, rather than a new object, so the caller
            // and the visitor share one instance.
            return item;
        }

        /// <summary>
        /// The current-model reading lives in VisitЛичныеДанные (DeserializeUIVisitor.PersonalData.cs).
        /// </summary>
        public object Visit(ЛичныеДанные item, object arg)
        {
            VisitЛичныеДанные(item, arg);
            return item;
        }

        public object Visit(ДругойДокумент item, object arg)
        {
            // Same order as the other overloads: common attributes first, then the type-specific
            // map.
            ReadCommonAttributes(item); 

            // Uses the same eleven keys and converters as the Паспорт map, plus Примечание. A
            // change to a shared key, for example how Серия is converted, has to be repeated in
            // each document overload, because the maps are separate literals.
            ReadAttributes(new Dictionary<string, Action<XsbEntity>>
            {
                {
                    "Тип", entity => item.Тип = entity.ConvertToString()
                },
                {
                    "ОрганВыдавшийДокумент", entity => item.ОрганВыдавшийДокумент = entity.ConvertToString()
                },
                {
                    "Серия", entity => item.Серия = entity.ConvertToStringNoSpace()
                },
                {
                    "Номер", entity => item.Номер = entity.ConvertToString()
                },
                {
                    "ДатаВыдачи", entity => item.ДатаВыдачи = entity.ConvertToDateTime()
                },
                {
                    "Фамилия", entity => item.Фамилия = entity.ConvertToString()
                },
                {
                    "Имя", entity => item.Имя = entity.ConvertToString()
                },
                {
                    "Отчество", entity => item.Отчество = entity.ConvertToString()
                },
                {
                    "ОтчествоОтсутствует", entity => item.ОтчествоОтсутствует = entity.ConvertToBool()
                },
                {
                    "ДатаРождения", entity => item.ДатаРождения = entity.ConvertToDateTime()
                },
                {
                    "Пол", entity => item.Пол = entity.ConvertToEnum<Пол>()
                },
                {
                    "Примечание", entity => item.Примечание = entity.ConvertToString()
                }
            });

            return item;
        }

        public object Visit(ИностранныйДокумент item, object arg)
        {
            // As in the other document overloads, ReadCommonAttributes runs before this node's own
            // fields are set.
            ReadCommonAttributes(item);

            // The ДругойДокумент key set plus Страна, thirteen keys in all. Страна is read as
            // plain text with ConvertToString.
            ReadAttributes(new Dictionary<string, Action<XsbEntity>>
            {
                {
                    "Тип", entity => item.Тип = entity.ConvertToString()
                },
                {
                    "ОрганВыдавшийДокумент", entity => item.ОрганВыдавшийДокумент = entity.ConvertToString()
                },
                {
                    "Серия", entity => item.Серия = entity.ConvertToStringNoSpace()
                },
                {
                    "Номер", entity => item.Номер = entity.ConvertToString()
                },
                {
                    "ДатаВыдачи", entity => item.ДатаВыдачи = entity.ConvertToDateTime()
                },
                {
                    "Фамилия", entity => item.Фамилия = entity.ConvertToString()
                },
                {
                    "Имя", entity => item.Имя = entity.ConvertToString()
                },
                {
                    "Отчество", entity => item.Отчество = entity.ConvertToString()
                },
                {
                    "ОтчествоОтсутствует", entity => item.ОтчествоОтсутствует = entity.ConvertToBool()
                },
                {
                    "ДатаРождения", entity => item.ДатаРождения = entity.ConvertToDateTime()
                },
                {
                    "Пол", entity => item.Пол = entity.ConvertToEnum<Пол>()
                },
                {
                    "Примечание", entity => item.Примечание = entity.ConvertToString()
                },
                {
                    "Страна", entity => item.Страна = entity.ConvertToString()
                }
            });

            return item;
        }

        public object Visit(МестоРаботы item, object arg)
        {
            // Common attributes come first here as well, although this node has none of the
            // document fields.
            ReadCommonAttributes(item); 

            // Имеется is read with ConvertToString, not ConvertToBool as ОтчествоОтсутствует is,
            // so whatever text the entity holds is kept as it is.
            ReadAttributes(new Dictionary<string, Action<XsbEntity>>
            {
                {
                    "Имеется", entity => item.Имеется = entity.ConvertToString()
                },
                {
                    "НазваниеОрганизации", entity => item.НазваниеОрганизации = entity.ConvertToString()
                },
                {
                    "Должность", entity => item.Должность = entity.ConvertToString()
                },
                {
                    "ДолжностьПретендуемая", entity => item.ДолжностьПретендуемая = entity.ConvertToString()
                },
                {
                    "РодЗанятий", entity => item.РодЗанятий = entity.ConvertToString()
                }
            });

            return item;
        }

        public object Visit(СвидетельствоОРождении item, object arg)
        {
            // Reads the shared attributes before the eleven type-specific ones below.
            ReadCommonAttributes(item);
    
            // Exactly the eleven keys and converters of the Паспорт map, with no Примечание.
            // Keeping the two in step is manual, since each is its own literal.
            ReadAttributes(new Dictionary<string, Action<XsbEntity>>
            {
                {
                    "Тип", entity => item.Тип = entity.ConvertToString()
                },
                {
                    "ОрганВыдавшийДокумент", entity => item.ОрганВыдавшийДокумент = entity.ConvertToString()
                },
                {
                    "Серия", entity => item.Серия = entity.ConvertToStringNoSpace()
                },
                {
                    "Номер", entity => item.Номер = entity.ConvertToString()
                },
                {
                    "ДатаВыдачи", entity => item.ДатаВыдачи = entity.ConvertToDateTime()
                },
                {
                    "Фамилия", entity => item.Фамилия = entity.ConvertToString()
                },
                {
                    "Имя", entity => item.Имя = entity.ConvertToString()
                },
                {
                    "Отчество", entity => item.Отчество = entity.ConvertToString()
                },
                {
                    "ОтчествоОтсутствует", entity => item.ОтчествоОтсутствует = entity.ConvertToBool()
                },
                {
                    "ДатаРождения", entity => item.ДатаРождения = entity.ConvertToDateTime()
                },
                {
                    "Пол", entity => item.Пол = entity.ConvertToEnum<Пол>()
                }
            });

            return item;
        }

        public object Visit(ДоходПолученныйВПорядкеДарения item, object arg)
        {
            // Income overloads follow the same two-step order: common attributes, then the
            // type-specific map.
            ReadCommonAttributes(item);

            // ВеличинаДохода is the only decimal conversion in this class. The other three keys
            // share their converters with the document maps: Имя as text, ДатаРождения as a date.
            ReadAttributes(new Dictionary<string, Action<XsbEntity>>
            {
                {
                    "ВеличинаДохода", entity => item.ВеличинаДохода = entity.ConvertToDecimal()
                },
                {
                    "Имя", entity => item.Имя = entity.ConvertToString()
                },
                {
                    "ДатаРождения", entity => item.ДатаРождения = entity.ConvertToDateTime()
                },
                {
                    "Пояснения", entity => item.Пояснения = entity.ConvertToString()
                }
            });

            return item;
        }
        
        public object Visit(ДоходПолученныйВПорядкеНаследования item, object arg)
        {
            // Reads the shared attributes before the income fields.
            ReadCommonAttributes(item);

            // Identical in keys and converters to the ДоходПолученныйВПорядкеДарения map. An edit
            // to one map does not carry over to the other.
            ReadAttributes(new Dictionary<string, Action<XsbEntity>>
            {
                {
                    "ВеличинаДохода", entity => item.ВеличинаДохода = entity.ConvertToDecimal()
                },
                {
                    "Имя", entity => item.Имя = entity.ConvertToString()
                },
                {
                    "ДатаРождения", entity => item.ДатаРождения = entity.ConvertToDateTime()
                },
                {
                    "Пояснения", entity => item.Пояснения = entity.ConvertToString()
                }
            });

            return item;
        }
        
        public object Visit(ДоходПолученныйОтФизическогоЛицаИной item, object arg)
        {
             // Same order as the other income overloads.
             ReadCommonAttributes(item); 

             // The four income keys plus ИнаяКатегорияДохода, read as plain text. That makes five
             // setters, one more than the gift and inheritance maps.
             ReadAttributes(new Dictionary<string, Action<XsbEntity>>
             {
                 {
                     "ВеличинаДохода", entity => item.ВеличинаДохода = entity.ConvertToDecimal()
                 },
                 {
                     "Имя", entity => item.Имя = entity.ConvertToString()
                 },
                 {
                     "ДатаРождения", entity => item.ДатаРождения = entity.ConvertToDateTime()
                 },
                 {
                     "Пояснения", entity => item.Пояснения = entity.ConvertToString()
                 },
                 {
                     "ИнаяКатегорияДохода", entity => item.ИнаяКатегорияДохода = entity.ConvertToString()
                 }
             });

             // The filled item goes back to the caller, as in every other overload.
             return item;
        }
    }
}
