/*
 * Builds one compare tool that groups three SubToolCompare entries, one per CompareWorkflowType,
 * all holding the same operation manager. Running any sub-tool builds its compare workflow and
 * replaces that manager's CurrentOperation. The group is enabled when at least one sub-tool is,
 * and it passes the presentation framework to the shared manager.
 */
using System;
using System.Collections.Generic;
using LORLEVEX.OperationComponents;
using LORLEVEX.DefaultPresentationBuilders.Properties;
using LORLEVEX.Utilities;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using LORLEVEX.DrivePresentationModels.PresentationModels;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.Framework.API.Objects;

namespace LORLEVEX.DefaultPresentationBuilders
{
    // MultiTool for Compare
    public class MultiToolCompare : NotifyPropertyChanged, IMultiTool, IOperationTool
    {
        private IOperationManager m_operationManager;

        /// <summary>
        /// MultiToolCompare constructor
        /// </summary>
        /// <param name="operationManager">operation manager</param>
        public MultiToolCompare(IOperationManager operationManager)
        {
            Name = Resources.CompareText;
            m_operationManager = operationManager;

            // Each sub-tool is built with IsEnabled true, so the check below yields true for these
            // three.
            SubToolCompare subToolDefault = new SubToolCompare(operationManager, CompareWorkflowType.CompareDefault);
            SubToolCompare subToolDevice = new SubToolCompare(operationManager, CompareWorkflowType.CompareDevice);
            SubToolCompare subToolFile = new SubToolCompare(operationManager, CompareWorkflowType.CompareFile);

            subToolDefault.Name = Resources.CompareDefaultText;
            subToolDevice.Name = Resources.CompareDeviceText;
            subToolFile.Name = Resources.CompareFileText;

            // The list holds the tools in the order default, file, device, which differs from the
            // order they are built in above.
            CollectionOfTools = new List<ITool>() { subToolDefault, subToolFile, subToolDevice };

            // This must follow the assignment of CollectionOfTools, because AreSubToolsEnabled
            // enumerates it. It is computed only once, so later changes to a sub-tool's IsEnabled
            // are not reflected here.
            IsEnabled = AreSubToolsEnabled();
            Image = new BitmapImage(new System.Uri("/LORLEVEX.WpfViews;component/Resources/Compare_16x.png", System.UriKind.Relative));
        }

        /// <summary>
        /// Collection of tools
        /// </summary>
        public ICollection<ITool> CollectionOfTools
        {
            get; set;
        }

        /// <summary>
        /// Custom Tool Tip
        /// </summary>
        public string CustomToolTip { get; set; }

        /// <summary>
        /// Image
        /// </summary>
        public ImageSource Image { get; set; }

        /// <summary>
        /// Boolean determining whether the tool will be enabled
        /// </summary>
        public bool IsEnabled { get; set; }

        /// <summary>
        /// Tool Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Sets presentation framework for the tool.
        /// </summary>
        /// <param name="framework">Presentation framework</param>
        public void SetPresentationFramework(UDCFramework framework)
        {
            // The framework goes only to the manager shared with the sub-tools; each
            // SubToolCompare's own SetPresentationFramework does nothing.
            m_operationManager.SetPresentationFramework(framework);
        }
        
        private bool AreSubToolsEnabled()
        {

            foreach(ITool tool in CollectionOfTools)
            {
                // The cast assumes every entry implements ISingleTool, which SubToolCompare does.
                if (((ISingleTool)tool).IsEnabled)
                {
                    return true;
                }
            }
            // An empty collection, or one where no tool is enabled, reaches this line.
            return false;
        }
    }
}
