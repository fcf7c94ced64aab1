/*
 * Exposes a peripheral's driver code and category, taken from catalog XML. The static constructor
 * registers PeriphInfoCatalogAdapter for DsiPeriphInfoClass. The adapter parses Info elements into
 * a PeriphInfoCatalogData, which SetCatalogData stores through the class's CatalogData setter.
 * DriverCode and Category read straight from that stored data.
 */
namespace LORLEVEX.Model.DSI.PeriphInfo
{
    using System;
    using System.Xml;
    using LORLEVEX.Model.Core;
    using LORLEVEX.Model.DSI.HostInfo;
    using LORLEVEX.Model.DSI.Properties;
    using LORLEVEX.Utilities;
    using LORLEVEX.Utilities.Message;
    using System.Diagnostics;

    internal class PeriphInfoCatalogAdapter : ICatalogAdapter
    {
        private const string s_InfoTag = "Info";
        private const string s_DriverCodeAttribute = "DriverCode";
        private const string s_CategoryAttribute = "Category";

        #region ICatalogAdapter Implementation

        public void SetCatalogData(Object auxData, Object target)
        {
            ((DsiPeriphInfoClass)target).CatalogData = (PeriphInfoCatalogData)auxData;
        }

        public Object GetCatalogData(XmlNode sourceData)
        {
            PeriphInfoCatalogData data = new PeriphInfoCatalogData();
            
            // Each child named Info overwrites both fields, so the last one wins. With none, the
            // data keeps its defaults of driver code 0 and an empty category.
            foreach (XmlNode subNode in sourceData.ChildNodes)
            {
                if(subNode.Name == s_InfoTag)
                {
                    // Both attributes must be present: for a missing one the indexer returns null,
                    // and reading Value then throws a NullReferenceException. The DriverCode text
                    // goes through Math2.ParseIntegerUInt before the cast.
                    data.DriverCode = (DsiDriverCode)Math2.ParseIntegerUInt(subNode.Attributes[s_DriverCodeAttribute].Value);
                    data.Category = subNode.Attributes[s_CategoryAttribute].Value;
                }
            }

            return data;
        }

        public Object GetCatalogData(Object target)
        {
            return ((DsiPeriphInfoClass)target).CatalogData;
        }

        #endregion
    }

    internal class DsiPeriphInfoClass : DsiModuleData, IDsiPeriphInfoClass
    {
        #region Constants/Readonly
        internal const string IDsiPeriphInfoGuid = "3C32DE19-F617-4264-8364-7D1D6E0C9846";
        #endregion

        #region Variables
        private Boolean m_isSupported = true;
        private PeriphInfoCatalogData m_catalogData = new PeriphInfoCatalogData();
        #endregion

        #region Static constructor
        /// <summary>
        /// Runs once before the class is first used, so the catalog adapter is registered before
        /// any instance exists.
        /// </summary>
        static DsiPeriphInfoClass()
        {
            Adapters.CatalogAdapters[typeof(DsiPeriphInfoClass)] = new PeriphInfoCatalogAdapter();
        }
        #endregion

        #region Constructors
        public DsiPeriphInfoClass()
            :base(new Guid(IDsiPeriphInfoGuid))
        {

        }
        #endregion

        #region IVersionModuleData Implementation
        /// <summary>
        /// No device data is read here; the current object version is returned at once.
        /// </summary>
        protected override Version Initialize(TaskToken token)
        {
            return ObjectVersion;
        }
        #endregion

        #region IModuleData Implementation

        /// <summary>
        /// The clone starts with default catalog data rather than a copy of this instance's data.
        /// </summary>
        protected override CacheableObject CloneWithoutData()
        {
            return new DsiPeriphInfoClass();
        }

        /// <summary>
        /// m_isSupported starts true and nothing in this class changes it, so this always reports
        /// true.
        /// </summary>
        public override Boolean IsSupported
        {
            get { return m_isSupported; }
        }

        #endregion

        #region IDsiPeriphInfoClass Members

        public DsiDriverCode DriverCode
        {
            [DebuggerStepThrough]
            get { return CatalogData.DriverCode; }
        }

        public String Category
        {
            [DebuggerStepThrough]
            get { return CatalogData.Category; }
        }

        public PeriphInfoCatalogData CatalogData
        {
            [DebuggerStepThrough]
            get { return m_catalogData; }
            set
            {
                // Null is rejected so that DriverCode and Category can always read from the stored
                // data.
                if(value.IsNull())
                    throw new ArgumentNullException();
                    
                m_catalogData = value;
            }
        }

        #endregion

        #region IChangingData Implementation
        
        /// <summary>
        /// No changing data is offered: the out value is null and false is returned for every path.
        /// </summary>
        public override Boolean TryGetChangingData(String pathId, out IChangingData changingData)
        {
            changingData = null;
            return changingData.IsNotNull();
        }

        #endregion

        #region IObjectDescription
        public override String Description
        {
            get
            {
                return Resources.PeripheralInfo_Description;
            }
        }
        #endregion


    }
}
