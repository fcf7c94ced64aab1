/*
 * Exposes the tag editor to other packages. Each call finds the tag editor tool window (instance
 * 0) through the owning package, creating it if needed, and passes the work to the
 * TagEditorControl it hosts. Most methods throw NotSupportedException when the window or its frame
 * can't be obtained, and do nothing when the hosted control isn't a TagEditorControl. Event
 * subscription and raising both go through a private PVcTagEditorEventPublisher created in the
 * constructor, so subscribers and callers that fire events connect only through this service
 * instance. The methods that open the editor also ask the project organisation service for the tag
 * node and make the window track it.
 */
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using JALROTIX.CommonLibrary.Designtime.Events;
using JALROTIX.PVcPrjOrgPackage.Interfaces;
using JALROTIX.PVcReportViewerLibrary;
using JALROTIX.PVcTagEditorPackage.VM;
using System;
using System.Collections.Generic;

namespace JALROTIX.PVcTagEditorPackage
{
    public class TagEditorService : ITagEditorService, STagEditorService
    {
        /// <summary>
        /// Reference to the owning package.
        /// </summary>
        PVcTagEditorPackagePackage m_Package = null;
        /// <summary>
        /// Holds the tag-address double-click and import-tags subscriptions for as long as this
        /// service lives.
        /// </summary>
        PVcTagEditorEventPublisher m_PVcTagEditorEventPublisher = null;

        /// <summary>
        /// Create a new instance of TagEditorService.
        /// </summary>
        public TagEditorService(PVcTagEditorPackagePackage package)
        {
            m_Package = package;
            m_PVcTagEditorEventPublisher = new PVcTagEditorEventPublisher();
        }

        void ITagEditorService.OpenTagEditor()
        {
            // Passing true creates the tool window if it doesn't exist yet, so a null window or
            // frame afterwards means it could not be created.
            TagEditorToolWindow toolWindow = (TagEditorToolWindow)m_Package.FindToolWindow(typeof(TagEditorToolWindow), 0, true);

            if ((null == toolWindow) || (null == toolWindow.Frame))
            {
                // Callers of OpenTagEditor must be ready for this exception when the window can't
                // be created.
                throw new NotSupportedException(Resources.CanNotCreateWindow);
            }

            IVsWindowFrame windowFrame = (IVsWindowFrame)toolWindow.Frame;
            // ThrowOnFailure turns a failing HRESULT from Show into an exception, so node tracking
            // below runs only after the window has been shown.
            Microsoft.VisualStudio.ErrorHandler.ThrowOnFailure(windowFrame.Show());

            // If the project organisation service isn't available, the window is still shown but
            // is not tied to the tag node's selection.
            var prjOrgService = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (prjOrgService != null)
            {
                IVsHierarchy hier;
                uint itemid;

                // Gets the hierarchy and item id of the tag node so that the window can follow
                // that node.
                prjOrgService.GetNodeHierarchy(PVcNodeHierarchy.PVcTagNodeHierarchy, out hier, out itemid);
                toolWindow.TrackNodeSelection(hier, itemid);

            }
        }

        /// <summary>
        /// Unlike most other window operations here, a missing window, frame or control makes this
        /// return without throwing.
        /// </summary>
        void ITagEditorService.UpdateExternalTagTab()
        {
            // get the tooltipwindow
            TagEditorToolWindow toolWindow = (TagEditorToolWindow)m_Package.FindToolWindow(typeof(TagEditorToolWindow), 0, true);

            if ((null == toolWindow) || (null == toolWindow.Frame))
            {
                return;
            }

            // If the hosted window isn't a TagEditorControl, there is nothing to refresh.
            var tagEditorCtrl = toolWindow.Window as TagEditorControl;
            if(tagEditorCtrl == null)
            {
                return;
            }

            tagEditorCtrl.UpdateExternalTags();
        }

