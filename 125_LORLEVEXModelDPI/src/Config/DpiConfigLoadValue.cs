/*
 * Changing value that holds the config block data of one config instance, with the instance's
 * IDpiConfigClass as manager. It cannot be parsed from a string. Validate screens the block header
 * and load type, checks that real or virtual data fits the device kind for non-storage instances,
 * and then leaves the final check to the manager. CanWrite is decided by the manager.
 */
using System.Collections.Generic;
using System.Globalization;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Config
{
    internal class DpiConfigLoadValue : BasicChangingData<DpiConfigBlockData,IDpiConfigClass>,IDpiConfigLoadValue
    {        
        private readonly IDpiConfigItem m_owner;

        public IDpiConfigItem ConfigItem
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_owner; }
        }

        /// <summary>
        /// The base receives the owning item's Manager, so Manager here is the config class the
        /// item belongs to.
        /// </summary>
        public DpiConfigLoadValue(IDpiConfigItem owner, string pathID) 
            : base(owner.Manager, pathID)
        {
            m_owner = owner;
        }

        public override Datum<DpiConfigBlockData> GetData(DpiConfigBlockData value, System.DateTime utcTimeStamp)
        {
            return new Datum<DpiConfigBlockData>(value, string.Empty, utcTimeStamp);
        }

        public override string Description
        {
            get 
            {
                return string.Format(CultureInfo.CurrentCulture,
                                     Properties.Resources.ConfigLoadDescription,m_owner.Instance);
            }
        }

        public override Datum<DpiConfigBlockData> Default
        {
            get
            {
                // The default is an empty block list stamped with DateTime.MinValue.
                return GetData(new DpiConfigBlockData(new List<DpiConfigBlock>()), System.DateTime.MinValue);
            }
        }

        /// <summary>
        /// Always fails: it returns null data with a result saying config blocks cannot be parsed
        /// from a string.
        /// </summary>
        public ValidateResponse<DpiConfigBlockData> TryGetValue(string valueString)
        {
            Result result = new Result("cannot parse config object from a string.  Sorry.",
                                       this.InvalidValueHeader(), 
                                       Properties.Resources.ConfiselmeBexCannotBeParsedFromAString);
            return new ValidateResponse<DpiConfigBlockData>(null,result);
        }

        /// <summary>
        /// Set by DpiConfigItem.UpdateReadSource, which also reuses this object as ReadSource.
        /// </summary>
        public IWritable<DpiConfigBlockData> WriteSource
        {
            get; set;
        }

        public ValidateResponse<DpiConfigBlockData> Validate(DpiConfigBlockData value)
        {

            // Only the header is parsed, and a parse failure is returned with its own result.
            Response<DpiConfigParsedSet> response = DpiConfigParsedSet.TryParseHeaderOnly(value, false);

            if(!response.Result.IsSuccess())
            {
                return new ValidateResponse<DpiConfigBlockData>(value, response.Result);
            }

            // An Unknown load type is rejected for every instance, whether storage or not.
            if(response.Data.LoadType == DpiConfigLoadType.Unknown)
            {
                Result result = new Result("unknown storage type", this.InvalidValueHeader(),
                           Properties.Resources.BadConfigBlock_Message);
                return new ValidateResponse<DpiConfigBlockData>(value, result);
            }

            // Storage instances skip the load-type checks below and go straight to the manager.
            // For other instances, RealData on a real device passes on, while RealData on a
            // virtual device is rejected.
            if (!m_owner.Descriptor.HasFlag(DpiConfigInstanceDescriptor.StorageInstance))
            {
                switch (response.Data.LoadType)
                {
                    case DpiConfigLoadType.RealData:
                        if (Manager.IsVirtualDevice)
                        {
                            Result result = new Result("writing real data to a virtual device", this.InvalidValueHeader(),
                                                     Properties.Resources.ConfigRealVirt_Message);
                            return new ValidateResponse<DpiConfigBlockData>(value, result);
                        }
                        break;
                    // VirtualData is rejected only on a real device. On a device that is neither
                    // real nor virtual, both RealData and VirtualData pass.
                    case DpiConfigLoadType.VirtualData:
                        if (Manager.IsRealDevice)
                        {
                            Result result = new Result("writing virtual data to a real device.", this.InvalidValueHeader(),
                                                     Properties.Resources.ConfigRealVirt_Message);
                            return new ValidateResponse<DpiConfigBlockData>(value, result);
                        }
                        break;
                    // Dual-port and node loads carry more than one port's data, so a non-storage
                    // instance always rejects them.
                    case DpiConfigLoadType.DualPort:
                        {
                            Result result = new Result("cannot write 2 ports worth of data to a single port",
                                                     this.InvalidValueHeader(), 
                                                     Properties.Resources.ConfigInstGetNode_Message);
                            return new ValidateResponse<DpiConfigBlockData>(value, result);
                        }
                    case DpiConfigLoadType.NodeLoad:
                        {
                            Result result = new Result("cannot write a node worth of data to a single port",
                                                     this.InvalidValueHeader(),
                                                     Properties.Resources.ConfigInstGetNode_Message);
                            return new ValidateResponse<DpiConfigBlockData>(value, result);
                        }
                        
                    // Any other load type is rejected as well.
                    default:
                        {
                            Result result = new Result("unknown load type", this.InvalidValueHeader(),
                                                     Properties.Resources.BadConfigBlock_Message);
                            return new ValidateResponse<DpiConfigBlockData>(value, result);
                        }
                }
            }

            // The manager makes the final decision for every value that got this far.
            return Manager.Validate(this, value);
        }

        public Result CanWrite
        {
            get { return Manager.CanWrite(this); }

        }
    }
}
