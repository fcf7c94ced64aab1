/*
 * Exposes the stick's series, length, resolution and laser option as bindable properties. Series
 * is read and written directly in the system info file. Length, resolution and laser are each a
 * field inside the cached catalog number catalogNum_. Each catalog setter edits its own field
 * through LcUtilities, writes the whole catalog number back with Helper.SetCatalogNumber,
 * recomputes the cascading lens numbering and then raises change notifications, so the three
 * derived getters always parse the same catalog number.
 */
namespace NORSAREX.DeviceConfigPages.ViewModel.StartUp
{
  using NORSAREX.Base;
  using NORSAREX.Device.Configurations;
  using NORSAREX.Device.Interfaces.CIPDef;
  using NORSAREX.Device.Services;
  using NORSAREX.Device.Interfaces;
  using CIPFullName = NORSAREX.Device.Interfaces.CIPFullName;
  using NORSAREX.Enums;

  /// <summary>
    /// Hardware setup view model
    /// </summary>
    public partial class HwSetupVM : HWBase, IHwSetupVM
    {
        /// <summary>
        /// Gets or sets the series of hardware
        /// </summary>
        public override HwSeries? Series
        {
            get
            {
                // Series is parsed from the SeriesNumber entry on every read, so it reflects
                // whatever other code has written to the system info file.
                HwSeries? series = this.SystemInfoFile.ConvertValueToEnum<HwSeries>(CIPFullName.SystemInfoFullNames.SeriesNumber);
                return series;
            }

            set
            {
                // Comparing with the current stored value means that writing the same series
                // neither rewrites the entry nor raises a notification.
                if (this.Series != value)
                {
                    this.SystemInfoFile.SetEnumToValue<HwSeries>(CIPFullName.SystemInfoFullNames.SeriesNumber, value);
                    this.OnPropertyChanged("Series");
                }
            }
        }

        /// <summary>
        /// Gets or sets the length of hardware
        /// </summary>
        public override HwLength? Length
        {
            get
            {
                string fromDeviceLength = LcUtilities.GetStickLength(this.catalogNum_);
                // The catalog length field is wrapped into a name before the enum lookup, e.g. a
                // field of "0060" becomes "L0060mm", and that text is then looked up in HwLength
                // through EnumUtil.
                string length = string.Format("L{0}mm", fromDeviceLength);
                HwLength? stickLength = EnumUtil<HwLength>.GetEnumFromString(length, null);
                return stickLength;
            }

            set
            {
                // Null is ignored, since the catalog field is cut from the enum name below.
                if (this.Length != value && value.HasValue)
                {
                    // The enum name minus its leading letter gives the four-digit catalog field,
                    // e.g. HwLength.L0060 becomes "0060".
                    this.catalogNum_ = LcUtilities.SetStickLength(this.catalogNum_, value.ToString().Substring(1, 4));
                    Helper.SetCatalogNumber(this.SystemInfoFile, this.catalogNum_);
                    // Lens numbers of the cascaded pairs start after this stick's last lens, which
                    // depends on the length, so they are renumbered after every length change.
                    this.SetCascadingLensNumber();
                    this.OnPropertyChanged("CatalogNum");
                    this.OnPropertyChanged("Length");
                    // The cascading properties are notified because CascadingPluginEnable depends
                    // on the length (it is false for L1500), and both cascading getters read
                    // CascadingPluginEnable.
                    this.OnPropertyChanged("CascadingPluginEnable");
                    this.OnPropertyChanged("CascadingPlugin");
                    this.OnPropertyChanged("TxCascadingPlugin");
                }
            }
        }

        /// <summary>
        /// Gets or sets the resolution of hardware
        /// </summary>
        public override HwResolution? Resolution
        {
            get
            {
                // The resolution field of the catalog number is mapped straight to HwResolution by
                // name.
                string fromDeviceResolution = LcUtilities.GetStickResolution(this.catalogNum_);
                HwResolution? stickResolution = EnumUtil<HwResolution>.GetEnumFromString(fromDeviceResolution, null);
                return stickResolution;
            }

            set
            {
                if (this.Resolution != value)
                {
                    // The enum's name is written into the catalog field, e.g. Res30mm for the
                    // default that ResetSetting sets.
                    this.catalogNum_ = LcUtilities.SetStickResolution(this.catalogNum_, value.ToString());
                    Helper.SetCatalogNumber(this.SystemInfoFile, this.catalogNum_);
                    // LastLensNo and the lens counts of the cascaded pairs both use the
                    // resolution, so renumbering follows the catalog update.
                    this.SetCascadingLensNumber();
                    this.OnPropertyChanged("CatalogNum");
                    this.OnPropertyChanged("Resolution");
                    // ResultingResolution is notified too, since it compares against the nominal
                    // resolution.
                    this.OnPropertyChanged("ResultingResolution");

                    // ResolutionChanged is raised only after the catalog and notifications are
                    // updated, so handlers read the new resolution; it carries null event args.
                    if (this.ResolutionChanged != null)
                    {
                        this.ResolutionChanged(this, null);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets Hardware laser
        /// </summary>
        public override HwLaser? Laser
        {
            get
            {
                string laserStr = LcUtilities.GetStickLaser(this.catalogNum_);

                // An empty or whitespace laser field and the "N" marker both mean no laser; any
                // other text counts as laser.
                if (string.IsNullOrWhiteSpace(laserStr))
                {
                    return HwLaser.None;
                }

                if (noLaserCatalog.Equals(laserStr))
                {
                    return HwLaser.None;
                }

                return HwLaser.Laser;
            }

            set
            {
                if (this.Laser != value)
                {
                    // Only the two markers "N" and "L" are ever written into the laser field.
                    string laser = (value == HwLaser.None) ? noLaserCatalog : laserCatalog;

                    this.catalogNum_ = LcUtilities.SetStickLaser(this.catalogNum_, laser);
                    Helper.SetCatalogNumber(this.SystemInfoFile, this.catalogNum_);
                    this.SetCascadingLensNumber();
                    this.OnPropertyChanged("CatalogNum");
                    this.OnPropertyChanged("Laser");
                }
            }
        }
    }
}
