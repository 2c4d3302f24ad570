/*
 * Region formats a region's full display name from Name and Socr. DropdownRegion runs that name
 * through AddressSubstitutions and stores it as both its label and the record's Name.
 */
namespace AddressEngine {
    using LiteDB;
    using System;
    using System.Windows;
    using Newtonsoft.Json;
    using Norrivio.Xsb.Model;

    public class Region {
        [BsonId]
        [JsonIgnore]
        public long Id { get; set; }       // Внутренний ключ
        [JsonProperty("id")]
        public long ObjectId { get; set; }       // id
        public string Name { get; set;  }    //Наименование
        public string Socr { get; set; }    //Короткое наименование
        public bool Deprecated { get; set; }

        // внешнее, парсится в json для AddressString
        public string FullName(AddressDatabase addressDB) {
            // With no abbreviation, the bare name is returned.
            if (Socr == null) return Name;

            // Checks run in order: "респ" puts the full type before the name, while "обл", "край",
            // "ао", "а.окр." and "округ" put it after, lowercased. Anything else gives "Socr.
            // Name", adding the dot only if missing, e.g. "г" and "Москва" give "г. Москва".
            if (Socr.ToLower().StartsWith("респ"))
                return String.Format("{0} {1}", addressDB.Socr2FullType(Socr), Name);
            else if (Socr.ToLower().StartsWith("обл"))
                return String.Format("{0} {1}", Name, addressDB.Socr2FullType(Socr).ToLower());
            else if (Socr.ToLower().StartsWith("край"))
                return String.Format("{0} {1}", Name, addressDB.Socr2FullType(Socr).ToLower());
            else if (Socr.ToLower().StartsWith("ао") || Socr.ToLower().StartsWith("а.окр.") || Socr.ToLower().StartsWith("округ"))
                return String.Format("{0} {1}", Name, addressDB.Socr2FullType(Socr).ToLower());
            else if (Socr.StartsWith("аобл") || Socr.ToLower().StartsWith("а.обл."))
                return String.Format("{0} {1}", Name, addressDB.Socr2FullType(Socr).ToLower());
            else
                return String.Format("{0}{2} {1}", Socr, Name, Socr.EndsWith(".")? "" : "." );
        }
    }

    public class DropdownRegion {
        public string label { get; set; }
        public Region value { get; set; }

        public DropdownRegion(Region region, AddressDatabase addressDB) {
            value = region;
            string fn = AddressSubstitutions.Instance().Substitute(region.FullName(addressDB));
            label = fn;
            // Like DropdownRaion, this overwrites the Name of the Region passed in.
            value.Name = fn;
        }
    }
}
