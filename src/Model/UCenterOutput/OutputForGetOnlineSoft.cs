/*
 * Online-software result that adds nothing beyond the inherited execution code.
 */
namespace PrinoVio.APISdk.Model.UCenterOutput
{
    public class OutputForGetOnlineSoft : OutputBase
    {
    }
}
