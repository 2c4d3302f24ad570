/*
 * Drives the host's package API end to end: opening zip and legacy files, adding, editing and
 * removing declarations, saving in several modes, autosave recovery, and loading and saving
 * reviews. Most tests write a package with XsbUtils into the fixture folder, open it through
 * package/upload, change it through person routes, then read the saved file back with XsbUtils to
 * check it. The tests in the "host" collection share one running host, so its current path,
 * modified flag and last-opened list carry over from call to call. Save dialogs are counted from
 * the host's logged lines.
 */
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Norrivio.Xsb.Model;
using Norrivio.Xsb.Utils;
using NorrivioXsb.Tests;
using Xunit;

namespace dravatro.Tests;

/// <summary>Open, new/add, edit/remove, save and autosave, reviews.</summary>
[Collection("host")]
public class PackageJobsTests(HostFixture host)
{
    /// <summary>
    /// Every file a test writes or expects lives in the fixture folder, so tests need distinct file
    /// names.
    /// </summary>
    private string F(string name) => Path.Combine(host.Dir, name);

    private async Task<string> Post(string url, string data = null)
    {
        // Data is wrapped as {"Data": ...}; with no data the POST has no body at all.
        var body = data == null ? null : new StringContent(JsonConvert.SerializeObject(new { Data = data }), Encoding.UTF8, "application/json");
        // The status code is not checked here, so tests that expect 406 call the client directly.
        var reply = await host.Http.PostAsync("api/v1/" + url, body);
        return await reply.Content.ReadAsStringAsync();
    }

    /// <summary>
    /// The endpoint answers with a JSON string literal, so the quotes and escapes are removed to
    /// give plain text.
    /// </summary>
    private async Task<string> Get(string url) => JsonConvert.DeserializeObject<string>(await host.Http.GetStringAsync("api/v1/" + url));
    /// <summary>
    /// The body is a JSON string whose content is itself a JSON object, so it is decoded twice.
    /// </summary>
    private static JObject Reply(string doubleEncoded) => JObject.Parse(JsonConvert.DeserializeObject<string>(doubleEncoded));
    /// <summary>
    /// The path is escaped so that "open+1.xsb" reaches the host with %2B rather than a '+' that
    /// would be read as a space.
    /// </summary>
    private Task<string> Upload(string path) => Post("package/upload?path=" + Uri.EscapeDataString(path));

    /// <summary>Заявитель и супруга, версия текущей программы.</summary>
    private static Пакет Two()
    {
        var package = TestPackage.Full();
        package.Версия = "1.5";
        package.Программа = "1.0.0.0";
        var spouse = new Справка();
        spouse.ТитульныйЛист.ЗаполняетсяНа = ЗаполняетсяНа.НаСупругаИлиСупругу;
        // Unlike the first declaration, the spouse keeps ЛичныеДанные directly on the title page.
        spouse.ТитульныйЛист.ЛичныеДанные = new ЛичныеДанные { ДокументУдостоверяющийЛичность = new Паспорт { Тип = "Паспорт", Фамилия = "Иванова", Имя = "Мария", Пол = Пол.Женский } };
        package.Справки.Add(spouse);
        package.ValidatePackageIds();
        return package;
    }

    private string Write(string name, Пакет package, Рецензии reviews = null)
    {
        // The package's own Версия and Программа become the file's version fields; reviews may be
        // null.
        XsbUtils.SaveZipPackageToFile(F(name), package.Версия, package.Программа, package, reviews);
        return F(name);
    }

