/*
 * Exercises the host's address, classifier, bank and help endpoints over HTTP, checking each reply
 * against the fixed data the host is started with. All requests go through the shared fixture's
 * HttpClient under api/v1/. Get parses a reply as JSON, and Post sends an object as a JSON body
 * and returns the raw response. The address-check test uploads a package, and the validation and
 * used-address calls that follow read that open package. The "host" collection stops these tests
 * from running in parallel with the other classes that share the host.
 */
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;
using Norrivio.Xsb.Model;
using Norrivio.Xsb.Utils;
using NorrivioXsb.Tests;
using Xunit;

namespace dravatro.Tests;

/// <summary>Address look-ups and checks (AddressDB.db), classifier and bank lists, help texts.</summary>
[Collection("host")]
public class LookupTests(HostFixture host)
{
    /// <summary>
    /// GetStringAsync throws on a non-success status, so tests that expect an error reply use Post
    /// and read the status code instead.
    /// </summary>
    private async Task<JToken> Get(string url) => JToken.Parse(await host.Http.GetStringAsync("api/v1/" + url));

    /// <summary>
    /// The body is serialised with JToken.FromObject, so the JSON property names are those of the
    /// anonymous object or model type passed in.
    /// </summary>
    private Task<HttpResponseMessage> Post(string url, object body) =>
        host.Http.PostAsync("api/v1/" + url, new StringContent(JToken.FromObject(body).ToString(), Encoding.UTF8, "application/json"));

    /// <summary>
    /// Every address built here has house "1". The raion defaults to null, which the compile test
    /// uses to show that a raion's town is rejected without it.
    /// </summary>
    private static Адрес Rf(string region, string town, string street, string raion = null) =>
        new() { Страна = "Российская Федерация", Регион = region, Район = raion, Город = town, Улица = street, Дом = "1" };

    [Fact]
    public async Task Address_lookups_walk_region_raion_town_street_and_zip()
    {
        var regions = await Get("address/regions/");
        // The unfiltered list comes back in this order, not sorted by name.
        Assert.Equal(["Республика Татарстан", "Московская область", "Тульская область"], regions.Select(r => (string)r["label"]));
        // A three-letter fragment is enough to narrow the list to a single region.
        Assert.Equal(71, (long)(await Get("address/regions/тул")).Single()["value"]["id"]);
        Assert.Equal("Одинцовский район", (string)(await Get("address/raions/50/")).Single()["label"]);

        // Towns are asked for with both a region code and a raion code. The reply items carry a
        // label and a value object.
        var towns = JArray.Parse(await (await Post("address/towns", new { regionCode = 50, raionCode = 5001 })).Content.ReadAsStringAsync());
        Assert.Equal(["г. Одинцово", "с. Жаворонки", "с. Знаменское"], towns.Select(t => (string)t["label"]));
        // Only the third town, с. Знаменское, has the flag set. It is also the town that
        // getDeprecationStatus reports as deprecated below.
        Assert.Equal([false, false, true], towns.Select(t => (bool)t["value"]["i"]));
        // prntStr joins the region name and the raion name with ", ".
        Assert.Equal("Московская область, Одинцовский район", (string)towns[0]["value"]["prntStr"]);

        // The name filter of streets/{townCode}/{nameFilter?} may be left out.
        Assert.Equal(["пер. Почтовый", "ул. Советская"], (await Get("address/streets/3000000001")).Select(s => (string)s["label"]));
        Assert.Equal("300041", (string)(await Get("address/streets/3000000001/сов")).Single()["value"]["z"]);

        // The zip code 143002 resolves to the same region, raion code 5001 and town as the town
        // list above.
        var zip = await Get("address/resolveAddressByZipCode/143002/");
        Assert.Equal(("Московская область", 5001L, "г. Одинцово"), ((string)zip["regionName"], (long)zip["raionCode"], (string)zip["townName"]));
        var byTown = await Get("address/getRegionAndRaionByTown/1600001/");
        // A town with no raion reports raionCode 0.
        Assert.Equal(("Республика Татарстан", 0L), ((string)byTown["regionName"], (long)byTown["raionCode"]));

        var status = JObject.Parse(await (await Post("address/getDeprecationStatus", new { regionName = "Московская область", regionCode = 50, raionName = "Одинцовский район", raionCode = 5001, townName = "с. Знаменское", townCode = 500103 })).Content.ReadAsStringAsync());
        // Deprecation is reported for each level separately: the raion is current while its town
        // is not.
        Assert.Equal((false, true), ((bool)status["raionIsDeprecated"], (bool)status["townIsDeprecated"]));
    }

