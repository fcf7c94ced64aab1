using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.AddIns;
using LORLEVEX.Model.DPI.Config;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.CIP;
using LORLEVEX.Utilities.Message;
using System.Linq;

namespace LORLEVEX.Model.DPI.Password
{
   /// <summary>
   /// An implementation of the DPI Password Language 
   /// adapter features for BasicPassword.
   /// </summary>
   /// <remarks>
   /// This is used to implement the differences
   /// in the Member Functions provided by the 
   /// Interface, but who's implementation can differ
   /// from DpiModule to DpiModule.
   /// </remarks>  
   internal class PasswordLanguageDpiAdapter : IConnectionDefinitionAdapter
   {
      /// <summary>
      /// Class and attribute numbers of the access level name object on the device. The attribute
      /// number is chosen by whether the device reports international strings.
      /// </summary>
      private const byte ClassId = 18;
      private const byte NameAttribute = 2;
      private const byte NameAttributeI = 4;
      /// <summary>
      /// Longest level name read when the device does not use international strings. That read
      /// passes this length to the string parser.
      /// </summary>
      private const int MaxLevelTextLength = 16;

      #region IConnectionDefinitionAdapter Members

      /// <include file='IncludeComments.xml' path='Comments/LoadRatioLoad/*' />
      public uint? GetLoadRatio(IDataManager owner, RecordInfo definitionData)
      {
         // Records newer than Version1 return no load ratio, so the caller does no upgrade work
         // for them.
         if (definitionData.Version > DpiModuleData.Version1)
         {
            return null;
         }

         // The owner must implement IDpiPasswordClass. Any other type throws InvalidCastException
         // here.
         IDpiPasswordClass test = (IDpiPasswordClass)owner;
         if (!test.IsSupported)
         {
            return null;
         }

         // A fixed weight for progress reporting. It does not depend on how many levels the device
         // has.
         return 8U;
      }

      /// <summary>
      /// Upgrades the data recordInfo on the device.
      /// </summary>
      /// <param name="token">The token.</param>
      /// <param name="owner">The owner.</param>
      /// <param name="definitionData">The definition record.</param>
      /// <param name="connection">The comm connection to the 
      /// device.</param>    
      /// <param name="updatedDataFromConnection">if set to 
      /// <c>true</c> [updated data from connection].</param>
      public void UpgradeDefinitionData(TaskToken token, IDataManager owner, RecordInfo definitionData, IConnection connection, out bool updatedDataFromConnection)
      {
         // The out flag is set first so that every early return reports that nothing was read.
         updatedDataFromConnection = false;

         IDpiPasswordClass test = (IDpiPasswordClass)owner;
         // Only records older than Version1 are upgraded. A record already at Version1 or above is
         // left unchanged.
         if (!(definitionData.Version < DpiModuleData.Version1))
         {
            return;
         }

         if (!test.IsSupported)
         {
            return;
         }

         PasswordLanguageData defData = (PasswordLanguageData)definitionData;
         byte port = test.PortNumber;
         bool isVp = test.IsVirtualDevice;
         // The extended support bits decide whether level names are read as international strings
         // or as fixed-length strings.
         bool isi = DpiInterpreter.IsUnicode(test.DeviceInfo.ExtendedSupportBits.Data.Value);
         // Instances on the device are numbered from 1, so the loop runs from 1 to count
         // inclusive. A count of zero adds no items but still moves the record to Version1.
         ushort count = PasswordDefinitionDpiAdapter.ReadInstanceCount(connection, port, isVp).GetIfValid(token);
         for (ushort instance = 1; instance <= count; instance++)
         {
            PasswordLanguageItemData editingItem = new PasswordLanguageItemData();
            // GetIfValid is given the token, and the loop adds names in instance order. Position 0
            // of LevelText therefore holds instance 1.
            editingItem.LevelText = ReadAccessLevelText(connection, port, isVp, instance, isi).GetIfValid(token);
            defData.LevelText.Add(editingItem);
         }

         // The version is raised only after every name has been read. A failed read leaves the
         // record at its old version and the flag stays false.
         definitionData.Version = DpiModuleData.Version1;
         updatedDataFromConnection = true;
      }


      #endregion

      #region IDefinitionCacheAdapter Members

      /// <summary>
      /// Creates the empty data.
      /// </summary>
      public RecordInfo CreateEmptyData()
      {
         return new PasswordLanguageData();
      }


      /// <summary>
      /// Sets the data pulled from the database on the passed object.
      /// </summary>
      /// <param name="databaseData">The database
      /// data settings.  This will not call the
      /// Freeze function.</param>         
      /// <param name="target">Where to set the
      /// data.</param>          
      public void SetData(RecordInfo databaseData, IDataManager target)
      {
         // The target must implement IDpiPasswordClass and the record must be
         // PasswordLanguageData. Otherwise the cast throws.
         IDpiPasswordClass test = (IDpiPasswordClass)target;
         test.SetLanguageData((PasswordLanguageData)databaseData);
      }

      #endregion

      #region Member Functions

      /// <summary>
      /// Read's the Access Level Text for the given instance.
      /// </summary>
      /// <param name="connection">The comm connection to the
      /// device.</param>
      /// <param name="portNumber">The physical port number
      /// of the device.</param>
      /// <param name="virtualPort">true if the device is 
      /// behind a virtual device.</param>
      /// <param name="instance">The instance of the drive
      /// access.</param>
      /// <param name="isInternational">Use the international
      /// string.</param>
      /// <returns>The Response with the message.</returns>
      public static Response<string> ReadAccessLevelText(IConnection connection, byte portNumber, bool virtualPort, ushort instance, bool isInternational)
      {
         // SendSyncIfValid is used for the request, and the answer is parsed by whichever string
         // format the device uses.
         DpiMessage message = MessageReadAccessLevelText(portNumber, virtualPort, instance, isInternational);
         OnlineResponseMessage result = connection.SendSyncIfValid(message);
         if (isInternational)
         {
            return DpiCommTranslator.InterpretStringNRead(result, connection);
         }
         else
         {
            return DpiCommTranslator.InterpretStringRead(result, connection, MaxLevelTextLength);
         }
      }

      /// <summary>
      /// Creates the message to read the drive level name.
      /// </summary>
      /// <param name="portNumber">The physical port number
      /// of the device.</param>
      /// <param name="virtualPort">true if the device is 
      /// behind a virtual device.</param>
      /// <param name="instance">The instance of the drive
      /// access.</param>
      /// <param name="isInternational">Use the international
      /// string.</param>
      /// <returns>The response message.</returns>
      public static DpiMessage MessageReadAccessLevelText(byte portNumber, bool virtualPort, ushort instance, bool isInternational)
      {
         DpiMessage message = new DpiMessage()
         {
            ServiceType = DpiService.DpiGet,
            Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
            ClassNumber = ClassId,
            InstanceNumber = instance
         };
         // International devices use a different name attribute on the same class and instance.
         message.AttributeNumber = isInternational ? NameAttributeI : NameAttribute;
         // Low priority puts these name reads behind other traffic on the connection.
         message.Priority = MessagePriority.Low;
         return message;
      }

      #endregion
   }
}
