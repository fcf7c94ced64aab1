/*
 * Presents four separate octet parameters of a router as one IPv4 address value and keeps the two
 * in step both ways. When the constructor finds the octet parameters, it groups their internal
 * values in a MultiSync. The Sync_Update handler rebuilds the address whenever that group reports
 * an update. Going the other way, SetData splits a written address back into its octets and pushes
 * each one to its parameter. The same parameter list decides whether the value is supported and
 * writable. Trending stores the address as a single 64-bit unsigned number.
 */
namespace LORLEVEX.Model.DPI.Router
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using StdDrive.Parameters;
    using Utilities;
    using BasicParameters;
    using Model.Core;

    internal class DpiIPAddressValue : BasicChangingData<IPv4Address, IDpiRouterClass>, StdDrive.Router.IStdDriveIpAddressValue
    {
        #region Member Variables ------------------------------------------------------------
        /// <summary>
        /// Created only when the octet parameters are found; in that case it raises Sync_Update for
        /// changes to the four octet values.
        /// </summary>
        MultiSync
            m_sync;

        string
            m_description;

        /// <summary>
        /// Never null: it holds either the four octet parameters in order or, when none were found,
        /// an empty list, which marks the value as unsupported.
        /// </summary>
        List<IDpiBasicParameterItem>
            m_parameters;
        #endregion
        #region Properties ------------------------------------------------------------
        public IReadOnlyList<IStdDriveParameterItem> Parameters
        {
            get { return m_parameters; }
        }
        StdDrive.Router.IStdDriveRouterClass StdDrive.Router.IStdDriveIpAddressValue.Manager
        {
            get { return base.Manager; }
        }
        #endregion
        #region Construction & Destruction ------------------------------------------------------------
        public DpiIPAddressValue(IDpiRouterClass owner,
                                 string pathID,
                                 string description,
                                 IPAddressParametersData ipSet)
            : base(owner,
                   pathID)
        {
            m_description = description;
            Guard.ArgumentNotNull(ipSet,
                                  "ipSet");

            IDpiBasicParametersClass
                bpCls = null;

            // Diagnostic addresses look up their octets in the owner's diagnostics set; all others
            // use the router's parameter set.
            if (ipSet.IsDiagnostic)
                bpCls = Manager.Owner.Diagnostics;
            else
                bpCls = Manager.Parameters;

            if (ipSet.Parameters.Count > 0 && bpCls.Items.ContainsKey(ipSet.Parameters[0]))
            {
                m_parameters = new List<IDpiBasicParameterItem>()
                                   {
                                       bpCls.Items[ipSet.Parameters[0]],
                                       bpCls.Items[ipSet.Parameters[1]],
                                       bpCls.Items[ipSet.Parameters[2]],
                                       bpCls.Items[ipSet.Parameters[3]],
                                   };
                // The sync covers the internal values of all four octets, so one handler sees
                // their updates together.
                m_sync = new MultiSync(Manager.Node);
                m_sync.Items.AddRange(m_parameters.Select(a => a.InternalValue));
                m_sync.Update += Sync_Update;

                // The proxy reader is installed only when the first octet's parameter has a
                // read source; otherwise ReadSource and WriteSource stay unset.
                if (m_parameters[0].InternalValue.ReadSource.IsNotNull())
                {
                    DpiIPAddressValueProxyReader
                        rdr = new DpiIPAddressValueProxyReader(this);

                    ReadSource = rdr;
                    WriteSource = rdr;
                }
            }
            else
                m_parameters = new List<IDpiBasicParameterItem>();
        }
        #endregion
        #region Methods ------------------------------------------------------------
        /// <summary>
        /// Rebuilds the address from the four octets under this value's lock. It goes ahead only
        /// when the update set's HasBeenUpdatedLess check passes for this value against the octet
        /// values.
        /// </summary>
        void Sync_Update(object sender, EventArgs<UpdatedDataSet> e)
        {
            lock (SyncRoot)
            {
                if (e.Value.HasBeenUpdatedLess(this, m_parameters.Select(a => a.InternalValue)))
                {
                    Datum<DpiParameterData>
                       ip1 = e.Value.FindData(m_parameters[0].InternalValue),
                       ip2 = e.Value.FindData(m_parameters[1].InternalValue),
                       ip3 = e.Value.FindData(m_parameters[2].InternalValue),
                       ip4 = e.Value.FindData(m_parameters[3].InternalValue);

                    // Each octet uses its GetUIntToWrite value cast to byte, in parameter order,
                    // so the first parameter becomes the first octet.
                    IPv4Address
                        ipAddress = new IPv4Address((byte)ip1.Value.GetUIntToWrite(),
                                                    (byte)ip2.Value.GetUIntToWrite(),
                                                    (byte)ip3.Value.GetUIntToWrite(),
                                                    (byte)ip4.Value.GetUIntToWrite());
                    // The combined value is stamped with the oldest of the four octet timestamps.
                    DateTime
                        utcStamp = Math2.Min(ip1.UtcTimeStamp,
                                             ip2.UtcTimeStamp,
                                             ip3.UtcTimeStamp,
                                             ip4.UtcTimeStamp);

                    // Calling base.SetData stores the rebuilt address without running the override
                    // below, which would write the octets straight back to the parameters they
                    // came from.
                    base.SetData(GetData(ipAddress,
                                         utcStamp),
                                 e.Value);
                }
            }
        }
        /// <summary>
        /// Stores the address through the base class, then writes each octet back to its parameter.
        /// The result reports only the base store, whatever happens to the octet writes.
        /// </summary>
        public override bool SetData(Datum data,
                                     UpdatedDataSet updater)
        {
            bool
                retVal = base.SetData(data,
                                      updater);

            if (m_parameters.Count > 0)
            {
                // The cast throws InvalidCastException if the datum does not carry an IPv4Address.
                IPv4Address
                    local = ((Datum<IPv4Address>)data).Value;

                for (int n = 0; n < m_parameters.Count; n++)
                {
                    IDpiBasicParameterItem
                        scaler = m_parameters[n];

                    // Each parameter is locked and checked separately, so an octet the updater has
                    // already handled is skipped while the other octets are still written.
                    lock (scaler.InternalValue.SyncRoot)
                        if (updater.HasBeenUpdatedLess(scaler.InternalValue, this))
                        {
                            // Octet n is converted with that parameter's GetInternalValue and
                            // keeps the incoming datum's timestamp.
                            Datum<DpiParameterData>
                                set = scaler.InternalValue.GetData(scaler.GetInternalValue((uint)local[n]),
                                                            data.UtcTimeStamp);

                            scaler.InternalValue.SetData(set,
                                                         updater);
                        }
                }
            }
            return retVal;
        }
        /// <summary>
        /// Carries the address, its string form for display and its FullAddress number.
        /// </summary>
        public override Datum<IPv4Address> GetData(IPv4Address value,
                                    DateTime utcTimeStamp)
        {
            return new Datum<IPv4Address>(value,
                                          value.ToString(),
                                          value.FullAddress,
                                          utcTimeStamp);
        }
        #endregion

        #region IChangingData<IPv4Address> ------------------------------------------------------------
        public override string Description
        {
            get { return m_description; }
        }
        public override bool IsSupported
        {
            get
            {
                if (m_parameters.Count == 0)
                    return false;
                else
                    return base.IsSupported;
            }
        }
        public override Datum<IPv4Address> Default
        {
            // The all-zero address with DateTime.MinValue.
            get { return GetData(new IPv4Address(0), DateTime.MinValue); }
        }
        #endregion
        #region IValidateData<IPv4Address> ------------------------------------------------------------
        /// <summary>
        /// A parse failure returns the default address together with a failing Result rather than
        /// throwing.
        /// </summary>
        public ValidateResponse<IPv4Address> TryGetValue(string valueString)
        {
            IPv4Address
                rV = default(IPv4Address);

            if (IPv4Address.TryParse(valueString,
                                   out rV))
                return new ValidateResponse<IPv4Address>(rV,
                    Result.GetSuccessResult());
            else
                return new ValidateResponse<IPv4Address>(default(IPv4Address),
                    new Result("unable to parse address"));
        }
        #endregion

        #region IWritableData<IPv4Address> ------------------------------------------------------------
        public IWritable<IPv4Address> WriteSource { get; private set; }
        #endregion
        #region IValidateData<IPv4Address> ------------------------------------------------------------
        public ValidateResponse<IPv4Address> Validate(IPv4Address value)
        {
            return Manager.Validate(this,
                                    value);
        }
        #endregion
        #region IWritable<IPv4Address> ------------------------------------------------------------
        /// <summary>
        /// A failing write check on the first octet parameter is returned first; otherwise the
        /// router manager decides. The other three octets are not checked here.
        /// </summary>
        public Result CanWrite
        {
            get
            {
                if (m_parameters.Count > 0)
                {
                    Result
                        r = m_parameters[0].InstanceValueCanWrite;

                    if (!r.IsSuccess())
                        return r;
                }
                return Manager.CanWrite(this);
            }
        }
        #endregion

        #region ITrendData ------------------------------------------------------------
        public DatumVariantType DataUsage { get { return DatumVariantType.UInt_64; } }
        public Datum Minimum { get { return GetData(new IPv4Address(0), DateTime.MinValue); } }
        public Datum Maximum { get { return GetData(new IPv4Address(0xFFFFFFFF), DateTime.MinValue); } }
        /// <summary>
        /// The trended 64-bit number is cast to uint, which drops its upper 32 bits, and the method
        /// always reports success.
        /// </summary>
        public Result TryGetData(DatumVariant trendValue,
                                 DateTime utcTimeStamp,
                                 out Datum data)
        {
            data = GetData(new IPv4Address((uint)trendValue.UInt_64), utcTimeStamp);
            return Result.GetSuccessResult();
        }
        #endregion
        
    }
}
