/*
 * Serves the web pages for a drug catalogue, for products linked to suppliers (the CliDrugs
 * actions) and for supplier records. Every action that touches data asks the injected factory for
 * a Postgres accessor and works only through it. Read actions put a page title and a list into a
 * view model and render a view. Write actions accept antiforgery-checked POSTs, pass a DTO or keys
 * to the accessor, and redirect to the matching list action, so refreshing the page does not
 * resend the form. DrugsToFile and FileToCliDrugs convert between delimited text and accessor
 * data, one as a download and one as an upload.
 */
using DrugsManagerAPI.Models;
using DrugsManagerBL.Accessor;
using DrugsManagerBL.Data;
using ItAptDirectCommon.Logging;
using log4net;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Web;

namespace DrugsManagerAPI.Controllers
{
    public class DrugController : Controller
    {
        /// <summary>
        /// Logger named after this controller, obtained once in the constructor.
        /// </summary>
        private ILog _logger;
        /// <summary>
        /// Startup registers this as scoped, so each request gets its own factory, and each action
        /// asks it for its own Postgres accessor.
        /// </summary>
        private IFactoryAccessor _factoryAccessor;

        public DrugController(IFactoryAccessor factoryAccessor, ILogFactory logFactory)
        {
            _factoryAccessor = factoryAccessor;
            // Called inside the constructor, so DeclaringType resolves to DrugController, and the
            // logger carries that class's name.
            _logger = logFactory.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        }

        public ActionResult Drugs()
        {
            // ToList below materializes the accessor's sequence, so the view gets a finished list
            // rather than a lazy query.
            var postgresAccessor = _factoryAccessor.GetPostgresAccessor();
            DrugsModel model = new DrugsModel();
            model.TitlePage = "БФД";
            model.Drugs = postgresAccessor.GetDrugsInfo().ToList();
            return View(model);
        }

        /// <summary>
        /// Makes two reads for the same drugId: the drug record and its barcode facts. Only each
        /// barcode fact's Barcodefull string is kept. The result is returned as the
        /// _PartialDrugDetails partial view, which renders without the layout.
        /// </summary>
        public IActionResult DrugDetails(long drugId)
        {
            var postgresAccessor = _factoryAccessor.GetPostgresAccessor();
            var dto = postgresAccessor.GetOneDrugsInfo(drugId);
            var barfacts = postgresAccessor.GetBarFactDto(drugId);
            DrugDetailsModel model = new DrugDetailsModel() { OneDrugInfo = dto, Barfact = barfacts.Select(x => x.Barcodefull).ToList() };
            return PartialView("_PartialDrugDetails", model);
        }

        /// <summary>
        /// Expects HTML-encoded text in which rows are separated by tabs and fields by commas, with
        /// the drug code first. Example: "101,A\t202,B\tabc,C" yields codes 101 and 202; "abc"
        /// fails TryParse and is skipped silently. If no code parses, the download is an empty file
        /// rather than an error.
        /// </summary>
        public IActionResult DrugsToFile(string rows)
        {
            var data = HttpUtility.HtmlDecode(rows);
            var list = data.Split("\t").ToList();
            List<long> listCodes = new List<long>();
            foreach (string row in list)
            {
                var arr = row.Split(",");
                var code = arr[0];
                long code_long;
                if (long.TryParse(code, out code_long))
                {
                    listCodes.Add(code_long);
                }
            }
            var postgresAccessor = _factoryAccessor.GetPostgresAccessor();
            // Loads every drug and filters in memory, so the cost is drugs times codes. Duplicate
            // input codes do not duplicate output lines, because the filter runs over the drugs.
            var dto = postgresAccessor.GetDrugsInfo().ToList();
            dto = dto.Where(x => listCodes.Contains(x.Drug_code)).ToList();
            var memoryStream = new MemoryStream();
            // A buffer size of -1 selects the default, and leaveOpen true lets disposing the
            // writer flush into memoryStream without closing it. File below still needs to read
            // the stream. Encoding.UTF8 writes a byte-order mark first.
            using (var writer = new StreamWriter(memoryStream, Encoding.UTF8, -1, true))
            {
                foreach (var item in dto)
                {
                    List<string> fields = new List<string>()
                    {
                        item.Drug_code.ToString(),
                        item.Drug_name,
                        item.Man,
                        item.Country,
                        item.Mnn,
                        item.Specgroup,
                        item.Nds,
                        item.Form
                    };
                    // Each drug becomes one line of eight fields in the listed order. string.Join
                    // writes null fields as empty text.
                    writer.WriteLine(string.Join(";",fields));
                }
            }
            // After writing, the position is at the end. Without the rewind, the file result would
            // send zero bytes.
            memoryStream.Seek(0, SeekOrigin.Begin);
            // The name is the current local time in the given pattern followed by " DrugList.csv",
            // so the content type resolves through ".csv" to text/csv.
            var filename = FilenameWithDate("DrugList");
            // The returned FileStreamResult disposes memoryStream once the response has been
            // written.
            return File(memoryStream, GetContentType(filename), filename);
        }

