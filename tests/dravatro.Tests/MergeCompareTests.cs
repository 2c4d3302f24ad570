/*
 * Drives the program's endpoints for merging, swapping applicant and spouse, importing an
 * envelope, comparing two years and analysing a package, all through the shared host. Save writes
 * a variant of TestPackage.Full() into the host folder, and Upload makes a file the program's
 * current package. Later calls work on that upload, so each test uploads before it asks. Member
 * and Passport build extra declarations, and YearPair makes a 2023 package and its 2022 twin for
 * the compare endpoints. Replies are checked by role, name and exact remark text.
 */
using System.Text;
using Newtonsoft.Json.Linq;
using Norrivio.Xsb.Model;
using Norrivio.Xsb.Utils;
using NorrivioXsb.Tests;
using Xunit;

namespace dravatro.Tests;

/// <summary>Merge, swap applicant and spouse, import an envelope, compare and analyse.</summary>
[Collection("host")]
public class MergeCompareTests(HostFixture host)
{
    /// <summary>
    /// Builds a declaration for the given role over 2023, with only an identity document in
    /// ЛичныеДанные. The rest stays as a new Справка has it.
    /// </summary>
    static Справка Member(ЗаполняетсяНа role, Документ document)
    {
        var s = new Справка();
        s.ТитульныйЛист.ЗаполняетсяНа = role;
        s.ТитульныйЛист.ОтчетныйПериодНачало = new DateTime(2023, 1, 1);
        s.ТитульныйЛист.ОтчетныйПериодКонец = new DateTime(2023, 12, 31);
        s.ТитульныйЛист.ЛичныеДанные = new ЛичныеДанные { ДокументУдостоверяющийЛичность = document };
        return s;
    }

    /// <summary>
    /// Only the Тип text, the names, the sex and a birth date of 1 January 1972 are set.
    /// </summary>
    static Паспорт Passport(string surname, string name, Пол sex) => new() { Тип = "Паспорт", Фамилия = surname, Имя = name, ДатаРождения = new DateTime(1972, 1, 1), Пол = sex };

    /// <summary>Writes TestPackage.Full() (applicant Иванов Иван Иванович, male), changed by edit, as a package file.</summary>
    string Save(string name, Action<Пакет> edit = null)
    {
        var package = TestPackage.Full();
        package.Справки[0].ТитульныйЛист.ЛичныеДанные = null;
        edit?.Invoke(package);
        package.ValidatePackageIds();
        var path = Path.Combine(host.Dir, name);
        // Every file is saved as version 1.5 by "test", the same as the fixture's input file.
        XsbUtils.SaveZipPackageToFile(path, "1.5", "test", package);
        return path;
    }

    async Task<string> Post(string url, string json = null)
    {
        // A failed status fails the test at once, with the URL and status in the message. The body
        // is returned as raw text.
        var reply = await host.Http.PostAsync(url, json == null ? null : new StringContent(json, Encoding.UTF8, "application/json"));
        Assert.True(reply.IsSuccessStatusCode, url + " " + reply.StatusCode);
        return await reply.Content.ReadAsStringAsync();
    }

    /// <summary>
    /// The path is escaped into the query, so Cyrillic letters and '+' reach the program intact.
    /// </summary>
    Task Upload(string path) => Post("api/v1/package/upload?path=" + Uri.EscapeDataString(path));

    /// <summary>
    /// Reads the ФИО that the reply gives for a declaration's identity document.
    /// </summary>
    static string Fio(JToken spravka) => (string)spravka.SelectToken("ТитульныйЛист.ЛичныеДанные.ДокументУдостоверяющийЛичность.ФИО");

