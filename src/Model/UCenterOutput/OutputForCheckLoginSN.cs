/*
 * Login-serial check result; UserID is text and reads "0" until filled.
 */
namespace PrinoVio.APISdk.Model.UCenterOutput
{
    public class OutputForCheckLoginSN : OutputBase
    {
        public string UserID = "0";//用户ID
        
    }
}
