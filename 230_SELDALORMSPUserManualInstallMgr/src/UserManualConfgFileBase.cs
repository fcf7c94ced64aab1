/*
 * Shared base for reading the user manual configuration files. It turns a bare file name into a
 * full path under a folder read from a local-machine registry value, creates the file with an
 * empty root when it is absent, and loads it into an XmlDocument for derived classes. The path is
 * looked up again on each load. A missing registry value leaves no path, so every load then fails.
 */
using System.Xml;
using System.Xml.Linq;
using SELDALOR.MSP.PackageToolBase;

namespace SELDALOR.MSP.UserManualInstallMgr
{
    public class UserManualConfgFileBase
    {
        /// <summary>
        /// File name given by the caller; it is combined with the registry folder to form
        /// SysUserManualConfigFile.
        /// </summary>
        private readonly string UserManualConfigFileName;

        //manual config related
        private const string SYS_REGESTRY_SUBKEY = @"SOFTWARE\Fenlevio Automation\CCW\ACP\1.1";
        private const string MANUAL_REGISTRY_KEY_NAME = @"ADDINSDIR";

        /// <summary>
        /// Full path, or null when the registry value is missing; set by SetSysManualConfgFilePath.
        /// </summary>
        protected string SysUserManualConfigFile;

        protected IMSPFileSystem ioSystem;

        protected XmlDocument Document { get; set; }

        /// <summary>
        /// Created on first use unless a replacement was assigned first.
        /// </summary>
        protected IMSPFileSystem MspIOSystem
        {
            get
            {
                if (ioSystem == null)
                {
                    ioSystem = new MSPFileSystem();
                }
                return ioSystem;
            }
            set { ioSystem = value; }
        }

        /// <summary>
        /// Element and attribute names shared by the parser and writer: the root ArrayOfManual
        /// holds Manual elements, and each Manual holds Language children.
        /// </summary>
        protected string xmlArrayOfManualName = "ArrayOfManual";
        protected string xmlManualName = "Manual";
        protected string xmlLanguageName = "Language";
        protected string xmlCultureName = "CultureName";
        protected string xmlMenuTextsName = "MenuTexts";
        protected string xmlStringName = "string";
        protected string xmlTitleName = "Title";
        protected string xmlFileName = "FileName";

        public UserManualConfgFileBase(string configFileName)
        {
            UserManualConfigFileName = configFileName;
        }

        protected virtual bool LoadConfigFile()
        {
            // A fresh document is made on each call, so earlier in-memory edits are discarded. The
            // null resolver stops external resources referenced by the XML from being fetched.
            Document = new XmlDocument();
            Document.XmlResolver = null;
            SetSysManualConfgFilePath();
            if (null != SysUserManualConfigFile)
            {
                if (!MspIOSystem.FileExists(SysUserManualConfigFile))
                {
                    // A missing file is created with just an empty root so the load below
                    // succeeds.
                    CreateManualConfigFile();
                }
                try
                {
                    Document.Load(SysUserManualConfigFile);
                }
                catch
                {
                    // Malformed XML or a read error is reported as false instead of being thrown.
                    return false;
                }
                return true;
            }
            return false;
        }

        protected void SetSysManualConfgFilePath()
        {
            object systemRegestryLocation = null;
            systemRegestryLocation = GetMSPRegisterSystem().GetLocalMachinekeyValue(SYS_REGESTRY_SUBKEY, MANUAL_REGISTRY_KEY_NAME);
            if (null != systemRegestryLocation)
            {
                SysUserManualConfigFile = MspIOSystem.PathCombine((string)systemRegestryLocation, UserManualConfigFileName);
            }
            else
            {
                SysUserManualConfigFile = null;
            }
        }

        protected void CreateManualConfigFile()
        {
            XDocument xmlDocument = new XDocument(new XElement(xmlArrayOfManualName));
            xmlDocument.Save(SysUserManualConfigFile);
        }

        /// <summary>
        /// Virtual so a derived class can supply another registry source.
        /// </summary>
        protected virtual IMSPRegisterSystem GetMSPRegisterSystem()
        {
            return new MSPRegisterSystem();
        }
    }
}