    [Fact]
    public async Task Union_takes_the_donor_spouse_and_child_and_declines_its_applicant_and_a_second_spouse()
    {
        // The recipient is the plain test package. The donor has the same applicant plus two
        // spouses and a son.
        await Upload(Save("recipient.xsb"));
        var donor = Save("donor.xsb", p =>
        {
            p.Справки.Add(Member(ЗаполняетсяНа.НаСупругаИлиСупругу, Passport("Иванова", "Мария", Пол.Женский)));
            p.Справки.Add(Member(ЗаполняетсяНа.НаСупругаИлиСупругу, Passport("Петрова", "Анна", Пол.Женский)));
            p.Справки.Add(Member(ЗаполняетсяНа.НаНесовершеннолетнегоРебенка, Passport("Иванов", "Петр", Пол.Мужской)));
        });

        // Merges the donor file into the uploaded package. For each donor declaration, in order,
        // the reply reports whether it moved, its role, its name and why it was declined.
        var reply = JObject.Parse(await Post("api/v1/package/union-package?path=" + Uri.EscapeDataString(donor)));

        Assert.Equal(0, (int)reply["code"]);
        // Each line holds the transferred flag, role, name and decline reason; the second spouse,
        // for example, gives "False супруга Петрова Анна Супруг/супруга уже добавлены из
        // пакета-донора.".
        var stats = reply["response"]["statisticsList"].Select(s => $"{s["transferred"]} {s["role"]} {s["fio"]} {s["declineReason"]}").ToArray();
        Assert.Equal(new[]
        {
            "False заявитель Иванов Иван Иванович Справка заявителя не подлежит переносу.",
            "True супруга Иванова Мария ",
            "False супруга Петрова Анна Супруг/супруга уже добавлены из пакета-донора.",
            "True сын Иванов Петр ",
        }, stats);
        var persons = reply["response"]["package"]["Справки"];
        // Only the spouse and the son join the recipient's applicant, so the declined Петрова is
        // absent.
        Assert.Equal(new[] { "Иванов Иван Иванович", "Иванова Мария", "Иванов Петр" }, persons.Select(Fio));
        // The moved declarations are linked to the recipient applicant.
        Assert.Equal("Иванов", (string)persons[2].SelectToken("ТитульныйЛист.ЛичныеДанныеЗаявителя.ДокументУдостоверяющийЛичность.Фамилия"));
    }

    [Fact]
    public async Task Change_applicant_swaps_the_applicant_and_the_spouse()
    {
        await Upload(Save("couple.xsb", p => p.Справки.Add(Member(ЗаполняетсяНа.НаСупругаИлиСупругу, Passport("Иванова", "Мария", Пол.Женский)))));
        // The reply is a JSON string that itself holds a JSON object, so it is parsed twice.
        var available = JObject.Parse((string)JToken.Parse(await host.Http.GetStringAsync("api/v1/package/change-applicant-available")));
        Assert.True((bool)available["response"]);

        // change-applicant answers with the whole package after the swap.
        var package = JObject.Parse(await Post("api/v1/package/change-applicant"));

        var persons = package["Справки"];
        Assert.Equal(new[] { "Иванова Мария", "Иванов Иван Иванович" }, persons.Select(Fio));
        // The roles swap along with the order: Мария becomes НаСебя and Иванов becomes
        // НаСупругаИлиСупругу, and her document type turns into ПаспортЗаявителя.
        Assert.Equal(new[] { (int)ЗаполняетсяНа.НаСебя, (int)ЗаполняетсяНа.НаСупругаИлиСупругу }, persons.Select(s => (int)s.SelectToken("ТитульныйЛист.ЗаполняетсяНа")));
        Assert.Equal("ПаспортЗаявителя", (string)persons[0].SelectToken("ТитульныйЛист.ЛичныеДанные.ДокументУдостоверяющийЛичность.Тип"));
    }

    /// <summary>
    /// With no spouse declaration the check fails with code 2. With a spouse who holds a foreign
    /// document instead of a passport, it fails with code 3.
    /// </summary>
    [Theory]
    [InlineData(false, 2, "для супруги заявителя не создана справка.")]
    [InlineData(true, 3, "для супруги заявителя не указан паспорт гражданина РФ.")]
    public async Task Change_applicant_is_refused_without_a_spouse_or_without_her_passport(bool spouse, int code, string message)
    {
        await Upload(Save("nospouse.xsb", p =>
        {
            if (spouse) p.Справки.Add(Member(ЗаполняетсяНа.НаСупругаИлиСупругу, new ИностранныйДокумент { Тип = "Ин", Фамилия = "Смит", Имя = "Анна", Пол = Пол.Женский }));
        }));

        var available = JObject.Parse((string)JToken.Parse(await host.Http.GetStringAsync("api/v1/package/change-applicant-available")));

        Assert.False((bool)available["response"]);
        Assert.Equal(code, (int)available["code"]);
        Assert.Equal(message, (string)available["message"]);
    }

