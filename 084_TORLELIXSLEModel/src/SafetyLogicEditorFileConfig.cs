/*
 * Base for configuration parts that turn parameter slots into one byte buffer and store it in a
 * CIP safety file. Subclasses supply CipFileKey, TotalBufferSize, ConfigData and ClearConfigData.
 * LoadFromCipFile and SaveToCipFile resolve the file through the service provider's active device
 * configuration and hand its user data to or from ConfigData. The protected helpers copy
 * fixed-size blocks with a caller-held offset, and they check index ranges and buffer lengths,
 * throwing on failure.
 */
#region Using Directives

using TORLELIX.Logger;
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Common;
using TORLELIX.ServicesProvider;
using TORLELIX.SLE.Interfaces;
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

#endregion Using Directives

namespace TORLELIX.SLE.Model
{
   public abstract class SafetyLogicEditorFileConfig : ISafetyLogicEditorFileConfig
   {
      #region Field

      protected const byte DefaultByteValue = 0;
      /// <summary>
      /// Shared by every subclass, because the field is static and created once.
      /// </summary>
      static GSRLogger logger_;

      #endregion Field

      #region Property

      public abstract String CipFileKey { get; }

      /// <summary>
      /// Lazily created without locking. GetCurrentMethod here returns the getter, whose declaring
      /// type is this base class, so every subclass logs under that one type.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      protected static GSRLogger Logger
      {
         get
         {
            if (logger_ == null)
            {
               logger_ = GSRLogger.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
            }
            return logger_;
         }
      }

      /// <summary>
      /// The default throws; any subclass whose ConfigData setter calls PreCheckConfigData needs
      /// this overridden.
      /// </summary>
      public virtual int TotalBufferSize
      {
         get { throw new NotSupportedException(); }
      }

      /// <summary>
      /// Resolved again on each access through service provider, data manager, active configuration
      /// and key lookup; a null at any step, or an object that is not ICIPFile, yields null.
      /// </summary>
      protected ICIPFile CipFile
      {
         get
         {
            var arg = GSRActiveDeviceConfig;
            return arg == null?null: arg.GetCIPObj(this.CipFileKey) as ICIPFile;
         }
      }

      protected static IDeviceDataManager GSRDataMgr
      {
         get
         {
            return GsrServicesProvider.Instance.GetServiceProvider(typeof(IDeviceDataManager)) as IDeviceDataManager;
         }
      }

      protected static IDeviceConfiguration GSRActiveDeviceConfig
      {
         get
         {
            var arg = GSRDataMgr;
            return arg == null?null : arg.ActiveDeviceConfiguration;
         }
      }

      protected static IDeviceMetaData GSRActiveMetadata
      {
         get
         {
            var arg = GSRDataMgr;
            return arg == null?null : arg.ActiveDeviceMetaData;
         }
      }

      #endregion Property

      #region Method

      /*-- Copy data from the source buffer into the given safety parameters. --*/
      protected void BlockCopyBuffer(byte[] srcBuffer, int bufferSize, ref int offset, ref SafetyParams sfParams)
      {
         // Buffer.BlockCopy throws if srcBuffer holds fewer than offset + bufferSize bytes. The
         // offset advances before Parameters is assigned, so it has already moved if that setter
         // throws.
         byte[] data = new byte[bufferSize];
         Buffer.BlockCopy(srcBuffer, offset, data, 0, bufferSize);
         offset += bufferSize;
         try
         {
            sfParams.Parameters = data;
         }
         catch (Exception exception)
         {
            Logger.Debug(exception);
            throw;
         }
      }

      /*-- Copy data from a buffert to the destination buffer. --*/
      protected void BlockCopyBuffer(SafetyParams sfParams, ushort bufferSize, byte[] destBuffer, ref int offset)
      {
         // A null slot is written as a zero-filled block of bufferSize bytes. The offset advances
         // by the length actually copied, which for a set slot is the length of its Parameters
         // array.
         byte[] data = null;
         if (sfParams != null)
         {
            data = sfParams.Parameters;
         }
         else
         {
            data = GetDefaultBuffer(bufferSize);
         }
         Buffer.BlockCopy(data, 0, destBuffer, offset, data.Length);
         offset += data.Length;
      }

