/*
 * OEM settings result keyed by OemKey, each value a setting dictionary; only the outer dictionary
 * exists at construction.
 */
using System.Collections.Generic;

namespace PrinoVio.APISdk.Model.UCenterOutput
{
    public class OutputForOem : OutputBase
    {
        /// <summary>
        /// dictOemSetting<OemKey,dictSetting<key,value>>
        /// </summary>
        public Dictionary<string, Dictionary<string, string>> dictOemSetting = new Dictionary<string, Dictionary<string, string>>();
    }
}