    [Fact]
    public async Task Import_reads_every_section_of_an_envelope()
    {
        // A '+' in the name survives the path decoding.
        var path = Path.Combine(host.Dir, "конверт+1.xml");
        File.Copy(Path.Combine(HostFixture.Root, "tests", "data", "envelope.xml"), path, true);

        // The file goes through import with type=1. The reply is checked for one value from each
        // section: two incomes, the vehicle year, the town, an account balance, digital currency,
        // an obligation and a gift.
        var envelope = JObject.Parse(await Post("api/v1/package/import?type=1&path=" + Uri.EscapeDataString(path)));

        Assert.Equal(new[] { "Продажа ценных бумаг", "Продажа ТС" }, envelope["Доходы"].Select(i => (string)i["ВидДохода"]));
        Assert.Equal(2015, (int)envelope.SelectToken("Доходы[1].ТранспортноеСредство.ГодВыпуска"));
        Assert.Equal("Химки", (string)envelope.SelectToken("Недвижимость[0].АдресМестонахождения.Город"));
        Assert.Equal(12345.67m, (decimal)envelope.SelectToken("БанковскиеСчета[0].ОстатокНаСчете"));
        Assert.Equal(0.5m, (decimal)envelope.SelectToken("ЦифроваяВалюта[0].ОбщееКоличество"));
        Assert.Equal(500000m, (decimal)envelope.SelectToken("СрочныеОбязательства[0].СуммаОбязательства"));
        Assert.Equal("Иванов Иван Иванович", (string)envelope.SelectToken("Подарки[0].Приобретатель"));
    }

    /// <summary>The same declaration a year earlier: Иванов's income of 5000 and his accounts repeat.</summary>
    (string current, string previous) YearPair(Action<Пакет> editPrevious = null)
    {
        // Both years get a first income of exactly 5000, the value the repeated-income remark
        // compares.
        void Income(Пакет p) => p.Справки[0].Доходы[0].ВеличинаДохода = 5000m;
        return (Save("cur.xsb", Income), Save("prev.xsb", p =>
        {
            Income(p);
            // The previous package moves the reporting period to 2022, and editPrevious can then
            // change it further.
            p.Справки[0].ТитульныйЛист.ОтчетныйПериодНачало = new DateTime(2022, 1, 1);
            p.Справки[0].ТитульныйЛист.ОтчетныйПериодКонец = new DateTime(2022, 12, 31);
            editPrevious?.Invoke(p);
        }));
    }

    /// <summary>
    /// Collects every data item anywhere in the reply as "rule text" and drops duplicates. A remark
    /// with an empty rule therefore starts with a space.
    /// </summary>
    static string[] Remarks(string json) => JToken.Parse(json).SelectTokens("$..data[*]").Select(d => $"{d["rule"]} {d["text"]}").Distinct().ToArray();

    [Fact]
    public async Task Compare_with_the_previous_year_gives_the_logical_control_remarks()
    {
        // The 2022 package lacks the second income, so the compare must show that income with no
        // partner.
        var (current, previous) = YearPair(p => p.Справки[0].Доходы.RemoveAt(1));
        // spravka1index and spravka2index pick a declaration in each file; here both pick the
        // first one.
        var body = $"{{\"packet1path\":\"{current}\",\"spravka1index\":0,\"packet2path\":\"{previous}\",\"spravka2index\":0}}";

        var cmp = JObject.Parse(await Post("api/v1/compare/spravka-cmp", body));
        var incomes = cmp["ComparedSections"][0]["ComparedPairs"];
        // The income section gives five pairs. Exactly one is unequal with a null SecondItem: the
        // income removed from 2022.
        Assert.Equal(5, incomes.Count());
        Assert.Single(incomes, p => !(bool)p["Equality"] && p["SecondItem"].Type == JTokenType.Null);
        // UI-internal properties are stripped, as from every other package reply.
        Assert.Empty(cmp.SelectTokens("$..ТипДохода"));

        // The persons compare needs the current package uploaded and the other one loaded
        // separately through load-package-persons; index1 and index2 then pick a declaration in
        // each.
        await Upload(current);
        await Post("api/v1/compare/load-package-persons", $"{{\"path\":\"{previous}\"}}");
        var persons = await host.Http.GetStringAsync("api/v1/compare/load-compared-persons?index1=0&index2=0");

        // Two persons come back, one declaration from each package.
        Assert.Equal(2, JArray.Parse(persons).Count);
        Assert.Equal(new[]
        {
            " заявитель Иванов Иван Иванович: доход по основному месту работы за 2023 год (5000 руб.) в точности совпадает с доходом за 2022 год (5000 руб.). Проверьте, что указаны сведения за 2023 год.",
            "4.0.1. заявитель Иванов Иван Иванович: общая сумма остатков на счетах (без учета ссудных счетов) в справке за 2023 год совпадает с суммой в справке за 2022 год. Проверьте, что остатки указаны по состоянию на отчетную дату (01.01.2024).",
        }, Remarks(persons).Order());

        // A declaration without an identity document is compared too, the document shown as missing.
        var (_, noDocument) = YearPair(p => p.Справки[0].ТитульныйЛист.ЛичныеДанныеЗаявителя.ДокументУдостоверяющийЛичность = null);
        // The compare package is replaced by the one without a document, while the uploaded
        // current package stays.
        await Post("api/v1/compare/load-package-persons", $"{{\"path\":\"{noDocument}\"}}");
        persons = await host.Http.GetStringAsync("api/v1/compare/load-compared-persons?index1=0&index2=0");
        // The document row shows "Паспорт" for the current declaration and an empty value for the
        // one without a document.
        Assert.Equal(new[] { "Паспорт", "" }, JArray.Parse(persons).Select(p => (string)p["ТитульныйЛистCollection"].First(t => (string)t["name"] == "Документ удостоверяющий личность")["value"]));
    }