      /*-- Copy data of the specified collection into the given buffer. --*/
      protected void GetDataBufferForSafetyParamsBlock(SafetyParams[] srcData, int srcElementCount, ushort srcElementSize,
         ref byte[] destBuffer, ref int offset)
      {
         // Only the first srcElementCount elements are copied, each as one block in array order.
         for (int i = 0; i < srcElementCount; i++)
         {
            SafetyParams par = srcData[i];
            BlockCopyBuffer(par, srcElementSize, destBuffer, ref offset);
         }
      }

      /// <summary>
      /// A zero size returns null rather than an empty array.
      /// </summary>
      protected static byte[] GetDefaultBuffer(int bufferSize)
      {
         if (bufferSize == 0)
         {
            return null;
         }

         // New byte arrays already start at zero; the loop writes DefaultByteValue explicitly.
         var defaultBuffer = new byte[bufferSize];
         for (int i = 0; i < bufferSize; i++)
         {
            defaultBuffer[i] = DefaultByteValue;
         }
         return defaultBuffer;
      }

      public virtual byte[] ConfigData
      {
         get { throw new NotSupportedException(); }
         set { throw new NotSupportedException(); }
      }

      /// <summary>
      /// Throws if the file cannot be resolved, does nothing if it is not a safety config file, and
      /// otherwise stores the packed ConfigData as the file's user data.
      /// </summary>
      public virtual void SaveToCipFile()
      {
         if (!this.PreCheckCipFile())
         {
            return;
         }

         if (!this.CipFile.IsSafetyConfigFile)
         {
            return;
         }

         var safety = this.CipFile as ICIPSafetyConfigFile;
         if (safety != null)
         {
            safety.ConfigUserData = ConfigData;
         }
      }

      /*-- Verify the configure data is valid. --*/
      public virtual bool Verify(out string msg)
      {
         msg = string.Empty;
         return true;
      }

      /// <summary>
      /// The mirror of SaveToCipFile: the file's user data goes through the ConfigData setter, so
      /// null clears all slots and a wrong length throws.
      /// </summary>
      public virtual void LoadFromCipFile()
      {
         if (!this.PreCheckCipFile())
         {
            return;
         }

         if (!this.CipFile.IsSafetyConfigFile)
         {
            return;
         }

         var safetyCip = this.CipFile as ICIPSafetyConfigFile;
         if (safetyCip != null)
         {
            var data = safetyCip.ConfigUserData;
            ConfigData = data;
         }
      }

      /// <summary>
      /// Throws with the key in the message instead of returning false when the file cannot be
      /// resolved.
      /// </summary>
      protected virtual Boolean PreCheckCipFile()
      {
         if (this.CipFile == null)
         {
            var reason = string.Format("Cannot access the CIP File '{0}'", CipFileKey);
            Logger.Debug(reason);
            throw new Exception(reason);
         }
         return true;
      }

      /*-- Check if the specified index is out of the range of the valid block size. --*/
      protected Boolean PreCheckIndexRange(Int32 index, Int32 bufferSize)
      {
         // Valid indices are 0 to bufferSize-1; with a count of 4, index 4 throws.
         if ((index < 0) || (index >= bufferSize))
         {
            var reason = string.Format(
               "The specified index {0} is out of the range (count is {1}).",
               index, bufferSize);
            Logger.Debug(reason);

            throw new Exception(reason);
         }

         return true;
      }

      /// <summary>
      /// Returns false only for null, after emptying every slot. It throws for a length mismatch
      /// and returns true when the length equals TotalBufferSize.
      /// </summary>
      protected Boolean PreCheckConfigData(byte[] buffer)
      {
         if (buffer == null)
         {
            ClearConfigData();
            return false;
         }

         int actualSize = buffer.Length;
         if (actualSize != TotalBufferSize)
         {
            var reason = string.Format(
               "The length of loaded data buffer is {0}, but the expected length is {1}",
               actualSize, TotalBufferSize);

            Logger.Error(reason);
            throw new Exception(reason);
         }

         return true;
      }

      public abstract void ClearConfigData();

      /// <summary>
      /// Calls are compiled only where LOG_SLE_CONFIGDATA is defined; elsewhere they are dropped,
      /// along with their argument evaluation.
      /// </summary>
      [Conditional("LOG_SLE_CONFIGDATA")]
      public virtual void LogConfigData()
      {
      }

      #endregion Method
   }
}
