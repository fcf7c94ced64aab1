/*
 * Checks a browse selection path against a controller path and a device network module path, and
 * returns whether the selection is acceptable plus a status message and image. Selections inside
 * the controller's subtree other than the module path prompt for the module, the module path is
 * accepted, and anything else shows a lock.
 */
using System;
using System.Drawing;
using LORLEVEX.Comm;
using SELDALOR.Micro800.Globalization;

namespace SELDALOR.CommsUtility
{
    /**************************************************
     * Controller Browse dependency validation stuffs *
     **************************************************/
    public sealed class DNETModuleBrowserItemDependency : BrowserItemDependency
    {
        /* eg of a path to DNet module: Controller - Dnet - DnetModule */
        public string DNETModuleSelectionPath { get; set; }

        public string ControllerSelectionPath { get; set; }

        public override bool IsDeviceSelectedOK(string deviceName, string assignedName, string selectionPath)
        {
            // Accepts every input; only DeviceSelectionMessage tells paths apart.
            return true;
        }

        public sealed override bool DeviceSelectionMessage(string deviceName, string assignedName, string selectionPath, out string statusMsg, out Image statusImage)
        {
            if (selectionPath.Equals(ControllerSelectionPath))
            {
                // mc (only) must select DNM Module
                statusMsg = ControllerStatusRes.DNetDependencyChooseDNetModuleMsg;
                statusImage = PresentationAndUIRes.info_16x16;
                return false;
            }

            // Both paths must be set: StartsWith throws on a null argument. With controller "C"
            // and module "C - Dnet - M", "C - Dnet" lands here.
            if ((selectionPath.StartsWith(ControllerSelectionPath)) &&
                (!selectionPath.Equals(DNETModuleSelectionPath)))
            {
                // mc (only) must select DNM Module
                statusMsg = ControllerStatusRes.DNetDependencyChooseDNetModuleMsg;
                statusImage = PresentationAndUIRes.info_16x16;
                return false;
            }

            // Here "C - Dnet - M" is accepted.
            if (selectionPath.Equals(DNETModuleSelectionPath))
            {
                statusMsg = String.Format(ControllerStatusRes.DNetDependencyAvailableMsg, deviceName);
                statusImage = PresentationAndUIRes.info_16x16;
                return true;
            }
            else 
            {
                // Reached for paths outside the controller subtree, e.g. "X".
                statusMsg = string.Format(ControllerStatusRes.DNetDependencyWrongDeviceMsg, deviceName, assignedName);
                statusImage = PresentationAndUIRes.Lock;
                return false;
            }
        }
    }
}
