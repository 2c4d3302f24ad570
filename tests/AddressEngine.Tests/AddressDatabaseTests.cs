/*
 * Tests the address database queries against a small database built from AddressData.json.
 * AddressDbFixture imports the file through AddressDataFile.Import into a temporary file, opens it
 * with the one-argument AddressDatabase constructor and deletes it on dispose. IClassFixture gives
 * all tests of AddressDatabaseTests that one instance. The tests cover the dropdown lists with and
 * without a name prefix, checking an address against the database, resolving a zip code and
 * deprecation flags.
 */
using AddressEngine;
using Norrivio.Xsb.Model;
using Xunit;

namespace AddressEngine.Tests;

/// <summary>
/// AddressData.json imported by AddressDataImport into a temp db, opened read-only as the program does.
/// </summary>
public sealed class AddressDbFixture : IDisposable
{
    /// <summary>
    /// The Guid keeps separate runs from writing into the same database file.
    /// </summary>
    readonly string path = Path.Combine(Path.GetTempPath(), $"AddressDB-{Guid.NewGuid():N}.db");
    public AddressDatabase Db { get; }

    public AddressDbFixture()
    {
        // The relative name is resolved against the working directory of the test run, so
        // AddressData.json must be found there.
        AddressDataFile.Import("AddressData.json", path);
        // Import has already disposed its own writable database (using var), so this opens a file
        // that nothing else holds.
        Db = new AddressDatabase(path);
    }

    public void Dispose()
    {
        // The database is disposed first so that the file is no longer held open when it is
        // deleted.
        Db.Dispose();
        File.Delete(path);
    }
}

public class AddressDatabaseTests : IClassFixture<AddressDbFixture>
{
    readonly AddressDatabase db;
    /// <summary>
    /// All tests read the same database instance, so their expectations rest only on the imported
    /// data.
    /// </summary>
    public AddressDatabaseTests(AddressDbFixture fixture) => db = fixture.Db;

    /// <summary>
    /// An empty raion string stands for an address without a raion, as the Tula addresses below use
    /// it.
    /// </summary>
    static Адрес Address(string регион, string район, string город, string улица) =>
        new Адрес { Страна = "Российская Федерация", Регион = регион, Район = район, Город = город, Улица = улица };

    [Fact]
    public void RegionsAreSortedByTypeAndFilteredByPrefix()
    {
        // The republic comes before both oblasts, which are in name order among themselves.
        Assert.Equal(new[] { "Республика Татарстан", "Московская область", "Тульская область" },
            db.GetDropdownListOfRegions().Select(r => r.label));
        // The lower-case prefix "тул" still finds "Тульская область", ObjectId 71.
        Assert.Equal(71, Assert.Single(db.GetDropdownListOfRegions("тул")).value.ObjectId);
    }

    [Fact]
    public void RaionsOfRegion()
    {
        Assert.Equal("Одинцовский район", Assert.Single(db.GetDropdownListOfRaions(50)).label);
        Assert.Equal(5001, Assert.Single(db.GetDropdownListOfRaions(50, "один")).value.ObjectId);
        // Region 71 has no raions in the data, so the result is an empty list.
        Assert.Empty(db.GetDropdownListOfRaions(71));
    }

    [Fact]
    public void TownsOfRaionAndByNameInAllRegions()
    {
        var towns = db.GetDropdownListOfTowns(50, 5001);
        Assert.Equal(new[] { "г. Одинцово", "с. Жаворонки", "с. Знаменское" }, towns.Select(t => t.label));
        Assert.Equal(new[] { false, false, true }, towns.Select(t => t.value.i));
        // PrntStr joins the region and raion names with ", ".
        Assert.Equal("Московская область, Одинцовский район", towns[0].value.PrntStr);

        // Zero region and raion with a name search across all regions; Kazan has no raion, so its
        // PrntStr is the region name alone.
        var kazan = Assert.Single(db.GetDropdownListOfTowns(0, 0, "Казан"));
        Assert.Equal(1600001, kazan.value.ObjectId);
        Assert.Equal("Республика Татарстан", kazan.value.PrntStr);
    }

    [Fact]
    public void StreetsOfTown()
    {
        // 3000000001 is the town code of г. Тула, as the zip code test below shows.
        Assert.Equal(new[] { "пер. Почтовый", "ул. Советская" },
            db.GetDropdownListOfStreets(3000000001).Select(s => s.label));
        Assert.Equal(710001, Assert.Single(db.GetDropdownListOfStreets(3000000001, "сов")).value.O);
    }

    [Fact]
    public void KnownAddressIsValidAndGetsCodes()
    {
        var address = Address("Московская область", "Одинцовский район", "г. Одинцово", "ул. Маршала Жукова");
        // Besides returning true, the check fills address.Кладр, as the next assertion reads it.
        Assert.True(EntityModelAddress.CheckAddressAgainstDB(address, db, true));
        Assert.Equal(new[] { "50", "5001", "500101", "500001" },
            new[] { address.Кладр.Код4, address.Кладр.Код8, address.Кладр.Код16, address.Кладр.Код32 });
    }

    [Fact]
    public void UsedAddressesReportWhichAreUnknown()
    {
        var person = new ЛичныеДанные {
            Регистрация = Address("Тульская область", "", "г. Тула", "пер. Почтовый"),
            ФактическоеПроживание = Address("Тульская область", "", "г. Тула", "ул. Ленина"),
        };
        // The registration street is one of Tula's two streets, ул. Ленина is not, so only the
        // second address is reported invalid.
        Assert.Equal(new[] { true, false }, EntityModelAddress.GetAllAddreses(person, db).Select(a => a.dbValid));
    }

    [Fact]
    public void ZipCodeResolvesRegionRaionAndTown()
    {
        // Tula lies directly under its region, so its raion code is 0.
        var tula = db.ResolveAddressByZipCode("300041", null);
        Assert.Equal((71L, "Тульская область", 3000000001L, "г. Тула", 0L),
            (tula.regionCode, tula.regionName, tula.townCode, tula.townName, tula.raionCode));

        var odintsovo = db.ResolveAddressByZipCode("143002", null);
        Assert.Equal((5001L, "Одинцовский район", 500101L), (odintsovo.raionCode, odintsovo.raionName, odintsovo.townCode));
    }

    [Fact]
    public void DeprecatedTownResolvesAndIsFlagged()
    {
        // 500103 is the code of с. Знаменское, passed with its name below.
        var refs = db.GetRegionAndRaionByTown(500103);
        Assert.Equal((50L, "Московская область", 5001L, "Одинцовский район"),
            (refs.regionCode, refs.regionName, refs.raionCode, refs.raionName));

        // The street is passed as an empty name and code 0.
        var status = db.GetDeprecationStatus("Московская область", 50, "Одинцовский район", 5001, "с. Знаменское", 500103, "", 0);
        Assert.True(status.townIsDeprecated);
        Assert.False(status.raionIsDeprecated);
    }
}
