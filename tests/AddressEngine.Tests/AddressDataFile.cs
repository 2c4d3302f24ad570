using System.Reflection;
using AddressEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace AddressEngine.Tests;

/// <summary>
/// Fills an address database from AddressEngine/data/AddressData.json through AddressDataImport.
/// The JSON holds one array per collection, each row named by the C# properties (Id, ObjectId, ... ; O, T, N, S, P, Z, D for streets).
/// </summary>
public static class AddressDataFile
{
    public static void Import(string jsonPath, string dbPath)
    {
        var data = JObject.Parse(File.ReadAllText(jsonPath));
        using var db = new AddressDatabase(dbPath, false);
        var import = new AddressDataImport(db);
        import.importSocr(Read<Socr>(data, "socr"));
        import.importRegions(Read<Region>(data, "regions"));
        import.importRaions(Read<Raion>(data, "raions"));
        import.importTowns(Read<Town>(data, "towns"));
        import.importStreets(Read<Street>(data, "streets"));
    }

    static List<T> Read<T>(JObject data, string name) => data[name].ToObject<List<T>>(PropertyNames);

    // The model's [JsonIgnore]/[JsonProperty] shape what the front end gets; the data file names every stored property.
    static readonly JsonSerializer PropertyNames = JsonSerializer.Create(new JsonSerializerSettings { ContractResolver = new PropertyNamesResolver() });

    class PropertyNamesResolver : DefaultContractResolver
    {
        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            var property = base.CreateProperty(member, memberSerialization);
            property.PropertyName = property.UnderlyingName;
            property.Ignored = false;
            return property;
        }
    }

    /// <summary>
    /// dotnet run --project tests/AddressEngine.Tests -- AddressEngine/data/AddressData.json AddressEngine/AddressDB.db
    /// </summary>
    public static void Main(string[] args)
    {
        File.Delete(args[1]);
        Import(args[0], args[1]);
    }
}
