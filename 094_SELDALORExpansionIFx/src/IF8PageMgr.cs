/*
 * Manages the configuration pages of the 1794-IF8 expansion module, which has eight channels. It
 * lists a General page and eight channel pages, builds each channel page as a WPF control hosted
 * in a WinForms container, and validates configuration bytes one channel page at a time. The
 * protected overrides are ConfigPageMgrBase hooks for the resource manager, profile manager, page
 * order, default page and page creation. The page GUIDs IF8Page0ID to IF8Page7ID appear in
 * CreateConfigPageInstance, GetConfigPageList and GetChannelID, and each method must map them to
 * the same channel numbers.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.IO;
using System.Drawing;
using SELDALOR.Logger;
using log4net;
using SELDALOR.IOFramework;
using SELDALOR.Expansion.IFx.View;
using SELDALOR.Expansion.IFx.ViewModel;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;

namespace SELDALOR.Expansion.IFx
{
    /// <summary>
    /// 1794-IF8模块的配置页面管理类
    /// </summary>
    public class IF8PageMgr : ConfigPageMgrBase, IPageMgrValidation
    {
        /// <summary>
        /// Used only to log the message of an exception raised while building the profile manager.
        /// </summary>
        private static readonly log4net.ILog logger_ = log4net.LogManager.GetLogger(typeof(IF8PageMgr));

        /// <summary>
        /// Parsed into moduleInstance by both constructors; it differs from the IF4 manager's
        /// constant.
        /// </summary>
        private const string moduleInstanceGuidStr = "a7632af4-d0a1-11e1-ba66-782bcbaafa49";
        /// <summary>
        /// Product code, type and vendor ID are handed to ModuleProfileManager with the IF8 profile
        /// XML.
        /// </summary>
        private const ushort moduleProductCode = 206;
        private const ushort moduleProductType = 10;
        private const ushort moduleVendorID = 1;

        // OCS offset = 18
        private const byte offsetOfAlarm = 18;

        /// <summary>
        /// Given to every IFxValidator; the channel pages themselves receive only their own channel
        /// number.
        /// </summary>
        private const int channelCount = 8;

        // channel ID
        private const byte Channel0 = 0;
        /// <summary>
        /// Channel0 to Channel7 are the numbers given to CreateConfigChannel; GetChannelID and
        /// GetPageName use the plain literals 0 to 7, which must agree with them.
        /// </summary>
        private const byte Channel1 = 1;
        private const byte Channel2 = 2;
        private const byte Channel3 = 3;
        private const byte Channel4 = 4;
        private const byte Channel5 = 5;
        private const byte Channel6 = 6;
        private const byte Channel7 = 7;

        #region Constructors
        /// <summary>
        /// A null module manager and module go to the base, so this instance is not yet bound to a
        /// module.
        /// </summary>
        public IF8PageMgr()
            : base(null, null, "")
        {
            moduleInstance = new Guid(moduleInstanceGuidStr);
        }

        public IF8PageMgr(IIOModuleManager moduleMgr, IIOModule module)
            : base(moduleMgr, module, "")
        {
            moduleInstance = new Guid(moduleInstanceGuidStr);
        }
        #endregion
        
        /// <summary>
        /// Supplies the resource manager that maps IF8 page GUIDs to resource keys.
        /// </summary>
        protected override IModuleResourceMgr InitializeResourceManager()
        {
            return new IF8ResManager();
        }

        /// <summary>
        /// 创建IF8模块的配置页
        /// </summary>
        /// <param name="pageID"></param>
        /// <param name="catalogName"></param>
        /// <param name="fwOSVersion"></param>
        /// <returns></returns>
        protected override IConfigPage CreateConfigPageInstance(Guid pageID, string catalogName, Version fwOSVersion)
        {
            // Each of the eight channel GUIDs builds a channel page with the same alarm offset; an
            // unknown GUID, such as the General page, goes to the base implementation.
            if (pageID == CommDefs.IF8Page0ID) {
                return this.CreateConfigChannel(this, pageID, Channel0, offsetOfAlarm);
            }
            else if (pageID == CommDefs.IF8Page1ID) {
                return this.CreateConfigChannel(this, pageID, Channel1, offsetOfAlarm);
            }
            else if (pageID == CommDefs.IF8Page2ID) {
                return this.CreateConfigChannel(this, pageID, Channel2, offsetOfAlarm);
            }
            else if (pageID == CommDefs.IF8Page3ID) {
                return this.CreateConfigChannel(this, pageID, Channel3, offsetOfAlarm);
            }
            else if (pageID == CommDefs.IF8Page4ID) {
                return this.CreateConfigChannel(this, pageID, Channel4, offsetOfAlarm);
            }
            else if (pageID == CommDefs.IF8Page5ID) {
                return this.CreateConfigChannel(this, pageID, Channel5, offsetOfAlarm);
            }
            else if (pageID == CommDefs.IF8Page6ID) {
                return this.CreateConfigChannel(this, pageID, Channel6, offsetOfAlarm);
            }
            else if (pageID == CommDefs.IF8Page7ID) {
                return this.CreateConfigChannel(this, pageID, Channel7, offsetOfAlarm);
            }
            else {
                return base.CreateConfigPageInstance(pageID, catalogName, fwOSVersion);
            }
        }

        /// <summary>
        /// 初始化ModulePMgr
        /// </summary>
        protected override void InitializeModuleProfileMgr()
        {
            // Parsing or construction failures are logged and rethrown as a CCWException wrapping
            // the original.
            try
            {
                // The profile is an XML string resource; XElement.Parse throws on malformed text,
                // which the catch below handles.
                XElement moduleProfile = XElement.Parse(IFxResources.IF8);
                IDllModuleProfileProvider profileProvider = this.GetProfileProvider();
                this.moduleProfileMgr = new ModuleProfileManager(moduleProfile, null,
                    moduleProductCode, moduleProductType, moduleVendorID, this, profileProvider);
            }
            catch (Exception ex)
            {
                logger_.ErrorFormat(ex.Message);
                throw new CCWException(IFxResources.InitIF8MgrFailedMessage, ex);
            }
        }

        /// <summary>
        /// 获取模块的Profile
        /// </summary>
        /// <returns></returns>
        private IDllModuleProfileProvider GetProfileProvider()
        {
            // Uses the location of the assembly holding this class; the provider receives both the
            // file path and its directory.
            string assemblyPath = Assembly.GetExecutingAssembly().Location;
            string moduleFolder = System.IO.Path.GetDirectoryName(assemblyPath);

            // Resolves to IF8PageMgr's namespace-qualified name, because this method is declared
            // in that class.
            string assemblyType = MethodBase.GetCurrentMethod().DeclaringType.ToString();
            IDllModuleProfileProvider profileProvider = new DllModuleProfileProvider(moduleFolder, assemblyPath, assemblyType);
            return profileProvider;
        }


        /// <summary>
        /// 获取配置模块的相关Page
        /// </summary>
        /// <returns>配置Page集合</returns>
        protected override SortedList<int, ModulePageInfo> GetConfigPageList()
        {
            // Key 0 is the General page and key n from 1 to 8 is channel n - 1, so channel 5 sits
            // at key 6. Only the channel 0 entry passes true as its last argument.
            return new SortedList<int, ModulePageInfo>
            {
                {0, new ModulePageInfo(CommDefs.GeneralPageID, IFxResources.GeneralCaption, helpFileName, false) },
                {1, new ModulePageInfo(CommDefs.IF8Page0ID, GetPageName(0), helpFileName, true) },

                {2, new ModulePageInfo(CommDefs.IF8Page1ID, GetPageName(1), helpFileName, false) },

                {3, new ModulePageInfo(CommDefs.IF8Page2ID, GetPageName(2), helpFileName, false) },

                {4, new ModulePageInfo(CommDefs.IF8Page3ID, GetPageName(3), helpFileName, false) },

                {5, new ModulePageInfo(CommDefs.IF8Page4ID, GetPageName(4), helpFileName, false) },

                {6, new ModulePageInfo(CommDefs.IF8Page5ID, GetPageName(5), helpFileName, false) },

                {7, new ModulePageInfo(CommDefs.IF8Page6ID, GetPageName(6), helpFileName, false) },

                {8, new ModulePageInfo(CommDefs.IF8Page7ID, GetPageName(7), helpFileName, false) }
            };
        }

        #region Validate
        /// <summary>
        /// Collects formatted errors from every channel page found in PageInfoInstances. The result
        /// is never null; it is empty when there are no pages or nothing fails.
        /// </summary>
        public List<string> ValidateConfigData(byte[] configData)
        {
            List<string> errorList = new List<string>();
            // Returns before touching configData when there are no page instances.
            if ((this.PageInfoInstances == null)
                || (!this.PageInfoInstances.Any<KeyValuePair<int, ModulePageInfo>>()))
            {
                return errorList;
            }

            foreach (var item in this.PageInfoInstances)
            {
                Guid pageID = item.Value.PageID;
                // Pages that are not channel pages give null and are not validated.
                byte? channelID = GetChannelID(pageID);
                if (channelID.HasValue)
                {
                    // Each channel gets its own validator over the full array, with the
                    // eight-channel count and the alarm offset.
                    IFxValidator validator = new IFxValidator(configData, (byte)channelID, channelCount, offsetOfAlarm, pageID.ToString());
                    if (validator != null)
                    {
                        List<string> errList = null;
                        bool ret = validator.Validate(out errList);
                        // Only a failed result that comes with a list contributes messages.
                        if (!ret && errList != null)
                        {
                            errorList.AddRange(this.FormatErrorMessage(errList, (byte)channelID));
                        }
                    }
                }
            }

            return errorList;
        }

        /// <summary>
        /// Formats each message with IF8BuildErrorDescription, channel number as argument 0 and
        /// text as argument 1. Two errors on channel 7 produce two strings in the same order; a
        /// null input gives an empty list.
        /// </summary>
        private List<string> FormatErrorMessage(List<string> errList, byte channelID)
        {
            List<string> list = new List<string>();
            if (errList != null)
            {
                foreach (string item in errList)
                {
                    list.Add(String.Format(IFxResources.IF8BuildErrorDescription, channelID, item));
                }
            }

            return list;
        }
        #endregion

        #region Utilities
        /// <summary>
        /// Returns the localized caption for channels 0 to 7; any other value returns the channel 0
        /// caption.
        /// </summary>
        private string GetPageName(int channelID)
        {
            string str = string.Empty;
            switch (channelID)
            {
                case 0:
                    str = IFxResources.IFxCH0PageName;
                    break;
                case 1:
                    str = IFxResources.IFxCH1PageName;
                    break;
                case 2:
                    str = IFxResources.IFxCH2PageName;
                    break;
                case 3:
                    str = IFxResources.IFxCH3PageName;
                    break;
                case 4:
                    str = IFxResources.IFxCH4PageName;
                    break;
                case 5:
                    str = IFxResources.IFxCH5PageName;
                    break;
                case 6:
                    str = IFxResources.IFxCH6PageName;
                    break;
                case 7:
                    str = IFxResources.IFxCH7PageName;
                    break;
                default:
                    str = IFxResources.IFxCH0PageName;
                    break;
            }
            return str;
        }

        /// <summary>
        /// Object.Equals boxes the two Guids and compares them by value; a GUID matching no channel
        /// page returns null.
        /// </summary>
        private byte? GetChannelID(Guid pageID)
        {
            if (Object.Equals(pageID, CommDefs.IF8Page0ID))
            {
                return 0;
            }
            else if (Object.Equals(pageID, CommDefs.IF8Page1ID))
            {
                return 1;
            }
            else if (Object.Equals(pageID, CommDefs.IF8Page2ID))
            {
                return 2;
            }
            else if (Object.Equals(pageID, CommDefs.IF8Page3ID))
            {
                return 3;
            }
            else if (Object.Equals(pageID, CommDefs.IF8Page4ID))
            {
                return 4;
            }
            else if (Object.Equals(pageID, CommDefs.IF8Page5ID))
            {
                return 5;
            }
            else if (Object.Equals(pageID, CommDefs.IF8Page6ID))
            {
                return 6;
            }
            else if (Object.Equals(pageID, CommDefs.IF8Page7ID))
            {
                return 7;
            }
            return null;
        }

        /// <summary>
        /// Builds a channel page from a WinForms host container and a WPF control whose view model
        /// knows this manager, the channel and the alarm offset. The container uses the manager's
        /// catalogName member.
        /// </summary>
        private IConfigPage CreateConfigChannel(IModuleConfigPageMgr mgr, Guid pageID,byte channelId, byte offsetOfAlarm)
        {
            WPFControlContainer container = new WPFControlContainer(mgr, pageID, catalogName);
            IFxControlWPF userControl = new IFxControlWPF(new IFxViewModel(mgr, channelId, offsetOfAlarm, pageID));

            // The minimum size is read before the control is added and is later used as the scroll
            // extent.
            double controlWidth = userControl.MinWidth;
            double controlHeight = userControl.MinHeight;

            container.AddUserControl(userControl);

            container.Visible = true;
            container.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SetScrollMinSize(container, controlWidth, controlHeight);
            return container;
        }

        /// <summary>
        /// Scales the WPF minimum size into container pixels and truncates the result: 640 by 480
        /// with factor 1.5 on both axes gives 960 by 720, while 333.3 would become 333.
        /// </summary>
        private void SetScrollMinSize(WPFControlContainer container, double controlWidth, double controlHeight)
        {
            double csWidth = controlWidth * container.ContainerScaleFactor.Width;
            double csHeight = controlHeight * container.ContainerScaleFactor.Height;

            container.AutoScrollMinSize = new Size((int)csWidth, (int)csHeight);
        }
        #endregion

        /// <summary>
        /// Fixed answers: reported as an expansion module only.
        /// </summary>
        public override bool IsUPModule()
        {
            return false;
        }

        public override bool IsUPIOModule()
        {
            return false;
        }

        public override bool IsExpansionModule()
        {
            return true;
        }

        /// <summary>
        /// The page first shown is channel 0, not General.
        /// </summary>
        protected override void SetDefaultPage()
        {
            this.defaultPageID = CommDefs.IF8Page0ID;
        }
    }
}
