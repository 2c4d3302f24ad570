/*
 * Raion builds a district's display name from its Name and Socr. DropdownRaion stores that name as
 * both its label and the record's Name.
 */
namespace AddressEngine {
    using LiteDB;
    using System;
    using System.Windows;
    using Newtonsoft.Json;
 
    public class Raion {
        [BsonId]
        [JsonIgnore]
        public long Id { get; set; }       // Внутренний ключ
        [JsonProperty("id")]
        public long ObjectId { get; set; }       // id
        public string Name { get; set; }    //Наименование
        public string Socr { get; set; }    //Короткое наименование
        public long Region { get; set; }    //Код региона
        public bool Deprecated { get; set;  }

        // внешнее, парсится в json для AddressString
        public string FullName(AddressDatabase addressDB) {
            // Non-town districts whose names end in "ий" or "ой" get the lowercased full type
            // after the name. Town-type abbreviations go through Town.NameWithType, e.g. "г" and
            // "Тверь" give "г. Тверь". Any other gives "Socr Name".
            if (!Raion.isRaionTownType(Socr) && (Name.EndsWith("ий") || Name.EndsWith("ой")))
                return String.Format("{0} {1}", Name, addressDB.Socr2FullType(Socr).ToLower());
            else if (Raion.isRaionTownType(Socr))
                return Town.NameWithType(Name, Socr);
            else
                return String.Format("{0} {1}", Socr, Name);
        }

        public static bool isRaionTownType(string typename){
            return typename=="г" || typename=="г." || typename == "г.о." || typename=="п" || typename=="пос.";
        }
    }

    public class DropdownRaion {
        public string label { get; set; }
        public Raion value { get; set; }

        public DropdownRaion(Raion raion, AddressDatabase addressDB) {
            value = raion;
            string fn = raion.FullName(addressDB);
            label = fn;
            // The Raion passed in is changed: its Name becomes the full name, so a later FullName
            // call starts from that text.
            value.Name = fn;
        }
    }


}
