/*
 * Announcement result: a list of AnnounceItem entries plus a save timestamp.
 */
using System;
using System.Collections.Generic;
using PrinoVio.Service;
using System.Runtime.Serialization;

namespace PrinoVio.APISdk.Model.UCenterOutput
{
    public class OutputForAnnounce : OutputBase
    {
        /// <summary>
        /// Set to local time when the object is constructed, so it keeps the creation time unless a
        /// caller or deserializer assigns another value.
        /// </summary>
        private DateTime _saveTime = DateTime.Now;
        [DataMember(IsRequired = false)]
        public DateTime SaveTime
        {
            get
            {
                return _saveTime;
            }
            set
            {
                _saveTime = value;
            }
        }
        public List<AnnounceItem> AnnounceList = new List<AnnounceItem>();
    }
}
