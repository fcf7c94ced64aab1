using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Resources;
using System.Threading;
using Microsoft.Win32;
using LORLEVEX.Model.StdDrive.Properties;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.ComMfc;

namespace LORLEVEX.Model.StdDrive.ControlIo
{
    /// <summary>
    /// This class represents the information needed to draw the control bar on products that support them.
    /// </summary>
    public sealed class StdDriveControlBarInfo : IStdDriveControlBarInfo
    {
        /// <summary>
        /// Values reported by the file reader. Only Success lets the public GetControlBarInfo
        /// return the parsed object; any other code makes it return null.
        /// </summary>
        private enum ControlBarResultCode
        {
            Success = 0,
            BadCrc = 2,
            BadFileVersion = 3,
            FileNameMismatch = 1000
        }

        /// <summary>
        /// Set once by the static constructor. It ends in a backslash, so file names are joined to
        /// it by plain concatenation.
        /// </summary>
        private static readonly string s_controlDirectory;

        /// <summary>
        /// Backing lists filled by the parser. The public Buttons and StatusInfo properties wrap
        /// them read-only, so callers see later additions but cannot change them.
        /// </summary>
        private readonly List<IStdDriveControlBarButtonInfo> m_buttonInfo = new List<IStdDriveControlBarButtonInfo>();
        private readonly List<IStdDriveControlBarStatusInfo> m_productStatusInfo = new List<IStdDriveControlBarStatusInfo>();
        private byte m_characterSet;
        private byte m_fileVersion;

        /// <summary>
        /// Initializes a new instance of the <see cref="StdDriveControlBarInfo"/> class.
        /// </summary>
        internal StdDriveControlBarInfo()
        {
            this.Buttons = new ReadOnlyCollection<IStdDriveControlBarButtonInfo>(this.m_buttonInfo);
            this.StatusInfo = new ReadOnlyCollection<IStdDriveControlBarStatusInfo>(this.m_productStatusInfo);
        }

        /// <summary>
        /// Gets the default control bar configuration for DSI products.
        /// </summary>
        /// <value>The default DSI control bar.</value>
        public static StdDriveControlBarInfo DefaultDsiControlBar { get; private set; }

        /// <summary>
        /// Gets the default control bar configuration for DPI products.
        /// </summary>
        /// <value>The default DPI control bar.</value>
        public static StdDriveControlBarInfo DefaultDpiControlBar { get; private set; }

        #region IStdDriveControlBarInfo Members

        /// <summary>
        /// Gets the standard drive identifier that this control bar information is for.
        /// </summary>
        /// <value>The device id.</value>
        public DraroVioId DeviceId { get; private set; }

        /// <summary>
        /// Gets the series number that this control bar information is for.
        /// </summary>
        /// <value>The series number.</value>
        public byte SeriesNumber { get; private set; }

