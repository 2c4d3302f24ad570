/*
 * Checks that the host started by the fixture reports release 1.0.0 and can read region names from
 * its address database.
 */
using Newtonsoft.Json.Linq;
using Xunit;

namespace dravatro.Tests;

[Collection("host")]
public class StartTests(HostFixture host)
{
    [Fact]
    public async Task Started_under_the_host_answers_version_and_regions_of_the_address_database()
    {
        var version = JObject.Parse(await host.Http.GetStringAsync("api/v1/application/get-version"));
        Assert.Equal("1.0.0", (string)version["release"]);

        // SystemService opened AddressDB.db because the host is there.
        var regions = await host.Http.GetStringAsync("api/v1/address/regions/");
        Assert.Contains("Тульская", regions);
        Assert.Contains("Московская", regions);
    }
}
