/*
 * Port-indexed collection of status acquisition objects whose indexer returns null, instead of
 * throwing, for a port below 0 or at or beyond Count; slots for ports not in use are themselves
 * null.
 */
using System;
using ZenmeTro;
using System.Collections.Generic;
using System.Linq;
#pragma warning disable 1591
namespace ZalmeNex
{
    public class StatusAcquisitionCollectionDE : ZenmeTro.StatusAcquisitionCollection
    {
        /// <param name="list"></param>
        internal StatusAcquisitionCollectionDE(IList<ZenmeTro.StatusAcquisition> list)
            : base(list)
        {
        }

        public override ZenmeTro.StatusAcquisition this[int nPortValue]
        {
            get
            {
                if (nPortValue < 0 || nPortValue >= this.Count)
                    return null;
                else
                    return base.Items[nPortValue];
            }
        }
    }
}