    /// <summary>
    /// Null incomes are dropped, so no Доходы key is sent. Sex is an object so that tests can send
    /// -1, 1 or a name such as "Мужской".
    /// </summary>
    private static string Person(string role, string surname, object sex, object incomes = null) =>
        JsonConvert.SerializeObject(new { ТитульныйЛист = new { ЗаполняетсяНа = role, ЛичныеДанные = new { ДокументУдостоверяющийЛичность = new { Тип = "Паспорт", Фамилия = surname, Имя = "Иван", Пол = sex } } }, Доходы = incomes },
            new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });

    /// <summary>
    /// One change per request. With operation 2 and a null value the item at the path is removed,
    /// as the shorter income list after the edit test shows.
    /// </summary>
    private static string Update(int person, string path, object value, int operation = 1) =>
        JsonConvert.SerializeObject(new[] { new { operation, path, value, personIndex = person, isPackagePath = false } });

    [Fact]
    public async Task Opens_zip_and_legacy_package_files_and_remembers_them()
    {
        var zip = Write("open+1.xsb", Two());
        var legacy = F("legacy.xsb");
        // Writes the older compressed XML form instead of a zip.
        XsbUtils.WriteCompressedXsbToFile(Two().GetXmlOld().ToString(), legacy);
        var newer = Two();
        newer.Версия = "1.6";

        Assert.True((bool)Reply(await Post("package/check-version?path=" + Uri.EscapeDataString(zip)))["response"]);
        // A file from a newer version (1.6 against 1.5) gets reply code 3.
        Assert.Equal(3, (int)Reply(await Post("package/check-version?path=" + Uri.EscapeDataString(Write("newer.xsb", newer))))["code"]);
        // Versions compare by number: 1.10 is newer than 1.5.
        newer.Версия = "1.10";
        Assert.Equal(3, (int)Reply(await Post("package/check-version?path=" + Uri.EscapeDataString(Write("newer.xsb", newer))))["code"]);
        // The legacy file yields both declarations: the applicant and the spouse.
        Assert.Equal(2, JObject.Parse(await Upload(legacy))["Справки"].Count());
        var opened = JObject.Parse(await Upload(zip));

        // The applicant's own data is shown in place of ЛичныеДанные of the first declaration.
        Assert.Equal("Иванов", (string)opened.SelectToken("Справки[0].ТитульныйЛист.ЛичныеДанные.ДокументУдостоверяющийЛичность.Фамилия"));
        Assert.Equal("Иванова", (string)opened.SelectToken("Справки[1].ТитульныйЛист.ЛичныеДанные.ДокументУдостоверяющийЛичность.Фамилия"));
        Assert.Equal(zip, await Get("package/package-file-path"));
        // The name comes back without its folder and without ".xsb".
        Assert.Equal("open+1", await Get("package/package-file-name"));
        var last = JArray.Parse(await host.Http.GetStringAsync("api/v1/application/last-opened-xsb"));
        // The list runs newest first: the zip was uploaded after the legacy file.
        Assert.Equal(new[] { zip, legacy }, last.Take(2).Select(x => (string)x["fullpath"]));
        Assert.Equal(host.InputFile, await Get("package/check-input-file"));
        var missing = await host.Http.PostAsync("api/v1/package/upload?path=" + Uri.EscapeDataString(F("none.xsb")), null);
        Assert.Equal(406, (int)missing.StatusCode);
        // A file that does not load leaves the opened package where it was, so a save does not write over that file.
        File.WriteAllText(F("broken.xsb"), "не пакет");
        Assert.Equal(406, (int)(await host.Http.PostAsync("api/v1/package/upload?path=" + Uri.EscapeDataString(F("broken.xsb")), null)).StatusCode);
        Assert.Equal(zip, await Get("package/package-file-path"));
    }

    [Fact]
    public async Task Adds_declarations_to_an_opened_package_and_saves_them()
    {
        await Upload(Write("add.xsb", TestPackage.Full()));
        // Read before any addition, to show that adding moves the id on.
        var id = await Get("package/get-next-id");

        // A sex of -1 is stored as no sex at all, as the later null check shows.
        Assert.Equal(0, (int)Reply(await Post("person/add?index=1", Person("НаСупругаИлиСупругу", "Петрова", -1,
            new[] { new { ВидДохода = "ИнойДоход", ВидИногоДохода = "ДоходПолученныйОтПродажиКвартиры", НаименованиеНедвижимогоИмущества = "кв. 5", ВеличинаДохода = "100" } })))["code"]);
        Assert.Equal(0, (int)Reply(await Post("person/add?index=2", Person("НаНесовершеннолетнегоРебенка", "Петров", "Мужской")))["code"]);
        // An index past the end is only logged.
        await Post("person/add?index=9", Person("НаНесовершеннолетнегоРебенка", "Лишний", 1));
        Assert.NotEqual(id, await Get("package/get-next-id"));
        await Save(0, F("added.xsb"));

        var saved = XsbUtils.LoadPackageFromFile(F("added.xsb"));
        // The first declaration keeps its data under ЛичныеДанныеЗаявителя, hence the fallback.
        Assert.Equal(new[] { "Иванов", "Петрова", "Петров" }, saved.Справки.Select(s => (s.ТитульныйЛист.ЛичныеДанные ?? s.ТитульныйЛист.ЛичныеДанныеЗаявителя).ДокументУдостоверяющийЛичность.Фамилия));
        Assert.Null(saved.Справки[1].ТитульныйЛист.ЛичныеДанные.ДокументУдостоверяющийЛичность.Пол);
        Assert.Equal(Пол.Мужской, saved.Справки[2].ТитульныйЛист.ЛичныеДанные.ДокументУдостоверяющийЛичность.Пол);
        var flat = Assert.IsType<ДоходПолученныйОтПродажиКвартиры>(Assert.Single(saved.Справки[1].Доходы));
        // The string "100" is saved as 100m, and the missing Пояснения stays null.
        Assert.Equal(("кв. 5", null, 100m), (flat.НаименованиеНедвижимогоИмущества, flat.Пояснения, flat.ВеличинаДохода));
    }

    [Fact]
    public async Task Edits_and_removes_declarations()
    {
        await Upload(Write("edit.xsb", Two()));

        // The path is taken inside the declaration chosen by personIndex, here the spouse.
        Assert.Equal(0, (int)Reply(await Post("person/update", Update(1, "ТитульныйЛист.ЛичныеДанные.СНИЛС", "111-222-333 44")))["code"]);
        Assert.Equal(0, (int)Reply(await Post("person/update", Update(0, "Доходы[1].Пояснения", "премия")))["code"]);
        Assert.Equal(0, (int)Reply(await Post("person/update", Update(0, "Доходы[0]", null, 2)))["code"]);
        // With only two declarations, index 5 is refused with "false".
        Assert.Equal("false", await Post("person/remove?index=5"));
        // Saved before the removal, so edited.xsb still holds both declarations.
        await Save(0, F("edited.xsb"));
        Assert.Equal("true", await Post("person/remove?index=1"));
        await Save(0, F("removed.xsb"));

        var saved = XsbUtils.LoadPackageFromFile(F("edited.xsb"));
        Assert.Equal("111-222-333 44", saved.Справки[1].ТитульныйЛист.ЛичныеДанные.СНИЛС);
        Assert.Equal("премия", ((ДоходИнойПрочее)Assert.Single(saved.Справки[0].Доходы, d => d is ДоходИнойПрочее)).Пояснения);
        // Removing Доходы[0] leaves exactly one income fewer.
        Assert.Equal(TestPackage.Full().Справки[0].Доходы.Count - 1, saved.Справки[0].Доходы.Count);
        Assert.Single(XsbUtils.LoadPackageFromFile(F("removed.xsb")).Справки);
    }

    /// <summary>
    /// Counts the dialog calls in the host's log, so callers compare counts before and after.
    /// </summary>
    private int Dialogs() => host.Lines.Count(l => l.StartsWith("CALL showSaveDialog"));
    private async Task<JObject> Save(int mode, string name) => Reply(await Post($"package/save-file?mode={mode}&name={Uri.EscapeDataString(name)}"));
    private static Рецензия Review(string text, string id = null) => new() { guid = Guid.NewGuid(), Содержание = text, ЭлементПакетаId = id };

    [Fact]
    public async Task Saves_in_each_mode_with_the_dialog_only_where_a_name_is_asked()
    {
        var package = TestPackage.Full();
        package.Справки[0].Доходы[0].reviews = new() { Review("проверить") };
        // The package's reviews are stored inside the package file itself.
        await Upload(Write("save.xsb", package, Utils.SavePacketToReviews(package)));
        Directory.CreateDirectory(F("save"));
        // The file is placed in the "save" folder beside save.xsb. After the save-as, the same
        // file appears under "as", so the folder is copied.
        File.WriteAllText(F("save/a.pdf"), "pdf");
        await Post("person/update", Update(0, "Доходы[1].Пояснения", "изменено"));
        // The update above marks the package as modified; the save that follows clears the flag.
        Assert.Equal("true", await host.Http.GetStringAsync("api/v1/package/check-modified"));
        var dialogs = Dialogs();

        Assert.Equal(0, (int)(await Save(0, F("save0.xsb")))["code"]);
        Assert.Equal("false", await host.Http.GetStringAsync("api/v1/package/check-modified"));
        // This mode answers with "response" rather than "code".
        Assert.Equal(1, (int)(await Save(1, F("as")))["response"]);
        Assert.Equal(0, (int)(await Save(3, F("new.xsb")))["code"]);
        Assert.Equal(0, (int)(await Save(5, F("master.xsb")))["code"]);

        // Only SAVE_AS and SAVE_AS_MASTER asked for a name; the stand-in answered with the default.
        Assert.Equal(2, Dialogs() - dialogs);
        // The dialog is offered the requested name as a JSON string.
        Assert.Contains(host.Lines, l => l.StartsWith("CALL showSaveDialog") && l.Contains(JsonConvert.SerializeObject(F("as"))));
        Assert.Equal("изменено", XsbUtils.LoadPackageFromFile(F("new.xsb")).Справки[0].Доходы.OfType<ДоходИнойПрочее>().Single().Пояснения);
        Assert.True(File.Exists(F("as/a.pdf")) && File.Exists(F("save/a.pdf")));
        // The chosen name "as" was saved as as.xsb, and it kept the one review.
        Assert.Single(XsbUtils.LoadReviewsFromFile(F("as.xsb")).Список);
        // The save to master.xsb leaves out the reviews.
        Assert.Null(XsbUtils.LoadReviewsFromFile(F("master.xsb")));
        // The current path follows the last save.
        Assert.Equal(F("master.xsb"), await Get("package/package-file-path"));
        // SAVE_AND_EXIT (2) is not run: it quits the program that all tests share.
    }

    [Fact]
    public async Task A_new_package_is_autosaved_and_offered_back_after_a_failure()
    {
        await Post("application/autosave-mode?operation=autosave-enable");
        // A person is added while autosave is on, without any file having been uploaded in this
        // test.
        Assert.Equal(0, (int)Reply(await Post("person/add?index=0", Person("НаСебя", "Сидоров", 1)))["code"]);
        var path = await Get("package/package-file-path");
        // The autosave copy sits beside the package, named with a "~$" prefix.
        var autosave = Path.Combine(Path.GetDirectoryName(path), "~$" + Path.GetFileName(path));

        // The scheduler polls every 10 s and saves once a minute.
        var until = DateTime.Now.AddSeconds(100);
        while (!File.Exists(autosave) && DateTime.Now < until) await Task.Delay(500);
        // The extra second lets a write that has just begun finish before the file is read.
        await Task.Delay(1000);
        Assert.Equal(autosave, await Get("package/check-failsafe"));
        var restored = JObject.Parse(await Upload(autosave));

        Assert.Equal("Сидоров", (string)restored.SelectToken("Справки[0].ТитульныйЛист.ЛичныеДанные.ДокументУдостоверяющийЛичность.Фамилия"));
        // The package keeps its own name and still counts as never saved.
        Assert.Equal(path, await Get("package/package-file-path"));
        Assert.Equal("true", await host.Http.GetStringAsync("api/v1/package/check-modified"));
        // Clearing removes the autosave file, after which check-failsafe returns an empty string.
        Assert.Equal("Ок", await Get("package/clear-last-autosave-file"));
        Assert.False(File.Exists(autosave));
        Assert.Equal("", await Get("package/check-failsafe"));
    }

    [Fact]
    public async Task Loads_checks_counts_and_saves_reviews()
    {
        var package = Two();
        await Upload(Write("rev.xsb", package));
        // Upload counts the reviews of the file it opened: none here.
        Assert.Equal(0, (int)JObject.Parse(await host.Http.GetStringAsync("api/v1/package/check-reviews-filled"))["Total"]);
        package.Справки[0].Доходы[0].reviews = new() { Review("уточнить") };
        package.reviews = new() { Review("пакет") };
        // The reviews collected from the package are the income review and the package review. A
        // third review linked to a missing element is added, for 3 in total: 2 load and 1 has a
        // bad link.
        var reviews = Utils.SavePacketToReviews(package);
        reviews.Список.Add(Review("потерянная", "нет-такого"));
        var file = F("rev.review");
        // The review file carries no package, only reviews.
        XsbUtils.SaveZipPackageToFile(file, "1.5", "t", null, reviews);

        Assert.Equal("true", await Post("package/check-reviews-valid?path=" + Uri.EscapeDataString(file)));
        // A package file with no reviews is not a valid review file.
        Assert.Equal("false", await Post("package/check-reviews-valid?path=" + Uri.EscapeDataString(F("rev.xsb"))));
        var loaded = JObject.Parse(await Post("package/upload-reviews?path=" + Uri.EscapeDataString(file)));
        Assert.Equal("уточнить", (string)loaded.SelectToken("Справки[0].Доходы[0].reviews[0].Содержание"));
        var counts = JObject.Parse(await host.Http.GetStringAsync("api/v1/package/check-reviews-filled"));
        Assert.Equal((3, 2, 1), ((int)counts["Total"], (int)counts["Load"], (int)counts["BadLink"]));
        var dialogs = Dialogs();

        // Mode 4 succeeds and asks once for a name; mode 0 reports a nonzero code.
        Assert.Equal(0, (int)Reply(await Post("package/save-reviews?mode=4"))["code"]);
        Assert.NotEqual(0, (int)Reply(await Post("package/save-reviews?mode=0"))["code"]);

        Assert.Equal(1, Dialogs() - dialogs);
        // The file is written where the program records it: with the .xsbr extension added.
        Assert.Equal(2, XsbUtils.LoadReviewsFromFile(file + ".xsbr").Список.Count);
    }
}
