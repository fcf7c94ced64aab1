/*
 * Exposes one class through MEF under two contracts, so a host importing either interface finds
 * it; both methods pair an embedded resource with the same key string.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Xml.Linq;
using SELDALOR.Micro800.ControllerInfoProviderBase;

namespace DynamicControllerSupportSample
{

    [Export(typeof(IControllerInfoProvider))]
    [Export(typeof(IControllerImageProvider))]
    public class Micro850Rev12Controller48Qwbsim : IControllerInfoProvider, IControllerImageProvider
    {
        #region IControllerInfoProvider members
        public KeyValuePair<string, XElement> GetControllerInfo()
        {
            // A new XElement is parsed on every call, and malformed resource XML would throw here.
            XElement childInfo = XElement.Parse(Micro850_48QWB_SIM_Revision12.Resource.ControllerInfo);

            return new KeyValuePair<string, XElement>("0001000E01030C", childInfo);
        }
        #endregion

        #region IControllerImageProvider members


        public KeyValuePair<string, Image> GetControllerImage()
        {          
            // The key matches GetControllerInfo, letting a host pair this image with that info.
            return new KeyValuePair<string, Image>("0001000E01030C", Micro850_48QWB_SIM_Revision12.Resource.Micro850_SIM_48pt_200px);
        }
        #endregion
    }
}
