/*
 * Software data result: a string-to-string dictionary, created empty so entries can be added at
 * once.
 */
using System.Collections.Generic;

namespace PrinoVio.APISdk.Model.UCenterOutput
{
    public class OutputForGetSoftData : OutputBase
    {
        public Dictionary<string, string> SoftData = new Dictionary<string, string>();
    }
}
