using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.StdDrive.CommIo;
using LORLEVEX.Model.StdDrive.Parameters;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.CommIo
{
    /// <summary>
    /// A datalink of a host whose datalinks are made with parameter links: each datalink has an
    /// integer and a real register parameter, and a bit of the type parameter tells which of the
    /// two is used. The value is the number of the parameter wired to the datalink, 0 when none:
    /// for a to-device datalink the parameter whose link points at a register, for a to-network
    /// datalink the parameter that the register's link points at.
    /// </summary>
    internal class DpiLinkEnableDatalinkValue : BasicChangingData<uint, IDpiHostIoClass>, IDpiEnableDatalinkValue
    {
        private readonly string m_description;
        private readonly List<SingleSync> m_syncs = new List<SingleSync>();

        public DpiLinkEnableDatalinkValue(IDpiHostIoClass owner, string pathId, string description)
            : base(owner, pathId)
        {
            m_description = description;
        }

        /// <summary>
        /// The register parameter for integer data.
        /// </summary>
        public IDpiParameterItem IntParameter { get; set; }

        /// <summary>
        /// The register parameter for real data; the same as IntParameter on a device with one register.
        /// </summary>
        public IDpiParameterItem RealParameter { get; set; }

        /// <summary>
        /// The number of the datalink, which is also its bit in the type parameter.
        /// </summary>
        public ushort DatalinkIndex { get; set; }

        public bool IsToDeviceDatalink { get; set; }

        /// <summary>
        /// The parameter whose bits tell, per datalink, that the real register is used; may be null.
        /// </summary>
        public IDpiParameterItemBit DatalinkTypeParameter { get; set; }

        /// <summary>
        /// Sets up the read and write sources (when the registers can be read) and follows the
        /// links that the value is made of.
        /// </summary>
        public void Initialize()
        {
            if (IntParameter.Link.ReadSource.IsNotNull())
            {
                if (IsToDeviceDatalink)
                {
                    ReadSource = new DpiLinkToDeviceProxyReader(this);
                    WriteSource = new DpiLinkToDeviceProxyWriter(this);
                }
                else
                {
                    ReadSource = new DpiLinkToNetworkProxyReader(this);
                    WriteSource = new DpiLinkToNetworkProxyWriter(this);
                }
            }

            IEnumerable<IDpiParameterItem> followed = IsToDeviceDatalink
                ? GetLegalValues().Keys.Cast<IDpiParameterItem>()
                : new[] { IntParameter, RealParameter }.Distinct();
            foreach (var parameter in followed)
            {
                m_syncs.Add(SingleSync.Create<ushort>(parameter.Link, (data, updater) => UpdateFromLinks(data.UtcTimeStamp, updater)));
            }
        }

        /// <summary>
        /// Takes the value again from the links after one of them changed.
        /// </summary>
        private void UpdateFromLinks(DateTime utcTimeStamp, UpdatedDataSet updater)
        {
            var value = GetValueFromLinks();
            if (value != Data.Value || Data.UtcTimeStamp != utcTimeStamp)
            {
                base.SetData(GetData(value, utcTimeStamp), updater);
            }
        }

        private uint GetValueFromLinks()
        {
            if (IsToDeviceDatalink)
            {
                var registers = new HashSet<ushort> { IntParameter.Instance, RealParameter.Instance };
                var linked = GetLegalValues().Keys.Cast<IDpiParameterItem>()
                                             .FirstOrDefault(p => registers.Contains(p.Link.Data.Value));
                return linked.IsNull() ? 0u : linked.Instance;
            }

            ushort intLink = IntParameter.Link.Data.Value;
            ushort realLink = RealParameter.Link.Data.Value;
            if (IsRealData)
            {
                return realLink != 0 ? realLink : (uint)intLink;
            }
            return intLink != 0 ? intLink : (uint)realLink;
        }

        /// <summary>
        /// The bit of this datalink in the type parameter is set.
        /// </summary>
        private bool IsRealData
        {
            get
            {
                if (DatalinkTypeParameter.IsNull())
                {
                    return false;
                }
                return (DatalinkTypeParameter.InternalValue.Data.Value.GetUIntToWrite() & (1u << DatalinkIndex)) != 0;
            }
        }

        /// <summary>
        /// The parameters that can be wired to this datalink, with the value that selects each:
        /// for a to-device datalink every parameter with a link other than the registers, for a
        /// to-network datalink the parameters that the registers' links may point at.
        /// </summary>
        public Dictionary<IStdDriveParameterItem, uint> GetLegalValues()
        {
            var result = new Dictionary<IStdDriveParameterItem, uint>();
            if (IsToDeviceDatalink)
            {
                foreach (var parameter in ((IDpiModuleData)Manager).Parameters.Items.Values)
                {
                    if (parameter.Link.IsSupported && parameter.RefNotEquals(IntParameter) && parameter.RefNotEquals(RealParameter))
                    {
                        result[parameter] = parameter.Instance;
                    }
                }
            }
            else
            {
                foreach (var parameter in IntParameter.Link.GetAllAvailableLinks().Concat(RealParameter.Link.GetAllAvailableLinks()))
                {
                    result[parameter] = parameter.Instance;
                }
            }
            return result;
        }

        public bool TryGetParameter(uint value, out IStdDriveParameterItem parameter)
        {
            parameter = null;
            if (value == 0 || value > ushort.MaxValue)
            {
                return false;
            }

            IDpiParameterItem item;
            if (((IDpiModuleData)Manager).Parameters.Items.TryGetValue((ushort)value, out item))
            {
                parameter = item;
            }
            return parameter.IsNotNull();
        }

        public bool TryGetValue(IStdDriveParameterItem parameter, out uint value)
        {
            value = 0;
            if (parameter.IsNull())
            {
                return true;
            }
            if (parameter.Manager.Node.RefNotEquals(((IDpiModuleData)Manager).Node))
            {
                return false;
            }
            value = parameter.Instance;
            return true;
        }

        public override Datum<uint> GetData(uint value, DateTime utcTimeStamp)
        {
            IStdDriveParameterItem parameter;
            var text = TryGetParameter(value, out parameter)
                ? parameter.ToString()
                : value.ToString(CultureInfo.CurrentCulture);
            return new Datum<uint>(value, text, value, utcTimeStamp);
        }

        public override string Description
        {
            get { return m_description; }
        }

        public override Datum<uint> Default
        {
            get { return GetData(0, DateTime.MinValue); }
        }

        public IWritable<uint> WriteSource { get; private set; }

        public ValidateResponse<uint> TryGetValue(string valueString)
        {
            uint value;
            if (!Math2.TryParseInteger(valueString, out value))
            {
                return new ValidateResponse<uint>(0, CommonStrings.NotANumberError(valueString));
            }
            return new ValidateResponse<uint>(value, Result.GetSuccessResult());
        }

        public ValidateResponse<uint> Validate(uint value)
        {
            return Validate(value, IsToDeviceDatalink ? Manager.ToDeviceDatalinks : Manager.ToNetworkDatalinks);
        }

        /// <summary>
        /// 0 (nothing wired) is always allowed; any other value must be a parameter that can be
        /// wired to this datalink and that no other datalink of the list uses.
        /// </summary>
        public ValidateResponse<uint> Validate(uint value, IEnumerable<IStdDriveDatalinkValue> enabledDatalinks)
        {
            if (value != 0)
            {
                if (!GetLegalValues().ContainsValue(value))
                {
                    return new ValidateResponse<uint>(value, new Result("parameter can't be wired to the datalink: " + value,
                        Properties.Resources.DupDatalink_Header, CommonStrings.NotANumberError(value.ToString(CultureInfo.CurrentCulture)).Message),
                        ValidationErrorType.BlockingValidation);
                }
                if (enabledDatalinks.IsNotNull())
                {
                    foreach (var item in enabledDatalinks)
                    {
                        if (item.RefNotEquals(this) && item.Data.Value == value)
                        {
                            var result = new Result("two datalinks set to same value",
                                Properties.Resources.DupDatalink_Header,
                                String.Format(CultureInfo.CurrentCulture, Properties.Resources.DupDatalink_Message,
                                              Description, item.Description, item.Data.String));
                            return new ValidateResponse<uint>(value, result, ValidationErrorType.BlockingValidation);
                        }
                    }
                }
            }
            return Manager.Validate(this, value);
        }

        public Result CanWrite
        {
            get { return Manager.CanWrite(this); }
        }

        public DatumVariantType DataUsage
        {
            get { return DatumVariantType.UInt_64; }
        }

        public Datum Minimum
        {
            get { return GetData(0, DateTime.MinValue); }
        }

        public Datum Maximum
        {
            get { return GetData(ushort.MaxValue, DateTime.MinValue); }
        }

        public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
        {
            data = GetData((uint)trendValue.UInt_64, utcTimeStamp);
            return Result.GetSuccessResult();
        }
    }
}
