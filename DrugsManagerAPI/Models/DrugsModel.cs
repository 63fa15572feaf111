/*
 * Page title and the full drug list rendered by the Drugs page.
 */
using DrugsManagerBL.Data;
using System.Collections.Generic;

namespace DrugsManagerAPI.Models
{
    public class DrugsModel
    {
        public List<DrugsInfo> Drugs { get; set; }
        public string TitlePage { get; set; }
    }
}
