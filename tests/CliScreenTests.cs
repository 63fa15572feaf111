/*
 * Drives the screens that list, add, edit, delete and import supplier drugs (cli_drugs) and
 * suppliers (cli_supplier). It checks the HTML through SiteFixture.Get and the stored rows through
 * a fresh accessor. Every post that changes data goes through Submit, or adds the token by hand,
 * because these actions require the antiforgery token from a page of the site. Each successful
 * write ends in a redirect back to its list.
 */
using DrugsManagerBL.Data;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace DrugsManager.Tests
{
    [Collection("site")]
    public class CliScreenTests
    {
        private readonly SiteFixture site;
        public CliScreenTests(SiteFixture site) { this.site = site; }

        [Fact]
        public async Task CliDrugsListsRowsWithEditAndDeleteLinks()
        {
            site.Clean();
            site.Accessor().AddCliDrugsDto(new CliDrugsDto { drugs_supplier_code = "A1", drugs_name = "Аспирин", supplier_code = "t-1" });
            var page = await site.Get("/Drug/CliDrugs");
            Assert.Contains("<td>Аспирин</td>", page);
            // Each row's delete is a form posting to the action with both key parts in the query.
            Assert.Contains("action=\"/Drug/DeleteCliDrugs?supplier_code=t-1&drug_supplier_code=A1\"", page);
            Assert.Contains("type=\"file\" name=\"fileData\"", page);
        }

        [Fact]
        public async Task AddCliDrugsStoresTheRowAndReturnsToTheList()
        {
            site.Clean();
            // The token comes from the code edit page, and the post goes to AddCliDrugs, which
            // stores the posted fields under supplier t-1.
            var response = await site.Submit("/Drug/EditCliDrugsCode", "/Drug/AddCliDrugs", new Dictionary<string, string>
            {
                ["drugs_supplier_code"] = "A2", ["drugs_name"] = "Цитрамон", ["man_name"] = "Уфавита", ["bar_fact"] = "46001", ["supplier_code"] = "t-1"
            });
            SiteFixture.AssertRedirect(response, "/Drug/CliDrugs");
            var row = site.Accessor().GetCliDrugDto("A2", "t-1");
            Assert.Equal(("Цитрамон", "Уфавита", "46001"), (row.drugs_name, row.man_name, row.bar_fact));
        }

        [Fact]
        public async Task EditFormsAreFilledFromTheQuery()
        {
            // No row needs to exist: the edit pages fill their inputs from the query string alone,
            // which is why this test neither cleans nor seeds.
            var query = "?drugs_supplier_code=A3&drugs_name=Но-шпа&man_name=Санофи&bar_fact=46002&supplier_code=t-1";
            var locked = await site.Get("/Drug/EditCliDrugs" + query);
            // EditCliDrugs shows the drug code as readonly, while EditCliDrugsCode leaves the same
            // input editable.
            Assert.Contains("name=\"drugs_supplier_code\" value=\"A3\" readonly=\"readonly\"", locked);
            Assert.Contains("name=\"drugs_name\" value=\"Но-шпа\"", locked);
            Assert.Contains("name=\"drugs_supplier_code\" value=\"A3\" />", await site.Get("/Drug/EditCliDrugsCode" + query));
            var supplier = await site.Get("/Drug/EditCliSupplier?supplier_code=t-s&supplier=Протек&supplier_code_ec=7&comment=к");
            Assert.Contains("name=\"supplier_code_ec\" value=\"7\"", supplier);
        }

        [Fact]
        public async Task DeleteCliDrugsRemovesTheNamedRow()
        {
            site.Clean();
            site.Accessor().AddCliDrugsDto(new CliDrugsDto { drugs_supplier_code = "A4", supplier_code = "t-1" });
            var url = "/Drug/DeleteCliDrugs?supplier_code=t-1&drug_supplier_code=A4";
            // A link or a form on another site reaches the action without the page's token: the row stays.
            await site.Client().GetAsync(url);
            // A plain POST with no token and no antiforgery cookie is refused just like the GET,
            // so the row survives both.
            await site.Post(url, new Dictionary<string, string>());
            Assert.NotNull(site.Accessor().GetCliDrugDto("A4", "t-1"));

            // Only the post carrying the list page's token, sent by the same client that loaded
            // it, removes the row and redirects back to the list.
            SiteFixture.AssertRedirect(await site.Submit("/Drug/CliDrugs", url, new Dictionary<string, string>()), "/Drug/CliDrugs");
            Assert.Null(site.Accessor().GetCliDrugDto("A4", "t-1"));
        }

        [Fact]
        public async Task FileToCliDrugsStoresFullLinesAndPassesOverShortOnes()
        {
            site.Clean();
            // Lines are split on tabs. The first and third carry five fields each (code, name,
            // man, barcode and supplier), while the two-field line is skipped without failing the
            // import.
            var file = new ByteArrayContent(Encoding.UTF8.GetBytes("F1\tАнальгин\tФармстандарт\t46003\tt-f\nкороткая\tстрока\nF2\tЦитрамон\tУфавита\t46004\tt-f\n"));
            var client = site.Client();
            // The token from the list page and the same client's cookie go with the multipart
            // form, just as Submit does for url-encoded posts.
            var token = new StringContent(SiteFixture.Token(await client.GetStringAsync("/Drug/CliDrugs")));
            var form = new MultipartFormDataContent { { file, "fileData", "goods.txt" }, { token, "__RequestVerificationToken" } };
            SiteFixture.AssertRedirect(await client.PostAsync("/Drug/FileToCliDrugs", form), "/Drug/CliDrugs");
            var rows = site.Accessor().GetCliDrugsDto().Where(d => d.supplier_code == "t-f").Select(d => d.drugs_name).OrderBy(n => n);
            Assert.Equal(new[] { "Анальгин", "Цитрамон" }, rows);
        }

        [Fact]
        public async Task CliSupplierListsSuppliers()
        {
            site.Clean();
            site.Accessor().AddCliSupplierDto(new CliSupplierDto { supplier_code = "t-s", supplier = "Протек", supplier_code_ec = 7 });
            var page = await site.Get("/Drug/CliSupplier");
            Assert.Contains("<td>Протек</td>", page);
            // Suppliers are deleted by supplier_code alone.
            Assert.Contains("action=\"/Drug/DeleteCliSupplier?supplier_code=t-s\"", page);
        }

        [Fact]
        public async Task AddAndDeleteCliSupplierChangeTheTable()
        {
            site.Clean();
            // The posted supplier_code_ec is the text "42", and it is read back from the table as
            // the number 42.
            SiteFixture.AssertRedirect(await site.Submit("/Drug/EditCliSupplier", "/Drug/AddCliSupplier", new Dictionary<string, string>
            {
                ["supplier_code"] = "t-s", ["supplier"] = "Катрен", ["supplier_code_ec"] = "42", ["comment"] = "основной"
            }), "/Drug/CliSupplier");
            var row = site.Accessor().GetCliSupplierDto("t-s");
            Assert.Equal(("Катрен", 42, "основной"), (row.supplier, row.supplier_code_ec, row.comment));

            SiteFixture.AssertRedirect(await site.Submit("/Drug/CliSupplier", "/Drug/DeleteCliSupplier?supplier_code=t-s", new Dictionary<string, string>()), "/Drug/CliSupplier");
            Assert.Null(site.Accessor().GetCliSupplierDto("t-s"));
        }
    }
}
