/*
 * Tests the running program's HTTP API under api/v1 and its window commands over IPC, all through
 * the HostFixture shared by the "host" collection. Get and Post parse every reply as JSON whatever
 * its status. Tests that change a setting or the autosave mode read the old value first and put it
 * back in finally, because every test in the collection uses that one program.
 */
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;
using Norrivio.Xsb.Model;
using Norrivio.Xsb.Utils;
using NorrivioXsb.Tests;
using Xunit;

namespace dravatro.Tests;

/// <summary>Settings, version, user, autosave mode, single instance, static files, field validation, window commands.</summary>
[Collection("host")]
public class ApplicationTests(HostFixture host)
{
    /// <summary>
    /// Every path gets the api/v1/ prefix. A bare true or a plain string also parses as a JToken.
    /// </summary>
    private async Task<JToken> Get(string url) => JToken.Parse(await host.Http.GetStringAsync("api/v1/" + url));

    /// <summary>
    /// When json is null, the POST is sent with no content. The body is parsed even for an error
    /// status, because PostAsync does not throw on status codes.
    /// </summary>
    private async Task<JToken> Post(string url, string json = null) =>
        JToken.Parse(await (await host.Http.PostAsync("api/v1/" + url, json == null ? null : new StringContent(json, Encoding.UTF8, "application/json"))).Content.ReadAsStringAsync());

    [Fact]
    public async Task Settings_are_read_and_written_by_name()
    {
        // Reads NameBrush and viewReviews first, so that finally can restore them.
        var config = (JObject)await Get("application/get-config");
        var (brush, reviews) = ((string)config["NameBrush"], (bool)config["viewReviews"]);
        Assert.Null(config["LastAutoSaveFile"]);   // excluded, like UpdatePath and UpdateDate
        Assert.Null(config["UpdateDate"]);

        // set-config takes a JSON object of name/value pairs. It answers true when every name was
        // known, and false when one was not, even though it still writes the known names.
        Assert.True((bool)await Post("application/set-config", """{"NameBrush":"90","viewReviews":true}"""));
        try
        {
            Assert.Equal("90", (string)(await Get("application/get-single-config/NameBrush"))["NameBrush"]);
            Assert.True((bool)(await Get("application/get-single-config/viewReviews"))["viewReviews"]);
            // An unknown key is reported, the known ones are still written.
            Assert.False((bool)await Post("application/set-config", """{"NoSuchSetting":"1","NameBrush":"95"}"""));
            Assert.Equal("95", (string)(await Get("application/get-single-config/NameBrush"))["NameBrush"]);
            // A name the program does not know is answered with a JSON null under that name, not
            // with an error.
            Assert.Equal(JTokenType.Null, (await Get("application/get-single-config/NoSuchSetting"))["NoSuchSetting"].Type);
        }
        finally
        {
            await Post("application/set-config", new JObject { ["NameBrush"] = brush, ["viewReviews"] = reviews }.ToString());
        }
    }

    [Fact]
    public async Task Version_user_and_single_instance_are_reported()
    {
        var version = await Get("application/get-version");
        // This build reports release 1.0.0 and build 0.
        Assert.Equal(("1.0.0", "0"), ((string)version["release"], (string)version["build"]));
        Assert.Equal(Environment.UserName, (string)await Get("person/get-user"));
        var info = await Get("person/get-user-info");
        Assert.Equal($"{Environment.UserDomainName}\\{Environment.UserName}", (string)info["loginWithDomain"]);
        // The host granted the single-instance lock.
        Assert.True((bool)await Get("application/program-only-one"));
    }

    [Fact]
    public async Task Autosave_mode_switches_and_reports_the_setting()
    {
        // The operation goes in the query, and "response" holds the resulting setting: enable
        // gives true, and both disable and a status read after it give false.
        var was = (bool)(await Post("application/autosave-mode?operation=autosave-status"))["response"];
        try
        {
            Assert.False((bool)(await Post("application/autosave-mode?operation=autosave-disable"))["response"]);
            Assert.False((bool)(await Post("application/autosave-mode?operation=autosave-status"))["response"]);
            Assert.True((bool)(await Post("application/autosave-mode?operation=autosave-enable"))["response"]);
            // An unknown operation gives a nonzero code and a fixed message in the reply body
            // rather than changing the mode.
            var bad = await Post("application/autosave-mode?operation=autosave-on");
            Assert.NotEqual(0, (int)bad["code"]);
            Assert.Equal("Ошибка обработки режима автосохранения", (string)bad["message"]);
        }
        finally
        {
            await Post("application/autosave-mode?operation=" + (was ? "autosave-enable" : "autosave-disable"));
        }
    }