    [Fact]
    public async Task Towns_of_all_regions_need_a_filter_of_four_letters()
    {
        // Region code 0 asks for towns across all regions. A three-letter filter and a missing
        // filter are both rejected with 400.
        Assert.Equal(HttpStatusCode.BadRequest, (await Post("address/towns", new { regionCode = 0, nameFilter = "Тул" })).StatusCode);
        Assert.Equal(HttpStatusCode.BadRequest, (await Post("address/towns", new { regionCode = 0 })).StatusCode);
        // Four letters are accepted. Matching is case-insensitive and may fall inside the name:
        // "ЗАНь" finds "г. Казань".
        var towns = JArray.Parse(await (await Post("address/towns", new { regionCode = 0, nameFilter = "ЗАНь" })).Content.ReadAsStringAsync());
        Assert.Equal("г. Казань", (string)towns.Single()["label"]);
    }

    [Fact]
    public async Task Compiled_address_is_checked_against_the_database_and_the_countries()
    {
        // Compile posts the whole Адрес model and parses the reply, which holds the printed
        // addressString and the validКЛАДР flag.
        async Task<JToken> Compile(Адрес a) => JToken.Parse(await (await Post("address/compileAddress", a)).Content.ReadAsStringAsync());
        // With its raion given, the village is found and its name appears in the compiled text.
        var ok = await Compile(Rf("Московская область", "с. Жаворонки", "ул. Лесная", "Одинцовский район"));
        Assert.True((bool)ok["validКЛАДР"]);
        Assert.Contains("с. Жаворонки", (string)ok["addressString"]);
        // A town of a raion is not found without its raion.
        Assert.False((bool)(await Compile(Rf("Московская область", "с. Жаворонки", "ул. Лесная")))["validКЛАДР"]);
        // A region picked from the list is printed once, in the wording of Адрес.RegionMappings.
        var kazan = Rf((string)(await Get("address/regions/тат")).Single()["label"], "г. Казань", "ул. Баумана");
        // The postal index is set so that it leads the compiled string.
        kazan.Индекс = "420111";
        var kazanText = await Compile(kazan);
        // The expected text shows the order: index, region, town, street, then "д." with the
        // house.
        Assert.Equal(("420111, Республика Татарстан (Татарстан), г. Казань, ул. Баумана, д.1", true), ((string)kazanText["addressString"], (bool)kazanText["validКЛАДР"]));
        // A foreign address with only a country and a town passes when the country is in the
        // Страны list (see below) and fails when it is not.
        Assert.True((bool)(await Compile(new Адрес { Страна = "Германия", Город = "Берлин" }))["validКЛАДР"]);
        Assert.False((bool)(await Compile(new Адрес { Страна = "Атлантида", Город = "Посейдония" }))["validКЛАДР"]);
    }

    [Fact]
    public async Task Addresses_of_the_open_package_are_checked_and_listed()
    {
        // The full test package has the four addresses of the first declaration's title page
        // replaced, so that each expected outcome is known.
        var package = TestPackage.Full();
        var t = package.Справки[0].ТитульныйЛист;
        t.ЛичныеДанныеЗаявителя.Регистрация = Rf("Тульская область", "г. Тула", "ул. Советская");
        // ул. Ленина is the one replaced address expected to fail the database check.
        t.ЛичныеДанныеЗаявителя.ФактическоеПроживание = Rf("Тульская область", "г. Тула", "ул. Ленина");
        t.ЛичныеДанные.Регистрация = Rf("Республика Татарстан", "г. Казань", "ул. Баумана");
        t.ЛичныеДанные.ФактическоеПроживание = new Адрес { Страна = "Германия", Город = "Берлин", Улица = "Unter den Linden" };
        var path = Path.Combine(host.Dir, "addresses.xsb");
        XsbUtils.SaveZipPackageToFile(path, "1.5", "test", package);
        // The package is saved under the host's directory and uploaded by path. The validation and
        // used-address calls below read this uploaded package.
        Assert.Equal(HttpStatusCode.OK, (await host.Http.PostAsync("api/v1/package/upload?path=" + Uri.EscapeDataString(path), null)).StatusCode);

        // The validation reply is searched as text, so the checks only look for name fragments.
        var invalid = (await Get("modelValidation/validateAddresses")).ToString();
        Assert.Contains("ул. Ленина", invalid);
        Assert.DoesNotContain("ул. Советская", invalid);
        Assert.DoesNotContain("Баумана", invalid);
        Assert.DoesNotContain("Берлин", invalid);
        Assert.Contains("Москва", invalid);   // TestPackage's other addresses: country "Россия" is not in Страны

        var used = (JArray)await Get("address/getUsedAddresses");
        // Valid uses Single, so it throws if a fragment matches no used address or more than one.
        bool Valid(string part) => used.Where(a => ((string)a["label"]).Contains(part)).Select(a => (bool)a["dbValid"]).Single();
        Assert.True(Valid("Советская"));
        Assert.False(Valid("Ленина"));
        Assert.True(Valid("Баумана"));
    }

