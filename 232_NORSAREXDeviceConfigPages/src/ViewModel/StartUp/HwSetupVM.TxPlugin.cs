/*
 * Handles the cascading plug-in of this stick and the chain of cascaded pairs. The Rx and Tx
 * cascading types are packed into the TopPluginType system info entry, with the Tx side reduced to
 * a single flag for Manual. Changing the cascading type recomputes which cascaded pair view models
 * are visible, each one only while the pair before it cascades. Lenses are then renumbered so that
 * each visible pair continues from the previous one, and the total feeds TotaLenses and its change
 * event.
 */
namespace NORSAREX.DeviceConfigPages.ViewModel.StartUp
{
    using System;
    using System.Linq;
    using NORSAREX.Base;
    using NORSAREX.ConfigViewInterface;
    using NORSAREX.Device.Configurations;
    using NORSAREX.Device.Interfaces.CIPDef;
    using NORSAREX.Device.Services;
    using NORSAREX.Device.Interfaces;
    using CIPFullName = NORSAREX.Device.Interfaces.CIPFullName;
    using NORSAREX.Device.Interfaces.Comm;
    using NORSAREX.Enums;

    /// <summary>
    /// Hardware setup view model
    /// </summary>
    public partial class HwSetupVM : HWBase, IHwSetupVM
    {
        /// <summary>
        /// Gets or sets cascading plugin value
        /// </summary>
        public override CascadingPluginType? CascadingPlugin
        {
            get
            {
              // When cascading is not allowed, the getter writes Normal for both sides into the
              // system info file before returning Normal, so reading it has a side effect.
              if (this.CascadingPluginEnable)
              {
                CascadingPluginType rxType;
                CascadingPluginType txType;

                this.GetCascadingPluginType(out txType, out rxType);

                // This property's value is the Rx part reported by GetCascadingPluginType;
                // TxCascadingPlugin returns the Tx part.
                return rxType;
              }

              this.SetCascadingPluginType(CascadingPluginType.Normal, CascadingPluginType.Normal);

              return CascadingPluginType.Normal;
            }

            set
            {
                if (this.CascadingPlugin != value)
                {
                    CascadingChangedEventArgs cascadingChangedEventArgs;
                    // The current Tx type is written together with the new Rx type; a null on
                    // either side aborts the change without notification.
                    if (!this.SetCascadingPluginType(this.TxCascadingPlugin, value))
                    {
                        return;
                    }

                    // After storing, visibility of later pairs and lens numbering are refreshed,
                    // then the DIP switches are reset and TopPluginTypeChanged is raised with null
                    // args.
                    this.ShowNextCascadingPair = GetNextCascadingVisiblility(value);
                    cascadingChangedEventArgs = new CascadingChangedEventArgs(this.PairNumber);
                    ChangeCascadingPlugin(null, cascadingChangedEventArgs);

                    this.OnPropertyChanged("CascadingPlugin");
                    this.ResetDipSwitchSetting();
                    if (this.TopPluginTypeChanged != null)
                    {
                        this.TopPluginTypeChanged(this, null);
                    }
                }
            }
        }

        private bool SetCascadingPluginType(CascadingPluginType? txCascadingPlugin, CascadingPluginType? rxCascadingPlugin)
        {
          if (txCascadingPlugin == null || rxCascadingPlugin == null)
          {
            return false;
          }

          // Only Manual on the Tx side is recorded, as the 128 flag; e.g. an Rx code of 2 with Tx
          // Manual is stored as 130, and with any other Tx as 2.
          int txCascadingHighLowValue = Convert.ToInt32(txCascadingPlugin == CascadingPluginType.Manual) * TopPluginHighPositionValue;
          int value = (int)rxCascadingPlugin + txCascadingHighLowValue;

          this.SystemInfoFile.SetValue(CIPFullName.SystemInfoFullNames.TopPluginType, value.ToString());
          return true;
        }

