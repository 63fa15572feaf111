using Dapper;
using DrugsManagerAPI;
using DrugsManagerBL.Accessor;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Npgsql;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Text.RegularExpressions;
using Xunit;

namespace DrugsManager.Tests
{
    /// <summary>
    /// One site per test run: Startup creates the log4net repository of the entry assembly once per process.
    /// Test rows use drug codes from 9100000000 and reference codes from 910000 up and supplier codes starting with "t-", removed before each test.
    /// </summary>
    public class SiteFixture : IDisposable
    {
        public WebApplicationFactory<Program> Factory { get; } =
            new WebApplicationFactory<Program>().WithWebHostBuilder(b => b.UseEnvironment("Production"));

        public HttpClient Client() => Factory.CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false });

        public IPostgressAccessor Accessor() =>
            Factory.Services.CreateScope().ServiceProvider.GetRequiredService<IFactoryAccessor>().GetPostgresAccessor();

        public void Exec(string sql, object param = null)
        {
            using var connection = new NpgsqlConnection(Factory.Services.GetRequiredService<IConfiguration>().GetConnectionString("DefaultConnection"));
            connection.Execute(sql, param);
        }

        public void Clean() => Exec(@"DELETE FROM drugs WHERE drug_code >= 9100000000; DELETE FROM trans_table WHERE drugs_ec_code >= 9100000000;
DELETE FROM barfact WHERE drug_code >= 9100000000; DELETE FROM required_assort WHERE drugs_code >= 9100000000;
DELETE FROM man WHERE man_code >= 910000; DELETE FROM country WHERE country_code >= 910000;
DELETE FROM mnn WHERE mnn_code >= 910000; DELETE FROM form WHERE form_code >= 910000;
DELETE FROM cli_drugs WHERE supplier_code LIKE 't-%'; DELETE FROM cli_supplier WHERE supplier_code LIKE 't-%';");

        /// <summary>Drug 9100000001 is fully described, ...02 is not in trans_table, ...03 names a man row that is missing.</summary>
        public void SeedDrugs()
        {
            Clean();
            Exec(@"INSERT INTO man VALUES (910001, 'Производитель');
INSERT INTO country VALUES (910001, 'Россия'); INSERT INTO mnn VALUES (910001, 'Парацетамол'); INSERT INTO form VALUES (910001, 'таблетки');
INSERT INTO drugs (drug_code, drug_name_ec, nds, man_code, country_code, mnn_code, form_code) VALUES
 (9100000001, 'Парацетамол 500мг', '10', 910001, 910001, 910001, 910001),
 (9100000002, 'Не в каталоге', '20', 910001, 910001, 910001, 910001),
 (9100000003, 'Без производителя', '10', 910099, 910001, 910001, 910001);
INSERT INTO trans_table VALUES (9100000001), (9100000001), (9100000003);
INSERT INTO required_assort VALUES (9100000001, '1');
INSERT INTO barfact VALUES (9100000001, '4600000000011'), (9100000001, '4600000000028');");
        }

        /// <summary>The page's text with HTML entities decoded, as a reader sees it.</summary>
        public async Task<string> Get(string url) => WebUtility.HtmlDecode(await Client().GetStringAsync(url));

        public Task<HttpResponseMessage> Post(string url, Dictionary<string, string> form, HttpClient client = null) =>
            (client ?? Client()).PostAsync(url, new FormUrlEncodedContent(form));

        /// <summary>Opens the page that holds the form, then posts the form with that page's antiforgery token and cookie, as a browser does.</summary>
        public async Task<HttpResponseMessage> Submit(string page, string url, Dictionary<string, string> form)
        {
            var client = Client();
            form["__RequestVerificationToken"] = Token(await client.GetStringAsync(page));
            return await Post(url, form, client);
        }

        public static void AssertRedirect(HttpResponseMessage response, string to)
        {
            Assert.Equal(HttpStatusCode.Redirect, response.StatusCode);
            Assert.Equal(to, response.Headers.Location.OriginalString);
        }

        public static string Token(string html) =>
            Regex.Match(html, "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]+)\"").Groups[1].Value;

        public void Dispose() => Factory.Dispose();
    }

    [CollectionDefinition("site")]
    public class SiteCollection : ICollectionFixture<SiteFixture> { }
}
