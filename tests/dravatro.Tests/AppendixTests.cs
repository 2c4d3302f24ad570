/*
 * Tests attachments end to end through the HTTP API of the program that HostFixture starts. Upload
 * saves the full test package as appendix.xsb in the fixture folder, uploads it by path and
 * returns the folder named after the package beside it. Update posts one update task and returns
 * the reply as a string. The tests check copying a chosen file into that folder, asking whether a
 * file exists, opening it on the desktop, and refusal of a missing file.
 */
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Norrivio.Xsb.Utils;
using NorrivioXsb.Tests;
using Xunit;

namespace dravatro.Tests;

/// <summary>
/// xUnit runs the tests of one collection one after another, and all of them share one running
/// program.
/// </summary>
[Collection("host")]
public class AppendixTests(HostFixture host)
{
    /// <summary>Opens a package of its own, whose attachments live in the folder beside it.</summary>
    private async Task<string> Upload()
    {
        var path = Path.Combine(host.Dir, "appendix.xsb");
        XsbUtils.SaveZipPackageToFile(path, "1.5", "test", TestPackage.Full());
        // The package is named by its path in the query; the request has no body.
        Assert.Equal(HttpStatusCode.OK, (await host.Http.PostAsync("api/v1/package/upload?path=" + Uri.EscapeDataString(path), null)).StatusCode);
        // The attachment folder has the package's name without its extension.
        return Path.Combine(host.Dir, "appendix");
    }

    private async Task<string> Update(int operation, string path, object value)
    {
        // The task list is serialized on its own and then sent as the string Data; these tests use
        // operation 0 with a whole attachment and 1 with one property.
        var task = JsonConvert.SerializeObject(new[] { new { operation, path, value, personIndex = 0, isPackagePath = false } });
        var body = JsonConvert.SerializeObject(new { Data = task });
        var reply = await host.Http.PostAsync("api/v1/person/update", new StringContent(body, Encoding.UTF8, "application/json"));
        // The body is a JSON string holding JSON, so it is deserialized to that string and the
        // tests search it as text.
        return JsonConvert.DeserializeObject<string>(await reply.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task An_added_attachment_is_copied_beside_the_package_and_opened_by_the_desktop()
    {
        var folder = await Upload();
        // The source file lies outside the attachment folder, so the copy can be told apart from
        // it.
        var source = Directory.CreateDirectory(Path.Combine(host.Dir, "scans")).FullName;
        File.WriteAllText(Path.Combine(source, "income.pdf"), "scan");
        Assert.Contains("\"code\":0", await Update(0, "Приложения[1]", new { Наименование = "справка", ИмяФайла = "income.pdf", ПутьКФайлу = Path.Combine(source, "income.pdf"), КоличествоЛистов = 1 }));
        Assert.Equal("scan", File.ReadAllText(Path.Combine(folder, "income.pdf")));
        // The copy beside the package, chosen again, stays.
        Assert.Contains("\"code\":0", await Update(1, "Приложения[1].ПутьКФайлу", Path.Combine(folder, "income.pdf")));
        Assert.Equal("scan", File.ReadAllText(Path.Combine(folder, "income.pdf")));

        // The client asks with the path it knows, as a Windows path too: only the file name counts.
        Assert.Equal("true", await host.Http.GetStringAsync("api/v1/appendix/check-exist-file?path=" + Uri.EscapeDataString(@"C:\scans\income.pdf")));
        // A name that has no file in the folder gives false.
        Assert.Equal("false", await host.Http.GetStringAsync("api/v1/appendix/check-exist-file?path=other.pdf"));

        var log = Path.Combine(host.Dir, "xdg-open.log");
        Assert.Equal(HttpStatusCode.OK, (await host.Http.GetAsync("api/v1/appendix/income.pdf")).StatusCode);
        // Opening happens asynchronously, so the log is polled up to 100 times at 100 ms, about
        // ten seconds.
        for (var i = 0; i < 100 && !(File.Exists(log) && File.ReadAllText(log).Contains("income.pdf")); i++) await Task.Delay(100);
        Assert.Contains($"OPEN {Path.Combine(folder, "income.pdf")}", File.ReadAllLines(log));
    }

    [Fact]
    public async Task A_missing_attachment_is_neither_copied_nor_opened()
    {
        var folder = await Upload();
        var missing = Path.Combine(host.Dir, "none.pdf");
        // A path to a file that does not exist makes the update fail, and nothing is copied.
        Assert.Contains("\"message\":\"Ошибка обновления справки\"", await Update(1, "Приложения[0].ПутьКФайлу", missing));
        Assert.False(File.Exists(Path.Combine(folder, "none.pdf")));

        var reply = await host.Http.GetAsync("api/v1/appendix/none.pdf");
        Assert.Equal(HttpStatusCode.NotFound, reply.StatusCode);
        // The not-found reply names the path where the file was looked for.
        Assert.Contains(Path.Combine(folder, "none.pdf"), await reply.Content.ReadAsStringAsync());
    }
}
