/*
 * Holds status acquisitions by port, using the port value directly as the list index.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.DSI;
using LORLEVEX.Model.DSI.DeviceInfo;

namespace LORLEVEX.DrvApi {   
    internal class StatusAcqCollectionUdc4Dsi : ZenmeTro.StatusAcquisitionCollection {        
        internal StatusAcqCollectionUdc4Dsi(IList<ZenmeTro.StatusAcquisition> list)
                : base(list) {
            
        }

        public override ZenmeTro.StatusAcquisition this[int nPortValue] {
            get {
                // Unlike the control collection, which returns null, this one throws
                // ArgumentException for an out-of-range port.
                if (nPortValue < 0 || nPortValue >= this.Count) {
                    throw new ArgumentException();
                }
                return Items[nPortValue];
            }
        }                
    }   
}