        /// <summary>
        /// Gets or sets cascading plugin tx value
        /// </summary>
        public CascadingPluginType? TxCascadingPlugin
        {
            get
            {
              // Same pattern as CascadingPlugin: when cascading is not allowed, reading resets
              // both sides to Normal in the system info file.
              if (this.CascadingPluginEnable)
              {
                CascadingPluginType rxType;
                CascadingPluginType txType;

                this.GetCascadingPluginType(out txType, out rxType);

                return txType;
              }

              this.SetCascadingPluginType(CascadingPluginType.Normal, CascadingPluginType.Normal);

              return CascadingPluginType.Normal;
            }

            set
            {
                if (this.TxCascadingPlugin != value)
                {
                    // Keeps the current Rx type and writes it with the new Tx type; unlike the Rx
                    // setter, no visibility refresh or DIP switch reset follows.
                    if (!this.SetCascadingPluginType(value, this.CascadingPlugin))
                    {
                        return;
                    }

                    this.OnPropertyChanged("TxCascadingPlugin");
                    if (this.TxTopPluginTypeChanged != null)
                    {
                        this.TxTopPluginTypeChanged(this, null);
                    }
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether Pair index info visible
        /// </summary>
        public bool ShowPairIndexInfo
        {
            get
            {
                return false;
            }
        }

      /// <summary>
      /// Gets the name of the base pair
      /// </summary>
      public string BasePairName
      {
        get
        {
          // The base stick is always shown as pair 1 in the resource text.
          return string.Format(NORSAREX.Globalization.ConfigHWSetupRes.PairInfo, 1);
        }
      }

      private void ChangeCascadingPlugin(object sender, CascadingChangedEventArgs e)
        {
            System.Nullable<CascadingPluginType> typeOfPlugin;
            // Only null event args can reach this throw, since CascadingList is a read-only field
            // that is always set.
            if (this.CascadingList == null || e == null)
            {
                throw new LcException(this.ToString(), "Cannot show next cascading plug-in setting.");
            }

            // Normal is the fallback when the pair is not found or has no type, which hides all
            // pairs after it.
            typeOfPlugin = CascadingPluginType.Normal;

            // An event for this stick's own pair uses its own cascading type; any other number is
            // looked up among the cascaded pairs.
            if (this.PairNumber == e.CascadingNumber)
            {
                typeOfPlugin = this.CascadingPlugin;
            }
            else
            {
                CascadingVM pairInfo = this.FindCascading(e.CascadingNumber);

                if (pairInfo != null && pairInfo.CascadingPlugin != null)
                {
                    typeOfPlugin = new CascadingPluginType?(pairInfo.CascadingPlugin.Value);
                }
            }

            this.SetCascadingVisibility(typeOfPlugin, e.CascadingNumber);
        }

        private void SetCascadingVisibility(System.Nullable<CascadingPluginType> pluginType, int currentPluginNumber)
        {
            // Each pair after the changed one is shown while the pair before it cascades, e.g. a
            // cascading type on pair 1 shows pair 2, and pair 3 too when pair 2 cascades.
            bool visible = GetNextCascadingVisiblility(pluginType);
            foreach (CascadingVM cascadingElement in this.CascadingList)
            {
                if (cascadingElement != null && cascadingElement.PairNumber > currentPluginNumber)
                {
                    cascadingElement.Visibility = visible;
                    visible = visible && GetNextCascadingVisiblility(cascadingElement.CascadingPlugin);
                }
            }

            // Visibility decides which pairs count toward the lens total, so lens numbers are
            // recomputed last.
            this.SetCascadingLensNumber();
        }

        protected override void SetCascadingLensNumber()
        {
            // Numbering starts after this stick's last lens and walks the list in order; hidden
            // pairs are skipped and keep their old numbers.
            uint lastLence = this.LastLensNo;
            foreach (var cascadingElement in this.CascadingList)
            {
                if (cascadingElement.Visibility == true)
                {
                    cascadingElement.FirstLensNo = lastLence + 1;

                    // Each pair's length comes from its own CascadeFakeValue entry in the system
                    // info file, combined with this stick's resolution; e.g. a last lens of 32
                    // followed by a visible pair of 16 lenses gives that pair 33 to 48 and a total
                    // of 48.
                    string fullName = cascadingElement.GetFullName(CIPFullName.SystemInfoFullNames.CascadeFakeValue);
                    string fakeValue = this.SystemInfoFile.GetValue(fullName);

                    uint lensCount = (uint)LcUtilities.GetStickLenses(fakeValue, this.Resolution.ToString());
                    cascadingElement.LastLensNo = cascadingElement.FirstLensNo + lensCount - 1;
                    lastLence = cascadingElement.LastLensNo;
                }
            }

            // With no visible pairs the total equals this stick's LastLensNo.
            this.TotaLenses = lastLence;
        }

        public uint TotaLenses
        {
            get { return this.totaLenses_; }
            set
            {
                // The TotaLenses notification and TotoaLensesChanged are raised only when the
                // total changes.
                if (this.totaLenses_ != value)
                {
                    this.totaLenses_ = value;
                    this.OnPropertyChanged("TotaLenses");
                    if (this.TotoaLensesChanged != null)
                    {
                        this.TotoaLensesChanged(this, null);
                    }
                }
            }
        }

        private CascadingVM FindCascading(int pairNumber)
        {
            // Returns the first pair with that number, or null when none matches.
            var cascadingVM =
                this.CascadingList.Where(cascadingElement => cascadingElement.PairNumber == pairNumber)
                    .FirstOrDefault();
            return cascadingVM;
        }
    }
}
