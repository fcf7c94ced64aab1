/*
 * Adds an integer instance id and a SafetyFunctionLane to ManualToolTip, both plain
 * auto-properties without change notification.
 */
using System.Windows.Controls;
using TORLELIX.SLE.Interfaces;
using TORLELIX.CustomControls;
using System.Windows;

namespace TORLELIX.SLE.View
{
    /// <summary>
    /// Customer tooltip for LLA tooltip.
    /// </summary>
    public class ManualToolTipCtrl : ManualToolTip
    {
        public int FunctionBlockInstanceId { get; set; }
        public SafetyFunctionLane FbLane { get; set; }    
    }
}
