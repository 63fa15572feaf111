/*
 * Model for the supplier edit form. EditCliSupplier fills it from request values and leaves
 * date_edit unset.
 */
namespace DrugsManagerAPI.Models
{
    public class CliSupplierEditModel
    {
        public string TitlePage { get; set; }
        public string supplier_code { get; set; }
        public string supplier { get; set; }
        public string supplier_code_ec { get; set; }
        public string date_edit { get; set; }
        public string comment { get; set; }
    }
}
