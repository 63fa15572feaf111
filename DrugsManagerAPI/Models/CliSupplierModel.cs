/*
 * Page title plus the supplier rows shown by the CliSupplier list.
 */
using DrugsManagerBL.Data;
using System.Collections.Generic;

namespace DrugsManagerAPI.Models
{
    public class CliSupplierModel
    {
        public List<CliSupplierDto> CliSupplier { get; set; }
        public string TitlePage { get; set; }
    }
}
