/*
 * Page title plus the supplier-linked product rows for the CliDrugs list.
 */
using DrugsManagerBL.Data;
using System.Collections.Generic;

namespace DrugsManagerAPI.Models
{
    public class CliDrugsModel
    {
        public List<CliDrugsDto> CliDrugs { get; set; }
        public string TitlePage { get; set; }
    }
}
