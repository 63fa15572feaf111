/*
 * Plain data holders that Dapper fills from query rows: barcode rows, client drug rows, supplier
 * rows and the wide drug detail row. They hold no logic. Each property is matched to a result
 * column by name regardless of case, so renaming a property without changing the matching SQL name
 * or alias leaves it unset.
 */
namespace DrugsManagerBL.Data
{
    /// <summary>
    /// One barcode of a drug; a drug with several barcodes yields several instances.
    /// </summary>
    public class BarfactDto
    {
        public long Drug_code { get; set; }
        public string Barcodefull { get; set; }
    }

    /// <summary>
    /// Row of cli_drugs keyed by drugs_supplier_code plus supplier_code; date_edit is read back but
    /// never written by the accessor, which lets the database default set it.
    /// </summary>
    public class CliDrugsDto
    {
        public string drugs_supplier_code { get; set; }
        public string drugs_name { get; set; }
        public string man_name { get; set; }
        public string bar_fact { get; set; }
        public string supplier_code { get; set; }
        public string date_edit { get; set; }
    }

    /// <summary>
    /// Row of cli_supplier keyed by supplier_code alone; adding one replaces any existing row with
    /// that code.
    /// </summary>
    public class CliSupplierDto
    {
        public string supplier_code { get; set; }
        public string supplier { get; set; }
        public int supplier_code_ec { get; set; }
        public string date_edit { get; set; }
        public string comment { get; set; }
    }

    /// <summary>
    /// One drug with its lookup values resolved to names; every field except Drug_code is a string
    /// and stays null where a left join found no match.
    /// </summary>
    public class DrugsInfo
    {
        public long Drug_code { get; set; }
        public string Drug_name { get; set; }
	    public string Mnn { get; set; }
        public string Specgroup { get; set; }
        public string Producer { get; set; }
        public string Country { get; set; }
        public string Nds { get; set; }
        public string Man { get; set; }
        public string Jnvlp { get; set; }
        public string R_pink { get; set; }
        public string R_148 { get; set; }
        public string R_107 { get; set; }
        public string Codein { get; set; }
        public string Pkkn { get; set; }
        public string Vaccine { get; set; }
        public string Mibp { get; set; }
        public string Original { get; set; }
        public string Kurs { get; set; }
        public string Ftg { get; set; }
        public string Atc { get; set; }
        public string Farm_expert { get; set; }
        public string Drugtype { get; set; }
        public string Dep { get; set; }
        /// <summary>
        /// Levelpk1 to Levelpk5 hold the category path from the root down to the fifth level.
        /// </summary>
        public string Levelpk1 { get; set; }
        public string Levelpk2 { get; set; }
        public string Levelpk3 { get; set; }
        public string Levelpk4 { get; set; }
        public string Levelpk5 { get; set; }
        public string Brand { get; set; }
        public string Line { get; set; }
        public string Arx { get; set; }
        public string Concern { get; set; }
        /// <summary>
        /// The query gives owner no alias, so this binds through the column's own name.
        /// </summary>
        public string Owner { get; set; }
        public string Life { get; set; }
        public string Mkb_list { get; set; }
        public string Date_edit { get; set; }
        public string Torgname { get; set; }
        public string Form { get; set; }
        public string Dosage_value { get; set; }
        public string Dosage_unit { get; set; }
        public string Size_value { get; set; }
        public string Size_unit { get; set; }
        public string Pack { get; set; }
        public string Qpack { get; set; }
        public string Articul { get; set; }
        public string Dosage_info { get; set; }
        public string Qpack_info { get; set; }
        public string Contain_alco { get; set; }
        /// <summary>
        /// Filled from required_assort.is_apt through the ob_assort alias, not from a column of
        /// that name.
        /// </summary>
        public string Ob_assort { get; set; }
    }
}
