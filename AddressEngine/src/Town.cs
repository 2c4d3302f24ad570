namespace AddressEngine {
    using LiteDB;
    using System;
    using System.Windows;
    using Newtonsoft.Json;

    public class Town {
        [BsonId]
        [JsonIgnore]
        public long Id { get; set; }       // Внутренний ключ
        [JsonProperty("id")]
        public long ObjectId { get; set; }       // id
        public string Name { get; set; }    //Наименование
        [JsonIgnore]
        public string Socr { get; set; }    //Короткое наименование
        [JsonIgnore]
        public string Prefix { get; set;  }
        [JsonIgnore]
        public long Region { get; set; }
        [JsonIgnore]
        public long Raion { get; set; }
        [JsonIgnore]
        public bool Deprecated { get; set; }

        // внешнее, парсяится в json для AddressString
        public string FullName() {
             // Prefix is built by MakePrefix and ends in ", ", giving e.g. "г. Тула, д. Иваново".
             return Prefix + NameWithType(Name, Socr);
        }

        // внешнее
        public static string NameWithType(string name, string socr) {
             // socr must not be null; a dot is added only when missing, so "г" and "г." both give
             // "г. Name".
             return String.Format("{0}{1} {2}", socr, socr.EndsWith(".") ? "" : "." , name);
        }

        // внешнее, передается FullName() для отображения в главном tooltip, и парсится в json для AddressString
        public static string MakePrefix(string name, string socr) {
             return String.Format("{0}, ", NameWithType(name, socr));
        }
         
        // стыковочное, в json  не попадает, поэтому на фронт не передается, вычисляется при перезаполнении qListTowns
        [LiteDB.BsonIgnore]
        public string PrntStr { get; set; } = null;
        // стыковочное, в json  не попадает, поэтому на фронт не передается, вычисляется при перезаполнении qListTowns
        [LiteDB.BsonIgnore]
        public bool i { get; set; }
        // стыковочное, в json  не попадает, поэтому на фронт не передается, вычисляется при перезаполнении qListTowns
        [LiteDB.BsonIgnore]
        public bool b { get; set; } = false;

    }

    public class DropdownTown {
        public string label { get; set; }
        public Town value { get; set; }

        /// <summary>
        /// Town.Name is overwritten with the full display text, prefix included.
        /// </summary>
        public DropdownTown(Town town) {
            this.value = town;
            string fn = town.FullName();
            label = fn;
            value.Name = fn;
        }
    }
}