        /// <summary>
        /// Gets the language code that this control bar information is for.
        /// </summary>
        /// <value>The language code.</value>
        public StdDriveLanguage LanguageCode { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the buttons are included.
        /// </summary>
        /// <value><c>true</c> if buttons are included; otherwise, <c>false</c>.</value>
        public bool ButtonsIncluded { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the device status information is included.
        /// </summary>
        /// <value><c>true</c> if status is included; otherwise, <c>false</c>.</value>
        public bool StatusIncluded { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the feedback display is included.
        /// </summary>
        /// <value><c>true</c> if feedback is included; otherwise, <c>false</c>.</value>
        public bool FeedbackIncluded { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the reference slider is included.
        /// </summary>
        /// <value><c>true</c> if reference slider is included; otherwise, <c>false</c>.</value>
        public bool RefSliderIncluded { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the product specific status is included.
        /// </summary>
        /// <value><c>true</c> if product specific status is included; otherwise, <c>false</c>.</value>
        public bool ProdSpecStatusIncluded { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the product specific status colors are included.
        /// </summary>
        /// <value><c>true</c> if product specific status colors are included; otherwise, <c>false</c>.</value>
        public bool ProdSpecStatusColorsIncluded { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the direction indicator is included.
        /// </summary>
        /// <value><c>true</c> if direction indicator is included; otherwise, <c>false</c>.</value>
        public bool DirectionIndicatorIncluded { get; private set; }

        /// <summary>
        /// Kept private so a failed parse never reaches callers; the public loader turns every code
        /// but Success into null.
        /// </summary>
        private ControlBarResultCode ResultCode { get; set; }

        /// <summary>
        /// Gets a value indicating whether the control bar is present at all.
        /// </summary>
        /// <value><c>true</c> if control bar is present; <c>false</c> if there is no control bar.</value>
        public bool ControlBarPresent
        {
            // ProdSpecStatusIncluded and ProdSpecStatusColorsIncluded are left out of this test,
            // so a bar holding only product-specific status reports no control bar.
            [DebuggerStepThrough]
            get { return this.ButtonsIncluded || this.StatusIncluded || this.FeedbackIncluded || this.RefSliderIncluded || this.DirectionIndicatorIncluded; }
        }

        /// <summary>
        /// Gets the buttons.
        /// </summary>
        /// <value>The buttons.</value>
        public IList<IStdDriveControlBarButtonInfo> Buttons { get; private set; }

        /// <summary>
        /// Gets the product specific status list.
        /// </summary>
        /// <value>The product specific status list.</value>
        public IList<IStdDriveControlBarStatusInfo> StatusInfo { get; private set; }

        #endregion

        /// <summary>
        /// Runs once per AppDomain. It builds two fallback bars whose status entries each cover one
        /// bit of a 16-bit logic status word, with two texts per bit: index 0 for bit clear and
        /// index 1 for bit set.
        /// </summary>
        static StdDriveControlBarInfo()
        {
            GetRACommonControlPath(out s_controlDirectory);

            DefaultDsiControlBar = new StdDriveControlBarInfo
            {
                DeviceId = null,
                ButtonsIncluded = false,
                DirectionIndicatorIncluded = false,
                FeedbackIncluded = false,
                LanguageCode = StdDriveLanguage.English,
                ProdSpecStatusColorsIncluded = false,
                ProdSpecStatusIncluded = true,
                RefSliderIncluded = false,
                ResultCode = ControlBarResultCode.Success,
                SeriesNumber = 0,
                StatusIncluded = false
            };

            var status = new List<string>();
            ProductSpecificStatusInfo productInfo;

            // The DSI texts are looked up by key, for example "DsiStatus_A_0" and "DsiStatus_A_1"
            // for bit 10. The bit number is written in upper-case hex, so the keys run 0 to F.
            ResourceManager resManager = new ResourceManager("LORLEVEX.Model.StdDrive.Properties.Resources", typeof(Resources).Assembly);

            for (int j = 0; j < 16; j++)
            {
                status.Clear();
                status.Add(resManager.GetString("DsiStatus_" + j.ToString("X", CultureInfo.InvariantCulture) + "_0"));
                status.Add(resManager.GetString("DsiStatus_" + j.ToString("X", CultureInfo.InvariantCulture) + "_1"));
                // The mask has a single bit set, so Math2-style bit counting gives two states; bit
                // 15 gives 0x8000, which still fits in a ushort.
                productInfo = new ProductSpecificStatusInfo { LogicStatusMask = (ushort)(1 << j), ControlBarInfo = DefaultDsiControlBar };
                productInfo.StatusTextList.AddRange(status);
                DefaultDsiControlBar.m_productStatusInfo.Add(productInfo);
            }

            DefaultDpiControlBar = new StdDriveControlBarInfo
            {
                DeviceId = null,
                ButtonsIncluded = false,
                DirectionIndicatorIncluded = false,
                FeedbackIncluded = false,
                LanguageCode = StdDriveLanguage.English,
                ProdSpecStatusColorsIncluded = false,
                ProdSpecStatusIncluded = false,
                RefSliderIncluded = false,
                ResultCode = ControlBarResultCode.Success,
                SeriesNumber = 0,
                StatusIncluded = false
            };

            for (int i = 0; i < 16; i++)
            {
                // The DPI texts come from two format strings with the bit number filled in,
                // instead of one resource per bit. This bar's ProdSpecStatusIncluded stays false,
                // unlike the DSI bar.
                productInfo = new ProductSpecificStatusInfo { LogicStatusMask = (ushort)(1 << i), ControlBarInfo = DefaultDpiControlBar };
                productInfo.StatusTextList.Add(string.Format(CultureInfo.CurrentCulture, Resources.DpiBitOff, i));
                productInfo.StatusTextList.Add(string.Format(CultureInfo.CurrentCulture, Resources.DpiBitOn, i));
                DefaultDpiControlBar.m_productStatusInfo.Add(productInfo);
            }
        }

        /// <summary>
        /// Tries to get the control bar information.
        /// </summary>
        /// <param name="module">The module.</param>
        /// <param name="seriesNumber">The series number.</param>
        /// <returns>The control bar information for the product, <c>null</c> if control bar information is unavailable or the device
        /// is not found.</returns>
        public static StdDriveControlBarInfo GetControlBarInfo(LORLEVEX.Model.Core.IModule module, byte seriesNumber)
        {
            // Every failure is folded into null: no file, a parse result other than Success, or
            // any exception (logged at error level). Callers cannot tell these cases apart.
            try
            {
                DraroVioId id;
                StdDriveLanguage language;
                using (Stream stream = GetControlBarStream(module, seriesNumber, out id, out language))
                {
                    if (stream == null)
                    {
                        return null;
                    }

                    // The stream is still open here and is closed by the using block once parsing
                    // is done, whether it succeeds or fails.
                    StdDriveControlBarInfo retVal = GetControlBarInfo(stream, id, seriesNumber, language);

                    if (retVal.ResultCode != ControlBarResultCode.Success)
                    {
                        return null;
                    }

                    return retVal;
                }
            }
            catch (Exception e)
            {
                if (Logger.Instance.IsErrorEnabled)
                {
                    Logger.Instance.Error("Exception", e);
                }

                return null;
            }
        }

        /// <summary>
        /// Starts from a path under Program Files and swaps in the registry "Control Path" value
        /// only when that value is present and not empty. A registry path must end in a separator,
        /// because file names are appended directly to it.
        /// </summary>
        private static void GetRACommonControlPath(out string controlDir)
        {
            controlDir = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + @"\TorvaZa\Common\Control\";

            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Fenlevio Automation\Common"))
            {
                if (key == null)
                {
                    return;
                }

                string tempControlDir = key.GetValue("Control Path") as string;
                if (!tempControlDir.IsNullOrEmpty())
                {
                    controlDir = tempControlDir;
                }
            }
        }

        /// <summary>
        /// Searches from the device's major version down to 0 and returns the first file found. At
        /// each version it tries the UI language first and then English, so a newer English file
        /// wins over an older file in the UI language.
        /// </summary>
        private static Stream GetControlBarStream(LORLEVEX.Model.Core.IModule module, byte seriesNumber, out DraroVioId id, out StdDriveLanguage language)
        {
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture.GetNeutralCulture();
            if (!StdDriveHelper.TryGetLanguageForLcid(culture.LCID, out language))
            {
                language = StdDriveLanguage.English;
            }

            // This cast fails unless the module also implements IModuleNode. If ModuleId is not an
            // DraroVioId, id is null and the loop below throws; the public caller catches that
            // and returns null.
            id = ((LORLEVEX.Model.Core.IModuleNode)module).ModuleId as DraroVioId;

            if (string.IsNullOrEmpty(s_controlDirectory))
            {
                return null;
            }

            string fileName;
            // Example: major version 3 tries versions 3, 2, 1 and 0. When no file exists for any
            // of them, the method returns null.
            for (int i = id.Version.Major; i >= 0; i--)
            {
                // Family codes 0x90 and above also put ConfigCode into the name. For instance
                // language 0, brand 1, family 0x20, series 2 and version 3 give "0000012002" +
                // "03.bin" → "000001200203.bin"; the brand prints as four hex digits because it is
                // cast to ushort.
                if (id.FamilyCode < 0x90)
                {
                    fileName = string.Format(CultureInfo.InvariantCulture, "{0:X2}{1:X2}{2:X2}{3:X2}{4:X2}.bin", (byte)language, (ushort)id.BrandCode, id.FamilyCode, seriesNumber, i);
                }
                else
                {
                    fileName = string.Format(CultureInfo.InvariantCulture, "{0:X2}{1:X2}{2:X2}{3:X2}{4:X2}{5:X2}.bin", (byte)language, (ushort)id.BrandCode, id.FamilyCode, id.ConfigCode, seriesNumber, i);
                }

                if (File.Exists(s_controlDirectory + fileName))
                {
                    return File.Open(s_controlDirectory + fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                }

                // English fallback for the same version, tried before moving on to the next lower
                // version.
                if (id.FamilyCode < 0x90)
                {
                    fileName = string.Format(CultureInfo.InvariantCulture, "{0:X2}{1:X2}{2:X2}{3:X2}{4:X2}.bin", (byte)StdDriveLanguage.English, (ushort)id.BrandCode, id.FamilyCode, seriesNumber, i);
                }
                else
                {
                    fileName = string.Format(CultureInfo.InvariantCulture, "{0:X2}{1:X2}{2:X2}{3:X2}{4:X2}{5:X2}.bin", (byte)StdDriveLanguage.English, (ushort)id.BrandCode, id.FamilyCode, id.ConfigCode, seriesNumber, i);
                }

                if (File.Exists(s_controlDirectory + fileName))
                {
                    return File.Open(s_controlDirectory + fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                }
            }

            return null;
        }

        /// <summary>
        /// Parses a version 1 file: a 7-byte header, then tagged sections until a CRC section.
        /// Reading past the end throws EndOfStreamException, which the public caller turns into
        /// null. Only a file with no CRC section at its end leads to that failure.
        /// </summary>
        private static StdDriveControlBarInfo GetControlBarInfo(Stream stream, DraroVioId id, byte seriesNumber, StdDriveLanguage language)
        {
            StdDriveControlBarInfo retInfo = new StdDriveControlBarInfo();

            ControlBarStream controlStream = new ControlBarStream(stream);
            BinaryReader cbarReader = new BinaryReader(controlStream);

            retInfo.ResultCode = ControlBarResultCode.Success;
            SectionType foundSectionType = SectionType.ButtonSeparator;
            ushort foundCrc = 0;

            // A version other than 1 is rejected without reading further, and Debug.Assert fires
            // in debug builds.
            retInfo.m_fileVersion = cbarReader.ReadByte();
            if (retInfo.m_fileVersion == 1)
            {
                ushort seriesCrc;
                uint sectionLength;
                int i, j;
                int numButtons;
                int numStatusInfo;
                byte brandCode = cbarReader.ReadByte();
                byte familyCode = cbarReader.ReadByte();
                retInfo.SeriesNumber = cbarReader.ReadByte();
                // This header byte is read only to advance the stream to the next field.
                byte reserved0 = cbarReader.ReadByte();
                retInfo.DeviceId = id;
                // The language byte in the file overrides the language that was asked for, so an
                // English fallback file reports English.
                retInfo.LanguageCode = (StdDriveLanguage)cbarReader.ReadByte();
                retInfo.m_characterSet = cbarReader.ReadByte();

                // The header must match the device and series that were asked for. ConfigCode and
                // the language are not checked.
                if (brandCode != (byte)id.BrandCode || familyCode != id.FamilyCode || retInfo.SeriesNumber != seriesNumber)
                {
                    retInfo.ResultCode = ControlBarResultCode.FileNameMismatch;
                    return retInfo;
                }

                bool doneWithCbar = true;
                // This flag means "keep reading" despite its name; only the CRC section clears it.
                while (doneWithCbar)
                {
                    foundSectionType = (SectionType)cbarReader.ReadByte();
                    Icon tempIcon;
                    ProductSpecificStatusInfo info;
                    byte numStatusPerItem;
                    byte maxValue;
                    switch (foundSectionType)
                    {
                        case SectionType.ButtonSeparator:
                            retInfo.ButtonsIncluded = true;
                            // The declared length is read but not used; the button list is parsed
                            // field by field, so the length must agree with the content.
                            sectionLength = cbarReader.ReadUInt32();
                            numButtons = cbarReader.ReadByte();
                            for (i = 0; i < numButtons; i++)
                            {
                                ButtonInfo anInfo = new ButtonInfo();
                                anInfo.ControlBarInfo = retInfo;
                                anInfo.ButtonType = (StdDriveControlBarButtonType)cbarReader.ReadByte();
                                anInfo.IconFileName = cbarReader.ReadCString();
                                anInfo.LogicStatusMask = cbarReader.ReadUInt16();
                                anInfo.LogicCommandMask = cbarReader.ReadUInt16();
                                anInfo.PressedFalseCommand = cbarReader.ReadUInt16();
                                anInfo.PressedTrueCommand = cbarReader.ReadUInt16();
                                anInfo.ReleasedCommand = cbarReader.ReadUInt16();
                                anInfo.ButtonText = cbarReader.ReadCString();
                                anInfo.ToolTipText = cbarReader.ReadCString();
                                // An icon is loaded only when the file names one and it exists in
                                // the control directory; otherwise the built-in default icon is
                                // used.
                                if (!string.IsNullOrEmpty(anInfo.IconFileName) && File.Exists(s_controlDirectory + anInfo.IconFileName))
                                {
                                    tempIcon = new Icon(s_controlDirectory + anInfo.IconFileName);
                                    anInfo.ButtonImage = tempIcon.ToBitmap();
                                }
                                else
                                {
                                    anInfo.ButtonImage = Resources.DefaultButtonIcon.ToBitmap();
                                }

                                retInfo.m_buttonInfo.Add(anInfo);
                            }

                            break;
                        case SectionType.DeviceStatus:
                            retInfo.StatusIncluded = true;
                            sectionLength = cbarReader.ReadUInt32();
                            break;
                        case SectionType.Feedback:
                            retInfo.FeedbackIncluded = true;
                            sectionLength = cbarReader.ReadUInt32();
                            break;
                        case SectionType.ReferenceSlider:
                            retInfo.RefSliderIncluded = true;
                            sectionLength = cbarReader.ReadUInt32();
                            break;
                        case SectionType.ProductSpecificStatus:
                            retInfo.ProdSpecStatusIncluded = true;
                            sectionLength = cbarReader.ReadUInt32();
                            numStatusInfo = cbarReader.ReadByte();
                            for (i = 0; i < numStatusInfo; i++)
                            {
                                info = new ProductSpecificStatusInfo();
                                info.ControlBarInfo = retInfo;
                                info.LogicStatusMask = cbarReader.ReadUInt16();
                                // One text per value of the masked bits: a mask with k bits set
                                // has 2^k texts. For example 0x0030 has 2 bits set, so 4 texts are
                                // read. A zero mask gives 1, which is forced to 0 so that no texts
                                // are read.
                                numStatusPerItem = (byte)Math2.NumberOfBitsSet(info.LogicStatusMask);
                                maxValue = (byte)(1 << numStatusPerItem);
                                if (maxValue == 1)
                                {
                                    maxValue = 0;
                                }

                                for (j = 0; j < maxValue; j++)
                                {
                                    info.StatusTextList.Add(cbarReader.ReadCString());
                                    // Each text starts with Color.Empty, so that a later colors
                                    // section can overwrite the entries by index.
                                    info.ColorList.Add(Color.Empty);
                                }

                                retInfo.m_productStatusInfo.Add(info);
                            }

                            break;
                        case SectionType.ProductSpecificStatusColors:
                            retInfo.ProdSpecStatusColorsIncluded = true;
                            sectionLength = cbarReader.ReadUInt32();
                            // Colors are read as one Int32 ARGB per status text, in the same order
                            // as the texts. This only lines up when the colors section comes after
                            // the product-specific status section.
                            for (i = 0; i < retInfo.m_productStatusInfo.Count; i++)
                            {
                                for (j = 0; j < retInfo.m_productStatusInfo[i].StatusTexts.Count; j++)
                                {
                                    (retInfo.m_productStatusInfo[i] as ProductSpecificStatusInfo).ColorList[j] = Color.FromArgb(cbarReader.ReadInt32());
                                }
                            }

                            break;
                        case SectionType.DirectionIndicator:
                            retInfo.DirectionIndicatorIncluded = true;
                            sectionLength = cbarReader.ReadUInt32();
                            break;
                        case SectionType.CRC:
                            // The running CRC is taken before the stored CRC is read, so the two
                            // stored bytes are not part of the sum. A mismatch still ends the
                            // loop, and the result becomes BadCrc.
                            seriesCrc = controlStream.CRC;
                            foundCrc = cbarReader.ReadUInt16();
                            if (foundCrc != seriesCrc)
                            {
                                retInfo.ResultCode = ControlBarResultCode.BadCrc;
                            }

                            doneWithCbar = false;
                            break;
                        default:
                            // Unknown sections are skipped using their declared length, which
                            // keeps the parser compatible with section types it does not know.
                            sectionLength = cbarReader.ReadUInt32();
                            cbarReader.ReadBytes((int)(sectionLength & int.MaxValue));

                            // ReadBytes takes an int, so the low 31 bits are skipped first and the
                            // high bit is then skipped as int.MaxValue + 1 bytes. For example
                            // 0x80000010 skips 16 bytes, then 2^31 more.
                            if (sectionLength > int.MaxValue)
                            {
                                cbarReader.ReadBytes(int.MaxValue);
                                cbarReader.ReadBytes(1);
                            }

                            break;
                    }
                }
            }
            else
            {
                if (Logger.Instance.IsErrorEnabled)
                {
                    Logger.Instance.Error("Wrong version");
                }

                Debug.Assert(false, "Wrong version");
                retInfo.ResultCode = ControlBarResultCode.BadFileVersion;
            }

            return retInfo;
        }

        /// <summary>
        /// Defines the sections contained in a control bar file.
        /// </summary>
        private enum SectionType
        {
            /// <summary>The buttons section.</summary>
            ButtonSeparator = 0,

            /// <summary>The device status section.</summary>
            DeviceStatus = 1,

            /// <summary>The feedback section.</summary>
            Feedback = 2,

            /// <summary>The reference slider section.</summary>
            ReferenceSlider = 3,

            /// <summary>The product specific status section</summary>
            ProductSpecificStatus = 4,

            /// <summary>The product specific status colors section</summary>
            ProductSpecificStatusColors = 5,

            /// <summary>The direction indicator section</summary>
            DirectionIndicator = 6,

            /// <summary>The CRC section.</summary>
            CRC = 255
        }

        /// <summary>
        /// This class represents a control bar button.
        /// </summary>
        private class ButtonInfo : IStdDriveControlBarButtonInfo
        {
            /// <summary>
            /// Fields are set one by one by the parser after construction.
            /// </summary>
            public ButtonInfo()
            {
            }

            #region IControlBarButton Members

            /// <summary>
            /// Gets the button type.
            /// </summary>
            /// <value>The type of the button.</value>
            public StdDriveControlBarButtonType ButtonType { get; set; }

            /// <summary>
            /// Gets the name of the button icon file.
            /// </summary>
            /// <value>The name of the icon file.</value>
            public string IconFileName { get; set; }

            /// <summary>
            /// Gets the button text.
            /// </summary>
            /// <value>The button text.</value>
            public string ButtonText { get; set; }

            /// <summary>
            /// Gets the tool tip text.
            /// </summary>
            /// <value>The tool tip text.</value>
            public string ToolTipText { get; set; }

            /// <summary>
            /// Gets the logic status mask.
            /// </summary>
            /// <value>The logic status mask.</value>
            public ushort LogicStatusMask { get; set; }

            /// <summary>
            /// Gets the logic command mask.
            /// </summary>
            /// <value>The logic command mask.</value>
            public ushort LogicCommandMask { get; set; }

            /// <summary>
            /// Gets the pressed false command.
            /// </summary>
            /// <value>The pressed false command.</value>
            public ushort PressedFalseCommand { get; set; }

            /// <summary>
            /// Gets the pressed true command.
            /// </summary>
            /// <value>The pressed true command.</value>
            public ushort PressedTrueCommand { get; set; }

            /// <summary>
            /// Gets the released command.
            /// </summary>
            /// <value>The released command.</value>
            public ushort ReleasedCommand { get; set; }

            /// <summary>
            /// Gets the owning control bar.
            /// </summary>
            /// <value>The owning control bar.</value>
            public IStdDriveControlBarInfo ControlBarInfo { get; set; }

            /// <summary>
            /// Gets the image for the button.
            /// </summary>
            /// <value>The image to display on the button.</value>
            public Image ButtonImage { get; set; }

            #endregion //// IControlBarButton Members
        }

        /// <summary>
        /// Defines any product-specific status information.
        /// </summary>
        private class ProductSpecificStatusInfo : IStdDriveControlBarStatusInfo
        {
            /// <summary>
            /// Texts and colors are kept in parallel lists that the parser fills through the
            /// internal lists. The public read-only views reflect those changes.
            /// </summary>
            public ProductSpecificStatusInfo()
            {
                this.StatusTextList = new List<string>();
                this.StatusTexts = new ReadOnlyCollection<string>(this.StatusTextList);
                this.ColorList = new List<Color>();
                this.Colors = new ReadOnlyCollection<Color>(this.ColorList);
            }

            internal List<string> StatusTextList { get; private set; }

            internal List<Color> ColorList { get; private set; }

            #region IProductSpecificStatusInfo Members

            /// <summary>
            /// Gets the logic status mask.
            /// </summary>
            /// <value>The logic status mask.</value>
            public ushort LogicStatusMask { get; set; }

            /// <summary>
            /// Gets the status texts.
            /// </summary>
            /// <value>The status texts.</value>
            public IList<string> StatusTexts { get; private set; }

            /// <summary>
            /// Gets the colors.
            /// </summary>
            /// <value>The colors.</value>
            public IList<Color> Colors { get; private set; }

            /// <summary>
            /// Gets the owning control bar.
            /// </summary>
            /// <value>The owning control bar.</value>
            public IStdDriveControlBarInfo ControlBarInfo { get; set; }

            #endregion //// IProductSpecificStatusInfo Members
        }
    }
}