        /// <summary>
        /// Runs the same steps as the parameterless OpenTagEditor, then highlights tagName among
        /// the external tags.
        /// </summary>
        void ITagEditorService.OpenTagEditor(string tagName)
        {

            TagEditorToolWindow toolWindow = (TagEditorToolWindow)m_Package.FindToolWindow(typeof(TagEditorToolWindow), 0, true);

            if ((null == toolWindow) || (null == toolWindow.Frame))
            {
                throw new NotSupportedException(Resources.CanNotCreateWindow);
            }

            IVsWindowFrame windowFrame = (IVsWindowFrame)toolWindow.Frame;
            Microsoft.VisualStudio.ErrorHandler.ThrowOnFailure(windowFrame.Show());

            var prjOrgService = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (prjOrgService != null)
            {
                IVsHierarchy hier;
                uint itemid;

                prjOrgService.GetNodeHierarchy(PVcNodeHierarchy.PVcTagNodeHierarchy, out hier, out itemid);
                toolWindow.TrackNodeSelection(hier, itemid);

            }

            // The control comes from GetTagEditorControl here rather than from a cast of Window.
            toolWindow.GetTagEditorControl().HighLightExternalTag(tagName);
        }

        void ITagEditorService.CloseTagEditor()
        {
            // false means an absent window is not created just so it can be hidden.
            ToolWindowPane toolWin = m_Package.FindToolWindow(typeof(TagEditorToolWindow), 0, false);
            if (toolWin != null)
            {
                // A failing HRESULT from Hide is raised as an exception.
                Microsoft.VisualStudio.ErrorHandler.ThrowOnFailure(((IVsWindowFrame)toolWin.Frame).Hide());
            }
        }

        void ITagEditorService.SubscribePVcTagEditorEvent<T>(PVcTagEditorEventType eventType, EventHandler<T> handler)
        {
            // The handler is cast to the delegate type the chosen event expects. If T doesn't
            // match, for example EventHandler<EventArgs> with PVcTagAddressDoubleClicked, the cast
            // gives null and nothing is subscribed, with no error.
            switch (eventType)
            {
                case PVcTagEditorEventType.PVcTagAddressDoubleClicked:
                    EventHandler<TagEventArgs> tagAddrDoubleClickedEvent = handler as EventHandler<TagEventArgs>;
                    if (tagAddrDoubleClickedEvent != null)
                    {
                        m_PVcTagEditorEventPublisher.TagAddressDoubleClickedEvent += tagAddrDoubleClickedEvent;
                    }
                    break;
                case PVcTagEditorEventType.PVcImportTagsClicked:
                    EventHandler<EventArgs> importTagsClickedEvent = handler as EventHandler<EventArgs>;
                    if (importTagsClickedEvent != null)
                    {
                        m_PVcTagEditorEventPublisher.ImportTagsClickedEvent += importTagsClickedEvent;
                    }
                    break;
                // Event types other than the two handled above are ignored.
                default:
                    return;
            }
        }

        void ITagEditorService.UnsubscribePVcTagEditorEvent<T>(PVcTagEditorEventType eventType, EventHandler<T> handler)
        {
            // Mirrors SubscribePVcTagEditorEvent: a handler is removed only when its type matches
            // the event; removing a delegate that was never added has no effect.
            switch (eventType)
            {
                case PVcTagEditorEventType.PVcTagAddressDoubleClicked:
                    EventHandler<TagEventArgs> tagAddrDoubleClickedEvent = handler as EventHandler<TagEventArgs>;
                    if (tagAddrDoubleClickedEvent != null)
                    {
                        m_PVcTagEditorEventPublisher.TagAddressDoubleClickedEvent -= tagAddrDoubleClickedEvent;
                    }
                    break;
                case PVcTagEditorEventType.PVcImportTagsClicked:
                    EventHandler<EventArgs> importTagsClickedEvent = handler as EventHandler<EventArgs>;
                    if (importTagsClickedEvent != null)
                    {
                        m_PVcTagEditorEventPublisher.ImportTagsClickedEvent -= importTagsClickedEvent;
                    }
                    break;
                default:
                    return;
            }
        }

        void ITagEditorService.FireTagAddressDoubleClickedEvent(int tagId, string tagName)
        {
            // Raised on the shared publisher, so it reaches the handlers added for this event
            // through SubscribePVcTagEditorEvent.
            m_PVcTagEditorEventPublisher.FireTagAddressDoubleClickedEvent(tagId, tagName);
        }

        void ITagEditorService.SetTagValue(int tagId, string tagDataType, string tagAddress)
        {
            //get the tooltipwindow
            TagEditorToolWindow toolWindow = (TagEditorToolWindow)this.m_Package.FindToolWindow(typeof(TagEditorToolWindow), 0, true);
            if (null == toolWindow || null == toolWindow.Frame)
            {
                throw new NotSupportedException(Resources.CanNotCreateWindow);
            }

            // The value is passed on only when the hosted control is a TagEditorControl; otherwise
            // the call does nothing.
            TagEditorControl control = toolWindow.Window as TagEditorControl;
            if (control != null)
            {
                control.SetTagValue(tagId, tagDataType, tagAddress);
            }
        }

