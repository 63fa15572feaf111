/*
 * Model for the form that edits a supplier-linked product. The edit actions fill it from request
 * values and leave date_edit unset.
 */
namespace DrugsManagerAPI.Models
{
    public class CliDrugEditModel
    {
        public string TitlePage { get; set; }
        public string drugs_supplier_code { get; set; }
        public string drugs_name { get; set; }
        public string man_name { get; set; }
        public string bar_fact { get; set; }
        public string supplier_code { get; set; }
        public string date_edit { get; set; }
    }
}
