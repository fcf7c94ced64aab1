/*
 * Holds control acquisitions by port, using the port value directly as the list index, so entry n
 * serves port n and an out-of-range port yields null rather than an exception.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using LORLEVEX.Model.DSI.DeviceInfo;
using ZenmeTro;

namespace LORLEVEX.DrvApi {   
   internal class ControlAcqCollectionUdc4Dsi : ZenmeTro.ControlAcquisitionCollection {

       internal ControlAcqCollectionUdc4Dsi(IList<ControlAcquisition> list)
               : base(list) {           
        }
       
        public override ControlAcquisition this[int nPortValue] {
            get {
                if (nPortValue < 0 || nPortValue >= this.Count) {
                    return null;
                }
                return Items[nPortValue];
            }
        }

    }   
    
}