        void ITagEditorService.FireImportTagsClickedButton()
        {
            m_PVcTagEditorEventPublisher.FireImportTagsClickedButton();
        }

        /// <summary>
        /// The variables are handed straight to the control, with no conversion here.
        /// </summary>
        void ITagEditorService.ImportTags(ICollection<Variable> variables)
        {
            TagEditorToolWindow toolWindow = (TagEditorToolWindow)this.m_Package.FindToolWindow(typeof(TagEditorToolWindow), 0, true);
            if (null == toolWindow || null == toolWindow.Frame)
            {
                throw new NotSupportedException(Resources.CanNotCreateWindow);
            }

            TagEditorControl control = toolWindow.Window as TagEditorControl;
            if (control != null)
            {
                control.ImportTags(variables);
            }
        }

        /// <summary>
        /// The editor is opened through the project organisation service's OpenTagEditor, not
        /// through this class. If that service is absent, the method returns without flashing
        /// anything.
        /// </summary>
        void ITagEditorService.ValidationFlash(string tagName)
        {
            //Open tag editor
            IPVcPrjOrgService prjOrgSvc = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if(prjOrgSvc == null)
            {
                return;
            }
            prjOrgSvc.OpenTagEditor();

            //get the tooltipwindow
            TagEditorToolWindow toolWindow = (TagEditorToolWindow)this.m_Package.FindToolWindow(typeof(TagEditorToolWindow), 0, true);
            if (null == toolWindow || null == toolWindow.Frame)
            {
                throw new NotSupportedException(Resources.CanNotCreateWindow);
            }

            TagEditorControl control = toolWindow.Window as TagEditorControl;
            if (control != null)
            {
                control.Flash(tagName);
            }
        }

        void ITagEditorService.GetExternalTags(out List<VMExtTag> extTags)
        {
            // Preset to null so the out parameter has a value when the hosted control isn't a
            // TagEditorControl; callers then receive null.
            extTags = null;

            //get the tooltipwindow
            TagEditorToolWindow toolWindow = (TagEditorToolWindow)this.m_Package.FindToolWindow(typeof(TagEditorToolWindow), 0, true);
            if (null == toolWindow || null == toolWindow.Frame)
            {
                throw new NotSupportedException(Resources.CanNotCreateWindow);
            }

            TagEditorControl control = toolWindow.Window as TagEditorControl;
            if (control != null)
            {
                control.GetExternalTags(out extTags);
            }
        }

        void ITagEditorService.GetMemoryTags(out List<VMMemTag> memTags)
        {
            // Same as GetExternalTags: null when no TagEditorControl is hosted.
            memTags = null;
            //get the tooltipwindow
            TagEditorToolWindow toolWindow = (TagEditorToolWindow)this.m_Package.FindToolWindow(typeof(TagEditorToolWindow), 0, true);
            if (null == toolWindow || null == toolWindow.Frame)
            {
                throw new NotSupportedException(Resources.CanNotCreateWindow);
            }

            TagEditorControl control = toolWindow.Window as TagEditorControl;
            if (control != null)
            {
                control.GetMemoryTags(out memTags);
            }
        }

        void ITagEditorService.GetGlobalTags(out List<VMGlobalConn> globTags)
        {
            // Same as GetExternalTags: null when no TagEditorControl is hosted.
            globTags = null;
            //get the tooltipwindow
            TagEditorToolWindow toolWindow = (TagEditorToolWindow)this.m_Package.FindToolWindow(typeof(TagEditorToolWindow), 0, true);
            if (null == toolWindow || null == toolWindow.Frame)
            {
                throw new NotSupportedException(Resources.CanNotCreateWindow);
            }

            TagEditorControl control = toolWindow.Window as TagEditorControl;
            if (control != null)
            {
                control.GetGlobalTags(out globTags);
            }
        }

