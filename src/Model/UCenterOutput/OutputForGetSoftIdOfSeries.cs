/*
 * Series lookup result carrying the current software ID as text, empty by default.
 */
namespace PrinoVio.APISdk.Model.UCenterOutput
{
    public class OutputForGetSoftIdOfSeries : OutputBase
    {

        /// <summary>
        /// 获取到的CurrSoftID
        /// </summary>
        public string CurrSoftID = "";

    }
}
