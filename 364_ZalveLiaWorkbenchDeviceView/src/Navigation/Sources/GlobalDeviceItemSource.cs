/*
 * Adds a single link to the deployment view document under the global navigation section. The link
 * points at Deployment.isadpl inside the directory of the open Visual Studio solution and carries
 * priority 100. GetPriority reads that priority back when the section orders its items.
 */
using System;
using System.Collections.Generic;
using System.IO;

using ZalveLia.Workbench.Aam.Core.Authoring;
using ZalveLia.Workbench.DeviceView.Properties;
using ZalveLia.Workbench.DeviceView;
using ZalveLia.Workbench.Wpf.Utility;

using Microsoft.VisualStudio.Shell.Interop;
using System.Windows.Controls;

namespace ZalveLia.Workbench.DeviceView.Navigation.Sources
{
    /// <summary>
    /// Provides filter information for Global.
    /// </summary>
    public class GlobalDeviceItemSource : BaseSectionItemSource
    {
        #region Methods

        /// <inheritdoc/>
        public override IEnumerable<IWbSectionItem> OnParentBuild(IWbSectionItemCollectionProvider factory, IList<object> selection)
        {
            // OnParentBuild is an iterator, so the solution query below runs only when the caller
            // enumerates the result, not when the method is called.
            string solutionDirectory;
            string solutionFile;
            string userOptsFile;
            this.VsSolution.GetSolutionInfo(out solutionDirectory, out solutionFile, out userOptsFile);
            
            // When the solution reports no directory, the sequence is empty and no deployment link
            // appears.
            if (solutionDirectory != null)
            {
                var item = factory.CreateSectionItem();
                item.Element = new DocumentLink
                {
                    Path = Path.Combine(solutionDirectory, "Deployment.isadpl"), 
                    DisplayText = "Deployment View",
                    Image = ImageHelper.CreateBitmapSourceFromBitmap(Resources.DeploymentView),
                    Priority = 100
                };

                yield return item;
            }            
        }

        /// <inheritdoc/>
        public override Control GetUserControl()
        {
            return new DeviceViewLinkUC();
        }

        #endregion

        #region Properties

        /// <inheritdoc/>
        public override Guid ParentSourceId
        {
            get { return NavigationSectionIds.Global; }
        }

        /// <inheritdoc/>
        public override Guid SourceId
        {
            get { return NavigationSectionIds.GlobalDeviceItem; }
        }

        /// <inheritdoc/>
        public override int GetPriority(IWbSectionItem sectionItem)
        {
            var link = sectionItem.Element as DocumentLink;

            // Items whose element is not a DocumentLink fall back to the base class priority.
            if (link == null)
            {
                return base.GetPriority(sectionItem);
            }

            return link.Priority;
        }

        #endregion

    }
}