    [Fact]
    public async Task Compare_refuses_a_missing_declaration_and_a_disposed_package()
    {
        var (current, previous) = YearPair();
        await Upload(current);
        await Post("api/v1/compare/load-package-persons", $"{{\"path\":\"{previous}\"}}");

        // index2=1 points past the only declaration of the compare package. The answer is status
        // 406 with a message that names the index.
        var reply = await host.Http.GetAsync("api/v1/compare/load-compared-persons?index1=0&index2=1");
        Assert.Equal(406, (int)reply.StatusCode);
        Assert.Equal("В сравниваемом пакете нет справки с индексом index2=1", await reply.Content.ReadAsStringAsync());

        // Once the compare package is disposed, the same request is refused with the message that
        // no compare package is loaded.
        await Post("api/v1/compare/dispose-compare-package");
        reply = await host.Http.GetAsync("api/v1/compare/load-compared-persons?index1=0&index2=0");
        Assert.Equal("Не загружен пакет для сравнения", await reply.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task Analyse_reports_income_and_a_bank_credit_without_any_account()
    {
        await Upload(Save("noaccounts.xsb", p =>
        {
            // With no accounts and the first obligation turned into a bank credit, analyse must
            // give exactly two remarks: one for income without an account and one for a credit
            // without an account.
            p.Справки[0].Счета.Clear();
            p.Справки[0].СрочныеОбязательства[0].ВидОбязательства = "Кредит";
            // A second bank credit gives the same single remark.
            p.Справки[0].СрочныеОбязательства.Add(new СрочноеОбязательство { ВидОбязательства = "Кредит", ТипВторойСтороныОбязательства = "ЮрЛицо", ЮрЛицо = "Банк", СуммаОбязательства = 200m });
        }));

        // analyse-package works on the uploaded package, and its reply holds the data items that
        // Remarks reads.
        var persons = await host.Http.GetStringAsync("api/v1/compare/analyse-package");

        Assert.Equal(new[]
        {
            "4.0.2. заявитель Иванов Иван Иванович: за 2023 год указан доход по основному месту работы или от педагогической и научной деятельности, однако не указан ни один счет в банке. Проверьте, на какой счет поступал доход (раздел 4).",
            "6.2.3.1. заявитель Иванов Иван Иванович: в справке за 2023 год указан кредит, полученный в банке, однако не указан ни один счет в банке (раздел 4). Проверьте сведения о счете, на который поступили кредитные средства.",
        }, Remarks(persons).Order());

        // A check that fails, here on two declarations filed for oneself, is reported, not dropped.
        await Upload(Save("twoself.xsb", p => p.Справки.Add(Member(ЗаполняетсяНа.НаСебя, Passport("Петров", "Петр", Пол.Мужской)))));
        // The failing check comes back as status 500 with a text that starts with "Ошибка анализа
        // пакета".
        var failed = await host.Http.GetAsync("api/v1/compare/analyse-package");
        Assert.Equal(500, (int)failed.StatusCode);
        Assert.StartsWith("Ошибка анализа пакета", await failed.Content.ReadAsStringAsync());
    }
}
