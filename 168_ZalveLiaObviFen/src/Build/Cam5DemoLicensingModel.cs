/*
 * Demo-mode licensing model that turns the remaining demo days into display text and builds the
 * instruction text from localized resources. ActivateLicensing opens the full license dialog by
 * posting its creation to the current synchronization context, not by showing it inline. Because
 * it uses SynchronizationContext.Current directly, it must run on a thread where that property is
 * set, or the call throws.
 */
namespace ZalveLia.ObviFen.Build
{
    using System;
    using System.Threading;
    using System.Windows;

    using ZalveLia.Acf.Licensing;

    using ZalveLia.ObviFen.Globalization;

    /// <summary>
    /// Licensing during the demo mode.
    /// </summary>
    public class Cam5DemoLicensingModel : DemoModel
    {
        #region Constructors

        public Cam5DemoLicensingModel(int dayLeftBeforeExpiration)
            : base(dayLeftBeforeExpiration)
        {
        }

        #endregion

        #region Properties

        public override string LicenseExpiration
        {
            get
            {
                string expDate;
                // Zero and negative day counts both show the expired text. With 3 days left, the
                // NumberOfDays format receives 3.
                if (this.DayLeftBeforeExpiration <= 0)
                {
                    expDate = ObviFen.Globalization.Licensing5.DaysExpired;
                }
                else
                {
                    expDate = String.Format(ObviFen.Globalization.Licensing5.NumberOfDays, this.DayLeftBeforeExpiration);
                }

                return expDate;
            }
        }

        public override string Instruction
        {
            get
            {
                string instruction = "";

                // The expired prefix and its two blank lines depend on the shared LicenseCam5
                // state, not on the day count passed to the constructor.
                if (LisensingGlobal.LicenseCam5.IsExpired)
                {
                    instruction += ObviFen.Globalization.Licensing5.LicensingExpiredInstruction;
                    instruction += Environment.NewLine;
                    instruction += Environment.NewLine;
                }

                // The demo template receives fourteen newline arguments, so each of its
                // placeholders {0} to {13} can insert a line break.
                instruction += String.Format(ObviFen.Globalization.Licensing5.LicensingDemoInstruction, Environment.NewLine, Environment.NewLine, Environment.NewLine, Environment.NewLine, Environment.NewLine, Environment.NewLine, Environment.NewLine, Environment.NewLine, Environment.NewLine, Environment.NewLine, Environment.NewLine, Environment.NewLine, Environment.NewLine, Environment.NewLine);
                return instruction;
            }

            // Assignments are discarded; the getter rebuilds the text on every read.
            set
            {
            }
        }

        #endregion

        #region Public Methods

        public override void ActivateLicensing()
        {
            SynchronizationContext.Current.Post((param0) =>
            {
                // The new Cam5LicensingModel reads LisensingGlobal.LicenseCam5 in its constructor,
                // so the dialog reflects the license state at the moment the posted callback runs.
                var licensingDialog = new StandardLicenseDialog(new Cam5LicensingModel());
                licensingDialog.ShowDialog();
            }, null);
        }

        #endregion
    }
}