    [Fact]
    public async Task Static_files_come_from_the_front_end_build()
    {
        // index.html must come back as text/html and contain "ClientApp". An unknown name gives
        // 404, and so does an encoded ../ path. A request with no filename gives 400.
        var page = await host.Http.GetAsync("api/v1/application/static-file?filename=index.html");
        Assert.Equal("text/html", page.Content.Headers.ContentType.MediaType);
        Assert.Contains("ClientApp", await page.Content.ReadAsStringAsync());
        Assert.Equal(HttpStatusCode.NotFound, (await host.Http.GetAsync("api/v1/application/static-file?filename=none.js")).StatusCode);
        // Only files of the front end's folder: log4net.config lies in the program's own folder, above it.
        Assert.Equal(HttpStatusCode.NotFound, (await host.Http.GetAsync("api/v1/application/static-file?filename=..%2F..%2Flog4net.config")).StatusCode);
        Assert.Equal(HttpStatusCode.BadRequest, (await host.Http.GetAsync("api/v1/application/static-file")).StatusCode);
    }

    [Fact]
    public async Task All_fields_validation_lists_the_empty_required_fields()
    {
        // A Серия of one space counts as empty. With ОтчествоОтсутствует cleared, a null Отчество
        // must be reported as well.
        var package = TestPackage.Full();
        var passport = (Паспорт)package.Справки[0].ТитульныйЛист.ЛичныеДанныеЗаявителя.ДокументУдостоверяющийЛичность;
        passport.Серия = " ";
        passport.ОтчествоОтсутствует = false;
        passport.Отчество = null;
        var path = Path.Combine(host.Dir, "fields.xsb");
        XsbUtils.SaveZipPackageToFile(path, "1.5", "test", package);
        // The program loads the file by its path, and validateAllFields then works on that loaded
        // package.
        Assert.Equal(HttpStatusCode.OK, (await host.Http.PostAsync("api/v1/package/upload?path=" + Uri.EscapeDataString(path), null)).StatusCode);

        // Only the empty fields are listed under the passport, the filled ones (Номер, Фамилия...) are not.
        var tree = (JObject)await Get("modelValidation/validateAllFields");
        // Finds the single node anywhere in the tree whose source is Паспорт. Its items must list
        // exactly the two empty fields in this order, and its sectionType must be "/info".
        var node = tree.Descendants().OfType<JObject>().Single(o => (string)o["source"] == "Паспорт");
        Assert.Equal(["Серия", "Отчество"], node["items"].Select(i => (string)i["source"]));
        Assert.Equal("/info", (string)node["sectionType"]);
    }

    [Fact]
    public void Window_commands_over_IPC_reach_the_window()
    {
        // Each IPC line goes to the host's standard input, and the asserts look for the CALL lines
        // the host prints. Maximize must also switch full screen off, and standard size sets
        // 1280×800 and centers the window.
        host.SendIpc("ch-system window-maximize");
        Assert.True(host.WaitForLine("CALL browserWindowMaximize"));
        Assert.Contains(host.Lines, l => l.StartsWith("CALL browserWindowSetFullScreen") && l.Contains("false"));
        host.SendIpc("ch-system window-minimize");
        Assert.True(host.WaitForLine("CALL browserWindowMinimize"));
        host.SendIpc("ch-system window-standard");
        Assert.True(host.WaitForLine("CALL browserWindowSetSize [1,1280,800]"));
        Assert.True(host.WaitForLine("CALL browserWindowCenter"));
    }
}

/// <summary>
/// With DisableParallelization, this collection never runs alongside the other test collections.
/// </summary>
[CollectionDefinition("close", DisableParallelization = true)]
public class CloseCollection
{
}

/// <summary>Closing quits the host, so it runs on a program of its own, after the shared one.</summary>
[Collection("close")]
public class ProgramCloseTests
{
    [Fact]
    public async Task Program_close_quits_the_electron_app()
    {
        // A second HostFixture starts a program just for this test. Dispose stops the host if it
        // has not already exited.
        using var host = new HostFixture();
        try { await host.Http.PostAsync("api/v1/application/program-close", null); }
        catch (HttpRequestException) { }   // the program may stop before it answers
        Assert.True(host.WaitForLine("CALL appQuit"));
        // After appQuit the host itself must exit. The wait is 40 seconds here instead of the
        // default 20.
        Assert.True(host.WaitForLine("EXIT ", 40));
    }
}
