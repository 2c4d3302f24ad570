/*
 * Tests the printing endpoints against a two-declaration package uploaded to the host: page
 * counts, PNG page images, error replies, and printing a page range to the PDF printer. Each test
 * calls Upload first, because the page calls act on the package last uploaded. The count call
 * takes a declaration index, and the page calls that follow render the declaration chosen by that
 * count. Several tests end by checking that the print lock is free again.
 */
using System.Diagnostics;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;
using Norrivio.Xsb.Model;
using Norrivio.Xsb.Utils;
using NorrivioXsb.Tests;
using Xunit;

namespace dravatro.Tests;

[Collection("host")]
public class PrintingTests(HostFixture host)
{
    /// <summary>A package of two declarations: the full one and the spouse's with income only.</summary>
    private async Task Upload(string passportNumber = "123456")
    {
        // The spouse's title page comes from a second Full() call, not from the package being
        // built.
        var package = TestPackage.Full();
        var title = TestPackage.Full().Справки[0].ТитульныйЛист;
        title.ЗаполняетсяНа = ЗаполняетсяНа.НаСупругаИлиСупругу;
        var spouse = new Справка { МеткаВремени = new DateTime(2024, 5, 6), ТитульныйЛист = title };
        // The spouse's declaration holds a single income entry, so it prints as a title page plus
        // one income page.
        spouse.Доходы.Add(new ДоходПоОсновномуМестуРаботы { ВеличинаДохода = 500m });
        package.Справки.Add(spouse);
        // The passport series and number are set on both declarations. A short number is what
        // triggers the business error below.
        foreach (var declaration in package.Справки)
        {
            declaration.ТитульныйЛист.ЛичныеДанныеЗаявителя.ДокументУдостоверяющийЛичность.Серия = "4510";
            declaration.ТитульныйЛист.ЛичныеДанныеЗаявителя.ДокументУдостоверяющийЛичность.Номер = passportNumber;
        }
        package.ValidatePackageIds();
        var path = Path.Combine(host.Dir, "print.xsb");
        XsbUtils.SaveZipPackageToFile(path, "1.5", "test", package);
        var upload = await host.Http.PostAsync("api/v1/package/upload?path=" + Uri.EscapeDataString(path), null);
        Assert.Equal(HttpStatusCode.OK, upload.StatusCode);
    }

    [Fact]
    public async Task Page_count_selects_a_declaration_whose_pages_come_as_png()
    {
        await Upload();
        // The title page and a page for each of the 13 sections with entries (attachments are not printed).
        Assert.Equal("14", await host.Http.GetStringAsync("api/v1/printing/page/count/0/true"));
        // Pages are numbered from 1, so page 14 is the last page of the first declaration.
        var page = await host.Http.GetAsync("api/v1/printing/page/14/true");
        Assert.Equal("image/png", page.Content.Headers.ContentType?.MediaType);
        // The body starts with the PNG signature bytes.
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, (await page.Content.ReadAsByteArrayAsync())[..4]);

        // The spouse's declaration: title page and income; its page 3 does not exist.
        Assert.Equal("2", await host.Http.GetStringAsync("api/v1/printing/page/count/1/false"));
        Assert.Equal("image/png", (await host.Http.GetAsync("api/v1/printing/page/2/false")).Content.Headers.ContentType?.MediaType);
        // A page past the end gives an empty body, not an error status.
        Assert.Equal("", await host.Http.GetStringAsync("api/v1/printing/page/3/false"));
        // The lock reports "True", as a JSON string, once no page or print work holds it.
        Assert.Equal("\"True\"", await host.Http.GetStringAsync("api/v1/printing/page/semaphore/free"));
    }

    [Fact]
    public async Task Page_count_of_a_declaration_outside_the_package_is_an_error()
    {
        await Upload();
        // The package holds declarations 0 and 1, so index 2 is out of range and gives a 500 with
        // a Russian message.
        var reply = await host.Http.GetAsync("api/v1/printing/page/count/2/true");
        Assert.Equal(HttpStatusCode.InternalServerError, reply.StatusCode);
        Assert.Contains("Некорректный номер справки в пакете", await reply.Content.ReadAsStringAsync());
        // The lock was released: the next request is served.
        Assert.Equal("2", await host.Http.GetStringAsync("api/v1/printing/page/count/1/true"));
    }

    [Fact]
    public async Task A_passport_number_the_codes_cannot_hold_is_a_business_error()
    {
        // Series "4510" with number "12" makes 6 characters, where "4510" with "123456" makes the
        // 10 the message asks for.
        await Upload(passportNumber: "12");
        var reply = await host.Http.GetAsync("api/v1/printing/page/count/0/true");
        Assert.Equal(HttpStatusCode.InternalServerError, reply.StatusCode);
        var error = JObject.Parse(await reply.Content.ReadAsStringAsync());
        // A business error is returned as JSON with an errorType and a messages array.
        Assert.Equal("businessException", (string)error["errorType"]);
        Assert.Contains("10 символов", (string)error["messages"][0]);
    }

    [Fact]
    public async Task Printing_a_page_range_to_the_default_printer_writes_a_pdf_of_those_pages()
    {
        var printers = JObject.Parse(await host.Http.GetStringAsync("api/v1/printing/printers"));
        Assert.Equal("PDF", (string)printers["defaultPrinter"]);
        Assert.Contains("PDF", printers["listOfPrinters"].Select(p => (string)p["value"]));

        await Upload();
        // The count call selects declaration 0, so the page range below refers to its pages.
        Assert.Equal("14", await host.Http.GetStringAsync("api/v1/printing/page/count/0/false"));
        // The folder stubs/printer.sh gave the PDF printer.
        var outDir = File.ReadLines("/etc/cups/cups-pdf.conf").First(l => l.StartsWith("Out "))[4..].Trim();
        // The PDFs already present are remembered, so only the file this job writes is inspected.
        var before = Directory.GetFiles(outDir, "*.pdf").ToHashSet();
        // Pages 2 to 4 inclusive make the 3 pages checked below.
        var body = new JObject { ["printAllDeclarations"] = false, ["printerName"] = (string)printers["defaultPrinter"], ["printAddress"] = false, ["printRange"] = true, ["fromPage"] = 2, ["toPage"] = 4 };
        var reply = await host.Http.PostAsync("api/v1/printing/print", new StringContent(body.ToString(), Encoding.UTF8, "application/json"));
        Assert.Equal(HttpStatusCode.OK, reply.StatusCode);

        // CUPS writes the PDF a moment after the job is sent: wait until pdfinfo reads it whole.
        string pages = null;
        // Up to 300 tries 100 ms apart, about 30 seconds. A file that pdfinfo cannot yet read
        // yields no "Pages:" line, so the loop keeps trying.
        for (var i = 0; i < 300 && pages == null; i++, await Task.Delay(100))
            foreach (var pdf in Directory.GetFiles(outDir, "*.pdf").Except(before))
            {
                var info = Process.Start(new ProcessStartInfo("pdfinfo", [pdf]) { RedirectStandardOutput = true, RedirectStandardError = true })!;
                pages ??= info.StandardOutput.ReadToEnd().Split('\n').FirstOrDefault(l => l.StartsWith("Pages:"));
                info.WaitForExit();
            }
        Assert.NotNull(pages);
        // [6..] drops the "Pages:" prefix before the count is compared.
        Assert.Equal("3", pages[6..].Trim());
        Assert.Equal("\"True\"", await host.Http.GetStringAsync("api/v1/printing/page/semaphore/free"));
    }
}
