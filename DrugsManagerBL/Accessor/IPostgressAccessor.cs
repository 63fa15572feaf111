/*
 * Contract for reading drug details and barcodes, and for reading, replacing or deleting rows in
 * cli_drugs and cli_supplier. Client drug rows are keyed on the supplier's drug code plus the
 * supplier code. Supplier rows are keyed on the supplier code alone.
 */
using DrugsManagerBL.Data;
using System.Collections.Generic;

namespace DrugsManagerBL.Accessor
{
    public interface IPostgressAccessor
    {
        IEnumerable<DrugsInfo> GetDrugsInfo();
        DrugsInfo GetOneDrugsInfo(long drugId);
        IEnumerable<CliDrugsDto> GetCliDrugsDto();
        IEnumerable<CliSupplierDto> GetCliSupplierDto();
        IEnumerable<BarfactDto> GetBarFactDto();
        IEnumerable<BarfactDto> GetBarFactDto(long drugId);
        void DeleteCliDrugsDto(string drugs_supplier_code, string supplier_code);
        void AddCliDrugsDto(CliDrugsDto drug);
        void AddCliSupplierDto(CliSupplierDto supplier);
        void DeleteCliSupplierDto(string supplier_code);
        CliDrugsDto GetCliDrugDto(string drugs_supplier_code, string supplier_code);
        CliSupplierDto GetCliSupplierDto(string supplier_code);
        void SaveToCliDrugs(List<CliDrugsDto> list);
    }
}
