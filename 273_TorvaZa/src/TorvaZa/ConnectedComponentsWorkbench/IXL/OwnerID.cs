using System;
using System.Reflection;
using System.Text;
using System.Xml;
using SELDALOR.Logger;

namespace TorvaZa.ConnectedComponentsWorkbench.IXL
{
    /// <summary>
    /// OwnerID is intended to represent an ownership of controller resource.  This is intended to
    /// persist from a session to another session so that ownership lock does not get lost (and thus
    /// unexpected releases of controller control by another thread gets avoided). 
    /// </summary>
    public sealed class OwnerID
    {
        #region Members
        // Logger
        private static CCWLogger logger_ = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Created lazily with no lock, so two threads reaching the getter first may each create
        /// one and the last write wins.
        /// </summary>
        private static OwnerID myOwnerID_ = null;

        // Singleton OwnerID object that gets created once and never changes.  This static object
        // represents the OwnerID for this CCW machine running on this Windows account
        // Surely we could have added operator ==, but kept this simple to avoid side effects as RunAsRunRemote depends on it heavily
        public static OwnerID MyOwnerID
        {
            get
            {
                // The identity is fixed on first use; a later change of Environment.UserName is
                // not picked up.
                if (myOwnerID_ == null)
                {
                    // Create myOwnerID_ one time
                    myOwnerID_ = new OwnerID();
                    myOwnerID_.MachineName = Environment.MachineName;
                    myOwnerID_.UserName = Environment.UserName;
                    myOwnerID_.IsValid = true;

                    logger_.DebugFormat("Creating MyOwnerID singleton: {0}", myOwnerID_.ToString());
                }

                return myOwnerID_;
            }
        }

        // Construct ID from XML string
        public static OwnerID CreateFromXML(string xmlSnippet)
        {
            logger_.DebugFormat("Creating OwnerID from string: {0}", xmlSnippet);

            OwnerID newOwnerID = new OwnerID();
            newOwnerID.FromString(xmlSnippet);
            return newOwnerID;
        }

        // constants that should show up in configuration file	
        readonly string OwnerID_ElemName = "ownerID";
        readonly string Machine_ElemName = "machine";
        readonly string UserName_ElemName = "userName";
        #endregion Members

        #region Constructors
        private OwnerID()
        {
            // All construction happens via Singleton
        }
        #endregion Constructors


        #region Publiv Methods & Props
        public string MachineName { get; private set; }

        public string UserName { get; private set; }

        public bool IsValid { get; private set; }
        #endregion Publiv Methods & Props

       

        #region Private Methods
       

        /// <summary>
        /// Elements must come in the order ownerID, machine, userName; any other order, extra
        /// element or empty input throws XmlException, which sets IsValid false.
        /// </summary>
        private void FromString(string value)
        {
            // assume valid first
            IsValid = true;
            // build XmlReader
            using (XmlReader xr = XmlReader.Create(new System.IO.StringReader(value)))
            {
                try
                {
                    // look for OwnerID element
                    xr.ReadStartElement(OwnerID_ElemName);

                    // get machine name and user name
                    MachineName = xr.ReadElementString(Machine_ElemName);
                    UserName = xr.ReadElementString(UserName_ElemName);

                    xr.ReadEndElement();
                }
                catch (XmlException )
                {
                    // Fields already read stay set when parsing fails, so check IsValid rather
                    // than the name properties.
                    logger_.DebugFormat("XML error in ownerID string: {0}.", value);
                    IsValid = false;
                    return;
                }
            }
        }
        #endregion Private Methods

        /// <summary>
        /// An invalid ID gives an empty string, not XML, so that output must not be passed back to
        /// CreateFromXML expecting a valid owner.
        /// </summary>
        public override string ToString()
        {
            StringBuilder returnString = new StringBuilder();
            if (IsValid)
            {
                XmlWriterSettings xmlSettings = new XmlWriterSettings();
                // Without the declaration, the output is the same snippet CreateFromXML reads,
                // e.g. a machine named PC1 and user op gives a single ownerID element wrapping
                // them.
                xmlSettings.OmitXmlDeclaration = true;

                using (XmlWriter xw = XmlWriter.Create(returnString, xmlSettings))
                {
                    xw.WriteStartElement(OwnerID_ElemName);
                    xw.WriteElementString(Machine_ElemName, MachineName);
                    xw.WriteElementString(UserName_ElemName, UserName);
                    xw.WriteEndElement();
                }
            }

            return returnString.ToString();
        }
    }
}
