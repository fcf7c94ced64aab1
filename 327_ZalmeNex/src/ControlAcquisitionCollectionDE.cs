/*
 * Port-indexed collection of control acquisition objects whose indexer returns null, instead of
 * throwing, for a port below 0 or at or beyond Count; slots for ports without control are
 * themselves null.
 */
using System;
using ZenmeTro;
using System.Collections.Generic;
using System.Linq;
#pragma warning disable 1591
namespace ZalmeNex
{
    public class ControlAcquisitionCollectionDE : ZenmeTro.ControlAcquisitionCollection
    {
        /// <param name="list"></param>
        internal ControlAcquisitionCollectionDE(IList<ZenmeTro.ControlAcquisition> list)
            : base(list)
        {
        }

        public override ZenmeTro.ControlAcquisition this[int nPortValue]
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
