namespace NORSAREX.OnlineActions
{
    #region Namespaces

    using NORSAREX.Base;
    using NORSAREX.Device.Interfaces;
    using NORSAREX.Device.Interfaces.CIPDef;
    using NORSAREX.Device.Interfaces.Comm;
    using NORSAREX.Logger;
    using System.Collections.Generic;
    using System.Linq;

    #endregion

    /// <summary>
    /// The action to upload <see cref="NORSAREX.Device.Interfaces.CIPDef.ICIPObject"/>.
    /// </summary>
    /// <seealso cref="NORSAREX.OnlineActions.OnlineActionBase" />
    public class CIPObjectUploadAction : OnlineActionBase
    {
        #region Members

        /// <summary>
        /// The attribute ids for the upload action.
        /// </summary>
        readonly private int[] attributeIds_;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CIPObjectUploadAction" /> class.
        /// </summary>
        /// <param name="configObject">The configuration object.</param>
        /// <param name="deviceId">The device identifier.</param>
        private CIPObjectUploadAction(IConfigObject configObject, int deviceId)
            : base(configObject, deviceId)
        {

            // The identity object gets only per-attribute reads. Other objects get a read-all,
            // plus single reads for the requested ids.
            if (ConfigObject.Key.Equals(ConfigObjectKeys.IdentityObj))
            {
                ServiceFunctionsDictionary.Add((int)ServiceCode.GetAttributeSingle, GetAttributesSeparateCmds);
            }
            else
            {
                ServiceFunctionsDictionary.Add((int)ServiceCode.GetAttributesAll, GetAttributeAllCmds);
                ServiceFunctionsDictionary.Add((int)ServiceCode.GetAttributeSingle, GetAttributeSingleCmds);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CIPObjectUploadAction" /> class.
        /// </summary>
        /// <param name="configObject">The configuration object.</param>
        /// <param name="deviceId">The device identifier.</param>
        /// <param name="attributeIds">The attribute ids for the configure object be uploaded.</param>
        public CIPObjectUploadAction(IConfigObject configObject, int deviceId, params int[] attributeIds)
            : this(configObject, deviceId)
        {
            // Assigned after the private constructor runs; the delegates registered there read
            // this field lazily, when they are invoked.
            attributeIds_ = attributeIds;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the service commands that is going to be executed.
        /// </summary>
        /// <value>
        /// All service commands that will be executed.
        /// </value>
        public override IEnumerable<ICIPServiceCommand> ServiceCommands
        {
            get
            {
                // The identity object reads every instance attribute separately and ignores the
                // requested ids.
                if (ConfigObject.Key.Equals(ConfigObjectKeys.IdentityObj))
                {
                    return ServiceFunctionsDictionary[(int)ServiceCode.GetAttributeSingle]().ToList();
                }

                // The read-all command always comes first, so the single-attribute reads run after
                // it.
                var cipServiceCommandList = ServiceFunctionsDictionary[(int)ServiceCode.GetAttributesAll]().ToList();
                if (attributeIds_ != null && attributeIds_.Length > 0)
                {
                    var list = ServiceFunctionsDictionary[(int)ServiceCode.GetAttributeSingle]().ToList();
                    cipServiceCommandList.AddRange(list);
                }

                return cipServiceCommandList;
            }
        }

        private ICIPObject CIPObject
        {
            get
            {
                var cipObject = ConfigObject as ICIPObject;
                if (cipObject == null)
                {
                    throw new LcException(this.ToString(), "The target configure object is not ICIPObject type.");
                }
                return cipObject;
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Gets the service commands for ServiceCode.GetAttributeSingle
        /// </summary>
        /// <returns>All service commands are going to execute.</returns>
        private IEnumerable<ICIPServiceCommand> GetAttributeSingleCmds()
        {
            List<ICIPServiceCommand> cmds = new List<ICIPServiceCommand>();
            if (attributeIds_ != null && attributeIds_.Length > 0)
            {
                // Requested ids that are not among the object's instance attributes are dropped
                // without notice.
                var list = attributeIds_.Where(attributeId => CIPObject.InstanceAttributesList.ToList().Exists(a => a.Id == attributeId))
                    .Select(attributeId => CreateCipServiceCommand(attributeId));

                cmds.AddRange(list);
            }

            return cmds;
        }

        /// <summary>
        /// Create a command.
        /// </summary>
        /// <param name="attributeId">The attribute id.</param>
        /// <returns></returns>
        private CIPServiceCommand CreateCipServiceCommand(int attributeId)
        {
            CIPServiceCommand cmd = new CIPServiceCommand("GetAttributeSingle",
                (byte)ServiceCode.GetAttributeSingle,
                CIPObject.ClassCode, CIPObject.InstanceId, (ushort)attributeId,
                null, new ResponseCallback(ProcessResponseData));
            return cmd;
        }

        /// <summary>
        /// Gets a separate ServiceCode.GetAttributeSingle command for each instance attribute.
        /// </summary>
        /// <returns></returns>
        private List<ICIPServiceCommand> GetAttributesSeparateCmds()
        {
            List<ICIPServiceCommand> cmds = new List<ICIPServiceCommand>();
            // CIPObject throws for a non-ICIPObject, so cipObject is never null here.
            ICIPObject cipObject = CIPObject;
            if (cipObject != null)
            {
                foreach (var attr in cipObject.InstanceAttributesList)
                {
                    cmds.Add(CreateCipServiceCommand(attr.Id));
                }
            }

            return cmds;
        }

        /// <summary>
        /// Gets the service commands for ServiceCode.GetAttributeAll
        /// </summary>
        /// <returns></returns>
        private IEnumerable<ICIPServiceCommand> GetAttributeAllCmds()
        {
            List<ICIPServiceCommand> cmds = new List<ICIPServiceCommand>();

            CIPServiceCommand cmd = new CIPServiceCommand("GetAttributesAll",
                (byte)ServiceCode.GetAttributesAll,
                CIPObject.ClassCode, CIPObject.InstanceId, ushort.MaxValue,
                null, new ResponseCallback(ProcessResponseData));

            cmds.Add(cmd);

            return cmds;
        }

        #endregion

        #region OnlineActionBase Members

        /// <summary>
        /// Processes the response data.
        /// </summary>
        /// <param name="cmd">The command object contains parameters.</param>
        /// <param name="recvData">The receive data.</param>
        /// <exception cref="NORSAREX.Base.LcException">configObject is null.</exception>
        protected override void ProcessResponseData(ICIPServiceCommand cmd, byte[] recvData)
        {
            base.ProcessResponseData(cmd, recvData);

            // Data for an attribute not explicitly requested fills the whole object, except for
            // the identity object, which falls through to the per-attribute path.
            if (attributeIds_ == null || attributeIds_.Length == 0 || !attributeIds_.Contains(cmd.AttributeId))
            {
                if (!ConfigObject.Key.Equals(ConfigObjectKeys.IdentityObj))
                {
                    CIPObject.FromPacket(recvData);
                    return;
                }
            }

            ICIPAttribute configAttribute = CIPObject.GetInstanceAttribute((int)cmd.AttributeId);
            // An attribute the object does not define is logged and skipped rather than treated as
            // an error.
            if (configAttribute == null)
            {
                LcLogger.DebugFormat(this.ToString(), "The attribute {0} for CIP object ({1}, {2}) is null.",
                    cmd.AttributeId, cmd.ClassCode, cmd.InstanceId);
                return;
            }

            configAttribute.SetBuffer(recvData);
        }

        #endregion
    }
}