    [Fact]
    public async Task Classifier_lists_give_values_trees_and_banks()
    {
        // The country list comes back in alphabetical order.
        Assert.Equal(["Беларусь", "Германия", "Казахстан", "Российская Федерация", "Франция"], (await Get("classifiers/classifier/Страны")).Values<string>());
        // Values end at the first ';'; separators are dropped from the plain list only.
        Assert.Equal(["Доллар США", "Евро", "Российский рубль"], (await Get("classifiers/classifier/ВалютаСчета")).Values<string>());
        // The plain list leaves out the separator entries.
        Assert.DoesNotContain("separator", (await Get("classifiers/classifier/ВидНедвижимогоИмущества")).Values<string>());
        // The full form returns a tree in which items hold the children. It keeps the separator,
        // here as the last entry.
        var tree = await Get("classifiers/classifier/full/ВидНедвижимогоИмущества");
        Assert.Equal(["Под индивидуальное жилищное строительство", "Садовый"], tree.Single(i => (string)i["value"] == "Земельный участок")["items"].Select(i => (string)i["value"]));
        Assert.Equal("separator", (string)tree.Last()["value"]);
        // An unknown classifier name gives an empty list, not an error.
        Assert.Empty(await Get("classifiers/classifier/НетТакого"));

        // The bank classifier returns objects with name and address fields.
        var banks = await Get("classifiers/bankClassifier");
        Assert.Equal(3, banks.Count());
        Assert.Equal("117312, г. Москва, ул. Вавилова, д. 19", (string)banks.Single(b => (string)b["name"] == "ПАО Сбербанк")["address"]);
    }

    [Fact]
    public async Task Manufacture_years_run_from_this_year_down_to_1994_then_other()
    {
        // The year list is built from the current clock on each request.
        var years = (await Get("classifiers/classifier/ГодИзготовления")).Values<string>().ToList();
        Assert.Equal(DateTime.Now.Year.ToString(), years[0]);
        Assert.Equal(["1994", "Иное"], years[^2..]);
        // Years from the current one down to 1994 inclusive make current − 1994 + 1 entries, and
        // "Иное" adds one more.
        Assert.Equal(DateTime.Now.Year - 1994 + 2, years.Count);
    }

    [Fact]
    public async Task Gender_lists_filter_by_sex_where_Sex_overrides_Watermark()
    {
        // Each sex gets only its own kinship words. Neutral entries such as "Иное" appear in
        // neither list.
        Assert.Equal(["Пасынок", "Супруг", "Сын"], (await Get("classifiers/classifier/genderValues/СтепеньРодства?sex=Male")).Values<string>());
        Assert.Equal(["Дочь", "Падчерица", "Супруга"], (await Get("classifiers/classifier/genderValues/СтепеньРодства?sex=Female")).Values<string>());
        // genderNameValues returns value/sex pairs. For Unknown it returns all seven entries:
        // three male, three female and "Иное" marked -1.
        var all = await Get("classifiers/classifier/genderNameValues/СтепеньРодства?sex=Unknown");
        Assert.Equal(7, all.Count());
        Assert.Equal(-1, (int)all.Single(i => (string)i["value"] == "Иное")["sex"]);
        Assert.Equal(1, (int)all.Single(i => (string)i["value"] == "Падчерица")["sex"]);
        // A sex value that is not one of the enum names gives an empty list.
        Assert.Empty(await Get("classifiers/classifier/genderNameValues/СтепеньРодства?sex=Мужской"));
    }

    [Fact]
    public async Task Help_texts_come_from_Item_or_PageItem_with_titles_made_from_ids()
    {
        // Reference maps each help id to a title and content.
        var reference = await Get("reference/Reference");
        Assert.Equal("Полная запись", (string)reference["recordFull"]["title"]);
        Assert.StartsWith("Запись заполняется полностью", (string)reference["recordFull"]["content"]);
        // An entry with no title gets one built from its id: "dic:noKon" is split after the colon
        // and before the capital, then lowercased, to give "dic: no kon".
        Assert.Equal("dic: no kon", (string)reference["dic:noKon"]["title"]);
        var page = await Get("reference/PageHelp");
        // Page help keeps the keys in their source order.
        Assert.Equal(["titlePage", "incomeSection"], ((JObject)page).Properties().Select(p => p.Name));
        Assert.Equal("income section", (string)page["incomeSection"]["title"]);
        // An unknown help name gives an empty object.
        Assert.Empty(await Get("reference/NoSuchHelp"));
    }
}
