/*
 * Requests the rendered home and catalogue pages from the in-process site and checks their decoded
 * HTML, status codes and redirects. Drug pages rely on SeedDrugs for the codes, names and barcodes
 * they show. The form post goes through Submit so it carries the antiforgery token.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Xunit;

namespace DrugsManager.Tests
{
    [Collection("site")]
    public class CatalogueScreenTests
    {
        private readonly SiteFixture site;
        public CatalogueScreenTests(SiteFixture site) { this.site = site; }

        [Fact]
        public async Task HomePageShowsItsTextInTheLayout()
        {
            var page = await site.Get("/");
            Assert.Contains("<title>БФД</title>", page);
            Assert.Contains("Добро пожаловать в <strong>БФД</strong>", page);
            Assert.Contains("href=\"/Drug/CliSupplier\"", page);
        }

        [Fact]
        public async Task UnhandledErrorShowsTheErrorPageWithRequestId()
        {
            // A bare GET of DrugsToFile ends in an unhandled error. Because the fixture runs the
            // site as Production, the response is the 500 error page showing a request id.
            var response = await site.Client().GetAsync("/Drug/DrugsToFile");
            var page = WebUtility.HtmlDecode(await response.Content.ReadAsStringAsync());
            Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
            Assert.Contains("Идентификатор запроса: <code>", page);
        }

        [Fact]
        public async Task HomeFormPostRedirectsToIndex()
        {
            // The form page and the target URL are the same, so the token read from the edit page
            // matches the cookie sent with the post.
            SiteFixture.AssertRedirect(await site.Submit("/Home/Edit?id=3", "/Home/Edit?id=3", new Dictionary<string, string>()), "/");
        }

        [Fact]
        public async Task DrugsListShowsCatalogueDrugsWithLinksToTheirCards()
        {
            site.SeedDrugs();
            var page = await site.Get("/Drug/Drugs");
            Assert.Contains("<td>Парацетамол 500мг</td>", page);
            Assert.Contains("href=\"/Drug/DrugDetails?drugId=9100000001\"", page);
            // Drug 9100000002 is not in trans_table, so its name must not be listed.
            Assert.DoesNotContain("Не в каталоге", page);
            // The list page carries an empty hidden rows field, the same field name DrugsToFile
            // reads below.
            Assert.Contains("<input type=\"hidden\" name=\"rows\" />", page);
        }

        [Fact]
        public async Task DrugCardShowsBarcodesOrSaysNotFound()
        {
            site.SeedDrugs();
            var card = await site.Get("/Drug/DrugDetails?drugId=9100000001");
            Assert.Contains("<h2>Парацетамол 500мг</h2>", card);
            Assert.Contains("<li>4600000000011</li>", card);
            Assert.Contains("<li>4600000000028</li>", card);
            Assert.Contains("Препарат не найден", await site.Get("/Drug/DrugDetails?drugId=9100000009"));
        }

        [Fact]
        public async Task DrugsToFileSendsTheCheckedDrugsAsCsv()
        {
            site.SeedDrugs();
            // The rows value holds tab-separated entries of code and name. The entry with a
            // non-numeric code is passed over, and each listed code is exported from the
            // catalogue.
            var response = await site.Post("/Drug/DrugsToFile", new Dictionary<string, string>
            {
                ["rows"] = "9100000003,Без производителя\tкод,текст\t9100000001,Парацетамол 500мг"
            });
            Assert.Equal("text/csv", response.Content.Headers.ContentType.MediaType);
            Assert.Equal("attachment", response.Content.Headers.ContentDisposition.DispositionType);
            // The body begins with a byte order mark and its line order is not fixed, so the mark
            // is trimmed and the lines are sorted before comparing. The missing man row leaves the
            // third field of 9100000003 empty.
            var lines = (await response.Content.ReadAsStringAsync()).TrimStart('\uFEFF').Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(new[] {
                "9100000001;Парацетамол 500мг;Производитель;Россия;Парацетамол;;10;таблетки",
                "9100000003;Без производителя;;Россия;Парацетамол;;10;таблетки" }, lines.OrderBy(line => line));
        }
    }
}
