/*
 * Manages the configuration pages of the 1794-IF4 expansion module. It offers a General page plus
 * four channel pages, builds each channel page as a WPF view inside a WinForms container, and
 * checks a configuration byte array channel by channel. The protected overrides are hooks of
 * ConfigPageMgrBase that supply the resource manager, profile manager, ordered page list, default
 * page and page instances. CreateConfigPageInstance, GetChannelID, GetPageName and
 * GetConfigPageList each map the same four page GUIDs to channels 0 to 3, so they must be changed
 * together.
 */
using System;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Collections;
using SELDALOR.Logger;
using log4net;
using SELDALOR.IOFramework;
using SELDALOR.Expansion.IFx.View;
using SELDALOR.Expansion.IFx.ViewModel;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;

namespace SELDALOR.Expansion.IFx
{
    /// <summary>
    /// 1794-IF4:配置模块的类
    /// </summary>
    public class IF4PageMgr : ConfigPageMgrBase, IPageMgrValidation
    {
        private static log4net.ILog logger_ = log4net.LogManager.GetLogger(typeof(IF4PageMgr));

        /// <summary>
        /// Both constructors parse this into moduleInstance; the IF8 manager uses a different
        /// constant.
        /// </summary>
        private const string moduleInstanceGuidStr = "a7632af3-d0a1-11e1-ba66-782bcbaafa49";
        /// <summary>
        /// Product code, product type and vendor ID go together into ModuleProfileManager with the
        /// parsed profile XML.
        /// </summary>
        private const ushort moduleProductCode = 208;
        private const ushort moduleProductType = 10;
        private const ushort moduleVendorID = 1;

        // OCS offset = 10
        private const byte offsetOfAlarm = 10;
        private const int channelCount = 4;

        #region Constructors
        /// <summary>
        /// Passes a null module manager and module to the base, so only moduleInstance is set here.
        /// </summary>
        public IF4PageMgr()
            : base(null, null, "")
        {
            moduleInstance = new Guid(moduleInstanceGuidStr);
        }

        public IF4PageMgr(IIOModuleManager moduleMgr, IIOModule module)
            : base(moduleMgr, module, "")
        {
            moduleInstance = new Guid(moduleInstanceGuidStr);
        }
        #endregion

        protected override IModuleResourceMgr InitializeResourceManager()
        {
            return new IF4ResManager();
        }

