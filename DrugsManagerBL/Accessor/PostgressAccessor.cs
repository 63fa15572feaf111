/*
 * Runs SQL against PostgreSQL through Dapper, using one short-lived connection per call. Read
 * methods fill the data classes by matching column names. One shared base query assembles full
 * drug details from many lookup tables, and callers append either a filter or a bare terminator to
 * it. Writes to cli_drugs and cli_supplier replace rows by key: each add first deletes any row
 * with the same key, then inserts the new one and leaves date_edit to the column default. Dapper's
 * default buffering reads all rows before the connection is disposed.
 */
using Dapper;
using Npgsql;
using DrugsManagerBL.Data;
using System.Collections.Generic;
using System.Linq;

namespace DrugsManagerBL.Accessor
{
    public class PostgressAccessor : PostgresAccessorBase, IPostgressAccessor
    {
        /// <summary>
        /// Base SELECT with no WHERE clause and no terminator; GetOneDrugsInfo and GetDrugsInfo
        /// each append their own tail, so the text must keep ending right after its last join.
        /// </summary>
        private string getDrugsInfoCmdBase;
        public PostgressAccessor(string connectionString) : base(connectionString)
        {
            // Starts from drugs whose code appears in trans_table; the distinct subquery stops a
            // code listed there several times from being repeated by that join. The remaining
            // tables are left-joined, so a missing reference gives null columns instead of
            // dropping the drug. The cons subquery walks the category tree down from its roots and
            // keys each path by its fifth-level code, so levelpk1 to levelpk5 are filled only when
            // a drug's cons_code is a fifth-level node. Column aliases match DrugsInfo property
            // names apart from case.
            getDrugsInfoCmdBase = @"select tt.drugs_ec_code drug_code
,d0.drug_name_ec drug_name
,m2.mnn mnn
,s.specgroup specgroup
,pn.producer producer
,c3.country country
,d0.nds nds
,m.man man
,d0.jnvlp jnvlp
,d0.r_pink r_pink
,d0.r_148 r_148
,d0.r_107 r_107
,d0.codein codein
,d0.pkkn pkkn
,d0.vaccine vaccine
,d0.mibp mibp
,d0.original original
,d0.kurs kurs
,f.ftg ftg
,a.atc atc
,fe.farm_expert farm_expert
,d2.drugtype drugtype
,d.dep dep
,c.cons1 levelpk1
,c.cons2 levelpk2
,c.cons3 levelpk3
,c.cons4 levelpk4
,c.cons5 levelpk5
,b.brand brand
,l.line line
,d0.arx arx
,c2.concern concern
,o.owner
,d0.life life
,d0.mkb_list mkb_list
,d0.date_edit date_edit
,tr.torgname torgname
,f2.form form
,d0.dosage_value dosage_value
,du.dosage_unit dosage_unit
,d0.size_value size_value
,su.size_unit size_unit
,p.pack pack
,d0.qpack qpack
,d0.articul articul
,d0.dosage_info dosage_info
,d0.qpack_info qpack_info
,d0.contain_alco contain_alco
,oa.is_apt ob_assort
from drugs dr
inner join (select distinct drugs_ec_code from trans_table) tt on tt.drugs_ec_code=dr.drug_code
left join drugs d0
on d0.drug_code=tt.drugs_ec_code
LEFT JOIN man m
on d0.man_code   = m.man_code
LEFT JOIN producer_tran mn
on d0.man_code = mn.man_code
LEFT JOIN producer pn
on mn.producer_code=pn.producer_code
LEFT JOIN
(select distinct c5.cons_code as cons_code, c1.cons as cons1, c2.cons as cons2, c3.cons as cons3, c4.cons as cons4, c5.cons as cons5
from(select cons_code, cons from cons where cons_parent_code is null) c1
LEFT JOIN cons c2 on c2.cons_parent_code = c1.cons_code
LEFT JOIN cons c3 on c3.cons_parent_code = c2.cons_code
LEFT JOIN cons c4 on c4.cons_parent_code = c3.cons_code
LEFT JOIN cons c5 on c5.cons_parent_code = c4.cons_code
LEFT JOIN cons c6 on c6.cons_parent_code = c5.cons_code
LEFT JOIN cons c7 on c7.cons_parent_code = c6.cons_code) c
 on d0.cons_code = c.cons_code
LEFT JOIN pack p on d0.pack_code = p.pack_code
LEFT JOIN ftg f on d0.ftg_code = f.ftg_code
LEFT JOIN atc a on d0.ATC_code = a.atc_code
LEFT JOIN line l on d0.line_code = l.line_code
LEFT JOIN brand b on d0.brand_code = b.brand_code
LEFT JOIN form f2 on d0.form_code = f2.form_code
LEFT JOIN torgname tr on d0.torgname_code = tr.torgname_code
LEFT JOIN size_unit su on d0.size_unit_code = su.size_unit_code
LEFT JOIN dep d on d0.dep_code = d.dep_code
LEFT JOIN concern c2 on d0.concern_code = c2.concern_code
LEFT JOIN country c3 on d0.country_code = c3.country_code
LEFT JOIN dosage_unit du on d0.dosage_unit_code = du.dosage_unit_code
LEFT JOIN drugtype d2 on d0.drugtype_code = d2.drugtype_code
LEFT JOIN mnn m2 on d0.mnn_code = m2.mnn_code
LEFT JOIN owner_reg_cert o on d0.owner_code = o.owner_code
LEFT JOIN specgroup s on d0.specgroup_code = s.specgroup_code
LEFT JOIN required_assort oa on d0.drug_code=oa.drugs_code
LEFT JOIN (select distinct drugs_code, min(mkb_code) as mkb_code from drugs_to_mkb group by drugs_code) dtm on d0.drug_code=dtm.drugs_code
LEFT JOIN mkb m3 on dtm.mkb_code = m3.mkb_code
LEFT JOIN farm_expert fe on d0.farm_expert_code = fe.farm_expert_code";
        }

