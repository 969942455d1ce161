/*
 * Software base-info result holding SoftBaseAttribute key/value pairs.
 */
using System.Collections.Generic;
using PrinoVio.APISdk.Model.UCenterOutput.ChildNode;

namespace PrinoVio.APISdk.Model.UCenterOutput
{
    public class OutputForSoftBaseInfo : OutputBase
    {
        /// <summary>
        /// Created empty, so the list is never null after construction.
        /// </summary>
        public List<SoftBaseAttribute> listSoftAttr = new List<SoftBaseAttribute>();

    }
}
