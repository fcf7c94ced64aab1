/*
 * Builds an ordered list of report items (formatted text blocks, tables, logic images and a header
 * or footer) that describes the active device configuration, for another component to lay out as a
 * document. Generate clears the list and then calls the section builders in a fixed order:
 * introduction, general, serial port and protocol control, LEDs, each module slot with any
 * Ethernet settings, the logic image, and finally the header or footer. Device data comes from
 * services that the services provider resolves again on each property access. The image step
 * renders the safety editor control to a temporary JPEG on the UI dispatcher, then keeps it whole,
 * crops and recombines it, or splits it into several crop files. The Content list is the only
 * shared state, and the order of the adds is the order of the document.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using Syncfusion.DocIO;
using Syncfusion.DocIO.DLS;
using TORLELIX.CommonDialog;
using TORLELIX.Logger;
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Common;
using TORLELIX.ModelInterface.Module;
using TORLELIX.ModelInterface.Reporting;
using TORLELIX.ModuleExtensionInterface;
using TORLELIX.ServicesProvider;
using TORLELIX.SLE.Interfaces;
using TORLELIX.SLE.View;
using TORLELIX.Utility;
using TORLELIX.Vsx.Globalization;

namespace TORLELIX.Reporting
{
   /// <summary>
   /// Holds no device data of its own: each Generate call reads the current active configuration
   /// through the service properties and refills the Content list.
   /// </summary>
   public class ReportingContent
   {
      #region Constants
      /// <summary>
      /// Font sizes for the three character formats that are created on demand: level 1 headings,
      /// level 2 headings and body text.
      /// </summary>
      private const int HeaderLevel1FontSize = 14;
      private const int HeaderLevel2FontSize = 12;
      private const int BodyFontSize = 10;

      private const bool FontBold = true;
      private const bool FontNoBold = false;

      /// <summary>
      /// Added to the Y of every crop rectangle in both the scale and split paths, so each crop is
      /// taken this far below the rectangle the editor control reports.
      /// </summary>
      private const int ImageYOffset = 28;

      /// <summary>
      /// GenerateModuleConfiguration compares a module's major revision with this value and prints
      /// the not-applicable text instead of "major.minor" when they match.
      /// </summary>
      private const int InvalidMajorRevisionNumber = 0; // valid values are greater than zero, zero is invalid
      /// <summary>
      /// Appended to option captions that lack a trailing colon, because GenerateKeyValuePairStr
      /// formats with a pattern that adds none.
      /// </summary>
      private const string CaptionSymbol = @":";
      #endregion

      public ReportingContent()
      {

      }

      #region Members
      /// <summary>
      /// Static, so every instance shares one logger; it is filled on first use by the Logger
      /// property.
      /// </summary>
      private static GSRLogger logger_;

      private CharacterFormat headerLevel1CharFormat_;

      private CharacterFormat headerLevel2CharFormat_;

      private CharacterFormat bodyCharFormat_;
      #endregion

      #region Properties
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static GSRLogger Logger
      {
         get
         {
            // Created on first access; GetCurrentMethod here is the property getter, so its
            // declaring type is ReportingContent.
            return logger_ ?? (logger_ = GSRLogger.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType));
         }
      }

      private CharacterFormat HeaderLevel1CharFormat
      {
         get
         {
            // Created once per instance and then reused, so every text item given this format
            // refers to the same CharacterFormat object.
            return headerLevel1CharFormat_ ??
                   (headerLevel1CharFormat_ = new CharacterFormat() {FontSize = HeaderLevel1FontSize, Bold = FontBold});
         }
      }

      private CharacterFormat HeaderLevel2CharFormat
      {
         get
         {
            return headerLevel2CharFormat_ ??
                   (headerLevel2CharFormat_ = new CharacterFormat() {FontSize = HeaderLevel2FontSize, Bold = FontBold});
         }
      }

      private CharacterFormat BodyCharFormat
      {
         get
         {
            return bodyCharFormat_ ??
                   (bodyCharFormat_ = new CharacterFormat() {FontSize = BodyFontSize, Bold = FontNoBold});
         }
      }

      /// <summary>
      /// Returns the live list, not a copy; the next Generate clears it, so a consumer must finish
      /// reading it before calling Generate again.
      /// </summary>
      public List<IReportingData> Content
      {
         get { return content_; }
      }

      /// <summary>
      /// Each access calls Path.GetTempFileName, which creates a new empty temporary file; only its
      /// directory is used, to place the logic image and its crop files.
      /// </summary>
      private DirectoryInfo TempDirectoryInfo
      {
         get
         {
            FileInfo tempFileInfo = new FileInfo(Path.GetTempFileName());
            return tempFileInfo.Directory;
         }
      }

      /// <summary>
      /// Looked up from the services provider on each access; the as-cast yields null if the
      /// registered service is not an IDeviceDataManager.
      /// </summary>
      private IDeviceDataManager DeviceDataManager
      {
         get
         {
            return
               ((GsrServicesProvider) GsrServicesProvider.Instance).GetServiceProvider(
                  typeof (IDeviceDataManager)) as IDeviceDataManager;
         }
      }

      /// <summary>
      /// Read through DeviceDataManager on every use, so each section builder sees whichever
      /// configuration is active at that moment.
      /// </summary>
      private IDeviceConfiguration ActiveDeviceConfiguration
      {
         get
         {
            return DeviceDataManager.ActiveDeviceConfiguration;
         }
      }

      /// <summary>
      /// Resolved the same way as DeviceDataManager; GenerateModuleConfiguration reads its
      /// ActiveConfig to get the module in each slot.
      /// </summary>
      private IModuleExtensionManager ModuleMgr
      {
         get
         {
            return
               ((GsrServicesProvider) GsrServicesProvider.Instance).GetServiceProvider(
                  typeof (IModuleExtensionManager)) as IModuleExtensionManager;
         }
      }
      #endregion

      #region Public Method

      /// <summary>
      /// Fills Content for one report; reportOption selects how the logic image is handled and
      /// whether a header or a footer item is added.
      /// </summary>
      public void Generate(ReportingOption reportOption)
      {
         Logger.DebugFormat("Generate reporting content start ...");
         // Clearing first means a repeated call replaces the earlier report instead of appending a
         // second copy.
         Content.Clear();

         GenerateIntroduction();

         GenerateGeneralCongiguration();

         GenerateSerialPortCongiguration();

         GenerateLEDConfiguration();

         GenerateModuleConfiguration();

         // The image comes after all text sections, and the header or footer item is always the
         // last item added.
         GenerateSLEImageInformation(reportOption.ImageOption);

         GenerateHeaderFooter(reportOption.HeaderFooterOption);

         Logger.DebugFormat("Generate reporting content end");
      }

      #endregion

      #region Private Method

      private void GenerateIntroduction()
      {
         Logger.DebugFormat("GenerateIntroduction");

         // The project number is shown as a level 1 heading; the introduction follows as body text
         // with a trailing blank line.
         CreateTextData(ReportingRes.ProjectNo, HeaderLevel1CharFormat);

         string introductionStr = ReportingRes.Introduction + System.Environment.NewLine;
         CreateTextData(introductionStr, BodyCharFormat);
      }

      private void GenerateGeneralCongiguration()
      {
         Logger.DebugFormat("GenerateGeneralCongiguration");

         // The identity object supplies vendor, revisions, assigned name and description; the
         // later GetValue calls assume the cast did not yield null.
         ICIPObject identityObj = (ActiveDeviceConfiguration.GetCIPObj(CIPDefConsts.CIP_IdentityObj)) as ICIPObject;

         string reportFormat = ReportingRes.ReportingFormat;
         string reportContent = string.Empty;

         CreateTextData(ReportingRes.ConfugurationGeneral, HeaderLevel2CharFormat);

         // The section text starts with the EmptyContent resource; each field is then appended
         // through ReportingFormat, with the caption as argument 0 and the value as argument 1.
         reportContent = ReportingRes.EmptyContent;

         string vendorStrValue = identityObj.GetValue(IdentityObjectFullNames.VendorID);
         // The raw vendor ID string is replaced by a display name, so the report never shows the
         // numeric ID.
         vendorStrValue = GetVendorName(vendorStrValue);

         reportContent += string.Format(reportFormat, ReportingRes.VendorName, vendorStrValue);

         string typeCodeStrValue = ActiveDeviceConfiguration.MetaData.CatalogId;
         reportContent += string.Format(reportFormat, ReportingRes.CatalogID, typeCodeStrValue);

         string ccwProjectVersion = CCWRegUtilities.GetCCWInstallationVersion();
         // The installed version string is parsed into major and minor parts; only these two
         // appear in the report.
         MajorMinorRevision ccwMajorMinorRvision = new MajorMinorRevision(ccwProjectVersion);

         // The minor part is padded to two digits: for example, major 12 and minor 1 give "12.01".
         string ccwProjectVersionStr = string.Format("{0}.{1:D2}", ccwMajorMinorRvision.MajorRev,
                                                     ccwMajorMinorRvision.MinorRev);
         reportContent += string.Format(reportFormat, ReportingRes.CCWProjectVersionCaption, ccwProjectVersionStr);

         // Both revision values are cast to byte before formatting, so only a value in 0 to 255
         // survives unchanged.
         byte majorRvisionValue = (byte) identityObj.GetCIPDataType(IdentityObjectFullNames.MajorRevision).RealValue;
         byte minorRvisionValue = (byte) identityObj.GetCIPDataType(IdentityObjectFullNames.MinorRevision).RealValue;

         // The minor revision is padded to three digits: for example, major 3 and minor 5 give
         // "3.005".
         string revisionStrValue = string.Format("{0}.{1:D3}", majorRvisionValue, minorRvisionValue);
         reportContent += string.Format(reportFormat, ReportingRes.RelayFWRevisionCaption, revisionStrValue);

         string assignedNameStrValue = identityObj.GetValue(IdentityObjectFullNames.AssignedName);
         reportContent += string.Format(reportFormat, ReportingRes.ProjectName, assignedNameStrValue);

         string assignedDescriptionStrValue = identityObj.GetValue(IdentityObjectFullNames.AssignedDescription);
         reportContent += string.Format(reportFormat, ReportingRes.ProjectDescription, assignedDescriptionStrValue);

         ushort verificationIDValue = ActiveDeviceConfiguration.GetVerificaitonID();
         string verificationIDStr = null;
         // A zero ID leaves verificationIDStr null, and string.Format renders a null argument as
         // an empty string, so the caption appears with no value.
         if (verificationIDValue != 0)
         {
            // The alignment of 0 adds no padding, while D4 pads to four digits: for example, 42
            // gives "0042".
            verificationIDStr = string.Format("{0,0:D4}", verificationIDValue);
         }
         reportContent += string.Format(reportFormat, ReportingRes.VerificationID, verificationIDStr);

         reportContent += System.Environment.NewLine;
         CreateTextData(reportContent, BodyCharFormat);

         // The important user information and signature blocks are added right after the general
         // text, so they appear inside the general section.
         GenerateImportantUserInfo();

         GenerateSignature();
      }

      private void GenerateImportantUserInfo()
      {
         // The caption is underlined at body size; bold is not set on this new format, and it is
         // not the shared BodyCharFormat instance.
         CreateTextDataWithNewLine(ReportingRes.ImportantUserInfoCaption + System.Environment.NewLine,
                                   new CharacterFormat()
                                   {
                                      FontSize = BodyFontSize,
                                      UnderLine = true
                                   });

         CreateTextDataWithNewLine(ReportingRes.ImportantUserInfoMsg);

         // A two-column table with a caption row (resource, description) followed by a body row
         // with the matching texts.
         TableData signatureData = new TableData(2, BordersStyle.LeftRightWithoutBorder);

         TableRow firstRow = signatureData.AddRow();
         var cell = firstRow[0];
         cell.Data = new TextData() {ReportText = ReportingRes.ResourceCaption};

         cell = firstRow[1];
         cell.Data = new TextData() {ReportText = ReportingRes.DescriptionCaption};

         TableRow secondRow = signatureData.AddRow();
         cell = secondRow[0];
         cell.Data = new TextData() {ReportText = ReportingRes.ResourceBody};

         cell = secondRow[1];
         cell.Data = new TextData() {ReportText = ReportingRes.DescriptionBody};

         Content.Add(signatureData);

         // A body-format blank line keeps the table apart from the content that follows.
         CreateTextData(Environment.NewLine);
      }

      private void GenerateSignature()
      {
         CreateTextDataWithNewLine(ReportingRes.SignatureNoteMsg);

         // Five columns, of which only 0, 2 and 4 are filled; columns 1 and 3 stay empty and space
         // the three fields apart.
         TableData signatureData = new TableData(5, BordersStyle.Signature);

         // The first row holds empty text cells above the developer name, location and signature
         // captions in the second row.
         TableRow firstRow = signatureData.AddRow();
         var cell = firstRow[0];
         cell.Data = new TextData() {ReportText = string.Empty};

         cell = firstRow[2];
         cell.Data = new TextData() {ReportText = string.Empty};

         cell = firstRow[4];
         cell.Data = new TextData() {ReportText = string.Empty};

         TableRow secondRow = signatureData.AddRow();
         cell = secondRow[0];
         cell.Data = new TextData() {ReportText = ReportingRes.DeveloperNameCaption};

         cell = secondRow[2];
         cell.Data = new TextData() {ReportText = ReportingRes.LocationCaption};

         cell = secondRow[4];
         cell.Data = new TextData() {ReportText = ReportingRes.SignatureCaption};
         Content.Add(signatureData);

         CreateTextData(Environment.NewLine);
      }

      /// <summary>
      /// Matches the vendor ID as a string, with an ordinal comparison, against the decimal text of
      /// one known ID constant; any other value, including an empty string, maps to the unknown
      /// caption.
      /// </summary>
      private string GetVendorName(string vendorID)
      {
         string vendorName = string.Empty;

         if (vendorID.EqualsOrdinal(IdentityValueConstants.VendorID_AB.ToString()))
         {
            vendorName = ConfigViewsRex.VendorNameMileDexCaption;
         }
         else
         {
            vendorName = ConfigViewsRex.UnknownCaption;
         }

         return vendorName;
      }

      /// <summary>
      /// Writes the serial port heading, the common settings caption and the driver line, then
      /// passes control to GenerateProtocolControlCongiguration.
      /// </summary>
      private void GenerateSerialPortCongiguration()
      {
         string reportFormat = ReportingRes.ReportingFormat;
         string reportContent = string.Empty;
         string valueStr = string.Empty;
         string displayStr = string.Empty;

         Logger.DebugFormat("GenerateSerialPortCongiguration");

         CreateTextData(ReportingRes.ConfigurationSerialPort, HeaderLevel2CharFormat);

         CreateTextData(ReportingRes.CommonSettings, BodyCharFormat);

         ICIPObject serialPortObj = (ActiveDeviceConfiguration.GetCIPObj(CIPDefConsts.CIP_SerialPortObj)) as ICIPObject;

         // The driver ID is kept as text and compared with the decimal string of the byte-cast
         // enum values.
         valueStr = serialPortObj.GetValue(SerialPortFullNames.ComDriverId).ToString();
         displayStr = ComDriverIdToDisplay(valueStr);
         reportContent = string.Format(reportFormat, ReportingRes.Driver, displayStr);

         // When the driver is shut down, only the driver line is written; baud rate, parity and
         // the Modbus lines are skipped.
         if (!valueStr.EqualsOrdinal(((byte)(SerialPortValueConstants.eDriver.ShutDown)).ToString()))
         {
            // Baud rate is printed as the raw value text, while parity goes through
            // ParityToDisplay to become a display name.
            displayStr = serialPortObj.GetValue(SerialPortFullNames.BaudRate).ToString();
            reportContent += string.Format(reportFormat, ReportingRes.BaudRate, displayStr);

            displayStr = serialPortObj.GetValue(SerialPortFullNames.Parity).ToString();
            displayStr = ParityToDisplay(displayStr);
            reportContent += string.Format(reportFormat, ReportingRes.Parity, displayStr);

            displayStr = serialPortObj.GetValue(SerialPortFullNames.ComDriverId).ToString();
            // The Modbus role and unit address lines show fixed resource texts rather than values
            // read from serialPortObj.
            displayStr = ConfigViewsRex.ModbusDriverModbusRoleValue;
            reportContent += string.Format(reportFormat, ReportingRes.ModbusRole, displayStr);

            displayStr = ConfigViewsRex.ModbusDriveUnitAddressValue;
            reportContent += string.Format(reportFormat, ReportingRes.ModbusUnitAddress, displayStr);
         }

         reportContent += System.Environment.NewLine;
         CreateTextData(reportContent, BodyCharFormat);

         // Protocol control fetches the serial port object again and repeats the shut-down check
         // on its own, so it adds nothing for a shut-down driver.
         GenerateProtocolControlCongiguration();
      }

      private void GenerateProtocolControlCongiguration()
      {
         string valueStr = string.Empty;
         string reportFormat = ReportingRes.ReportingFormat;
         string reportContent = string.Empty;
         string displayStr = string.Empty;

         Logger.DebugFormat("GenerateProtocolControlCongiguration");

         ICIPObject serialPortObj = (ActiveDeviceConfiguration.GetCIPObj(CIPDefConsts.CIP_SerialPortObj)) as ICIPObject;

         valueStr = serialPortObj.GetValue(SerialPortFullNames.ComDriverId).ToString();

         if (!valueStr.EqualsOrdinal(((byte)(SerialPortValueConstants.eDriver.ShutDown)).ToString()))
         {
            // The ProtocolControl resource starts the block and the fields are appended after it,
            // all emitted as one text item.
            reportContent = ReportingRes.ProtocolControl;

            // Media is a fixed resource text; data bits are the attribute's RealValue converted to
            // text.
            displayStr = ConfigViewsRex.ModbusDriverMediaRS2323WireRangeValue;
            reportContent += string.Format(reportFormat, ReportingRes.Media, displayStr);

            displayStr = ((serialPortObj.GetInstanceAttribute(SerialPortConstants.DataBits)).DataType.RealValue).ToString();
            reportContent += string.Format(reportFormat, ReportingRes.DataBits, displayStr);

            // Stop bits are always the number of the byte-cast one-bit enum member, not a value
            // read from the device.
            displayStr = ((byte) SerialPortValueConstants.eStopBits._1Bit).ToString();
            reportContent += string.Format(reportFormat, ReportingRes.StopBits, displayStr);

            reportContent += System.Environment.NewLine;
            CreateTextData(reportContent, BodyCharFormat);
         }
         
      }

      /// <summary>
      /// Returns an empty string for any driver ID other than the Modbus and shutdown values.
      /// </summary>
      private string ComDriverIdToDisplay(string ComDriverId)
      {
         string comDriverIsStr = string.Empty;

         if (ComDriverId.EqualsOrdinal(((byte) (SerialPortValueConstants.eDriver.Modbus)).ToString()))
         {
            comDriverIsStr = ConfigViewsRex.SerialPortEComDriverModbusRtuRangeValue;
         }
         else if (ComDriverId.EqualsOrdinal(((byte) (SerialPortValueConstants.eDriver.ShutDown)).ToString()))
         {
            comDriverIsStr = ConfigViewsRex.SerialPortEComDriverShutdownRangeValue;
         }

         return comDriverIsStr;
      }

      /// <summary>
      /// Maps the None, Even and Odd values to display texts; any other value returns an empty
      /// string.
      /// </summary>
      private string ParityToDisplay(string Parity)
      {
         string parityStr = string.Empty;

         if (Parity.EqualsOrdinal(((byte)(SerialPortValueConstants.eParity.None)).ToString()))
         {
            parityStr = ConfigViewsRex.SerialPortEParityNoneRangeValue;
         }
         else if (Parity.EqualsOrdinal(((byte)(SerialPortValueConstants.eParity.Even)).ToString()))
         {
            parityStr = ConfigViewsRex.SerialPortEParityEvenRangeValue;
         }
         else if(Parity.EqualsOrdinal(((byte)(SerialPortValueConstants.eParity.Odd)).ToString()))
         {
            parityStr = ConfigViewsRex.SerialPortEParityOddRangeValue;
         }

         return parityStr;
      }

      /// <summary>
      /// Lists every LED row under an inputs block and an outputs block and emits them as one body
      /// text item.
      /// </summary>
      private void GenerateLEDConfiguration()
      {
         ActiveDeviceConfiguration.GetCIPObj(CIPDefConsts.CIP_SerialPortObj);

         string reportContent = string.Empty;

         Logger.DebugFormat("GenerateLEDConfiguration");

         CreateTextData(ReportingRes.ConfigurationLED, HeaderLevel2CharFormat);

         reportContent = ReportingRes.InputLEDs;

         UInt32 index;
         string LEDIndexString = ConfigViewsRex.LEDDataGridIndexTitleCaption;
         string LEDTypeString = ConfigViewsRex.LEDDataGridTypeTitleCaption;
         string LEDValueString = ConfigViewsRex.LEDDataGridValueTitleCaption;

         // LEDOutputFormat takes the index, type and value columns; this column header row is
         // written once here and again at the start of the outputs.
         reportContent += string.Format(ReportingRes.LEDOutputFormat, LEDIndexString, LEDTypeString, LEDValueString);

         ICIPFile LEDFile = ActiveDeviceConfiguration.GetCIPObj(CIPDefConsts.CIP_LedConfigFileA) as ICIPFile;

         // The LED field of the LED configuration file is a compose type whose items are one
         // record per LED, inputs first and then outputs.
         var LEDDatas = LEDFile.GetField(LEDConstants.LED).DataType as ICIPComposeDataType;

         string LEDTypeDisplayName = string.Empty;
         string LEDValueDisplayName = string.Empty;

         // Walks inputs and outputs as one run of indices into LEDDatas, from 0 to the sum of both
         // counts minus one.
         for (UInt32 LEDDataIndex = 0;
              LEDDataIndex < LEDValueConstants.LEDInputCount + LEDValueConstants.LEDOutputCount;
              LEDDataIndex++)
         {
            LEDValueToDisplay(LEDDatas, LEDDataIndex, out LEDTypeDisplayName, out LEDValueDisplayName);

            // When the index reaches LEDInputCount, the outputs caption and a second column header
            // are inserted before the first output row.
            if (LEDDataIndex == LEDValueConstants.LEDInputCount)
            {
               reportContent += ReportingRes.OutputLEDs;

               reportContent += string.Format(ReportingRes.LEDOutputFormat, LEDIndexString, LEDTypeString, LEDValueString);
            }

            // The shown index restarts at zero for outputs: for example, if LEDInputCount were 8,
            // combined index 9 would be shown as output 1.
            index = LEDDataIndex < LEDValueConstants.LEDInputCount
                                   ? LEDDataIndex
                                   : LEDDataIndex - LEDValueConstants.LEDInputCount;

            reportContent += string.Format(ReportingRes.LEDOutputFormat, index.ToString(), LEDTypeDisplayName,
                                           LEDValueDisplayName);
         }

         reportContent += System.Environment.NewLine;
         CreateTextData(reportContent, BodyCharFormat);
      }

      /// <summary>
      /// Sets the type and value display texts for one LED record; both stay empty when the record
      /// cannot be read or its type is not recognised.
      /// </summary>
      private void LEDValueToDisplay(ICIPComposeDataType LEDDatas, UInt32 dataIndex, out string LEDTypeDisplayName,
                                     out string LEDValueDisplayName)
      {
         string LEDType = string.Empty;

         string LEDValue = string.Empty;

         LEDTypeDisplayName = string.Empty;
         LEDValueDisplayName = string.Empty;

         // A null LEDDatas leaves both outputs empty, yet the caller still writes a row for that
         // index.
         if (LEDDatas == null || dataIndex > LEDValueConstants.LEDInputCount + LEDValueConstants.LEDOutputCount)
         {
            return;
         }

         // Item 0 of each record is the LED type and item 1 its value, both read as strings.
         var LEDData = LEDDatas.GetItem(dataIndex) as ICIPComposeDataType;

         LEDType = LEDData.GetValue(0);
         LEDValue = LEDData.GetValue(1);

         if (LEDType.EqualsOrdinal(((byte) (LEDValueConstants.eLEDType.NotUsed)).ToString()))
         {
            LEDTypeDisplayName = ConfigViewsRex.LEDDataTypeFilterNotUsedCaption;
            LEDValueDisplayName = ConfigViewsRex.LEDDataTypeFilterNotUsedCaption;
         }
         else if (LEDType.EqualsOrdinal(((byte) (LEDValueConstants.eLEDType.Terminal)).ToString()))
         {
            // A terminal LED shows the position of its value in LEDTerminalValuesArray; for
            // example, a value equal to the third entry gives the prefix followed by "2".
            int orderNumber =
               LEDValueConstants.LEDTerminalValuesArray.IndexOfFirst((p) => p.EqualsOrdinal(LEDValue));

            // A value not found in the array gives -1, which is shown as position 0.
            if (orderNumber < 0)
            {
               orderNumber = 0;
            }

            LEDTypeDisplayName = ConfigViewsRex.LEDDataTypeFilterTerminalCaption;
            LEDValueDisplayName = ConfigViewsRex.LEDDataTerminalPrefixCaption + orderNumber.ToString();
         }
         else if (LEDType.EqualsOrdinal(((byte) (LEDValueConstants.eLEDType.SMF)).ToString()))
         {
            LEDTypeDisplayName = ConfigViewsRex.LEDDataTypeFilterSMFCaption;
            // SMF and SOF values are parsed as integers and shown one-based: "0" gives the prefix
            // followed by "1"; non-numeric text makes int.Parse throw out of Generate.
            LEDValueDisplayName = ConfigViewsRex.LEDDataSMFPrefixCaption + (int.Parse(LEDValue) + 1).ToString();
         }
         else if (LEDType.EqualsOrdinal(((byte) (LEDValueConstants.eLEDType.SOF)).ToString()))
         {
            LEDTypeDisplayName = ConfigViewsRex.LEDDataTypeFilterSOFCaption;
            LEDValueDisplayName = ConfigViewsRex.LEDDataSOFPrefixCaption + (int.Parse(LEDValue) + 1).ToString();
         }
      }

      /// <summary>
      /// Writes one block per slot in the device metadata, followed by the Ethernet settings for
      /// each slot that holds an Ethernet module.
      /// </summary>
      private void GenerateModuleConfiguration()
      {
         string identityResult = string.Empty;
         string reportFormat = ReportingRes.ReportingFormat;

         // The module configuration is read once, before the loop, and used to look up every slot.
         var activeConfig = ModuleMgr.ActiveConfig;

         Logger.DebugFormat("GenerateModuleConfiguration");

         // Every slot from 0 to SlotCount minus one gets a heading, even when it holds no module.
         for (int slotNumber = 0; slotNumber < ActiveDeviceConfiguration.MetaData.SlotCount; slotNumber++)
         {
            string reportResult = string.Empty;

            reportResult = string.Format(ReportingRes.PlugInModuleSlots, (slotNumber));
            CreateTextData(reportResult, HeaderLevel2CharFormat);

            // An empty slot gets only the EmptyContent text and a newline under its heading.
            reportResult = ReportingRes.EmptyContent;

            IModule module = activeConfig.GetModule(slotNumber);
            if (module != null)
            {
               // The module vendor line always uses the same fixed vendor caption; it is not read
               // from the module identity.
               identityResult = ConfigViewsRex.VendorNameMileDexCaption;
               reportResult += string.Format(reportFormat, ReportingRes.VendorName, identityResult);

               identityResult = module.Identity.CatalogNumber;
               reportResult += string.Format(reportFormat, ReportingRes.CatalogID, identityResult);

               if (module.Revision.MajorRev != InvalidMajorRevisionNumber)
               {
                  // The minor revision is padded to three digits: for example, revision 2.7 gives
                  // "2.007".
                  identityResult = string.Format("{0}.{1:D3}", module.Revision.MajorRev, module.Revision.MinorRev);
               }
               else
               {
                  identityResult = GeneralRes.PropertyNotApplicableValue;
               }

               reportResult += string.Format(reportFormat, ReportingRes.FirmwareVersion, identityResult);
            }
            reportResult += System.Environment.NewLine;
            CreateTextData(reportResult, BodyCharFormat);

            // Ethernet settings are added right after this slot's block, so they appear under that
            // slot's heading.
            if (module != null && module.IsEthernetModule())
            {
               GenerateEthernetConfiguration();
            }
         }
      }

      /// <summary>
      /// Adds a level 2 heading followed by the TCP/IP and Ethernet link blocks, in that order.
      /// </summary>
      private void GenerateEthernetConfiguration()
      {
         CreateTextData(ReportingRes.EthernetSettingsCaption + System.Environment.NewLine, HeaderLevel2CharFormat);

         GenerateTCPIPObjConfiguration();

         GenerateEthernetLinkObjConfiguration();
      }

      private void GenerateTCPIPObjConfiguration()
      {
         IConfigObject tcpipConfigObj = ActiveDeviceConfiguration.GetCIPObj(CIPDefConsts.CIP_TCPIPObj);
         // TCPIPObject wraps the raw configuration object and exposes startup mode, the addresses
         // and the ACD flag.
         var tcpipObj = new TCPIPObject(tcpipConfigObj);

         var tcpIpResultStringBuilder = new StringBuilder();

         tcpIpResultStringBuilder.AppendLine(string.Format(ReportingRes.ConfigSettingsFormat,
                                                           ConfigViewsRex.EthernetIPSettingsCaption));

         // The DHCP and static lines are both always written, each showing enabled only when
         // StartupMode matches; any other mode shows both as disabled.
         tcpIpResultStringBuilder.AppendLine(GenerateKeyValuePairStr(ConfigViewsRex.EthernetDHCPOptionCaption + CaptionSymbol,
                                                                     tcpipObj.StartupMode == StartupConfig.DHCP
                                                                        ? GeneralRes.PropertyEnabledValue
                                                                        : GeneralRes.PropertyDisabledValue));

         tcpIpResultStringBuilder.AppendLine(GenerateKeyValuePairStr(ConfigViewsRex.EthernetStaticIPOptionCaption + CaptionSymbol,
                                                                     tcpipObj.StartupMode == StartupConfig.Store
                                                                        ? GeneralRes.PropertyEnabledValue
                                                                        : GeneralRes.PropertyDisabledValue));

         // IP address, subnet mask and gateway are listed only for a stored (static)
         // configuration.
         if (tcpipObj.StartupMode == StartupConfig.Store)
         {
            // These address captions get no CaptionSymbol appended, unlike the option captions
            // around them.
            tcpIpResultStringBuilder.AppendLine(GenerateKeyValuePairStr(ConfigViewsRex.EthernetIPAddressCaption,
                                                                        tcpipObj.IPAddress));
            tcpIpResultStringBuilder.AppendLine(GenerateKeyValuePairStr(ConfigViewsRex.EthernetSubnetMaskCaption,
                                                                        tcpipObj.SubnetMask));
            tcpIpResultStringBuilder.AppendLine(GenerateKeyValuePairStr(ConfigViewsRex.EthernetGatewayAddressCaption,
                                                                        tcpipObj.GatewayAddress));
         }

         tcpIpResultStringBuilder.AppendLine(GenerateKeyValuePairStr(ConfigViewsRex.EthernetIPCollisionOptionCaption + CaptionSymbol,
                                                                     tcpipObj.SelectACD
                                                                        ? GeneralRes.PropertyEnabledValue
                                                                        : GeneralRes.PropertyDisabledValue));
         // The final empty AppendLine leaves a blank line after the block, inside the same text
         // item.
         tcpIpResultStringBuilder.AppendLine();

         CreateTextData(tcpIpResultStringBuilder.ToString(), BodyCharFormat);
      }

      private void GenerateEthernetLinkObjConfiguration()
      {
         IConfigObject ethernetLinkConfigObj = ActiveDeviceConfiguration.GetCIPObj(CIPDefConsts.CIP_EthernetLinkObj);
         // EthernetLinkObject wraps the raw configuration object and exposes port state,
         // auto-negotiation and the forced speed and duplex.
         var ethernetLinkObj = new EthernetLinkObject(ethernetLinkConfigObj);

         var ethernetLinkResultStringBuilder = new StringBuilder();

         ethernetLinkResultStringBuilder.AppendLine(string.Format(ReportingRes.ConfigSettingsFormat,
                                                          ConfigViewsRex.EthernetPortSettingsCaption));

         ethernetLinkResultStringBuilder.AppendLine(GenerateKeyValuePairStr(ConfigViewsRex.EthernetPortStateCaption, 
                                                                            ethernetLinkObj.PortStateConfig ==  AdminState.Enabled
                                                                                ? GeneralRes.PropertyEnabledValue
                                                                                : GeneralRes.PropertyDisabledValue));
         // A disabled port shows only its state line; the negotiation details are skipped.
         if(ethernetLinkObj.PortStateConfig ==  AdminState.Enabled)
         {
            ethernetLinkResultStringBuilder.AppendLine(GenerateKeyValuePairStr(
               ConfigViewsRex.EthernetPortAutoNegotiateCaption + CaptionSymbol,
               ethernetLinkObj.AutoNegoConfig
                  ? GeneralRes.PropertyEnabledValue
                  : GeneralRes.PropertyDisabledValue));

            // Forced speed and duplex are listed only when auto-negotiation is off.
            if(!ethernetLinkObj.AutoNegoConfig)
            {
               // The speed value and the unit caption are joined with a single space.
               ethernetLinkResultStringBuilder.AppendLine(
                  GenerateKeyValuePairStr(ConfigViewsRex.EthernetSpeedSettingCaption, ethernetLinkObj.ForcedInfSpeed + " " + ConfigViewsRex.DiagnoseSpeedUnitCaption));
               ethernetLinkResultStringBuilder.AppendLine(
                  GenerateKeyValuePairStr(ConfigViewsRex.EthernetDuplexModeCaption, 
                  EnumUtil<DuplexMode>.GetEnumDisplayString(ethernetLinkObj.ForcedDuplexMode)));
            }
         }
         ethernetLinkResultStringBuilder.AppendLine();

         CreateTextData(ethernetLinkResultStringBuilder.ToString(), BodyCharFormat);
      }

      /// <summary>
      /// Adds either a header or a footer, never both; any other option adds neither.
      /// </summary>
      private void GenerateHeaderFooter(HeaderFooterOption headerFooterOption)
      {
         Logger.DebugFormat("GenerateHeaderFooter");
         if (headerFooterOption == HeaderFooterOption.Header)
         {
            // The date passed is the UTC date with its time part set to midnight.
            CreateHeaderFooterData(ReportingDataType.Header, DateTime.UtcNow.Date, ReportingRes.Page);
         }
         else if (headerFooterOption == HeaderFooterOption.Footer)
         {
            CreateHeaderFooterData(ReportingDataType.Footer, DateTime.UtcNow.Date, ReportingRes.Page);
         }
      }

      /// <summary>
      /// Renders the active device's safety editor control to a JPEG in the temp directory, then
      /// adds it according to imageOption.
      /// </summary>
      private void GenerateSLEImageInformation(ImageOption imageOption)
      {
         string activeDeviceId = DeviceDataManager.ActiveDeviceId;
         var SLEDataManager =
            ((GsrServicesProvider) GsrServicesProvider.Instance).GetServiceProvider(typeof (ISLEDataManager)) as
            ISLEDataManager;

         // The workspace is cast to the concrete SafetyEditorWorkspace so that its editor control
         // can be rendered and queried for rectangles.
         var sleWorkspace = SLEDataManager.GetSafetyEditorWorkspace(activeDeviceId) as SafetyEditorWorkspace;

         var visualTarget = sleWorkspace.SafetyEditorCtrl;

         // The file name comes from the current tick count, giving each render its own name in the
         // shared temp directory.
         string imageOfLogic = DateTime.Now.Ticks.ToString() + ".jpg";
         string imageFullName = TempDirectoryInfo.FullName + "\\" + imageOfLogic;

         Logger.DebugFormat("GenerateSLEImageInformation");

         // Dispatcher.Invoke runs the render synchronously on the UI thread, which owns the
         // visual, and returns once the file has been written.
         UIDispatcher.Invoke(new CreateBitmapFromVisual(ImageUtils.CreateBitmapFromVisual), visualTarget, imageFullName);

         // The logic heading and the image caption are added whether or not an image file was
         // produced.
         CreateTextData(ReportingRes.ProjectLogic, HeaderLevel2CharFormat);

         CreateTextData(ReportingRes.ImageOfLogic, BodyCharFormat);

         // If rendering produced no file, the section holds only the two captions.
         if (File.Exists(imageFullName))
         {
            // None adds the full render as one image; Scale crops it and recombines the crops into
            // one image; any other option splits it into several images.
            if (imageOption == ImageOption.None)
            {
               ImageData imageData = new ImageData();
               imageData.ImageFullName = imageFullName;
               Content.Add(imageData);
            }
            else if (imageOption == ImageOption.Scale)
            {
               CreateScaleImage(sleWorkspace, imageFullName);
            }
            else
            {
               CreateSplitImages(sleWorkspace, imageFullName);
            }
         }
      }

      /// <summary>
      /// Crops the header and each scaled region from the render, stacks the crops vertically into
      /// the original path, and adds that single image.
      /// </summary>
      private void CreateScaleImage(SafetyEditorWorkspace editorWorkspace, string origanalImageFullName)
      {
         // Both rectangle queries run on the UI thread; Invoke returns object, so the results are
         // cast back.
         var headerRectangle =
            (System.Windows.Rect) UIDispatcher.Invoke(new GetHeaderRectangle(editorWorkspace.SafetyEditorCtrl.GetHeaderRectangle));

         var scaledRectangles =
            (List<System.Windows.Rect>) UIDispatcher.Invoke(new GetScaledRectangles(editorWorkspace.SafetyEditorCtrl.GetScaledRectangles));

         // A shared tick-count prefix lets GetFiles later find exactly the crop files written by
         // this call.
         string tempFilePrifix = DateTime.Now.Ticks.ToString();
         string tempFilename;

         int index = 0;

         Logger.DebugFormat("CreateScaleImage start: origanalImageFullName[{0}]", origanalImageFullName);

         // The header rectangle is inserted first, so it becomes crop number 1 and the top of the
         // combined image.
         scaledRectangles.Insert(0, headerRectangle);
         foreach (var rect in scaledRectangles)
         {
            index++;
            // With prefix P, the crops are named Ptmp1.jpg, Ptmp2.jpg and so on in the temp
            // directory.
            tempFilename = string.Format("{0}\\{1}tmp{2}.jpg", TempDirectoryInfo.FullName, tempFilePrifix, index);
            // Rect is a struct, so this copy can be shifted by ImageYOffset without changing the
            // list entry.
            var cropRect = rect;
            cropRect.Y += ImageYOffset;
            UIDispatcher.Invoke(new CropImage(ImageUtils.CropImage), origanalImageFullName, tempFilename,
                                ConvertUtil.ToRectangle(cropRect));
            Logger.DebugFormat("CreateScaleImage : temporary image name[{0}].", tempFilename);
         }

         string filterPattern = tempFilePrifix + "tmp*.jpg";
         // The crop files are collected by name pattern and passed to the combiner.
         FileInfo[] tempFiles = TempDirectoryInfo.GetFiles(filterPattern);

         // The original render is deleted first so the combined image can be written under the
         // same path.
         File.Delete(origanalImageFullName);

         UIDispatcher.Invoke(new VerticalCombineImages(ImageUtils.VerticalCombineImages), tempFiles,
                             origanalImageFullName);
         Logger.DebugFormat("CreateScaleImage : Vertical combine image name[{0}].", origanalImageFullName);

         // After combining, the crops are removed; only the combined file is referenced by the
         // report.
         foreach (var fileinfo in tempFiles)
         {
            File.Delete(fileinfo.FullName);
         }

         ImageData imageData = new ImageData();
         imageData.ImageFullName = origanalImageFullName;
         Content.Add(imageData);
         Logger.DebugFormat("CreateScaleImage end.");
      }

      /// <summary>
      /// Crops the header and groups of editor rows into separate files, each added as its own
      /// image; the crop files stay on disk for the consumer, while the full render is deleted.
      /// </summary>
      private void CreateSplitImages(SafetyEditorWorkspace editorWorkspace, string origanalImageFullName)
      {
         var headerRectangle =
            (System.Windows.Rect) UIDispatcher.Invoke(new GetHeaderRectangle(editorWorkspace.SafetyEditorCtrl.GetHeaderRectangle));

         // Passed to GetSplitRectangles as the number of rows in each group, so each split image
         // covers four rows.
         const int rulerCountOfOneImage = 4;

         var splitRectangles =
            (List<System.Windows.Rect>) UIDispatcher.Invoke(new GetSplitRectangles(editorWorkspace.SafetyEditorCtrl.GetSplitRectangles),
                                                            rulerCountOfOneImage);

         string tempFilePrifix = System.DateTime.Now.Ticks.ToString();
         string tempFilename;

         int index = 0;
         Logger.DebugFormat("CreateSplitImages start: origanalImageFullName[{0}]", origanalImageFullName);

         // The header crop is inserted first, so it is the first image item in the report.
         splitRectangles.Insert(0, headerRectangle);
         foreach (var rect in splitRectangles)
         {
            // A new ImageData is created for each crop, so every crop becomes its own report item
            // in rectangle order.
            ImageData imageData = new ImageData();
            index++;
            tempFilename = string.Format("{0}\\{1}tmp{2}.jpg", TempDirectoryInfo.FullName, tempFilePrifix, index);
            var cropRect = rect;
            cropRect.Y += ImageYOffset;
            UIDispatcher.Invoke(new CropImage(ImageUtils.CropImage), origanalImageFullName, tempFilename,
                                ConvertUtil.ToRectangle(cropRect));
            imageData.ImageFullName = tempFilename;
            Logger.DebugFormat("CreateSplitImages : imageData.ImageFullName[{0}].", imageData.ImageFullName);
            Content.Add(imageData);
         }

         // Only the full render is deleted; the crop files are still referenced by the image items
         // just added.
         File.Delete(origanalImageFullName);
         Logger.DebugFormat("CreateSplitImages end.");
      }

      /// <summary>
      /// Appends Environment.NewLine to the text; a null format falls back to the body format in
      /// CreateTextData.
      /// </summary>
      private void CreateTextDataWithNewLine(string reportText, CharacterFormat charFormat = null)
      {
         StringBuilder sBuilder = new StringBuilder(reportText);
         sBuilder.AppendLine();
         CreateTextData(sBuilder.ToString(), charFormat);
      }

      /// <summary>
      /// Every text item goes through here, so each one receives a format.
      /// </summary>
      private void CreateTextData(string reportText, CharacterFormat charFormat = null)
      {
         var textData = new TextData();
         textData.ReportText = reportText;
         // A null format falls back to the shared BodyCharFormat instance.
         textData.CharFormat = charFormat ?? BodyCharFormat;
         Content.Add(textData);
      }

      /// <summary>
      /// Any type other than Header produces a footer item; both carry the same date and page text.
      /// </summary>
      private void CreateHeaderFooterData(ReportingDataType reportingDataType, DateTime creatingDate, string page)
      {
         if (reportingDataType == ReportingDataType.Header)
         {
            var headerData = new HeaderData();
            headerData.CreatingDate = creatingDate;
            headerData.Page = page;
            Content.Add(headerData);
         }
         else
         {
            var footerData = new FooterData();
            footerData.CreatingDate = creatingDate;
            footerData.Page = page;
            Content.Add(footerData);
         }
      }

      /// <summary>
      /// ReportingFormatWithoutColon adds no colon, so callers append CaptionSymbol to captions
      /// that need one.
      /// </summary>
      private static string GenerateKeyValuePairStr(string key, string value)
      {
         return string.Format(ReportingRes.ReportingFormatWithoutColon, key, value);
      }
      #endregion

      #region UI Delegate

      /// <summary>
      /// Resolved from the services provider on each access; every Invoke call in this class uses
      /// this dispatcher to run work on the UI thread.
      /// </summary>
      private System.Windows.Threading.Dispatcher UIDispatcher
      {
         get
         {
            return
               ((GsrServicesProvider) GsrServicesProvider.Instance).GetServiceProvider(typeof (Dispatcher)) as
               Dispatcher;
         }
      }

      /// <summary>
      /// These delegate types let the image and rectangle methods be passed, with their arguments,
      /// to Dispatcher.Invoke.
      /// </summary>
      private delegate void CreateBitmapFromVisual(Visual visualTarget, string imageFullName);

      private delegate void CropImage(string srcFileName, string desFileName, Rectangle croppingRectangle);

      private delegate void VerticalCombineImages(FileInfo[] originalFiles, string combinedFileName);

      private delegate System.Windows.Rect GetHeaderRectangle();

      private delegate List<System.Windows.Rect> GetSplitRectangles(int rowCountOfOneGroup);

      private delegate List<System.Windows.Rect> GetScaledRectangles();

      #endregion

      #region " Private member data"

      /// <summary>
      /// Created with the instance and never replaced; Content returns this same list, and Generate
      /// clears and refills it.
      /// </summary>
      private List<IReportingData> content_ = new List<IReportingData>();

      #endregion
   }
}