        void ITagEditorService.GetTagReportData(out List<ExternalTagReportData> externalTags, out List<MemoryTagReportData> memoryTags, out List<GlobalConnReportData> globalTags)
        {
            // The lists are created before any lookup, so a caller gets empty lists rather than
            // null when no TagEditorControl is hosted.
            externalTags = new List<ExternalTagReportData>();
            memoryTags = new List<MemoryTagReportData>();
            globalTags = new List<GlobalConnReportData>();
            //get the tooltipwindow
            TagEditorToolWindow toolWindow = (TagEditorToolWindow)this.m_Package.FindToolWindow(typeof(TagEditorToolWindow), 0, true);
            if (null == toolWindow || null == toolWindow.Frame)
            {
                throw new NotSupportedException(Resources.CanNotCreateWindow);
            }

            TagEditorControl control = toolWindow.Window as TagEditorControl;
            if (control != null)
            {
                List<VMExtTag> extTags = null;
                control.GetExternalTags(out extTags);
                // Each view-model external tag is copied field by field into a new report record;
                // the view-model objects themselves are not handed to the report.
                foreach(VMExtTag extTag in extTags)
                {
                    ExternalTagReportData reportData = new ExternalTagReportData();
                    reportData.AccessType = extTag.AccessType;
                    reportData.Address = extTag.Address;
                    reportData.Controller = extTag.Controller;
                    reportData.Description = extTag.Description;
                    reportData.MaxValue = extTag.MaxValue;
                    reportData.MinValue = extTag.MinValue;
                    reportData.Name = extTag.Name;
                    reportData.RawMax = extTag.RawMax;
                    reportData.RawMin = extTag.RawMin;
                    reportData.Scaling = extTag.Scaling;
                    reportData.ScaledMax = extTag.ScaledMax;
                    reportData.ScaledMin = extTag.ScaledMin;
                    reportData.Type = extTag.Type;
                    reportData.UpdateRate = extTag.UpdateRate;
                    externalTags.Add(reportData);
                }

                List<VMMemTag> memTags = null;
                control.GetMemoryTags(out memTags);
                foreach(VMMemTag memTag in memTags)
                {
                    MemoryTagReportData reportData = new MemoryTagReportData();
                    reportData.Description = memTag.Description;
                    // InitialValue is converted to text with ToString for the report.
                    reportData.InitialValue = memTag.InitialValue.ToString();
                    reportData.Name = memTag.Name;
                    reportData.Retentive = memTag.Retentive;
                    reportData.Type = memTag.Type;
                    memoryTags.Add(reportData);
                }

                List<VMGlobalConn> globTags = null;
                control.GetGlobalTags(out globTags);
                // Global connections are copied the same way, four fields each.
                foreach(VMGlobalConn globTag in globTags)
                {
                    GlobalConnReportData reportData = new GlobalConnReportData();
                    reportData.AccessType = globTag.AccessType;
                    reportData.DestTag = globTag.DestTag;
                    reportData.SourceTag = globTag.SourceTag;
                    reportData.SystemTag = globTag.SystemTag;
                    globalTags.Add(reportData);
                }
            }
        }

        void ITagEditorService.AddExternalTag(out string strTagName)
        {
            // Left empty when no TagEditorControl is hosted.
            strTagName = string.Empty;
            //get the tooltipwindow
            TagEditorToolWindow toolWindow = (TagEditorToolWindow)this.m_Package.FindToolWindow(typeof(TagEditorToolWindow), 0, true);
            if (null == toolWindow || null == toolWindow.Frame)
            {
                throw new NotSupportedException(Resources.CanNotCreateWindow);
            }

            TagEditorControl control = toolWindow.Window as TagEditorControl;
            if (control != null)
            {
                control.AddExternalTag(out strTagName);
            }
        }

        void ITagEditorService.ReadTagsFromL5XFile(string filePath, int tagId)
        {
            //get the tooltipwindow
            TagEditorToolWindow toolWindow = (TagEditorToolWindow)this.m_Package.FindToolWindow(typeof(TagEditorToolWindow), 0, true);
            // Only the window is checked here, not its Frame, before the call is passed on.
            if (null == toolWindow)
            {
                throw new NotSupportedException(Resources.CanNotCreateWindow);
            }

            TagEditorControl control = toolWindow.Window as TagEditorControl;
            if (control != null)
            {
                // The file path and tag id are passed to the control's L5X import together with a
                // true flag.
                control.ImportTagsFromL5XFile(filePath, tagId, true);
            }
        }

    }
}
