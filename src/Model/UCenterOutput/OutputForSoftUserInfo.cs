/*
 * Empty class that, unlike its neighbours, does not derive from OutputBase.
 */
namespace PrinoVio.APISdk.Model.UCenterOutput
{
    public class OutputForSoftUserInfo
    {
    }
}
