/*
 * User data result: a string-to-string dictionary, created empty so entries can be added at once.
 */
using System.Collections.Generic;

namespace PrinoVio.APISdk.Model.UCenterOutput
{
    public class OutputForGetUserData : OutputBase
    {
        public Dictionary<string, string> UserData = new Dictionary<string, string>();
    }
}
