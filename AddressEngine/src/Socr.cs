namespace AddressEngine {
    using LiteDB;
    using System.Windows;
    using Newtonsoft.Json;
 
    public class Socr {
        [BsonId]
        public int Id { get; set;  }       // Внутренний ключ
        public string ShortName { get; set; }    //Короткое наименование
        public string Name { get; set;  }    //Наименование
        /// <summary>
        /// Marks types that may appear on a street; StreetSocrList presumably builds on these.
        /// </summary>
        public bool Street { get; set;  }      // это флаг приемлемости для улицы
    }
       
}
