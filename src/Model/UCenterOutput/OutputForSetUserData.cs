/*
 * Result of saving user data, with a message in OutMsg, empty by default.
 */
namespace PrinoVio.APISdk.Model.UCenterOutput
{
    public class OutputForSetUserData : OutputBase
    {
        public string OutMsg = "";
    }
}
