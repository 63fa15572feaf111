-- Tables and columns named by the SQL in DrugsManagerBL/Accessor/PostgressAccessor.cs.
CREATE TABLE IF NOT EXISTS drugs (
    drug_code bigint PRIMARY KEY,
    drug_name_ec text, nds text, jnvlp text, r_pink text, r_148 text, r_107 text, codein text,
    pkkn text, vaccine text, mibp text, original text, kurs text, arx text, life text,
    mkb_list text, date_edit timestamp, dosage_value text, size_value text, qpack text,
    articul text, dosage_info text, qpack_info text, contain_alco text,
    man_code integer, cons_code integer, pack_code integer, ftg_code integer, atc_code integer,
    line_code integer, brand_code integer, form_code integer, torgname_code integer,
    size_unit_code integer, dep_code integer, concern_code integer, country_code integer,
    dosage_unit_code integer, drugtype_code integer, mnn_code integer, owner_code integer,
    specgroup_code integer, farm_expert_code integer
);
CREATE TABLE IF NOT EXISTS trans_table (drugs_ec_code bigint);
CREATE TABLE IF NOT EXISTS man (man_code integer PRIMARY KEY, man text);
CREATE TABLE IF NOT EXISTS producer_tran (man_code integer, producer_code integer);
CREATE TABLE IF NOT EXISTS producer (producer_code integer PRIMARY KEY, producer text);
CREATE TABLE IF NOT EXISTS cons (cons_code integer PRIMARY KEY, cons text, cons_parent_code integer);
CREATE TABLE IF NOT EXISTS pack (pack_code integer PRIMARY KEY, pack text);
CREATE TABLE IF NOT EXISTS ftg (ftg_code integer PRIMARY KEY, ftg text);
CREATE TABLE IF NOT EXISTS atc (atc_code integer PRIMARY KEY, atc text);
CREATE TABLE IF NOT EXISTS line (line_code integer PRIMARY KEY, line text);
CREATE TABLE IF NOT EXISTS brand (brand_code integer PRIMARY KEY, brand text);
CREATE TABLE IF NOT EXISTS form (form_code integer PRIMARY KEY, form text);
CREATE TABLE IF NOT EXISTS torgname (torgname_code integer PRIMARY KEY, torgname text);
CREATE TABLE IF NOT EXISTS size_unit (size_unit_code integer PRIMARY KEY, size_unit text);
CREATE TABLE IF NOT EXISTS dep (dep_code integer PRIMARY KEY, dep text);
CREATE TABLE IF NOT EXISTS concern (concern_code integer PRIMARY KEY, concern text);
CREATE TABLE IF NOT EXISTS country (country_code integer PRIMARY KEY, country text);
CREATE TABLE IF NOT EXISTS dosage_unit (dosage_unit_code integer PRIMARY KEY, dosage_unit text);
CREATE TABLE IF NOT EXISTS drugtype (drugtype_code integer PRIMARY KEY, drugtype text);
CREATE TABLE IF NOT EXISTS mnn (mnn_code integer PRIMARY KEY, mnn text);
CREATE TABLE IF NOT EXISTS owner_reg_cert (owner_code integer PRIMARY KEY, owner text);
CREATE TABLE IF NOT EXISTS specgroup (specgroup_code integer PRIMARY KEY, specgroup text);
CREATE TABLE IF NOT EXISTS required_assort (drugs_code bigint PRIMARY KEY, is_apt text);
CREATE TABLE IF NOT EXISTS drugs_to_mkb (drugs_code bigint, mkb_code integer);
CREATE TABLE IF NOT EXISTS mkb (mkb_code integer PRIMARY KEY);
CREATE TABLE IF NOT EXISTS farm_expert (farm_expert_code integer PRIMARY KEY, farm_expert text);
CREATE TABLE IF NOT EXISTS barfact (drug_code bigint, barcodefull text);
CREATE TABLE IF NOT EXISTS cli_drugs (
    drugs_supplier_code text, drugs_name text, man_name text, bar_fact text, supplier_code text,
    date_edit timestamp DEFAULT now()
);
CREATE TABLE IF NOT EXISTS cli_supplier (
    supplier_code text, supplier text, supplier_code_ec integer, date_edit timestamp DEFAULT now(), comment text
);
