/*
 * One drug record and its barcode strings, for the details partial view.
 */
using DrugsManagerBL.Data;
using System.Collections.Generic;

namespace DrugsManagerAPI.Models
{
    public class DrugDetailsModel
    {
        public DrugsInfo OneDrugInfo { get; set; }
        public List<string> Barfact { get; set; }
    }
}