        /// <summary>
        /// Looks up the lowercased extension in the table. An extension missing from the table
        /// throws KeyNotFoundException; here it is always ".csv".
        /// </summary>
        private string GetContentType(string path)
        {
            var types = GetMimeTypes();
            var ext = Path.GetExtension(path).ToLowerInvariant();
            return types[ext];
        }

        /// <summary>
        /// Builds a new dictionary on each call. Keys keep the leading dot because
        /// Path.GetExtension returns it.
        /// </summary>
        private Dictionary<string, string> GetMimeTypes()
        {
            return new Dictionary<string, string> {
            {".txt", "text/plain"},
            {".pdf", "application/pdf"},
            {".doc", "application/vnd.ms-word"},
            {".docx", "application/vnd.ms-word"},
            {".xls", "application/vnd.ms-excel"},
            {".xlsx", "application/vnd.openxmlformatsofficedocument.spreadsheetml.sheet"},
            {".png", "image/png"},
            {".jpg", "image/jpeg"},
            {".jpeg", "image/jpeg"},
            {".gif", "image/gif"},
            {".csv", "text/csv"}
        };
        }

        /// <summary>
        /// ext is passed without a dot, and the template inserts the dot.
        /// </summary>
        private string FilenameWithDate(string filename, string ext = "csv")
        {
            var date = DateTime.Now.ToString("yyyy-MM-dd hh-mm");
            return $"{date} {filename}.{ext}";
        }

        /// <summary>
        /// The list page that add, delete and file import redirect back to.
        /// </summary>
        public ActionResult CliDrugs()
        {
            var postgresAccessor = _factoryAccessor.GetPostgresAccessor();
            CliDrugsModel model = new CliDrugsModel();
            model.TitlePage = "Товары для привязки";
            model.CliDrugs = postgresAccessor.GetCliDrugsDto().ToList();
            return View(model);
        }

        /// <summary>
        /// Form fields bind to the parameters by name. The antiforgery filter rejects any post that
        /// lacks the token issued with the form.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult AddCliDrugs(string drugs_supplier_code, string drugs_name, string man_name, string bar_fact, string supplier_code)
        {
            var postgresAccessor = _factoryAccessor.GetPostgresAccessor();
            postgresAccessor.AddCliDrugsDto(new CliDrugsDto { drugs_supplier_code = drugs_supplier_code, drugs_name = drugs_name, man_name = man_name, bar_fact = bar_fact, supplier_code = supplier_code });
            return RedirectToAction("CliDrugs");
        }

        /// <summary>
        /// Reads nothing from the database: the form shows exactly the values passed in the
        /// request, and date_edit is left unset.
        /// </summary>
        public ActionResult EditCliDrugs(string drugs_supplier_code, string drugs_name, string man_name, string bar_fact, string supplier_code)
        {
            CliDrugEditModel model = new CliDrugEditModel()
            {
                drugs_supplier_code = drugs_supplier_code,
                drugs_name = drugs_name,
                man_name = man_name,
                bar_fact = bar_fact,
                supplier_code = supplier_code
            };
            model.TitlePage = "Редактировать товар для привязки";
            return View(model);
        }

        /// <summary>
        /// Builds the same model as EditCliDrugs. The view it renders is chosen by this action's
        /// name.
        /// </summary>
        public ActionResult EditCliDrugsCode(string drugs_supplier_code, string drugs_name, string man_name, string bar_fact, string supplier_code)
        {
            CliDrugEditModel model = new CliDrugEditModel()
            {
                drugs_supplier_code = drugs_supplier_code,
                drugs_name = drugs_name,
                man_name = man_name,
                bar_fact = bar_fact,
                supplier_code = supplier_code
            };
            model.TitlePage = "Редактировать товар для привязки";
            return View(model);
        }

