/*
 * Licensing model for the standard license dialog, backed by the LFile taken from
 * LisensingGlobal.LicenseCam5. License data lives in numbered variable slots on that file: user
 * code, try count, client id, setting mode, license key, client name, target limit and expiration.
 * Validate is the core. It feeds the registration and user codes to TCode, and the trigger code it
 * returns selects one action: permanent registration, reset to demo, per-feature bit-field access,
 * or a periodic subscription. Client names come from a table file beside the assembly whose lines
 * are AES-encrypted Base64 text, indexed by client id.
 */
namespace ZalveLia.ObviFen
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.Security.Cryptography;
    using System.Text;
    using System.Windows.Forms;

    using ZalveLia.Acf.Core.Rights;

    using ZalveLia.Acf.Licensing;

    using ZalveLia.ObviFen.Build;
    using ZalveLia.ObviFen.Globalization;

    using SKCLNET;
    using LicensingLogger = ZalveLia.ObviFen.Build.LicensingLogger;

    public class Cam5LicensingModel : StandardLicenseModel
    {
        #region Protected Fields

        /// <summary>
        /// Assigned from LisensingGlobal.LicenseCam5 in the constructor; every slot read and write
        /// in this class goes through it.
        /// </summary>
        protected LFile LicenseCam5Based;

        /// <summary>
        /// Set only in the constructor, from IsLFOpen; IsLicenseValid returns it.
        /// </summary>
        protected bool LicenseValid;

        #endregion

        #region Private Fields

        /// <summary>
        /// Used both as the PBKDF2 password and, UTF-8 encoded, as its salt in Decrypt.
        /// </summary>
        private const string PASSWORD_CLIENT_FILE = "noPassword16bits";

        /// <summary>
        /// Looked up in the folder of the executing assembly; line N holds the encrypted name for
        /// client id N.
        /// </summary>
        private const string ClientTableFileName = "isasuclient.ocx";

        private const string UserCodeDateFormat = "MM/dd/yyyy";

        /// <summary>
        /// SaveUserCode1 stops storing once the session try count exceeds this, and Validate resets
        /// the session once the count reaches it.
        /// </summary>
        private const int MaxTryCount = 5;

        /// <summary>
        /// Custom feature bits are numbered 1 to this value, and each uses two user options, so 64
        /// options in all.
        /// </summary>
        private const int CustomBitCount = 32;

        /// <summary>
        /// Numeric variable slots in the license file, cast from plain integers.
        /// </summary>
        private const SKGETVARNUM StoredUserCodeVarNum = (SKGETVARNUM)13;

        private const SKGETVARNUM TryCountVarNum = (SKGETVARNUM)11;

        private const SKGETVARNUM ClientIdVarNum = (SKGETVARNUM)1;

        private const SKGETVARNUM SettingModeVarNum = (SKGETVARNUM)12;

        /// <summary>
        /// Text slots: an empty license key makes IsFreeVersionDemo true, and an empty target limit
        /// makes IsTargetLimitedLicensing false.
        /// </summary>
        private const SKGETVARCHAR LicenseKeyVarChar = (SKGETVARCHAR)11;

        private const SKGETVARCHAR ClientNameVarChar = (SKGETVARCHAR)19;

        private const SKGETVARCHAR TargetLimitVarChar = (SKGETVARCHAR)13;

        /// <summary>
        /// Date slot written as 31 December 2050 by registration and by the base SetDemoExpiration.
        /// </summary>
        private const SKGETVARDATE ExpirationVarDate = (SKGETVARDATE)2;

        /// <summary>
        /// Passed to CPAdd during registration; only a result of 1 changes the expire mode and
        /// expiration date.
        /// </summary>
        private const int KnowledgeKeyPermission = 4;

        private const int ActivationPeriod = 1;

        private const int UserCodeOnlyPeriod = 2;

        /// <summary>
        /// Written to the setting mode slot when the license is reset to demo.
        /// </summary>
        private const int DefaultSettingMode = 3072;

        /// <summary>
        /// Read from the license file once, in the constructor; every NEncrypt and NDecrypt call in
        /// this class uses it as the seed.
        /// </summary>
        private int TcRegKey2Seed;

        /// <summary>
        /// The cam image path.
        /// </summary>
        private string _camImagePath = "PackagesToLoad\\Images\\Cam5.png";

        /// <summary>
        ///  The licensing dialog web site
        /// </summary>
        private string _webSite;

        #endregion

        public override string CamImagePath { get { return _camImagePath; } }

        /// <summary>
        /// The CamImagePath override has no setter, so this method is the only way to replace the
        /// default image path.
        /// </summary>
        public void SetCamImagePath(string path)
        {
            _camImagePath = path;
        }

        public override string WebSite { get { return _webSite; } }

        public void SetWebSite(string webSite)
        {
            _webSite = webSite;
        }

        #region Constructors

        public Cam5LicensingModel()
        {
            this.LicenseCam5Based = LisensingGlobal.LicenseCam5;
            this.TcRegKey2Seed = this.LicenseCam5Based.TCRegKey2Seed;
            if (this.LicenseCam5Based.IsLFOpen)
            {
                this.LicenseValid = true;
            }

            // Copies the base web site into the private field, so the WebSite override returns it
            // until SetWebSite replaces it.
            this.SetWebSite(base.WebSite);
        }

        #endregion

        #region StandardLicenseModel Implementations

        public override bool IsLicenseValid()
        {
            return this.LicenseValid;
        }

        /// <summary>
        /// Reads the stored user code, try count and computer number. The client id is exposed only
        /// after NEncrypt with the seed. The method always returns true.
        /// </summary>
        public override bool GetLicenseInitValue(out long licenseStoredCode, out int licenseCurrentNbOfTryForThisSessionCode, out string licenseClientIdEncrypted, out int licenseComputerNo)
        {
            licenseStoredCode = this.LicenseCam5Based.GetVarNum(StoredUserCodeVarNum);
            licenseCurrentNbOfTryForThisSessionCode = this.LicenseCam5Based.GetVarNum(TryCountVarNum);
            licenseComputerNo = this.LicenseCam5Based.CPCompNo;
            var clientId = this.LicenseCam5Based.GetVarNum(ClientIdVarNum);
            licenseClientIdEncrypted = this.LicenseCam5Based.NEncrypt(clientId, this.TcRegKey2Seed).ToString();
            return true;
        }

        public override string GetLicenseSessionCode()
        {
            return this.LicenseCam5Based.TCSessionCode.ToString();
        }

        public override bool IsLicenseExpired()
        {
            // The date is forced back only in two cases, and only for a license with a non-empty
            // key. The first case is a turned-back clock while the expire mode is not "N". The
            // second is a non-demo license whose CPCheck(0) is not 1.
            if ((this.LicenseCam5Based.IsClockTurnedBack && this.LicenseCam5Based.ExpireMode != "N") ||
                (this.LicenseCam5Based.CPCheck(0) != 1 && !this.LicenseCam5Based.IsDemo))
            {
                // CPCheck(0) is called again here for logging, apart from the call in the
                // condition.
                LicensingLogger.Logger.WriteInfo(String.Format(
                    "IsLicenseExpired, IsTurnBack={0}, ExpireMode={1}, IsDemo={2}, Check={3}",
                    this.LicenseCam5Based.IsClockTurnedBack ,
                    this.LicenseCam5Based.ExpireMode ,
                    this.LicenseCam5Based.IsDemo, 
                    this.LicenseCam5Based.CPCheck(0)));
                if (!this.IsFreeVersionDemo())
                {
                    LicensingLogger.Logger.WriteWarn(String.Format("Clock Turned Back at Is License Expired, IsExpired={0}, ExpireDate={1}", this.LicenseCam5Based.IsExpired, this.LicenseCam5Based.ExpireDateHard));
                    // The hard date becomes today minus one day in MM/dd/yyyy form, before
                    // IsExpired is read below.
                    this.LicenseCam5Based.ExpireDateHard = DateTime.Today.AddDays(-1).ToString(UserCodeDateFormat);
                }
            }

            return this.LicenseCam5Based.IsExpired;
        }

        public override bool IsFreeVersionDemo()
        {
            var isFreeVersion = true;
            // Reads LisensingGlobal.LicenseCam5 directly rather than the LicenseCam5Based field.
            // An empty or null key counts as a free version.
            var client = LisensingGlobal.LicenseCam5.GetVarChar(LicenseKeyVarChar);
            if (!string.IsNullOrEmpty(client))
            {
                isFreeVersion = false;
            }

            return isFreeVersion;
        }

        public override void GetClientLicensed(out string clientName)
        {
            clientName = this.LicenseCam5Based.GetVarChar(ClientNameVarChar);
        }

        /// <summary>
        /// Return true only if the demokey is not empty
        /// </summary>
        public override bool IsIntegretedLicensing()
        {
            var result = false;
            // Validate clears RegCompany on both registration and reset, so after either path this
            // returns false.
            var demoKey = this.LicenseCam5Based.RegCompany;
            if (!string.IsNullOrEmpty(demoKey))
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Check if the license has a limited number of target
        /// </summary>
        public override bool IsTargetLimitedLicensing()
        {
            // The reset path in Validate clears this slot.
            return !string.IsNullOrEmpty(this.LicenseCam5Based.GetVarChar(TargetLimitVarChar));
        }

        /// <summary>
        /// The license expiration date
        /// </summary>
        public override string GetExpirationDate()
        {
            return this.LicenseCam5Based.ExpireDateHard;
        }

        /// <summary>
        /// Return the demo last year on the licensing form
        /// </summary>
        public override int GetDemoYear()
        {
            // Validate's reset path treats an expiration in this year or later as having no real
            // date.
            return 2050;
        }

        protected override void ActivateBitField(int bitNumberEncrypted, AcfFeaturePermissionAccess access)
        {
            // The incoming number is decrypted with the seed, and any result outside 1 to 32 is
            // ignored without logging.
            bitNumberEncrypted = this.LicenseCam5Based.NDecrypt(bitNumberEncrypted, this.TcRegKey2Seed);

            if (bitNumberEncrypted >= 1 && bitNumberEncrypted <= CustomBitCount)
            {
                // Bit n maps to user options 2n-1 (right) and 2n (left). For bit 3 that is options
                // 5 and 6: ReadOnly sets only 5, ReadWrite only 6, AllAccess both, NoAccess
                // neither.
                int leftOption = bitNumberEncrypted * 2;
                int rightOption = leftOption - 1;

                if (access == AcfFeaturePermissionAccess.NoAccess)
                {
                    this.LicenseCam5Based.SetUserOption(rightOption, false);
                    this.LicenseCam5Based.SetUserOption(leftOption, false);
                }
                else if (access == AcfFeaturePermissionAccess.ReadOnly)
                {
                    this.LicenseCam5Based.SetUserOption(rightOption, true);
                    this.LicenseCam5Based.SetUserOption(leftOption, false);
                }
                else if (access == AcfFeaturePermissionAccess.ReadWrite)
                {
                    this.LicenseCam5Based.SetUserOption(rightOption, false);
                    this.LicenseCam5Based.SetUserOption(leftOption, true);
                }
                else if (access == AcfFeaturePermissionAccess.AllAccess)
                {
                    this.LicenseCam5Based.SetUserOption(rightOption, true);
                    this.LicenseCam5Based.SetUserOption(leftOption, true);
                }

                // The feature matrix entry, such as "Licensing Custom 3", gets the same access
                // value even when it matches none of the four branches above.
                var featureLicensingProvider = "Licensing Custom " + bitNumberEncrypted;
                LisensingGlobal.SetLicensingFeatureMatrixField(featureLicensingProvider, access);
            }
        }

        public override void SaveUserCode1()
        {
            LicensingLogger.Logger.WriteInfo("SaveUserCode1 CurrentNbOfTryForThisSessionCode=" + this.CurrentNbOfTryForThisSessionCode);
            // Stores data only while the file is open and the try count is at most 5. TryParse
            // leaves 0 for a non-numeric UserCode1, so 0 is stored.
            if (this.LicenseCam5Based.IsLFOpen && this.CurrentNbOfTryForThisSessionCode <= MaxTryCount)
            {
                int result;
                int.TryParse(this.UserCode1, out result);
                this.LicenseCam5Based.SetVarNum(StoredUserCodeVarNum, result);
                this.LicenseCam5Based.SetVarNum(TryCountVarNum, this.CurrentNbOfTryForThisSessionCode);
            }
            else
            {
                LicensingLogger.Logger.WriteWarn(String.Format("SaveUserCode1 fails, IsLicenseOpen={0}, CurrentNbOfTryForThisSessionCode={1}, MaxInvalidTryBeforeReset={2}", this.LicenseCam5Based.IsLFOpen, this.CurrentNbOfTryForThisSessionCode, MaxTryCount));
            }
        }

        protected override void SetInfoAndExpiration()
        {
            string clientName;
            this.GetClientLicensed(out clientName);

            // The logging call runs IsLicenseExpired, which may rewrite the hard expiration date
            // before the base implementation runs.
            LicensingLogger.Logger.WriteInfo(String.Format("Info and Expiration, IsLicenseExpired={0}, IsFreeVersion={1}, Company={2}", this.IsLicenseExpired(), this.IsFreeVersionDemo(), clientName));
            base.SetInfoAndExpiration();
        }

        public override bool Validate()
        {
            var licenseValidationSucceed = false;
            LicensingLogger.Logger.WriteInfo("Validate IsLicenseOpen=" + this.LicenseCam5Based.IsLFOpen);
            // With the license file closed, nothing is parsed or counted and false is returned.
            if (this.LicenseCam5Based.IsLFOpen)
            {
                int law1, law2;
                var period = ActivationPeriod;
                // The period is switched to user-code-only in four cases: a non-demo license,
                // CPCheck(0) returning 0, an expired license, or a turned-back clock outside mode
                // "N".
                if (this.LicenseCam5Based.IsDemo == false || this.LicenseCam5Based.CPCheck(0) == 0 || this.LicenseCam5Based.IsExpired || (this.LicenseCam5Based.IsClockTurnedBack && this.LicenseCam5Based.ExpireMode != "N"))
                {
                    period = UserCodeOnlyPeriod; // check the code only
                }

                // Each input parses to 0 when it is not a valid int. TCode receives RegKey1 and
                // UserCode1, with zeros in its other code positions and the period by reference.
                int.TryParse(this.RegKey1, out law1);
                int.TryParse(this.RegKey2, out law2);
                int lai1;
                int.TryParse(this.UserCode1, out lai1);
                int lai2;
                int.TryParse(this.UserCode2, out lai2);
                var licenseTriggerCodeIdResult = this.LicenseCam5Based.TCode(law1, 0, lai1, 0, ref period);
                LicensingLogger.Logger.WriteInfo("Validate CodeId=" + licenseTriggerCodeIdResult);
                // The trigger code picks the action. Unlisted codes only log a warning, but
                // SetExtraCamLicenseInfo below still gets a chance to accept them.
                switch (licenseTriggerCodeIdResult)
                {
                    case 1: // Key click
                    case 3:
                    case 18:
                    case 31:
                        // Key 2 carries the client id in encrypted form; after decryption, only
                        // values from 2 to 11498 are accepted.
                        law2 = this.LicenseCam5Based.NDecrypt(law2, this.TcRegKey2Seed);
                        if (law2 > 1 && law2 < 11499)
                        {
                            // Expire mode "N" also turns off the clock-turned-back checks here and
                            // in IsLicenseExpired.
                            if (this.LicenseCam5Based.CPAdd(KnowledgeKeyPermission, 0) == 1)
                            {
                                this.LicenseCam5Based.ExpireMode = "N"; // refere to unlimited license
                            }

                            this.LicenseCam5Based.SetVarNum(ClientIdVarNum, law2);
                            // The client id is used as a line number in the client table; an empty
                            // result falls back to "new client".
                            var clientNameDecrypted = this.DecryptClientNameFromId(law2);
                            if (!string.IsNullOrEmpty(clientNameDecrypted))
                            {
                                this.LicenseCam5Based.SetVarChar(ClientNameVarChar, clientNameDecrypted);
                            }
                            else
                            {
                                this.LicenseCam5Based.SetVarChar(ClientNameVarChar, "new client");
                            }

                            // Sets the expiration slot to the end of 2050, then clears the license
                            // key and RegCompany slots.
                            this.LicenseCam5Based.SetVarDate(ExpirationVarDate, 12, 31, 2050);
                            this.LicenseCam5Based.UpdateLastUsedInfo();
                            this.LicenseCam5Based.SetVarChar(LicenseKeyVarChar, string.Empty);
                            this.LicenseCam5Based.RegCompany = string.Empty;
                            LicensingLogger.Logger.WriteInfo(String.Format("License registered: ExpireMode={0}, Client={1}, Key 2={2}",  this.LicenseCam5Based.ExpireMode , this.LicenseCam5Based.GetVarChar(ClientNameVarChar) , law2));

                            MessageBox.Show(Globalization.Licensing5.RegisterMessage, Acf.Globalization.Licensing.SuccessCode);
                            licenseValidationSucceed = true;
                        }
                        else
                        {
                            MessageBox.Show(Globalization.Licensing5.ErrorLicenseInvalidRegKey2, Acf.Globalization.Licensing.InvalidCode);
                        }

                        break;

                    case 2: // Reset key click
                    case 4:
                    case 32:
                        // The reset runs only when CPDelete(0) returns 1; otherwise nothing
                        // changes and this case counts as a failure.
                        if (this.LicenseCam5Based.CPDelete(0) == 1)
                        {
                            if (this.LicenseCam5Based.ExpireMode != "D")
                            {
                                // Never display the msgbox if we are already in demo mode
                                this.LicenseCam5Based.ExpireMode = "D";
                                uint luw = (uint)law1;
                                // The confirmation code is bits 8 to 13 of key 1 multiplied by key
                                // 1. For key 1 = 4660 (0x1234): (0x1234 & 0x3f00) >> 8 = 0x12 =
                                // 18, and 18 × 4660 = 83880. A negative key 1 is reinterpreted as
                                // uint first, and the product is formed in uint arithmetic before
                                // widening to long.
                                long ldwConfirmationCode = ((luw & 0x3f00u) >> 8) * luw;
                                MessageBox.Show(String.Format(Globalization.Licensing5.UnlicensingSuccessMessage, ldwConfirmationCode), Globalization.Licensing5.UnlicensingSuccess, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                LicensingLogger.Logger.WriteInfo(String.Format("License unregistered: confirmationCode={0}, Key 1={1}, Key 2={2}", ldwConfirmationCode , law1 , law2));
                            }

                            this.LicenseCam5Based.SetVarNum(SettingModeVarNum, DefaultSettingMode);
                            // SetDemoExpiration and GetDemoYear are virtual, so a subclass decides
                            // what the check below compares.
                            this.SetDemoExpiration();

                            DateTime expDate;
                            var isAValidDate = DateTime.TryParse(this.GetExpirationDate(), out expDate);
                            // An unparsable date, or one in the GetDemoYear year or later, resets
                            // the client to id 1 named "Free Version". A parsed date in an earlier
                            // year keeps the current client.
                            if (!isAValidDate || expDate.Year >= this.GetDemoYear())
                            {
                                // We are safe here. If the expiration date is not correct or in
                                // the far future then simply set the client as free version
                                this.LicenseCam5Based.SetVarNum(ClientIdVarNum, 1);
                                this.LicenseCam5Based.SetVarChar(ClientNameVarChar, "Free Version");
                            }

                            this.LicenseCam5Based.SetVarChar(LicenseKeyVarChar, string.Empty);
                            this.LicenseCam5Based.SetVarChar(TargetLimitVarChar, string.Empty);
                            this.LicenseCam5Based.RegCompany = string.Empty;

                            LicensingLogger.Logger.WriteInfo("License reset to demo.");
                            licenseValidationSucceed = true;
                        }

                        break;

                    case 5:
                        // Cases 5 to 8 set one access level on the single bit named by encrypted
                        // key 2. The message and log appear even when ActivateBitField ignored an
                        // out-of-range bit.
                        this.ActivateBitField(law2, AcfFeaturePermissionAccess.AllAccess);

                        MessageBox.Show(Globalization.Licensing5.BitFieldMessage, Acf.Globalization.Licensing.SuccessCode);
                        LicensingLogger.Logger.WriteInfo("License set Active BitField: FullAccess for " + law2);
                        licenseValidationSucceed = true;
                        break;

                    case 6:
                        this.ActivateBitField(law2, AcfFeaturePermissionAccess.ReadWrite);

                        MessageBox.Show(Globalization.Licensing5.BitFieldMessage, Acf.Globalization.Licensing.SuccessCode);
                        LicensingLogger.Logger.WriteInfo("License set Active BitField: ReadWrite for " + law2);
                        licenseValidationSucceed = true;
                        break;

                    case 7:
                        this.ActivateBitField(law2, AcfFeaturePermissionAccess.ReadOnly);

                        MessageBox.Show(Globalization.Licensing5.BitFieldMessage, Acf.Globalization.Licensing.SuccessCode);
                        LicensingLogger.Logger.WriteInfo("License set Active BitField: ReadOnly for " + law2);
                        licenseValidationSucceed = true;
                        break;

                    case 8:
                        this.ActivateBitField(law2, AcfFeaturePermissionAccess.NoAccess);

                        MessageBox.Show(Globalization.Licensing5.BitFieldMessage, Acf.Globalization.Licensing.SuccessCode);
                        LicensingLogger.Logger.WriteInfo("License set Active BitField: NoAccess for " + law2);
                        licenseValidationSucceed = true;
                        break;

                    case 9:
                        LicensingLogger.Logger.WriteInfo("License Active All BitField: FullAccess.");
                        for (var lindex = 1; lindex <= CustomBitCount; lindex++)
                        {
                            // Each index is encrypted first because ActivateBitField decrypts its
                            // argument; all 32 bits get the same access.
                            var lcryped = this.LicenseCam5Based.NEncrypt(lindex, this.TcRegKey2Seed);
                            this.ActivateBitField(lcryped, AcfFeaturePermissionAccess.AllAccess);
                        }

                        MessageBox.Show(Globalization.Licensing5.BitFieldMessage, Acf.Globalization.Licensing.SuccessCode);
                        licenseValidationSucceed = true;
                        break;

                    case 10:
                        LicensingLogger.Logger.WriteInfo("License Active All BitField: NoAccess.");
                        for (var lindex = 1; lindex <= CustomBitCount; lindex++)
                        {
                            var lcryped = this.LicenseCam5Based.NEncrypt(lindex, this.TcRegKey2Seed);
                            this.ActivateBitField(lcryped, AcfFeaturePermissionAccess.NoAccess);
                        }

                        MessageBox.Show(Globalization.Licensing5.BitFieldMessage, Acf.Globalization.Licensing.SuccessCode);
                        licenseValidationSucceed = true;
                        break;

                    case 11: // subscription
                    case 12:
                    case 13:
                        // Subscription codes decrypt key 2 and apply the same client range as
                        // permanent registration. Code 11 adds 30 days, 12 adds six months and 13
                        // adds one year, each followed by AddFreeWeekend.
                        law2 = this.LicenseCam5Based.NDecrypt(law2, this.TcRegKey2Seed);
                        if (law2 > 1 && law2 < 11499)
                        {
                            if (this.LicenseCam5Based.CPAdd(KnowledgeKeyPermission, 0) == 1)
                            {
                                // The extension normally starts from today. It starts from the
                                // stored hard date instead when the mode is already "P", that date
                                // parses, lies after today, and does not fall in December of 2050
                                // or later. A periodic license with 30 days left that receives
                                // code 11 ends about 60 days from today before AddFreeWeekend.
                                var currentExpireDate = DateTime.Today;
                                if (String.Equals(this.LicenseCam5Based.ExpireMode, "P"))
                                {
                                    DateTime legacyExpireDate;
                                    var legacyParsingOk = DateTime.TryParse(this.LicenseCam5Based.ExpireDateHard, out legacyExpireDate);
                                    if (legacyParsingOk)
                                    {
                                        if (legacyExpireDate.Year < 2050 || legacyExpireDate.Month < 12)
                                        {
                                            if (legacyExpireDate > currentExpireDate)
                                            {
                                                currentExpireDate = legacyExpireDate;
                                            }
                                        }
                                    }
                                }

                                this.LicenseCam5Based.ExpireMode = "P"; // refere to periodic license
                                if (licenseTriggerCodeIdResult == 11) // monthly
                                {
                                    LicensingLogger.Logger.WriteInfo("License periodic current expiration=" + currentExpireDate + ". Add a month.");
                                    currentExpireDate = currentExpireDate.AddDays(30);
                                    currentExpireDate = StandardLicenseModel.AddFreeWeekend(currentExpireDate);
                                    this.LicenseCam5Based.ExpireDateHard = currentExpireDate.ToString(UserCodeDateFormat);
                                }
                                else if (licenseTriggerCodeIdResult == 12) // semi annual
                                {
                                    LicensingLogger.Logger.WriteInfo("License periodic current expiration=" + currentExpireDate + ". Add 6 month.");
                                    currentExpireDate = currentExpireDate.AddMonths(6);
                                    currentExpireDate = StandardLicenseModel.AddFreeWeekend(currentExpireDate);
                                    this.LicenseCam5Based.ExpireDateHard = currentExpireDate.ToString(UserCodeDateFormat);
                                }
                                else if (licenseTriggerCodeIdResult == 13) // yeraly
                                {
                                    LicensingLogger.Logger.WriteInfo("License periodic current expiration=" + currentExpireDate + ". Add a year.");
                                    currentExpireDate = currentExpireDate.AddYears(1);
                                    currentExpireDate = StandardLicenseModel.AddFreeWeekend(currentExpireDate);
                                    this.LicenseCam5Based.ExpireDateHard = currentExpireDate.ToString(UserCodeDateFormat);
                                }
                            }

                            // This runs even when CPAdd did not return 1; in that case the client
                            // id and name change while the mode and date stay as they were.
                            this.LicenseCam5Based.SetVarNum(ClientIdVarNum, law2);
                            var clientNameDecrypted = this.DecryptClientNameFromId(law2);
                            if (!string.IsNullOrEmpty(clientNameDecrypted))
                            {
                                this.LicenseCam5Based.SetVarChar(ClientNameVarChar, clientNameDecrypted);
                            }
                            else
                            {
                                this.LicenseCam5Based.SetVarChar(ClientNameVarChar, "new client");
                            }

                            this.LicenseCam5Based.UpdateLastUsedInfo();
                            this.LicenseCam5Based.SetVarChar(LicenseKeyVarChar, string.Empty);
                            this.LicenseCam5Based.RegCompany = string.Empty;
                            LicensingLogger.Logger.WriteInfo(String.Format("License registered periodic: ExpireMode={0}, Client={1}, Key 2={2}, ExpireDate={3}", this.LicenseCam5Based.ExpireMode , this.LicenseCam5Based.GetVarChar(ClientNameVarChar) , law2 , this.LicenseCam5Based.ExpireDateHard));

                            MessageBox.Show(Globalization.Licensing5.RegisterMessage, Acf.Globalization.Licensing.SuccessCode);
                            licenseValidationSucceed = true;
                        }
                        else
                        {
                            MessageBox.Show(Globalization.Licensing5.ErrorLicenseInvalidRegKey2, Acf.Globalization.Licensing.InvalidCode);
                            LicensingLogger.Logger.WriteWarn("Set periodic license fails, Key 2=" + law2);
                        }

                        break;
                    default:
                        LicensingLogger.Logger.WriteWarn("No Default license action for the current ID=" + licenseTriggerCodeIdResult);
                        break;
                }

                // Called for every code after the switch. It receives the decrypted key 2 for
                // codes 1, 3, 18, 31 and 11 to 13, and the raw value otherwise. Its result only
                // replaces a failure, never a success.
                var extraValidation = this.SetExtraCamLicenseInfo(licenseTriggerCodeIdResult, law2);
                if (licenseValidationSucceed == false)
                {
                    licenseValidationSucceed = extraValidation;
                }

                // The counter rises on every attempt on an open file. On success, or once it
                // reaches 5, the stored user code is zeroed, UserCode1 takes the current session
                // code and the counter restarts; four failures leave it at 4, and the fifth resets
                // it.
                this.CurrentNbOfTryForThisSessionCode++;
                if (this.CurrentNbOfTryForThisSessionCode >= MaxTryCount || licenseValidationSucceed)
                {
                    this.LicenseCam5Based.SetVarNum(StoredUserCodeVarNum, 0); // need to reset this value in order for the license to be valid next time
                    this.UserCode1 = this.LicenseCam5Based.TCSessionCode.ToString();
                    this.CurrentNbOfTryForThisSessionCode = 0;
                }
            }

            return licenseValidationSucceed;
        }

        /// <summary>
        /// Hook for extra trigger codes; the base accepts none.
        /// </summary>
        protected virtual bool SetExtraCamLicenseInfo(int triggerCodeId, int regKey2Number)
        {
            return false;
        }

        protected virtual void SetDemoExpiration()
        {
            // Base demo expiration is the end of 2050, the same date registration writes.
            this.LicenseCam5Based.SetVarDate(ExpirationVarDate, 12, 31, 2050);
        }

        protected virtual string DecryptClientNameFromId(int clientLineToRead)
        {
            // Virtual so a subclass can replace how names are looked up; the base reads the
            // encrypted table file.
            return this.DecryptClientNameFromIdCore(clientLineToRead);
        }

        #endregion

        #region Private Methods

        private string DecryptClientNameFromIdCore(int clientLineToRead)
        {
            string clientName = "";
            // CodeBase is used so the table is looked up beside the assembly file itself.
            var sharedAssemblyPath = new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath;
            string filePath = Path.Combine(Path.GetDirectoryName(sharedAssemblyPath), ClientTableFileName);
            if (File.Exists(filePath))
            {
                var file = new StreamReader(filePath);
                int line = 0;
                string readText = "";
                // Line numbers count from 1: the loop stops after reading clientLineToRead lines,
                // so id 3 yields the decrypted third line. Fewer lines than the id, a negative id,
                // or a missing file all return an empty name.
                for (; file.EndOfStream == false && line != clientLineToRead; line++)
                {
                    readText = file.ReadLine();
                }

                if (line == clientLineToRead)
                {
                    clientName = this.Decrypt(readText);
                }

                file.Close();
            }

            return clientName;
        }

        private string Decrypt(string dataToDeCrypt)
        {
            var salt = new UTF8Encoding(false).GetBytes(PASSWORD_CLIENT_FILE);
            // Key and IV are the first and next 16 bytes of one PBKDF2 stream over a fixed
            // password and salt with 1000 iterations. Every line therefore uses the same key and
            // IV, with AesManaged's default mode and padding.
            Rfc2898DeriveBytes pdb = new Rfc2898DeriveBytes(PASSWORD_CLIENT_FILE, salt, 1000);

            var aes = new AesManaged();
            aes.Key = pdb.GetBytes(128 / 8);
            aes.IV = pdb.GetBytes(128 / 8);
            using (var memoryStream = new MemoryStream())
            using (var csDecrypt = new CryptoStream(memoryStream, aes.CreateDecryptor(), CryptoStreamMode.Write))
            {
                // Invalid Base64 or bad padding throws here and reaches the caller.
                var encryptedDataToWrite = Convert.FromBase64String(dataToDeCrypt); // Convert from base 64 string to base
                csDecrypt.Write(encryptedDataToWrite, 0, encryptedDataToWrite.Length);
                csDecrypt.FlushFinalBlock();
                csDecrypt.Close();
                return new UTF8Encoding(false).GetString(memoryStream.ToArray());
            }
        }

        #endregion

        #region Help / Tips

        public override string HelpLink { get { return "Coll_ISa5_acf.lmr_ISa5.licensing"; } }

        #endregion
    }
}
