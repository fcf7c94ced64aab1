using System;
using System.Collections.Generic;
using System.Linq;

using TORLELIX.ModelInterface.Common;
using System.IO;
using TORLELIX.Utility;
using SELDALOR.ControlFlash;

namespace TORLELIX.ModelInterface.CIP
{
    /// <summary>
    /// A service used while no device is connected. It reads and writes local CIP objects instead
    /// of a device.
    /// </summary>
    public class NoneOnlineCommunicationService : ICommunicationService
    {
        #region Construct & Destructor
        public NoneOnlineCommunicationService()
        : base()
        {
            // The service is marked offline from the start. Because of that, CancelUpdate in the
            // base class does nothing here.
            Online = false;
        }
        #endregion

        #region Member Variables
        /// <summary>
        /// Indicates the Service is working online;
        /// </summary>
        /// <value>The is online.</value>
        public override bool Online { set; get; }
        #endregion

        /// <summary>
        /// Get all instance of the class code
        /// </summary>
        /// <param name="cipClass"></param>
        public override List<IConfigObject> ExecuteGetAllInstances(UInt16 cipClass)
        {
            // The class code is turned into its decimal string for the lookup. AnyInstance asks
            // for every instance of that class.
            var retObjList = BasicDataReader.Instance.CIPFileMap.GetClassInstance(cipClass.ToString(), CIPValueConst.AnyInstance);

            return retObjList.Cast<IConfigObject>().ToList();
        }
        /// <summary>
        /// Executes the get all CIP objects.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <returns>GetAll replay framgment.CIPGetAllReply</returns>
        public override CIPGetAllReply ExecuteGetAll(IConfigObject obj)
        {
            throw new NotImplementedException("ExecuteGetAll.");
        }

        /// <summary>
        /// Executes the send file.
        /// </summary>
        /// <param name="updateStream">The update stream.</param>
        /// <param name="targetObj">The target obj.</param>
        public override void ExecuteSendFile(Stream updateStream, IConfigObject targetObj)
        {
            throw new NotImplementedException("ExecuteSendFile.");
        }
        
        /// <summary>
        /// Executes the get CIP fragment properties.
        /// </summary>
        /// <param name="targetObj">The target obj.</param>
        /// <param name="reqGetAttr">The req get attr.</param>
        public override void ExecuteGetProperty(IConfigObject targetObj,
            Dictionary<int, object> reqGetAttr)
        {
            // The clone is used only to assert that the key exists. All values are written to
            // targetObj itself.
            var originalObj = targetObj.Clone() as IConfigObject;
            Assert.AssertNotNullOrEmpty(originalObj.Key, "get context");

            //get property from local object                    
            foreach (var pair in reqGetAttr)
            {
                // Every requested attribute must exist on targetObj, or the assert fails.
                var cipProp = targetObj.Properties[pair.Key];
                Assert.AssertNotNull(cipProp, "targetObj.Properties[pair.Key]");

                if (cipProp.HasAnnualCIPRequest(CIPBaseDefConsts.CIPGetAttrAll))
                {
                    // The pending request list is cleared only when it already has this request.
                    // The request is then added once, so it never appears twice.
                    cipProp.AnnualCIPRequests.Clear();
                }

                cipProp.AnnualCIPRequests.Add(CIPBaseDefConsts.CIPGetAttrAll);
                // The value is stored as text through ToString, so pair.Value must not be null.
                cipProp.Value = pair.Value.ToString();
            }
        }

        /// <summary>
        /// Executes the set CIP fragment attribute.
        /// </summary>
        /// <param name="targetObj">The target obj.</param>
        /// <param name="reqSetAttrFrag">The req set attr frag.</param>
        public override void ExecuteSetProperty(IConfigObject targetObj, 
            Dictionary<int, ICIPDataType> reqSetAttrFrag)
        {
            foreach (var curSetAttrFrag in reqSetAttrFrag)
            {
                var prop = targetObj.Properties[curSetAttrFrag.Key];
                AssertUtil.AssertNotNull(prop);    
                
                if (prop != null)
                {
                    // Same rule as the get path: clear only when a set request is already pending,
                    // then add exactly one.
                    if (prop.HasAnnualCIPRequest(CIPBaseDefConsts.CIPSetAttr))
                    {
                        prop.AnnualCIPRequests.Clear();
                    }

                    prop.AnnualCIPRequests.Add(CIPBaseDefConsts.CIPSetAttr);
                    prop.Value = curSetAttrFrag.Value.Value;
                }
            }
        }

        /// <summary>
        /// Executes the Set all CIP Object.
        /// </summary>
        /// <param name="onlineObj">The online obj.</param>
        /// <param name="curSetAttrFrag">The cur set attr frag.</param>
        public override bool ExecuteSetAll(IConfigObject onlineObj, MemoryStream curSetAttrFrag)
        {
            // The attribute layout comes from the factory object for the same hardware, class and
            // instance, not from onlineObj.
            var catalogID = onlineObj.Root.HardwareID;

            var className = onlineObj.ClassCode.ToString();
            var instanceId = onlineObj.InstanceID; 

            var offlineObj = BasicDataReader.Instance.GetFactoryCIPObj(catalogID, className, instanceId);

            var allObjs = offlineObj.GetAllProperties();
       
            // The stream is copied through ToArray, so reading here does not move curSetAttrFrag's
            // position.
            BinaryReader binReader = new BinaryReader(new MemoryStream(curSetAttrFrag.ToArray()));
            binReader.BaseStream.Seek(0, SeekOrigin.Begin);

            var installed = true;
            // The stream is read as repeated pairs: a 2-byte attribute ID, then that attribute's
            // value bytes.
            while (binReader.BaseStream.Position < binReader.BaseStream.Length)
            {
                var attr = binReader.ReadUInt16();

                var dataType = offlineObj.GetAttributeType(attr);

                // check for abort install condition
                if (null == dataType)
                {
                    // An unknown attribute ID stops parsing. Attributes applied before it are
                    // kept, and false is returned.
                    installed = false;
                    break;
                }

                // The value length comes from the data type, not from the stream. If the lengths
                // disagree, the rest of the stream is misread.
                var length = dataType.GetEffectiveSize();
                var rBytes = binReader.ReadBytes((int)length);
                MemoryStream ms = new MemoryStream(rBytes);

                dataType.ByteArrayToValue(ms);

                // The decoded value is written into the online object's matching property. That
                // property must exist.
                dataType.UpdateOwnerProperty(onlineObj.Properties[attr]);
            }

            return installed;
        }

        /// <summary>
        /// Sends the explicit CIP messages.
        /// </summary>
        /// <param name="operation"></param>
        /// <param name="servicePath"></param>
        /// <param name="serviceData"></param>
        public override TransferPayload SendExplicitCIPMessages(byte operation, byte[] servicePath, byte[] serviceData)
        {
            throw new NotImplementedException();
        }
    }
}