        /// <summary>
        /// The keys go to the accessor in the opposite order from this action's parameters: product
        /// code first, then supplier code.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult DeleteCliDrugs(string supplier_code, string drug_supplier_code)
        {
            var postgresAccessor = _factoryAccessor.GetPostgresAccessor();
            postgresAccessor.DeleteCliDrugsDto(drug_supplier_code, supplier_code);
            return RedirectToAction("CliDrugs");
        }


        /// <summary>
        /// Reads the whole upload before saving anything. Each line is split on tabs, lines with
        /// fewer than five fields are skipped, and fields after the fifth are ignored. Example:
        /// "A1\tName\tMan\tCode\tS1" becomes one DTO. An empty file still calls SaveToCliDrugs,
        /// with an empty list.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult FileToCliDrugs(IFormFile fileData)
        {
            List<CliDrugsDto> cliDrugsDtos = new List<CliDrugsDto>();
            var stream = fileData.OpenReadStream();
            // Disposing the reader also closes the upload stream. StreamReader assumes UTF-8
            // unless it finds a byte-order mark.
            using (var reader = new StreamReader(stream))
            {
                while (!reader.EndOfStream)
                {
                    var resItem = new CliDrugsDto();

                    // i restarts at zero for each line, and the post-increments walk columns 0 to
                    // 4 in order.
                    int i = 0;
                    var line = reader.ReadLine();
                    var mass = line.Split("\t");
                    if (mass.Length >= 5)
                    {
                        resItem.drugs_supplier_code = mass[i++] ?? "";
                        resItem.drugs_name = mass[i++];
                        resItem.man_name = mass[i++];
                        resItem.bar_fact = mass[i++];
                        resItem.supplier_code = mass[i++];

                        cliDrugsDtos.Add(resItem);
                    }
                }
            }
            var postgresAccessor = _factoryAccessor.GetPostgresAccessor();
            postgresAccessor.SaveToCliDrugs(cliDrugsDtos);
            return RedirectToAction("CliDrugs");
        }

        //Клиент-поставщик
        public ActionResult CliSupplier()
        {
            // The supplier list page that add and delete redirect back to.
            var postgresAccessor = _factoryAccessor.GetPostgresAccessor();
            CliSupplierModel model = new CliSupplierModel();
            model.TitlePage = "Список поставщиков";
            model.CliSupplier = postgresAccessor.GetCliSupplierDto().ToList();
            return View(model);
        }

        /// <summary>
        /// supplier_code_ec binds as int, so a missing or non-numeric value arrives as 0.
        /// ModelState is not checked before saving.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult AddCliSupplier(string supplier_code, string supplier, int supplier_code_ec, string comment)
        {
            var postgresAccessor = _factoryAccessor.GetPostgresAccessor();
            postgresAccessor.AddCliSupplierDto(new CliSupplierDto { supplier_code = supplier_code, supplier = supplier, supplier_code_ec = supplier_code_ec, comment = comment });
            return RedirectToAction("CliSupplier");
        }

        /// <summary>
        /// Here supplier_code_ec is a string, matching the edit model's field. As in EditCliDrugs,
        /// nothing is read from the database.
        /// </summary>
        public ActionResult EditCliSupplier(string supplier_code, string supplier, string supplier_code_ec, string comment)
        {
            CliSupplierEditModel model = new CliSupplierEditModel()
            {
                supplier_code = supplier_code,
                supplier = supplier,
                supplier_code_ec = supplier_code_ec,
                comment = comment
            };
            model.TitlePage = "Редактировать поставщика для привязки";
            return View(model);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult DeleteCliSupplier(string supplier_code)
        {
            var postgresAccessor = _factoryAccessor.GetPostgresAccessor();
            // Deletes by supplier_code alone.
            postgresAccessor.DeleteCliSupplierDto(supplier_code);
            return RedirectToAction("CliSupplier");
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult WriteBySupplier(int id, IFormCollection collection)
        {
            try
            {
                return RedirectToAction(nameof(Drugs));
            }
            catch
            {
                return View();
            }
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult WriteBySupplierDrugs(int id, IFormCollection collection)
        {
            try
            {
                return RedirectToAction(nameof(Drugs));
            }
            catch
            {
                return View();
            }
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult WriteFromFile(int id, IFormCollection collection)
        {
            try
            {
                return RedirectToAction(nameof(Drugs));
            }
            catch
            {
                return View();
            }
        }
    }
}
