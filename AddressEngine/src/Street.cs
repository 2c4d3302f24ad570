/*
 * Formats street display names from a name, a type abbreviation and a prefix. DropdownStreet
 * stores the result as both its label and the record's N.
 */
namespace AddressEngine {
    using LiteDB;
    using System;
    using System.Linq;
    using System.Windows;
    using Newtonsoft.Json;
 
    public class Street {
        [BsonId]
        [JsonIgnore]
        public long Id { get; set; }       // Внутренний ключ
        [JsonProperty("id")]
        public long O { get; set; }       // id
        [JsonIgnore]
        public long T { get; set; }      // id родительского города\района\строки
        public string N { get; set;  }    //Наименование
        [JsonIgnore]
        public string S { get; set; }    //Короткое наименование
        [JsonIgnore]
        public string P { get; set; } // Префикс для отображения, отдаваемый фронту

        public string Z { get; set; } // Индекс
        public bool D { get; set; } // Признак неактуальности

        // внешнее, парсится в json для AddressString
        public string FullName() {
            return P + NameWithType(N, S);
        }

        // сложные сокращения, оставляем справа
        public static readonly string[] StartWithStr = new string[] { "про" };
        public static readonly string[] EqualsStr = new string[] { "тоннель", "тракт", "аллея", "балка","берег","бугор","бухта","въезд","горка","заезд","зона","коса","линия","маяк","переезд", "ряды"};
        public static readonly string[] FirstSocrStr = new string[] { "высел", "городок", "казарма", "канал","кольцо","местность","мост","мыс","остров","парк","полустанок", "сад", "сквер", "спуск", "ферма" };

        /// <summary>
        /// Matching is exact and case-sensitive. A type starting with "про" or equal to an
        /// EqualsStr entry goes after the name ("Ленина аллея"). One equal to a FirstSocrStr entry
        /// goes before it without a dot ("сквер Ленина"). Any other gets a dot only if missing
        /// ("ул. Ленина", "пр. Мира").
        /// </summary>
        public static string NameWithType(string N, string S) {
            if (!string.IsNullOrEmpty(S)) {
                if (StartWithStr.Any(startsWith => S.StartsWith(startsWith)) ||
                         EqualsStr.Any(equals => equals == S)) {
                    return String.Format("{0} {1}", N, S);
                }
            }
            if (!string.IsNullOrEmpty(S) && FirstSocrStr.Any(firstSocr => firstSocr == S)) {
                return String.Format("{0} {1}", S, N);
            } else { 
                // A null S is treated here the same as an empty one.
                return String.Format("{0}{2} {1}", S, N, (S ?? "").EndsWith(".")? "" : "." );
            }
        }

        public static string MakePrefix(string name, string socr) {
            // Appends ", ", e.g. "ул" and "Ленина" give "ул. Ленина, ".
            return String.Format("{0}, ", NameWithType(name, socr));
        }
    }

    public class DropdownStreet {
        public string label { get; set; }
        public Street value { get; set; }

        public DropdownStreet(Street street) {
            this.value = street;
            string fn = street.FullName();
            label = fn;
            // The Street passed in is changed: N is replaced by the full name, including P.
            value.N = fn;
        }
    }

}
