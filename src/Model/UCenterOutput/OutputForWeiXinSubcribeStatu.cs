/*
 * WeChat subscription result: a verify code string and an integer subscription status.
 */
namespace PrinoVio.APISdk.Model.UCenterOutput
{
    public class OutputForWeiXinSubcribeStatu : OutputBase
    {

        /// <summary>
        /// Starts as an empty string, so the getter returns "" rather than null until set.
        /// </summary>
        private string _veryfyCode = "";

        public string VeryfyCode
        {
            get
            {
                return _veryfyCode;
            }
            set
            {
                _veryfyCode = value;
            }
        }

        /// <summary>
        /// Not initialised, so it reads 0 until a value is assigned.
        /// </summary>
        private int _subScribeStatus;

        public int SubScribeStatus
        {
            get
            {
                return _subScribeStatus;
            }
            set
            {
                _subScribeStatus = value;
            }
        }
    }
}
