/*
 * Builds per-parameter language data (parameter names and enumeration texts) for a drive, reading
 * the texts online when the stored definition does not already hold them. GetLoadRatio decides
 * whether an online read is needed; when it is not, it clears the definition's language parameters
 * and returns null. UpgradeDefinitionData creates one language item per defined parameter. It then
 * collects request messages and matching response handlers from GetParTextInit and GetEnumInit,
 * sends them as one batch, and runs each handler on the response at the same index. Handlers write
 * into the shared InitInfo.Data, after which the definition's language data is cleared and the
 * record version is set from the device's Unicode flag.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Model.DSI.Properties;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.CIP;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DSI.Parameters
{
   public class ParametersLanguageDpiAdapter : IConnectionDefinitionAdapter
   {
      #region Instance Fields
      /// <summary>
      /// State for one upgrade pass, shared by the request builders and every response handler;
      /// handlers receive it as a parameter when they run instead of capturing it.
      /// </summary>
      protected class InitInfo
      {
         public TaskToken Token;
         public IDsiParametersClass Owner;
         public ParametersLanguageData Data;
         /// <summary>
         /// Language data already present in the definition; a parameter name found here is copied
         /// into Data and not requested from the device.
         /// </summary>
         public ParametersLanguageData LanguageFromDef;
         public IConnection Connection;
         public Byte Port;
         /// <summary>
         /// Chooses between the international (Unicode) read messages and the plain text read
         /// messages, both for names and for enumeration texts.
         /// </summary>
         public Boolean IsUnicode;
         public UInt16 EnumOffset = 0;
      }

      #endregion

      #region IConnectionDefinitionAdapter Members

      /// <summary>
      /// Returns null when no online read is needed and 500 otherwise; each null path first clears
      /// the definition's language parameters so none of that data is carried over.
      /// </summary>
      public virtual Nullable<UInt32> GetLoadRatio(IDataManager owner, RecordInfo definitionData)
      {
         if (definitionData.Version >= DsiModuleData.Version2_PF520)
         {
            ((IDsiParametersClass)owner).LanguageDataFromDefinition().Parameters.Clear();
            return null;
         }

         var dm = (IDsiParametersClass)owner;

         if (!dm.IsSupported)
         {
            dm.LanguageDataFromDefinition().Parameters.Clear();
            return null;
         }

         // Non-Unicode drives with a DDB V2 or newer definition need no online text read here.
         if (definitionData.Version >= DpiModuleData.VersionDdbV2 && !dm.DeviceInfo.IsUnicode)
         {
            dm.LanguageDataFromDefinition().Parameters.Clear();
            return null;
         }

         // Every remaining case needs texts from the device and reports the fixed ratio of 500.
         return 500;
      }

      public void UpgradeDefinitionData(TaskToken token, IDataManager owner, RecordInfo definitionData, IConnection connection, out Boolean updatedDataFromConnection)
      {
         // Stays false for unsupported devices and when no request message is built, so callers
         // can tell nothing was read.
         updatedDataFromConnection = false;
         var dm = (IDsiParametersClass)owner;
         if (!dm.IsSupported)
         {
            return;
         }

         InitInfo info = new InitInfo
         {
            Token = token,
            Owner = dm,
            Data = (ParametersLanguageData)definitionData,
            Connection = connection,
            Port = dm.PortNumber,
            IsUnicode = (Boolean)dm.DeviceInfo.IsUnicode,
            LanguageFromDef = dm.LanguageDataFromDefinition()
         };

         // The base class always returns 0 here; the value is handed to GetEnumInit for every
         // parameter.
         UInt16 enumOffset = this.GetEnumOffset(info, token);

         // One item per defined parameter, with ValueEnum, BitEnum and Boolean getting an enum
         // item; this must run before the request builders, because they index
         // info.Data.Parameters by parameter and would fail on a missing key.
         foreach (KeyValuePair<UInt16, ParametersDefinitionItemData> parDefItemEntry in dm.DefinitionData.Parameters)
         {
            ParametersLanguageItemData lanDataItem;
            switch (parDefItemEntry.Value.Descriptor.ParameterType)
            {
               case DsiParameterType.ValueEnum:
               case DsiParameterType.BitEnum:
               case DsiParameterType.Boolean:
                  lanDataItem = new ParametersLanguageItemEnumData();
                  break;

               default:
                  lanDataItem = new ParametersLanguageItemData();
                  break;
            }

            info.Data.Parameters[parDefItemEntry.Key] = lanDataItem;
         }

         // outgoing and handlers are parallel lists: handler i processes response i, so every add
         // to one list must be paired with an add to the other, in the same order.
         List<Tuple<OnlineMessage, String, Object>> outgoing = new List<Tuple<OnlineMessage, String, Object>>();
         List<Tuple<Action<OnlineResponseMessage, InitInfo, Object>, Object>> handlers = new List<Tuple<Action<OnlineResponseMessage, InitInfo, Object>, Object>>();

         foreach (UInt16 parameter in info.Owner.DefinitionData.Parameters.Keys.ToList())
         {
            String messageText = this.SettingUpParText();
            
            // The parameter number is the format argument of the progress text sent with each of
            // that parameter's messages.
            String message2 = String.Format(CultureInfo.CurrentCulture, messageText, parameter);

            var parTextInit = this.GetParTextInit(info, parameter);
            // Null means the name was copied from the definition or the record version needs no
            // name read.
            if (parTextInit.IsNotNull())
            {
               outgoing.Add(new Tuple<OnlineMessage, String, Object>(parTextInit.Item1, message2, null));
               handlers.Add(new Tuple<Action<OnlineResponseMessage, InitInfo, Object>, Object>(parTextInit.Item2, parTextInit.Item3));
            }

            List<Tuple<OnlineMessage, Action<OnlineResponseMessage, InitInfo, Object>, Object>> enumInit = this.GetEnumInit(info, enumOffset, parameter);
            foreach (Tuple<OnlineMessage, Action<OnlineResponseMessage, InitInfo, Object>, Object> item in enumInit)
            {
               outgoing.Add(new Tuple<OnlineMessage, String, Object>(item.Item1, message2, null));
               handlers.Add(new Tuple<Action<OnlineResponseMessage, InitInfo, Object>, Object>(item.Item2, item.Item3));
            }
         }

         // With no requests, the definition's language data is left in place, the version is not
         // changed and the flag stays false.
         if (outgoing.Count == 0)
         {
            return;
         }
		 
		 // All messages go out first, then the handlers run in list order; if a handler throws,
		 // the remaining handlers, the clear and the version update are all skipped.
		 var messageResponses = info.Connection.SendMultipleMessages(token, outgoing);
		 for (Int32 i = 0; i < handlers.Count; i++)
		 {
			handlers[i].Item1(messageResponses[i], info, handlers[i].Item2);
		 }

         dm.LanguageDataFromDefinition().Parameters.Clear(); // get rid of all the language-specific data from the definition
         updatedDataFromConnection = true;
         // Reads the device's Unicode flag by parsing its string form; Unicode devices get
         // Version2_PF520, which makes both GetLoadRatio and the request builders skip the online
         // read on later passes.
         if (Boolean.Parse(dm.DeviceInfo.IsUnicode.ToString()))
         {
            definitionData.Version = DsiModuleData.Version2_PF520;
         }
         else
         {
            definitionData.Version = DsiModuleData.Version1;
         }
      }

      protected virtual UInt16 GetEnumOffset(InitInfo info, TaskToken token)
      {
         return 0;
      }

      public RecordInfo CreateEmptyData()
      {
         return new ParametersLanguageData();
      }

      public void SetData(RecordInfo databaseData, IDataManager target)
      {
         ((IDsiParametersClass)target).LoadLanguage((ParametersLanguageData)databaseData);
      }

      #endregion

      #region Support Methods
      protected virtual String SettingUpParText()
      {
         return Resources.SettingUpParameterText;
      }

      /// <summary>
      /// Returns the request, its handler and the boxed parameter number as user token, or null
      /// when the name came from the definition or the version rules need no read.
      /// </summary>
      protected virtual Tuple<OnlineMessage, Action<OnlineResponseMessage, InitInfo, Object>, Object> GetParTextInit(InitInfo info, UInt16 parameter)
      {
         ParametersLanguageItemData itemData;
         if (info.LanguageFromDef.IsNotNull() && info.LanguageFromDef.Parameters.TryGetValue(parameter, out itemData))
         {
            // Relies on UpgradeDefinitionData having already created this entry.
            info.Data.Parameters[parameter].Name = itemData.Name;
            return null;
         }

         if (info.Data.Version >= DsiModuleData.Version2_PF520)
         {
            return null;
         }
         if (!info.IsUnicode && info.Data.Version >= DpiModuleData.VersionDdbV2)
         {
            return null;
         }

         if (info.IsUnicode)
         {
            return new Tuple<OnlineMessage, Action<OnlineResponseMessage, InitInfo, Object>, Object>(
               LORLEVEX.Model.DPI.Parameters.ParametersLanguageDpiAdapter.MessageReadOfflineInternationalParmText(info.Port, false, parameter),
               (OnlineResponseMessage response, InitInfo initInfo, Object userToken) =>
               {
                  // The user token is the boxed parameter number passed as the third tuple item.
                  UInt16 parm = (UInt16)userToken;
                  {
                     Int32 rspOffset = 0;

                     // Interprets the base part of the response and moves rspOffset to where the
                     // name starts, so the string parse below begins there.
                     DsiCommTranslator.InterpretBaseDpi(response, ref rspOffset, initInfo.Connection).ThrowIfEnding(initInfo.Token);

                     Byte[] responseData = ((Response<Byte[]>)response).Data;
                     String name;
                     DpiParsing.TryGetStringN(responseData, ref rspOffset, out name).AppendOriginalMessageToLog(response.OriginalMessage).ThrowIfEnding(initInfo.Token);

                     initInfo.Data.Parameters[parm].Name = name;
                  }
               }, parameter);
         }
         else
         {
            // Non-Unicode devices read the full offline parameter record, and only its parameter
            // name is kept.
            return new Tuple<OnlineMessage, Action<OnlineResponseMessage, InitInfo, Object>, Object>(
               LORLEVEX.Model.DPI.Parameters.ParametersDefinitionDpiAdapter.MessageReadOfflineReadFull(info.Port, false, parameter),
               (OnlineResponseMessage response, InitInfo initInfo, Object userToken) =>
               {
                  UInt16 parm = (UInt16)userToken;
                  Int32 rspOffset = 0;
                  DsiCommTranslator.InterpretBaseDpi(response, ref rspOffset, initInfo.Connection).ThrowIfEnding(initInfo.Token);
                  DpiOfflineFull responseData;

                  LORLEVEX.Model.DPI.Parameters.ParametersDefinitionDpiAdapter.TryGetOfflineFull(((Response<Byte[]>)response).Data, false, ref rspOffset, out responseData).AppendOriginalMessageToLog(response.OriginalMessage).ThrowIfEnding(initInfo.Token);

                  initInfo.Data.Parameters[parm].Name = responseData.ParameterName;
               }, parameter);
         }
      }

      /// <summary>
      /// Builds one text request per enumeration value of a BitEnum or ValueEnum parameter; the
      /// non-Unicode cutoff here is VersionDdbV1, while names use VersionDdbV2, and Boolean
      /// parameters get no enumeration requests.
      /// </summary>
      protected virtual List<Tuple<OnlineMessage, Action<OnlineResponseMessage, InitInfo, Object>, Object>> GetEnumInit(InitInfo info, UInt16 enumOffset, UInt16 parameter)
      {
         List<Tuple<OnlineMessage, Action<OnlineResponseMessage, InitInfo, Object>, Object>> retVal = new List<Tuple<OnlineMessage, Action<OnlineResponseMessage, InitInfo, Object>, Object>>();

         if (info.Data.Version >= DsiModuleData.Version2_PF520)
         {
            return retVal;
         }
         if (!info.IsUnicode && info.Data.Version >= DpiModuleData.VersionDdbV1)
         {
            return retVal;
         }

         ParametersDefinitionItemData parDef = info.Owner.DefinitionData.Parameters[parameter];
         if (parDef.Descriptor.ParameterType != DsiParameterType.BitEnum && parDef.Descriptor.ParameterType != DsiParameterType.ValueEnum)
         {
            return retVal;
         }

         ParametersLanguageItemData oldLanguageData = info.Data.Parameters[parameter];
         // Replaces the item with a fresh enum item that keeps the current name; because the name
         // handler looks the item up by key when it runs, a pending name read writes into this
         // replacement.
         info.Data.Parameters[parameter] = new ParametersLanguageItemEnumData { Name = oldLanguageData.Name };

         Byte min = 0;
         Byte max = 0;
         if (parDef.Descriptor.ParameterType == DsiParameterType.BitEnum)
         {
            // For bit enums the loop runs from bit 0 up to the value Math2.MostSignificantBitSet
            // returns for Maximum, giving one text per bit.
            max = (Byte)Math2.MostSignificantBitSet((UInt32)parDef.Maximum);
         }
         else
         {
            // An out-of-range minimum or maximum is only logged; the byte casts below still run on
            // the value.
            if (parDef.Minimum < Byte.MinValue || parDef.Minimum > Byte.MaxValue || parDef.Maximum < Byte.MinValue || parDef.Maximum > Byte.MaxValue)
            {
               Logger.Instance.Warn("Min-Max of parameter is beyond what a value-enum can get enumerations for");
            }
            min = (Byte)parDef.Minimum;
            max = (Byte)parDef.Maximum;
         }
         // An Int32 counter lets the loop end when max is 255; a Byte counter would wrap to 0 and
         // never pass the test.
         for (Int32 i = min; i <= max; i++)
         {
            DpiMessage message;
            // The user token pairs the parameter with the enum value, so the handler knows which
            // item and key receive the text.
            Object userToken = new Tuple<UInt16, Byte>(parameter, (Byte)i);

            Action<OnlineResponseMessage, InitInfo, Object> onSuccess;
            if (info.IsUnicode)
            {
               message = LORLEVEX.Model.DPI.Parameters.ParametersLanguageDpiAdapter.MessageReadIntnlEnumText(info.Port, false, parameter, (Byte)i);

               onSuccess = (OnlineResponseMessage response, InitInfo initInfo, Object uToken) =>
               {
                  Tuple<UInt16, Byte> specificData = (Tuple<UInt16, Byte>)uToken;

                  var val = DsiCommTranslator.InterpretStringNRead(response, initInfo.Connection).GetIfValid(initInfo.Token);

                  ((ParametersLanguageItemEnumData)initInfo.Data.Parameters[specificData.Item1]).Enumerations[specificData.Item2] = val;
               };
            }
            else
            {
               message = LORLEVEX.Model.DPI.Parameters.ParametersLanguageDpiAdapter.MessageReadEnumText(info.Port, false, parameter, (Byte)i) ;

               onSuccess = (OnlineResponseMessage response, InitInfo initInfo, Object uToken) =>
               {
                  Tuple<UInt16, Byte> specificData = (Tuple<UInt16, Byte>)uToken;

                  var val = DsiCommTranslator.InterpretStringRead(response, initInfo.Connection, 12).GetIfValid(initInfo.Token);

                  ((ParametersLanguageItemEnumData)initInfo.Data.Parameters[specificData.Item1]).Enumerations[specificData.Item2] = val;
               };
            }
            // Request, handler and token stay together in one tuple, and the caller splits them
            // into its parallel lists.
            retVal.Add(new Tuple<OnlineMessage, Action<OnlineResponseMessage, InitInfo, Object>, Object >(message, onSuccess, userToken));
         }
         return retVal;
      }
      #endregion
   }
}
