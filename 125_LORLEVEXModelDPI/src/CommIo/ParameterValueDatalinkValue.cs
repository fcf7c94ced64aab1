/*
 * Presents one drive datalink whose value is the number of a device parameter, with 0 meaning
 * disabled, and keeps it mirrored against the backing parameter that stores that setting. The
 * constructor wires the read and write sources to that parameter, and a SingleSync callback pulls
 * parameter changes into this object. SetData pushes changes back to the parameter. On 16-bit
 * datalinks, an even index and the next odd index form a pair that can carry one 32-bit parameter.
 * SetData, SelfValidate and CanWrite keep both halves of such a pair pointing at the same
 * parameter. GetData formats a value as the port and name of the parameter it points to.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.AddIns;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.CommIo;
using LORLEVEX.Model.StdDrive.Parameters;

namespace LORLEVEX.Model.DPI.CommIo
{
   /// <summary>
   /// Datalink value backed by the device parameter m_parameter; the Manager it inherits supplies
   /// the device's parameter list and both datalink lists.
   /// </summary>
   internal class ParameterValueDatalinkValue : BasicChangingData<uint, IDpiHostIoClass>, IDpiEnableDatalinkValue
   {
      public override string ToString()
      {
         // Shows the instance of the backing parameter, not the parameter this datalink currently
         // points to.
         return string.Format(CultureInfo.InvariantCulture, "Wired to Parameter: {0}", m_parameter.Instance.ToString(CultureInfo.CurrentCulture));
      }

      public ParameterValueDatalinkValue(IDpiHostIoClass owner, string pathId, IDpiParameterItem parameter, string description, int datalinkIndex, 
         bool isToDeviceDatalink, int datalinkByteSize)
         : base(owner, pathId)
      {
         Guard.ArgumentNotNull(owner, "owner");
         Guard.ArgumentNotNull(parameter, "parameter");

         m_parameter = parameter;
         m_description = description;
         m_datalinkIndex = datalinkIndex;
         IsToDeviceDatalink = isToDeviceDatalink;
         // Datalink is 16 bits, when byte size is 2, Datalink 32 bit is 4 bytes for both UINT32 and REAL
         m_is16BitDL = datalinkByteSize < 4;   

         // A write source is created only when the backing parameter has one, so otherwise
         // WriteSource stays null.
         if (m_parameter.InternalValue.WriteSource.IsNotNull())
         {
            if (m_is16BitDL)
            {
               var LowerDL = parameter;
               // For an even index, the upper half is the parameter whose instance is one past the
               // lower one. For an odd index it is null, so only the lower parameter is written.
               var UpperDL = !Math2.IsEven(datalinkIndex) ? null : LowerDL.Manager.Items[(ushort)(LowerDL.Instance + 1)];
               WriteSource = new Datalink2ParameterWriter(LowerDL, UpperDL);
            }
            else
            {
               WriteSource = new DatalinkProxyWriter(m_parameter);
            }
         }

         ReadSource = m_parameter.InternalValue.ReadSource;

         // Registers UpdateDataFromParameter to run when the backing parameter's internal value
         // changes.
         m_updater = SingleSync.Create(m_parameter.InternalValue, UpdateDataFromParameter);
      }

      public override Datum<uint> GetData(uint value, DateTime utcTimeStamp)
      {
         // Values that are nonzero and name no parameter on this device keep their plain number
         // text.
         var strValue = value.ToLocalString();

         if (value == 0)
            strValue = Properties.Resources.DefaultDisabledText;
         else if( value <= UInt16.MaxValue && Manager.Parameters.Items.TryGetValue((UInt16)value, out var par) )
         {
            strValue = string.Format(CultureInfo.InvariantCulture, Properties.Resources.Port,
               par.Manager.PortNumber, par.Name.OfflineValue.String);
         }

         return new Datum<uint>(value, strValue, value, utcTimeStamp);
      }

      public override string Description { [System.Diagnostics.DebuggerStepThrough] get { return m_description; } }

      /// <summary>
      /// Uses the backing parameter's default converted to a uint, with a minimum timestamp.
      /// </summary>
      public override Datum<uint> Default { get { return GetData(m_parameter.InternalValue.Default.Value.GetUIntToWrite(), DateTime.MinValue); } }

      public bool IsToDeviceDatalink { get; private set; }

      public ValidateResponse<uint> Validate(uint value, IEnumerable<IStdDriveDatalinkValue> enabledDatalinks)
      {
         // SelfValidate runs the 16-bit pair check here. If it fails, Manager.Validate is not
         // consulted.
         var Result = SelfValidate(value, true, enabledDatalinks);
         if( !Result.Result.IsSuccess() )
            return Result;

         Manager.Validate(this, Result);
         return Result;
      }

      /// <summary>
      /// Builds the map from each parameter on this device to its instance number, for the
      /// parameters this datalink may point to.
      /// </summary>
      public Dictionary<IStdDriveParameterItem, uint> GetLegalValues()
      {
         // The upper half of a 16-bit pair only offers parameters whose data size is 16 or less.
         bool Only16BitPars = m_is16BitDL && !Math2.IsEven(m_datalinkIndex);
         var HashItemsBuilder = new Dictionary<IStdDriveParameterItem, uint>();
         foreach (var item in Manager.Parameters.Items.Values)
         {
            if (!Only16BitPars || item.Descriptor.GetDataSize() <= 16 )
            {
               // Each candidate is checked alone, without the pair check or the duplicate check,
               // so the manager can then judge all candidates in one call.
               if (SelfValidate(item.Instance, false, null).Result.IsSuccess())
                  HashItemsBuilder.Add(item, item.Instance);
            }
         }

         var ParDLs = Manager.Validate(this, HashItemsBuilder.Values);
         var validatedValues = new HashSet<uint>(ParDLs.Where(a => a.Result.IsSuccess()).Select(a => a.Data));
         // Keeps only candidates whose value the manager accepted, then refills the same
         // dictionary with them.
         var ItemsToKeep = HashItemsBuilder.Where(kvp => validatedValues.Contains(kvp.Value)).ToList();
         HashItemsBuilder.Clear();
         foreach (var kvp in ItemsToKeep)
            HashItemsBuilder.Add(kvp.Key, kvp.Value);

         return HashItemsBuilder;
      }
      public bool TryGetParameter(uint value, out IStdDriveParameterItem parameter)
      {
         parameter = null;
         // Zero means disabled, and values above 65535 cannot be parameter numbers, so both return
         // false with a null parameter.
         if (value == 0 || value > UInt16.MaxValue)
            return false;

         Manager.Parameters.Items.TryGetValue((ushort)value, out var par);
         parameter = par;

         return parameter.IsNotNull();
      }

      public bool TryGetValue(IStdDriveParameterItem parameter, out uint value)
      {
         value = 0;
         if (parameter.IsNull())
            return true; // null is valid, and means that they are not linked, return as being successful, and null parameter, so cannot resolve any other problems that may exist

         // A parameter from another device's list cannot be linked to this one.
         if (parameter.Manager.RefNotEquals(Manager.Parameters))
            return false; // parameter is not in the parameter list of this device, return that it could not successfully find a datalink

         value = parameter.Instance;
         return true;
      }

      public ValidateResponse<uint> TryGetValue(string valueString)
      {
         if( valueString.TryParseLocal(out uint value) )
            return new ValidateResponse<uint>(value, Result.GetSuccessResult());
         return new ValidateResponse<uint>(0, CommonStrings.NotANumberError(valueString));
      }

      public IWritable<uint> WriteSource { get; private set; }

      public ValidateResponse<uint> Validate(uint value)
      {
         // Skips the duplicate check by passing no enabled datalinks.
         return Validate(value, (IEnumerable<IStdDriveDatalinkValue>)null);
      }

      public Result CanWrite
      {
         get
         {
            // The backing parameter's own writability is checked first.
            var resultCanWrite = m_parameter.InstanceCanWrite;
            if (!resultCanWrite.IsSuccess())
               return resultCanWrite;

            // An odd-index 16-bit datalink that holds the upper half of a 32-bit parameter is
            // read-only while its lower partner holds the same number, because the lower datalink
            // drives it.
            if (m_is16BitDL && !Math2.IsEven(m_datalinkIndex))
            {
               if( IsKnown32BitParameter(Data.Value, Manager.Parameters) )
               {
                  if (GetPairedDL().Data.Value == Data.Value)
                     return new Result("Cannot write second of paired DL when it is the second half of a 32-bit pair");
               }
            }

            return Manager.CanWrite(this);
         }
      }

      /// <summary>
      /// Checks run in a fixed order, and the first failure is returned. They are: the backing
      /// parameter's range, the 16-bit parameter number limit, the pair rule, disabled, existence,
      /// the to-device flags, duplicates, and the lower-half side effect.
      /// </summary>
      private ValidateResponse<uint> SelfValidate(uint value, bool check16BitPairs, IEnumerable<IStdDriveDatalinkValue> enabledDatalinks)
      {
         if (value < m_parameter.MinimumInternalData.Data.Value.GetUIntToWrite() || value > m_parameter.MaximumInternalData.Data.Value.GetUIntToWrite())
         {
            var Result = CommonStrings.OutOfRangeError(value.ToLocalString(), m_parameter.MinimumInternalData.Data.String, m_parameter.MaximumInternalData.Data.String);
            return new ValidateResponse<uint>(value, Result);
         }
         if (value > UInt16.MaxValue)
         {
            var valueText = value.ToLocalString();
            var maxText = UInt16.MaxValue.ToString(CultureInfo.CurrentCulture);
            var Result = CommonStrings.OutOfRangeError(valueText, 0.ToString(CultureInfo.CurrentCulture), maxText);
            return new ValidateResponse<uint>(value, Result);
         }

         IStdDriveDatalinkValue pairDL = GetPairedDL();
         var pairedDLvalue = pairDL.Data.Value;
         bool IsValue32Bit = IsKnown32BitParameter(value, Manager.Parameters);
         bool IsPairedDLValue32Bit = IsKnown32BitParameter(pairedDLvalue, Manager.Parameters);

         // For an odd-index 16-bit datalink, the value must equal its lower partner's value
         // whenever either of the two names a 32-bit parameter. For example, if the partner holds
         // 32-bit parameter 10, setting this datalink to 11 fails.
         if( check16BitPairs && m_is16BitDL && !Math2.IsEven(m_datalinkIndex) &&
            value != pairedDLvalue && ( IsValue32Bit || IsPairedDLValue32Bit ) )
         {
            uint ValueOf32BitDL = IsValue32Bit ? value : pairedDLvalue;

            return new ValidateResponse<uint>(value, new Result("16 bit datalink holding 32 bit parameter for 1/2: " + value.ToDecString(),
               DescriptionHelper.InvalidValueHeader(this), 
               string.Format(CultureInfo.CurrentCulture, Properties.Resources.Error_16BitDLFor32BitPar, ValueOf32BitDL, pairedDLvalue)));
         }

         if (value == 0)
            return new ValidateResponse<uint>(value, this.WriteValueLine(value));

         if (Manager.Parameters.Items.TryGetValue((UInt16)value, out IDpiParameterItem parItem) == false)
         {
            return new ValidateResponse<uint>(value, new Result("trying to point to a parameter that doesn't exist.",
               DescriptionHelper.InvalidValueHeader(this), string.Format(CultureInfo.CurrentCulture, Properties.Resources.InvalidParRef_Message,
               Manager.PortNumber, value)));
         }

         // To-device datalinks write into the target parameter, so it must be writable and not
         // flagged NotDatalinkIn.
         if (IsToDeviceDatalink && parItem.ExtendedDescriptor.HasFlag(DpiParameterExtendedDescriptor.NotDatalinkIn))
         {
            return new ValidateResponse<uint>(value, new Result("Cannot link 'to drive' to a 'not DL in' parameter: " + value.ToDecString()));
         }

         if (IsToDeviceDatalink && !parItem.Descriptor.HasFlag(DpiParameterDescriptor.Writable))
         {
            return new ValidateResponse<uint>(value, new Result("Cannot link 'to drive' to a read-only parameter: " + value.ToDecString()));
         }

         // A duplicate is reported only if this datalink is itself in the enabled list. If several
         // datalinks match, the last one found is named in the message.
         if (enabledDatalinks.IsNotNull())
         {
            bool FoundThis = false;
            Result Result = Result.GetSuccessResult();
            foreach (var DL in enabledDatalinks)
            {
               if (DL.RefEquals(this))
               {
                  FoundThis = true;
                  continue;
               }

               // On 16 bits, the paired datalink may share a 32-bit parameter number with this
               // one, since both halves point to it.
               if (m_is16BitDL && DL.RefEquals(pairDL) && value == DL.Data.Value && IsValue32Bit)
                  continue;            // Always allow a 16-bit datalink configured to a 32-bit parameter to match the other parameter to keep things linked

               if (value == DL.Data.Value)
               {
                  Result = new Result(string.Format(CultureInfo.InvariantCulture, "two datalinks ({0}, {1}) with same value ({2})",
                     Description, DL.Description, value), 
                     Properties.Resources.DupDatalink_Header, string.Format(CultureInfo.CurrentCulture, 
                     Properties.Resources.DupDatalink_Message, Description, DL.Description, value));
               }
            }

            if (FoundThis && !Result.IsSuccess())
               return new ValidateResponse<uint>(value, Result);
         }

         if (m_is16BitDL && Math2.IsEven(m_datalinkIndex))
         {
            // need to check if this is the lower 16-bits of a 32-bit parameter, that the upper 16 is looking at the same thing
            if (IsKnown32BitParameter(value, Manager.Parameters))
            {
               // If the upper half holds a different nonzero value, the response asks for the
               // partner to be rewritten to the same 32-bit parameter, so the pair stays
               // consistent.
               if (pairDL.Data.Value != 0 && pairDL.Data.Value != Data.Value)
               {
                  return new ValidateResponse<uint>(value, this.WriteValueLine(value))
                  {
                     SideEffects = { pairDL.WriteValueLine(value) }
                  };
               }
            }
         }

         return new ValidateResponse<uint>(value, this.WriteValueLine(value));
      }

      private readonly IDpiParameterItem m_parameter;
      private readonly SingleSync m_updater;
      private readonly string m_description;
      private readonly int m_datalinkIndex;
      private readonly bool m_is16BitDL;

      /// <summary>
      /// Converts the parameter's new value to a uint and stores it. The HasBeenUpdatedLess guard
      /// is the reverse of the one in SetData, so each update set carries a change only in the
      /// direction it allows.
      /// </summary>
      private void UpdateDataFromParameter(Datum<DpiParameterData> parameterData, UpdatedDataSet updater)
      {
         if (updater.HasBeenUpdatedLess(this, m_parameter.InternalValue))
            base.SetData(GetData(parameterData.Value.GetUIntToWrite(), parameterData.UtcTimeStamp), updater);
      }

      public override bool SetData(Datum data, UpdatedDataSet updater)
      {
         // Runs under SyncRoot so the old value, the base update and the pair update are seen
         // together.
         lock (SyncRoot)
         {
            // This needs to be done first because the event handlers will change value, so Data now hold the new value, old value is oldDataValue
            var oldDataValue = Data.Value;

            var dataChanged = base.SetData(data, updater);
            uint Value = ((Datum<uint>)data).Value;

            // As a param write source, trying to write in DL, so lets write to param
            if (updater.HasBeenUpdatedLess(m_parameter.InternalValue, this))
               m_parameter.InternalValue.SetData(m_parameter.InternalValue.GetData(m_parameter.GetInternalValue(Value), data.UtcTimeStamp), updater);

            // Only the lower, even-index half of a 16-bit pair drives its partner at index + 1 in
            // the same direction list.
            if (m_is16BitDL && Math2.IsEven(m_datalinkIndex))
            {
               IStdDriveDatalinkValue oDL;
               if (IsToDeviceDatalink)
                  oDL = Manager.ToDeviceDatalinks[m_datalinkIndex + 1];
               else
                  oDL = Manager.ToNetworkDatalinks[m_datalinkIndex + 1];

               // For example, if index 0 is set to 32-bit parameter 5, index 1 becomes 5 too. If
               // index 0 later changes to 16-bit parameter 7 while index 1 still holds 5, index 1
               // is cleared to 0.
               if (IsKnown32BitParameter(Value, Manager.Parameters))
               {
                  if (updater.HasBeenUpdatedLess(oDL, this))
                     oDL.SetData(data, updater);
               }
               else if (IsKnown32BitParameter(oldDataValue, Manager.Parameters))
               {
                  if (oDL.Data.Value == oldDataValue)
                  {
                     if( updater.HasBeenUpdatedLess( oDL, this ) )
                        oDL.SetData(GetData(0, data.UtcTimeStamp), updater);
                  }
               }

               updater.RefreshCanWrite = true; // the high datalink has to update when this DL updates, since the parameter either goes from 32 bit to 16, from 16 bit to 32, or is a different 32 bit parameter and should just update on a 32 bit parameter save
            }

            return dataChanged;
         }
      }

      /// <summary>
      /// Values are reported through the unsigned 64-bit variant. TryGetData rejects any that do
      /// not fit in 32 bits.
      /// </summary>
      public DatumVariantType DataUsage { [System.Diagnostics.DebuggerStepThrough] get { return DatumVariantType.UInt_64; } }

      public Datum Minimum { get { return GetData(m_parameter.MinimumInternalData.Default.Value.GetUIntToWrite(), DateTime.MinValue); } }
      public Datum Maximum { get { return GetData(m_parameter.MaximumInternalData.Default.Value.GetUIntToWrite(), DateTime.MinValue); } }

      public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
      {
         var trendVor = trendValue.UInt_64;
         if (trendVor > UInt32.MaxValue)
         {
            data = null;
            return new Result("cannot get datalink for trend value of: " + trendVor.ToDecString());
         }
         else
         {
            data = GetData((uint)trendVor, utcTimeStamp);
         }

         return Result.GetSuccessResult();
      }

      /// <summary>
      /// Returns true only for a parameter number that exists on the device and whose descriptor
      /// data size is above 2; a size of 4 gives true. Zero, numbers above 65535 and unknown
      /// numbers give false.
      /// </summary>
      internal static bool IsKnown32BitParameter(uint parameter, IDpiParametersClass driveParameters)
      {
         if (parameter > UInt16.MaxValue)
            return false;

         if (!driveParameters.Items.TryGetValue((UInt16)parameter, out IDpiParameterItem otherDl))
            return false;

         int otherSize = otherDl.Descriptor.GetDataSize();
         return otherSize > 2;
      }

      /// <summary>
      /// Pairs indexes 2k and 2k+1 within the same direction list: for example 2 pairs with 3, and
      /// 3 with 2.
      /// </summary>
      private IStdDriveDatalinkValue GetPairedDL()
      {
         var otherDlIndex = Math2.IsEven(m_datalinkIndex) ? m_datalinkIndex + 1 : m_datalinkIndex - 1;
         if (IsToDeviceDatalink)
            return Manager.ToDeviceDatalinks[otherDlIndex];
         return Manager.ToNetworkDatalinks[otherDlIndex];
      }
   }
}
