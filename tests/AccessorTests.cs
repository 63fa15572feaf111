/*
 * Tests the Postgres accessor directly against the shared site's database. Each test seeds or
 * cleans its own rows through SiteFixture and takes a fresh accessor from a new service scope. It
 * then checks what the catalogue readers return, and how the cli_drugs and cli_supplier writers
 * replace, delete and save rows. Drug codes from 9100000000 up and supplier codes starting with
 * "t-" keep these rows apart from any others, so the queries filter on them.
 */
using DrugsManagerBL.Data;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace DrugsManager.Tests
{
    /// <summary>
    /// Joining the "site" collection gives every class in it the same SiteFixture and keeps their
    /// tests from running at the same time. This matters because all of them clear and reseed the
    /// same tables.
    /// </summary>
    [Collection("site")]
    public class AccessorTests
    {
        private readonly SiteFixture site;
        public AccessorTests(SiteFixture site) { this.site = site; }

        [Fact]
        public void CatalogueListsTransTableDrugsOnceWithReferenceNames()
        {
            site.SeedDrugs();
            var accessor = site.Accessor();
            // Only rows from 9100000000 up belong to the seed. Drug 9100000001 appears twice in
            // trans_table yet must come back once, and 9100000002, absent from trans_table, must
            // not come back at all.
            var ours = accessor.GetDrugsInfo().Where(d => d.Drug_code >= 9100000000).OrderBy(d => d.Drug_code).ToList();

            Assert.Equal(new long[] { 9100000001, 9100000003 }, ours.Select(d => d.Drug_code));
            var full = ours[0];
            Assert.Equal(("Парацетамол 500мг", "Производитель", "Россия", "Парацетамол", "таблетки", "10", "1"),
                (full.Drug_name, full.Man, full.Country, full.Mnn, full.Form, full.Nds, full.Ob_assort));
            // Drug 9100000003 points at man code 910099, which has no row, and it has no
            // required_assort row. Both names therefore read as null instead of the drug being
            // dropped.
            Assert.Null(ours[1].Man);
            Assert.Null(ours[1].Ob_assort);

            Assert.Equal("Парацетамол 500мг", accessor.GetOneDrugsInfo(9100000001).Drug_name);
            // The single-drug lookup answers null both for a drug outside trans_table and for a
            // code that does not exist.
            Assert.Null(accessor.GetOneDrugsInfo(9100000002));
            Assert.Null(accessor.GetOneDrugsInfo(9100000009));
        }

        [Fact]
        public void BarcodesAreListedPerDrugAndInAll()
        {
            site.SeedDrugs();
            var accessor = site.Accessor();
            Assert.Equal(new[] { "4600000000011", "4600000000028" }, accessor.GetBarFactDto(9100000001).Select(b => b.Barcodefull).OrderBy(b => b));
            Assert.Empty(accessor.GetBarFactDto(9100000003));
            // Without an argument the call lists barcodes for every drug, so the two seeded ones
            // show up among them.
            Assert.Equal(2, accessor.GetBarFactDto().Count(b => b.Drug_code == 9100000001));
        }

        [Fact]
        public void CliDrugsAreReplacedByKeyDeletedAndSavedFromList()
        {
            site.Clean();
            var accessor = site.Accessor();
            accessor.AddCliDrugsDto(new CliDrugsDto { drugs_supplier_code = "A1", drugs_name = "Старое", supplier_code = "t-1" });
            // The second add reuses the key (A1, t-1), so it replaces the first row. The date_edit
            // passed in is not kept: the store writes its own, which is why "2000" must be absent.
            accessor.AddCliDrugsDto(new CliDrugsDto { drugs_supplier_code = "A1", drugs_name = "Новое", supplier_code = "t-1", date_edit = "2000-01-01" });
            var rows = accessor.GetCliDrugsDto().Where(d => d.supplier_code == "t-1").ToList();
            Assert.Equal("Новое", Assert.Single(rows).drugs_name);
            Assert.False(string.IsNullOrEmpty(rows[0].date_edit));
            Assert.DoesNotContain("2000", rows[0].date_edit);

            accessor.DeleteCliDrugsDto("A1", "t-1");
            Assert.Null(accessor.GetCliDrugDto("A1", "t-1"));

            accessor.SaveToCliDrugs(new List<CliDrugsDto> {
                new CliDrugsDto { drugs_supplier_code = "B1", drugs_name = "Первое", supplier_code = "t-2" },
                new CliDrugsDto { drugs_supplier_code = "B2", drugs_name = "Другое", supplier_code = "t-2" },
                new CliDrugsDto { drugs_supplier_code = "B1", drugs_name = "Последнее", supplier_code = "t-2" } });
            // Saving an empty list removes nothing, so the two t-2 rows from the previous save
            // remain. Within that earlier list the later B1 row wins over the first one.
            accessor.SaveToCliDrugs(new List<CliDrugsDto>());
            Assert.Equal(2, accessor.GetCliDrugsDto().Count(d => d.supplier_code == "t-2"));
            Assert.Equal("Последнее", accessor.GetCliDrugDto("B1", "t-2").drugs_name);
        }

        [Fact]
        public void CliSuppliersAreReplacedByKeyAndDeleted()
        {
            site.Clean();
            var accessor = site.Accessor();
            accessor.AddCliSupplierDto(new CliSupplierDto { supplier_code = "t-s", supplier = "Старый", supplier_code_ec = 1 });
            // The same key t-s again means every field comes from the second add, and date_edit is
            // filled by the store.
            accessor.AddCliSupplierDto(new CliSupplierDto { supplier_code = "t-s", supplier = "Новый", supplier_code_ec = 42, comment = "к" });
            var row = Assert.Single(accessor.GetCliSupplierDto(), s => s.supplier_code == "t-s");
            Assert.Equal(("Новый", 42, "к"), (row.supplier, row.supplier_code_ec, row.comment));
            Assert.False(string.IsNullOrEmpty(row.date_edit));

            accessor.DeleteCliSupplierDto("t-s");
            Assert.Null(accessor.GetCliSupplierDto("t-s"));
        }
    }
}
