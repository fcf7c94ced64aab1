/*
 * Collects static helpers for the device tree: picking the lowest free window id for a new device
 * node, generating unique default and pasted node names, building persist file paths, drawing 32
 * by 32 status overlays on node icons, reading node data from the clipboard, and launching the
 * firmware update window. GetValidWindowId gathers the ids already used by LcNode children and
 * passes them to GenerateValidWindowId. The firmware path builds a FlashablePanel, initializes it
 * by device id, and wraps it in a ControlFlashWrapper on the shell's update service before the
 * update window is opened.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ZalveLia.Acf.Core.Authoring;
using SELDALOR.ControlFlash;
using NORSAREX.Base;
using NORSAREX.Device.Interfaces;
using NORSAREX.DeviceServiceProxy;
using NORSAREX.Enums;
using NORSAREX.Globalization;
using NORSAREX.Logger;
using NORSAREX.ShellInterop;
using NORSAREX.Vsx.Nodes;
using LcResources = NORSAREX.Vsx.Resources;
using MessageBoxResult = System.Windows.MessageBoxResult;
using MessageBoxButton = System.Windows.MessageBoxButton;
using MessageBoxImage = System.Windows.MessageBoxImage;

namespace NORSAREX.Vsx
{
    internal static class Helper
    {
        /// <summary>
        /// Lowest id handed out for a device window; ids below it are ignored when collecting used
        /// ids, and it is returned when none are in use.
        /// </summary>
        private const int LcWindowStartedIndex = 1;

        #region wintop
        /// <summary>
        /// Returns the smallest id from 1 upward that no LcNode child of the given node already
        /// holds; only direct children are checked, not deeper descendants.
        /// </summary>
        public static int GetValidWindowId(IAcfTreeNode acfProjectTreeNode)
        {

            // Null is rejected up front because the node's children are enumerated next.
            if (acfProjectTreeNode == null)
            {
                throw new ArgumentNullException("acfProjectTreeNode");
            }

            List<int> currentIdLists = new List<int>();
            var lcNodes = acfProjectTreeNode.Nodes;
            foreach(IAcfTreeNode node in lcNodes)
            {
                // Compares the node type's runtime type exactly, so a subclass of LcNodeType is
                // not counted.
                if(node.NodeType.GetType()==typeof(LcNodeType))
                {
                    LcNode lcNode=node as LcNode;
                    // Ids under 1 are left out so they cannot affect the gap search that starts at
                    // 1.
                    if(lcNode!=null&&lcNode.DeviceId >= LcWindowStartedIndex)
                        currentIdLists.Add(lcNode.DeviceId);
                }
            }

            int result = GenerateValidWindowId(currentIdLists);
            return result;
        }

        /// <summary>
        /// Finds the first gap in the used ids. Enumerable.Range(1, max + 1) spans 1 to max + 1, so
        /// for ids of 1 or more at least one value is free and First finds it. Example: {1, 2, 4}
        /// gives 1..5, minus used leaves 3 and 5, result 3; {1, 2, 3} gives 4. Duplicates do not
        /// matter because Except compares set-wise.
        /// </summary>
        public static int GenerateValidWindowId(List<int> currentIdList)
        {
            if (currentIdList == null)
            {
                throw new ArgumentNullException("currentIdList");
            }

            // An empty list has no Max, which would throw, so the starting index is returned
            // directly.
            if (currentIdList.Count == 0)
            {
                return LcWindowStartedIndex;
            }

            return (Enumerable.Range(LcWindowStartedIndex,
                currentIdList.Max() + 1).Except(currentIdList).First());
        }
        #endregion

        /// <summary>
        /// Finds the avaliable name.
        /// </summary>
        /// <returns></returns>
        public static string FindAvaliableName()
        {
            // Tries DefaultNodeName_1, DefaultNodeName_2 and so on, checking each against existing
            // device names, and returns the first unused one.
            int i = 1;
            string defaultName = GeneralRes.DefaultNodeName;
            string name = string.Format("{0}_{1}", defaultName, i);

            while (ZalveLiaUtil.IsDeviceNameExist(name, null))
            {
                i++;
                name = string.Format("{0}_{1}", defaultName, i);
            }

            return name;
        }
        /// <summary>
        /// Gets the name of the persist file.
        /// </summary>
        /// <param name="directoryName">Name of the directory.</param>
        /// <param name="nodeName">Name of the node.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">directoryName</exception>
        public static string GetPersistFileName(string directoryName, string nodeName)
        {
            if (string.IsNullOrWhiteSpace(directoryName))
            {
                throw new ArgumentNullException("directoryName");
            }

            // The node name gets the .lcx extension and is joined under the directory; for
            // example, directory Proj and node Panel_1 give Proj\Panel_1.lcx on Windows.
            string persistFileName = Path.Combine(directoryName, nodeName + ".lcx");

            return persistFileName;
        }

        /// <summary>
        /// Gets the online thumb.
        /// </summary>
        /// <param name="image">The image.</param>
        /// <returns></returns>
        public static Image GetOnlineThumb(Image image)
        {
            // The result is always 32 by 32 in 24-bit RGB whatever the source size; the source is
            // drawn from the top left corner, so any part beyond 32 by 32 falls outside the
            // bitmap.
            Bitmap bitmap = new Bitmap(32, 32, PixelFormat.Format24bppRgb);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.DrawImage(image, new Point(0, 0));
                SolidBrush blueBrush = new SolidBrush(Color.LightGreen);
                Pen blueLine = new Pen(blueBrush) { Color = Color.LightGreen, Width = 4 };
                // A 4-pixel light green frame inset by 2 pixels marks the icon as online; both its
                // width and height come from the source width, so the frame expects a square icon.
                g.DrawRectangle(blueLine, 2, 2, image.Width - 4, image.Width - 4);
            }
            return bitmap;
        }

        #region Software incompatible thumb
        /// <summary>
        /// Overlays a red X on a 32 by 32 copy of the icon to flag incompatible software, using the
        /// same bitmap setup as GetOnlineThumb.
        /// </summary>
        public static Image GetSwUnCompatibleThumb(Image image)
        {
            Bitmap bitmap = new Bitmap(32, 32, PixelFormat.Format24bppRgb);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.DrawImage(image, new Point(0, 0));
                SolidBrush redSlash = new SolidBrush(Color.Red);
                Pen redLine = new Pen(redSlash) { Color = Color.Red, Width = 4 };
                // The two 4-pixel red lines cross the icon; for a 32-pixel-wide icon they run from
                // (2,2) to (28,28) and from (30,2) to (2,30).
                g.DrawLine(redLine, new Point(2, 2), new Point(image.Width - 4, image.Width - 4));
                g.DrawLine(redLine, new Point(image.Width - 2, 2), new Point(2, image.Width - 2));
            }
            return bitmap;
        }
        #endregion

        /// <summary>
        /// Determines whether this instance [can use clipboard data] the specified clipboard data.
        /// </summary>
        /// <param name="clipboardData">The clipboard data.</param>
        /// <returns>
        ///   <c>true</c> if this instance [can use clipboard data] the specified clipboard data; otherwise, <c>false</c>.
        /// </returns>
        public static bool CanUseClipboardData(IDataObject clipboardData)
        {
            // Clipboard content is usable exactly when GetClipboardData finds a node-type entry in
            // it.
            return GetClipboardData(clipboardData) != null;
        }

        /// <summary>
        /// Gets the clipboard data.
        /// </summary>
        /// <param name="clipboardData">The clipboard data.</param>
        /// <returns></returns>
        public static string GetClipboardData(IDataObject clipboardData)
        {
            if (clipboardData == null)
            {
                return null;
            }
            // Node data is expected as a Dictionary<Guid, string> keyed by GuidLcNodeType; a null
            // input, another data format, or a missing key each return null rather than throwing.
            object iDataObject = clipboardData.GetData(typeof(Dictionary<Guid, string>));
            Dictionary<Guid, string> dataDic = iDataObject as Dictionary<Guid, string>;
            if (dataDic == null)
            {
                return null;
            }
            if (!dataDic.ContainsKey(GuidList.GuidLcNodeType))
            {
                return null;
            }

            return dataDic[GuidList.GuidLcNodeType];
        }



        #region Find available node name for paste node.
        /// <summary>
        /// Finds the name of the avaiable paste node.
        /// </summary>
        /// <param name="nodeNames">The node names.</param>
        /// <param name="sourceNodeName">Name of the source node.</param>
        /// <param name="defaultCopiedNodeName">Default name of the copied node.</param>
        /// <returns></returns>
        public static string FindAvaiablePasteNodeName(string[] nodeNames, string sourceNodeName, string defaultCopiedNodeName)
        {
            // The format string takes the source name as {0} and a counter suffix as {1}; the
            // first attempt uses an empty suffix.
            string copiedNodeName = string.Format(defaultCopiedNodeName, sourceNodeName, string.Empty);
            
            // Check the all device names in current project.
            if (!(nodeNames.Any() && nodeNames.Contains(copiedNodeName)))
            {
                return copiedNodeName;
            }

            // Numbering starts at 2, producing suffixes "(2) ", "(3) " and so on until the
            // formatted name is not in nodeNames; if the plain name and the "(2) " name are both
            // taken, the result uses "(3) ".
            int i = 2;
            do
            {
                copiedNodeName = string.Format(defaultCopiedNodeName, sourceNodeName, String.Format("({0}) ", i++));
            } while (nodeNames.Contains(copiedNodeName));
            return copiedNodeName;
        }
        #endregion

        #region Open firmware update window
        /// <summary>
        /// Opens the firmware update window.
        /// </summary>
        public static void OpenFirmwareUpdateWindow(int deviceId, bool isOid = false)
        {
            // Without the shell's firmware update service nothing is shown and the method returns
            // silently.
            IFirmwareUpdateService service = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SFirmwareUpdateService)) as IFirmwareUpdateService;
            if (service == null)
            {
                return;
            }

            var flashDev = new FlashablePanel();
            string defaultFileFilter;
            HwType? hw;

            // Regular devices take their identity from the stored device configuration, while OID
            // devices get fixed identity values and an icon.
            if (!isOid)
            {
                // Each path asks for confirmation first; anything but OK cancels before the panel
                // is initialized.
                if (MessageBoxResult.OK != ServiceProxy.ShowLcMessageBox(GeneralRes.Update450LFW, MessageBoxButton.OKCancel, MessageBoxImage.Asterisk))
                {
                    return;
                }

                if (!flashDev.Init(deviceId))
                {
                    return;
                }

                // The loaded hardware type also supplies the default firmware file filter; null
                // means no matching hardware, so an error is shown and the update stops.
                hw = ServiceProxy.LoadDeviceHwType(out defaultFileFilter);
                if (null == hw)
                {
                    ServiceProxy.ShowLcMessageBox(GeneralRes.SelectedDeviceTorvodexMatch, MessageBoxButton.OK,
                        MessageBoxImage.Error);
                    return;
                }

                // The product code read by Init is replaced with the numeric value of the hardware
                // type before the panel goes to the flash wrapper.
                flashDev.ProductCode = (ushort)hw.Value;
                // The wrapper is set on the service before the window is opened with the same
                // panel.
                service.ControlFlashWrapper = new ControlFlashWrapper(flashDev);
                service.OpenFirmwareUpdateWindow(defaultFileFilter, flashDev, true, null);
            }
            else
            {
                Image iconArea = Resources.OID;
                if (MessageBoxResult.OK != ServiceProxy.ShowLcMessageBox(GeneralRes.UpdateOIDFW, MessageBoxButton.OKCancel, MessageBoxImage.Asterisk))
                {
                    return;
                }

                // InitOid returns true in every case, so this check never stops the OID path.
                if (!flashDev.InitOid(deviceId))
                {
                    return;
                }

                service.ControlFlashWrapper = new ControlFlashWrapper(flashDev);
                // OID updates pass an empty file filter and show the OID image.
                service.OpenFirmwareUpdateWindow(string.Empty, flashDev, true, iconArea);
            }
        }

        /// <summary>
        /// Get connection path from device preference and device id.
        /// </summary>
        /// <param name="deviceId"></param>
        /// <returns></returns>
        private static string GetConnectionPath(int deviceId)
        {
            // Reads the connection path from the device's stored preferences, falling back to an
            // empty string when no preferences exist for the id.
            string connectionPath = string.Empty;

            var devicePrefer = ServiceProxy.DevicesDataMgr.DevicePreferenceManagerInstance.GetDevicePreferences(deviceId);
            if (devicePrefer != null)
            {
                connectionPath = devicePrefer.LcConnectionPath;
            }

            return connectionPath;
        }
        #endregion
    }
}
