/*
 * Shared base for the result models here, giving each result an execution code.
 */
using PrinoVio.APISdk.EnumData;


namespace PrinoVio.APISdk.Model.UCenterOutput
{
    public class OutputBase
    {
        /// <summary>
        /// 执行码Code
        /// </summary>
        private Enum_ExcuteCode _excuteCode = Enum_ExcuteCode.Default;
        public Enum_ExcuteCode ExcuteCode
        {
            get
            {
                return this._excuteCode;
            }

            set
            {
                this._excuteCode = value;
            }

        }
    }
}