        /// <summary>
        /// Returns null when no row matches, because FirstOrDefault falls back to the default of a
        /// reference type.
        /// </summary>
        public DrugsInfo GetOneDrugsInfo(long drugId)
        {
            using (var connection = GetDefaultConnection())
            {
                connection.Open();
                // The leading space keeps WHERE apart from the last join line of the base text.
                const string query = @" WHERE drugs_ec_code = @drugCode;";
                return connection.Query<DrugsInfo>(getDrugsInfoCmdBase + query, new { drugCode = drugId }).FirstOrDefault();
            }
        }

        public IEnumerable<DrugsInfo> GetDrugsInfo()
        {
            using (var connection = GetDefaultConnection())
            {
                connection.Open();
                // Only a terminator is appended, so every drug found through trans_table is
                // returned.
                const string query = @";";
                // Dapper buffers by default, so the rows are fully read before the using block
                // closes the connection and the sequence stays usable after return.
                return connection.Query<DrugsInfo>(getDrugsInfoCmdBase + query);
            }
        }

        public IEnumerable<CliDrugsDto> GetCliDrugsDto()
        {
            using (var connection = GetDefaultConnection())
            {
                connection.Open();
                const string query = @"SELECT * FROM cli_drugs;";
                return connection.Query<CliDrugsDto>(query);
            }
        }

        public CliDrugsDto GetCliDrugDto(string drugs_supplier_code, string supplier_code)
        {
            using (var connection = GetDefaultConnection())
            {
                connection.Open();
                // The two codes together form the key, the same pair used by the delete and add
                // methods; returns null when no row has that pair.
                const string query = @"SELECT * FROM cli_drugs WHERE drugs_supplier_code = @i_drugs_supplier_code AND supplier_code= @i_supplier_code;";
                return connection.Query<CliDrugsDto>(query, new { i_drugs_supplier_code = drugs_supplier_code, i_supplier_code = supplier_code }).FirstOrDefault();
            }
        }

        public void DeleteCliDrugsDto(string drugs_supplier_code, string supplier_code)
        {
            using (var connection = GetDefaultConnection())
            {
                connection.Open();
                // Deleting a pair that has no row affects zero rows and raises no error.
                const string query = @"DELETE FROM cli_drugs WHERE drugs_supplier_code = @i_drugs_supplier_code AND supplier_code= @i_supplier_code;";
                connection.Execute(query, new { i_drugs_supplier_code = drugs_supplier_code, i_supplier_code = supplier_code });
            }
        }

        public void AddCliDrugsDto(CliDrugsDto drug)
        {
            using (var connection = GetDefaultConnection())
            {
                connection.Open();
                {
                    // Clearing any row with the same key first makes the insert below act as a
                    // replace, so adding an existing pair again leaves one row, not two.
                    const string query = @"DELETE FROM cli_drugs WHERE drugs_supplier_code = @i_drugs_supplier_code AND supplier_code= @i_supplier_code;";
                    connection.Execute(query, new { i_drugs_supplier_code = drug.drugs_supplier_code, i_supplier_code = drug.supplier_code });
                }
                {
                    // date_edit is written as DEFAULT, so the column default sets it and
                    // drug.date_edit is never sent.
                    const string query = @"INSERT INTO public.cli_drugs (drugs_supplier_code, drugs_name, man_name, bar_fact, supplier_code, date_edit) VALUES (@i_drugs_supplier_code, @i_drugs_name, @i_man_name, @i_bar_fact, @i_supplier_code, DEFAULT);";
                    connection.Execute(query, new {
                        i_drugs_supplier_code = drug.drugs_supplier_code,
                        i_drugs_name= drug.drugs_name,
                        i_man_name= drug.man_name,
                        i_bar_fact= drug.bar_fact,
                        i_supplier_code= drug.supplier_code
                    });
                }
            }
        }