        /// <summary>
        /// 创建IF4模块的配置页
        /// </summary>
        /// <param name="pageID"></param>
        /// <param name="catalogName"></param>
        /// <param name="fwOSVersion"></param>
        /// <returns></returns>
        protected override IConfigPage CreateConfigPageInstance(Guid pageID, string catalogName, Version fwOSVersion)
        {
 	       // Each channel page GUID picks its channel number, and every channel shares the same
 	       // alarm offset; any other GUID, the General page included, is built by the base class.
 	       if (pageID == CommDefs.IF4Page0ID) {
                return this.CreateConfigChannel(this, pageID, 0, offsetOfAlarm);
            }
            else if (pageID == CommDefs.IF4Page1ID) {
                return this.CreateConfigChannel(this, pageID, 1, offsetOfAlarm);
            }
            else if (pageID == CommDefs.IF4Page2ID) {
                return this.CreateConfigChannel(this, pageID, 2, offsetOfAlarm);
            }
            else if (pageID == CommDefs.IF4Page3ID) {
                return this.CreateConfigChannel(this, pageID, 3, offsetOfAlarm);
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
            // A malformed profile string or a failing constructor is logged and rethrown as a
            // CCWException that keeps the original as its inner exception.
            try
            {
                XElement moduleProfile = XElement.Parse(IFxResources.IF4);
                IDllModuleProfileProvider profileProvider = this.GetProfileProvider();
                this.moduleProfileMgr = new ModuleProfileManager(moduleProfile, null,
                    moduleProductCode, moduleProductType, moduleVendorID, this, profileProvider);
            }
            catch (Exception ex)
            {
                logger_.ErrorFormat(ex.Message);
                throw new CCWException(IFxResources.InitIF4MgrFailedMessage, ex);
            }
        }

        /// <summary>
        /// 获取模块的Profile
        /// </summary>
        /// <returns></returns>
        private IDllModuleProfileProvider GetProfileProvider()
        {
            string assemblyPath = Assembly.GetExecutingAssembly().Location;
            string moduleFolder = System.IO.Path.GetDirectoryName(assemblyPath);

            // DeclaringType is IF4PageMgr here, so ToString gives the namespace-qualified class
            // name.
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
            // The keys set display order: 0 is General, and key n from 1 to 4 holds channel n - 1.
            // Only the channel 0 entry passes true as the last argument.
            return new SortedList<int, ModulePageInfo>
            {
                {0, new ModulePageInfo(CommDefs.GeneralPageID, IFxResources.GeneralCaption, helpFileName, false) },
                {1, new ModulePageInfo(CommDefs.IF4Page0ID, GetPageName(0), helpFileName, true) },

                {2, new ModulePageInfo(CommDefs.IF4Page1ID, GetPageName(1), helpFileName, false) },

                {3, new ModulePageInfo(CommDefs.IF4Page2ID, GetPageName(2), helpFileName, false) },

                {4, new ModulePageInfo(CommDefs.IF4Page3ID, GetPageName(3), helpFileName, false) }
            };
        }

        protected override void SetDefaultPage()
        {
            this.defaultPageID = CommDefs.IF4Page0ID;
        }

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

        #region Validat the Config data
        /// <summary>
        /// Returns every formatted error across the channel pages. The result is an empty list,
        /// never null, when there are no pages or no errors. Each channel is checked against the
        /// whole configData array.
        /// </summary>
        public List<string> ValidateConfigData(byte[] configData)
        {
            List<string> errorList = new List<string>();
            if ((this.PageInfoInstances == null)
                || (!this.PageInfoInstances.Any<KeyValuePair<int, ModulePageInfo>>()))
            {
                return errorList;
            }

            foreach (var item in this.PageInfoInstances)
            {
                Guid pageID = item.Value.PageID;
                // The General page yields null here and is skipped.
                byte? channelID = GetChannelID(pageID);
                if (channelID.HasValue)
                {
                    // A fresh validator per channel gets the whole array, the channel number, the
                    // four-channel count, the alarm offset and the page GUID as text.
                    IFxValidator validator = new IFxValidator(configData, (byte)channelID, channelCount, offsetOfAlarm, pageID.ToString());
                    if (validator != null)
                    {
                        List<string> errList = null;
                        bool ret = validator.Validate(out errList);
                        // A failed check that returns a null list adds nothing.
                        if (!ret && errList != null) {
                            errorList.AddRange(this.FormatErrorMessage(errList, (byte)channelID));
                        }
                    }
                }
            }

            return errorList;
        }

        /// <summary>
        /// Prefixes each raw message through the IF4BuildErrorDescription format, with the channel
        /// number as argument 0 and the message as argument 1; output order matches input order.
        /// </summary>
        private List<string> FormatErrorMessage(List<string> errList, byte channelID) {
            List<string> list = new List<string>();
            if (errList != null) {
                foreach (string item in errList) {
                    list.Add(String.Format(IFxResources.IF4BuildErrorDescription,  channelID, item));
                }
            }

            return list;
        }
        #endregion

        /// <summary>
        /// Any number outside 0 to 3 falls back to the channel 0 caption, so no name is ever empty.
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
                default:
                    str = IFxResources.IFxCH0PageName;
                    break;
            }
            return str;
        }

        private byte? GetChannelID(Guid pageID) {
            if (Object.Equals(pageID, CommDefs.IF4Page0ID)) {
                return 0;
            }
            else if (Object.Equals(pageID, CommDefs.IF4Page1ID)) {
                return 1;
            }
            else if (Object.Equals(pageID, CommDefs.IF4Page2ID)) {
                return 2;
            }
            else if (Object.Equals(pageID, CommDefs.IF4Page3ID)) {
                return 3;
            }
            return null;
        }

        /// <summary>
        /// The container receives the manager's catalogName member, not the catalogName argument of
        /// CreateConfigPageInstance. The view model is bound to this manager, the channel and the
        /// alarm offset.
        /// </summary>
        private IConfigPage CreateConfigChannel(IModuleConfigPageMgr mgr, Guid pageID, byte channelId, byte offsetOfAlarm)
        {
            WPFControlContainer container = new WPFControlContainer(mgr, pageID, catalogName);
            IFxControlWPF userControl = new IFxControlWPF(new IFxViewModel(mgr, channelId, offsetOfAlarm, pageID));

            double controlWidth = userControl.MinWidth;
            double controlHeight = userControl.MinHeight;

            container.AddUserControl(userControl);

            container.Visible = true;
            container.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SetScrollMinSize(container, controlWidth, controlHeight);
            return container;
        }

        /// <summary>
        /// Multiplies the WPF minimum size by ContainerScaleFactor and truncates to whole pixels:
        /// 500 by 301 with factors 1.25 and 1.5 gives 625 by 451, with 451.5 cut down.
        /// </summary>
        private void SetScrollMinSize(WPFControlContainer container, double controlWidth, double controlHeight) {
            double csWidth = controlWidth * container.ContainerScaleFactor.Width;
            double csHeight = controlHeight * container.ContainerScaleFactor.Height;

            container.AutoScrollMinSize = new Size((int)csWidth, (int)csHeight);
        }

    }
}
