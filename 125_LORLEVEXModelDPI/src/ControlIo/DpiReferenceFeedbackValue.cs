/*
 * Publishes the reference and feedback scaling information for the module a drive node is
 * connected through, and chooses the source again whenever the node's port arrangement changes.
 * PortsUpdated picks either the SI form or a DPI form (general or per peripheral port). It stores
 * a getter, a read source and a default for that form, and registers the chosen item plus an
 * optional RefFdbkAdjust diagnostic with a MultiSync. ReferenceFeedbackUpdated, driven by that
 * MultiSync and called once at the end of PortsUpdated, reads the chosen item, overlays the adjust
 * value and stores the result.
 */
using System;
using Data = LORLEVEX.Utilities.Datum<LORLEVEX.Model.DPI.ControlIo.IReferenceFeedbackInfo>;
using System.Diagnostics.CodeAnalysis;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.DPI.PeripheralPorts;
using LORLEVEX.Model.DPI.Properties;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Utilities;
using Math2 = LORLEVEX.Utilities.Math2;


namespace LORLEVEX.Model.DPI.ControlIo
{
   [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Only slightly over limit")]
   internal class DpiReferenceFeedbackValue : BasicChangingData<IReferenceFeedbackInfo, IDpiControlIoClass>,
      IDpiReferenceFeedbackValue
   {
      public const string PathName = "ReferenceFeedback";
      private readonly SingleSync m_portSync;
      /// <summary>
      /// Holds the items the current value depends on; PortsUpdated clears and refills it on each
      /// port change it accepts.
      /// </summary>
      private readonly MultiSync m_valueSync;
      private IDpiPeripheralPortsClass m_peripheralPortClass;
      private IReferenceFeedbackInfo m_default;
      /// <summary>
      /// Reads the currently chosen source; it is cleared at the start of each accepted port change
      /// and set again only when a connected port is found.
      /// </summary>
      private Func<IReferenceFeedbackInfo> m_getRefFdbk;

      public DpiReferenceFeedbackValue(IDpiControlIoClass manager)
         : base(manager, PathName)
      {
         // m_valueSync must exist before the PortsUpdated call below, which clears and refills its
         // items.
         m_valueSync = new MultiSync(manager.Node);
         m_valueSync.Update += ReferenceFeedbackUpdated;

         m_portSync = SingleSync.Create<FullPortArrangement>(Manager.Node.PortManagement, PortsUpdated);
         using (var update = new UpdatedDataSet(manager.Node))
         {
            // Passing null data skips the unchanged-arrangement early return, so the first source
            // selection always runs.
            PortsUpdated(null, update);
         }
      }

      /// <summary>
      /// Function to take the current datum value and convert into a datum collection
      /// </summary>
      /// <param name="value">The value from the device</param>
      /// <param name="utcTimeStamp">the UTC the value was returned</param>
      /// <returns>the datum class for current information</returns>
      public override Data GetData(
         IReferenceFeedbackInfo value,
         DateTime utcTimeStamp)
      {
         return new Data(value, value.ToString(), utcTimeStamp);
      }

      public override string Description => Resources.RefFdbkInfo_DpiClass;

      /// <summary>
      /// With no default yet, a datum with a null value and empty text is built directly, because
      /// GetData would call ToString on the null value and throw.
      /// </summary>
      public override Data Default => m_default == null
         ? new Data(m_default, string.Empty, DateTime.MinValue)
         : GetData(m_default, DateTime.MinValue);

      private void PortsUpdated(Datum<FullPortArrangement> data, UpdatedDataSet updater)
      {
         if (data.IsNotNull() && data.Value.Changes.Count == 0)
         {
            // if there is a value, but the version was the same, ignore it
            return;
         }

         m_valueSync.Items.Clear();
         m_getRefFdbk = null;

         // Without a peripheral ports class, the rest of the method is skipped: ReadSource and
         // m_default keep their old values, while the items and getter stay cleared.
         m_peripheralPortClass = Manager.Node.PrimaryModule?.PeripheralPorts;
         if (m_peripheralPortClass.IsNotNull())  // class type has values to read
         {
            ReadSource = null;
            m_default = new DpiRefFdbkInfo(m_peripheralPortClass.ReferenceAndFeedbackInfo.Default.Value);

            byte connectedCommPort;
            bool? isSiRefFdbk = GetIsSiRefFdbk(out connectedCommPort);
            // When no connected port exists, ReadSource stays null and no items are registered
            // with m_valueSync.
            if (isSiRefFdbk.HasValue == false)
            {
               return;  // no value to use as a connected device, so skip it
            }

            if (isSiRefFdbk.Value)
            {
               var siRefFdbkValue = m_peripheralPortClass.SIReferenceAndFeedbackInfo;
               m_getRefFdbk = () => new SiRefFdbkInfo(siRefFdbkValue.Data.Value);

               ReadSource = new ReferenceFeedbackAdapter(siRefFdbkValue);
               m_default = new SiRefFdbkInfo(siRefFdbkValue.Default.Value);
               m_valueSync.Items.Add(siRefFdbkValue);
            }
            else
            {
               IDpiReferenceAndFeedbackValue refFdbkValue;
               // Per-port information is used only when the connected port is not 0, the product
               // has PeriphClassReference support, and that port exists and supports the item. For
               // example, port 3 on such a product uses port 3's information; if any condition is
               // missing, the general ReferenceAndFeedbackInfo is used.
               if (connectedCommPort == 0)
               {
                  refFdbkValue = m_peripheralPortClass.ReferenceAndFeedbackInfo;
               }
               else if ((Manager.DeviceInfo.SupportBits.ConstantOptions &
                         DpiProductSupportOptions.PeriphClassReference) == DpiProductSupportOptions.None)
               {
                  refFdbkValue = m_peripheralPortClass.ReferenceAndFeedbackInfo;
               }
               else
               {
                  IDpiPeripheralPortItem port;
                  if (m_peripheralPortClass.PeripheralPorts.TryGetValue(connectedCommPort, out port) &&
                      port.ReferenceAndFeedbackInformation.IsSupported)
                  {
                     refFdbkValue = port.ReferenceAndFeedbackInformation;
                  }
                  else
                  {
                     refFdbkValue = m_peripheralPortClass.ReferenceAndFeedbackInfo;
                  }
               }

               // The lambda captures refFdbkValue, so each call reads that item's latest data
               // rather than a snapshot.
               m_getRefFdbk = () => new DpiRefFdbkInfo(refFdbkValue.Data.Value);

               ReadSource = new ReferenceFeedbackAdapter(refFdbkValue);
               m_default = new DpiRefFdbkInfo(refFdbkValue.Default.Value);
               m_valueSync.Items.Add(refFdbkValue);
            }

            IDpiDiagnosticItem scaleAdjust = null;
            // The adjust diagnostic is looked up on the connected module, not the primary one, and
            // registering it means its changes also refresh this value.
            Manager.Node.ConnectedModule?.Diagnostics.Items.TryGetValue((ushort)ParameterAccess.RefFdbkAdjust, out scaleAdjust);
            if (scaleAdjust.IsNotNull())
            {
               m_valueSync.Items.Add(scaleAdjust.InternalValue);
            }

            // kickstart in case the peripheral port class are the same, port 1 to port 2 - both non symbolic
            ReferenceFeedbackUpdated(null, new EventArgs<UpdatedDataSet>(updater));
         }
      }

      private void ReferenceFeedbackUpdated(object sender, EventArgs<UpdatedDataSet> e)
      {
         if (e.Value.HasBeenUpdatedLess(this, m_valueSync.Items))
         {
            var currentValue = m_getRefFdbk();

            IDpiDiagnosticItem scaleAdjust = null;
            Manager.Node.ConnectedModule?.Diagnostics.Items.TryGetValue((ushort)ParameterAccess.RefFdbkAdjust, out scaleAdjust);
            if (scaleAdjust.IsNotNull())
            {
               // The adjust is read as a raw uint. The SI form passes those bits through
               // ToSinglePreserveBits, while the DPI form stores the integer unchanged; all other
               // fields are copied as they are.
               var adjust = scaleAdjust.InternalValue.Data.Value.GetUIntToWrite();
               if (currentValue is SiRefFdbkInfo)
               {
                  var info = ((SiRefFdbkInfo)currentValue).Info;

                  currentValue = new SiRefFdbkInfo(new SIReferenceAndFeedbackInformation(
                     info.ReferenceSignificantDigits,
                     info.ReferenceMaxDecimals,
                     info.FeedbackSignificantDigits,
                     info.FeedbackMaxDecimals,
                     adjust.ToSinglePreserveBits(),
                     info.ReferenceMaximumValue,
                     info.ReferenceMinimumValue,
                     info.FeedbackMaximumValue,
                     info.FeedbackMinimumValue,
                     info.ReferenceUnits,
                     info.FeedbackUnits));
               }
               else
               {
                  var info = ((DpiRefFdbkInfo)currentValue).Info;

                  currentValue = new DpiRefFdbkInfo(new ReferenceAndFeedbackInformation(
                     info.ReferenceDescriptor,
                     adjust, // RefFdbkAdjust
                     info.ReferenceMaximumValue,
                     info.ReferenceMinimumValue,
                     info.ReferenceMultiplier,
                     info.ReferenceDivisor,
                     info.ReferenceBase,
                     info.ReferenceOffset,
                     info.ReferenceUnits,
                     info.FeedbackDescriptor,
                     info.FeedbackMaximumValue,
                     info.FeedbackMinimumValue,
                     info.FeedbackMultiplier,
                     info.FeedbackDivisor,
                     info.FeedbackBase,
                     info.FeedbackOffset,
                     info.FeedbackUnits));
               }
            }

            // The timestamp is the current time, not one taken from the source data.
            this.SetData(currentValue, DateTime.UtcNow, e.Value);
         }
      }

      /// <summary>
      /// Returns null when there is no connected port, and false with port 0 for products without
      /// the VirtualAccess_Router extended option. Otherwise it sets the port number and returns
      /// true when the port is 0 or virtual; for example, a router product connected through
      /// physical port 2 gives false with port 2.
      /// </summary>
      private bool? GetIsSiRefFdbk(out byte connectedCommPort)
      {
         connectedCommPort = 0;
         var node = this.Manager.Node;
         bool hasPhysical;
         var connectedPort = node.GetPort(node.ConnectedModule, out hasPhysical);

         if (connectedPort.IsNull())
         {
            return null;  // no connected value, no read source needed
         }

         if ((node.PrimaryModule.DeviceInfo.ExtendedSupportBits.ConstantOptions & DpiProductExtendedSupportOptions.VirtualAccess_Router) == DpiProductExtendedSupportOptions.None)
         {
            return false;  // standard product means no values
         }

         // if there is a port number, use it because it is past the normal range
         connectedCommPort = connectedPort.Number;

         // if it is a virtual connection (node exists, but no physical hardware) ||
         // if it is just our port 0 (internal ethernet port)
         return connectedCommPort == 0 || connectedPort.Virtual.IsNotNull();
      }
   }
}