        public IEnumerable<CliSupplierDto> GetCliSupplierDto()
        {
            using (var connection = GetDefaultConnection())
            {
                connection.Open();
                const string query = @"SELECT * FROM cli_supplier;";
                return connection.Query<CliSupplierDto>(query);
            }
        }

	    public CliSupplierDto GetCliSupplierDto(string supplier_code)
        {
            using (var connection = GetDefaultConnection())
            {
                connection.Open();
                // Returns null through FirstOrDefault when no supplier has this code.
                const string query = @"SELECT * FROM cli_supplier WHERE supplier_code = @i_supplier_code;";
                return connection.Query<CliSupplierDto>(query, new { i_supplier_code = supplier_code }).FirstOrDefault();
            }
        }

        public void DeleteCliSupplierDto(string supplier_code)
        {
            using (var connection = GetDefaultConnection())
            {
                connection.Open();
                // Only cli_supplier is touched; this method sends no statement to cli_drugs rows
                // that carry the same supplier_code.
                const string query = @"DELETE FROM cli_supplier WHERE supplier_code = @i_supplier_code;";
                connection.Execute(query, new { i_supplier_code = supplier_code });
            }
        }

        public void AddCliSupplierDto(CliSupplierDto supplier)
        {
            using (var connection = GetDefaultConnection())
            {
                connection.Open();
                {
                    // The same replace pattern as for drugs, keyed on supplier_code alone.
                    const string query = @"DELETE FROM cli_supplier WHERE supplier_code = @i_supplier_code;";
                    connection.Execute(query, new { i_supplier_code = supplier.supplier_code });
                }
                {
                    // date_edit takes the column default and supplier.date_edit is not sent;
                    // comment is passed through even when null.
                    const string query = @"INSERT INTO public.cli_supplier (supplier_code, supplier, supplier_code_ec, date_edit, comment) VALUES (@i_supplier_code, @i_supplier, @i_supplier_code_ec, DEFAULT, @i_comment)";
                    connection.Execute(query, new {
                        i_supplier_code = supplier.supplier_code,
                        i_supplier = supplier.supplier,
                        i_supplier_code_ec = supplier.supplier_code_ec,
                        i_comment = supplier.comment
                    });
                }
            }
        }
        
        public IEnumerable<BarfactDto> GetBarFactDto()
        {
            using (var connection = GetDefaultConnection())
            {
                connection.Open();
                // Sorted by drug_code so that all barcodes of one drug sit together; one drug can
                // appear on several rows.
                const string query = @"select drug_code,barcodefull from barfact order by drug_code;";
                return connection.Query<BarfactDto>(query);
            }
        }

        public IEnumerable<BarfactDto> GetBarFactDto(long drugId)
        {
            using (var connection = GetDefaultConnection())
            {
                connection.Open();
                const string query = @"select drug_code,barcodefull from barfact WHERE drug_code = @drugCode order by drug_code;";
                // Returns an empty sequence, not null, when the drug has no barcodes.
                return connection.Query<BarfactDto>(query, new { drugCode = drugId });
            }
        }

        /// <summary>
        /// Applies the delete-then-insert of AddCliDrugsDto to each item over one open connection
        /// instead of one connection per row. Items are handled in list order, so when two entries
        /// share a code pair, the later one is what remains. An empty list opens and closes the
        /// connection without writing anything, and a null list throws once the loop starts.
        /// </summary>
        public void SaveToCliDrugs(List<CliDrugsDto> list)
        {
            using (var connection = GetDefaultConnection())
            {
                connection.Open();
                foreach (var drug in list)
                {
                        const string query1 = @"DELETE FROM cli_drugs WHERE drugs_supplier_code = @i_drugs_supplier_code AND supplier_code= @i_supplier_code;";
                        connection.Execute(query1, new { i_drugs_supplier_code = drug.drugs_supplier_code, i_supplier_code = drug.supplier_code });

                        const string query2 = @"INSERT INTO public.cli_drugs (drugs_supplier_code, drugs_name, man_name, bar_fact, supplier_code, date_edit) VALUES (@i_drugs_supplier_code, @i_drugs_name, @i_man_name, @i_bar_fact, @i_supplier_code, DEFAULT);";
                        connection.Execute(query2, new {
                            i_drugs_supplier_code = drug.drugs_supplier_code,
                            i_drugs_name= drug.drugs_name,
                            i_man_name= drug.man_name,
                            i_bar_fact= drug.bar_fact,
                            i_supplier_code= drug.supplier_code
                        });
                }
            }
        }
    }
}
