/*
 * New-OEM result whose NewOem string keeps its fixed initial text until overwritten.
 */
namespace PrinoVio.APISdk.Model.UCenterOutput
{
    public class OutputForNewOem : OutputBase
    {
        public string NewOem = "YOUR_OEM_KEY";
    }
}
