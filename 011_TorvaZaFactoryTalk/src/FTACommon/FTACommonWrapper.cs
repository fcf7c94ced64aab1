/*
 * Loads the native FTACommon library and passes license calls to it through P/Invoke. Each public
 * method except Dispose first calls Initialize, which loads the library once and calls FTA_Init2
 * until it reports success, then runs its native call only if that succeeded. CheckOut records the
 * job ID of each license it obtains per feature name, and CheckIn checks those IDs back in oldest
 * first, so CheckIn can only return licenses this instance checked out. Dispose unloads the native
 * state and then frees the library handle.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace TorvaZa.FactoryTalk.FTACommon
{
   class FTACommonWrapper : IDisposable
   {
      #region DllImport definitions

      #region Dll Init and Destroy
      /// <summary>
      /// Initialize stores the bool result in isInitialized, so a false result makes the next
      /// public call try initialization again.
      /// </summary>
      [DllImport("FTACommon.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
      private static extern bool FTA_Init2(string processPath, string stubDllPath, string productID, IntPtr locale, out uint piracyCode);

      [DllImport("FTACommon.dll", CallingConvention = CallingConvention.Cdecl)]
      private static extern void FTA_Unload();

      #endregion Dll Init and Destroy

      #region FTA_GetBiosFeatures
      /// <summary>
      /// The caller passes an array sized from FTA_GetBiosFeatureCount, and the library fills it
      /// with ANSI strings.
      /// </summary>
      [DllImport("FTACommon.dll", CharSet=CharSet.Ansi, CallingConvention=CallingConvention.Cdecl)]
      private static extern bool FTA_GetBiosFeatures([Out] string [] featureList);

      [DllImport("FTACommon.dll", CallingConvention = CallingConvention.Cdecl)]
      private static extern int FTA_GetBiosFeatureCount();
      #endregion FTA_GetBiosFeatures

      #region FTA_SetCMProductCodes

      /// <summary>
      /// Status codes from the native license calls; FLEX_NOT_INITIALIZED is also the status
      /// CheckOut and GetFeatureInfo report when Initialize fails.
      /// </summary>
      const Int32 FLEX_OK = 0;
      const Int32 FLEX_BAD_ARG = 5;
      const Int32 FLEX_NOT_INITIALIZED = 68;

      /// <summary>
      /// Fixed arguments that CheckOut passes to FTA_CheckOutLicenseEx on every attempt.
      /// </summary>
      const Int32 FLEX_DUP_NONE = 3;
      const Int32 FLEX_SUPPRESS_FINDER = 0x01;
      const Int32 FLEX_SYS_TYPE_FLEXLM_ONLY = 0x01;

      [DllImport("FTACommon.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
      private static extern bool FTA_SetCMProductCodeForFeature
      ([MarshalAs(UnmanagedType.LPArray)] FeatureCacheData[] data, UInt32 count);

      /// <summary>
      /// Pack = 1 with a fixed 31-char ANSI buffer gives each array element a 31-byte name followed
      /// directly by a 4-byte code, with no padding between entries.
      /// </summary>
      [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
      private struct FeatureCacheData
      {
         public const int MAX_FEATURENAME_LENGTH = 31;

         /// <summary>
         /// The fixed buffer includes the terminator, so at most 30 characters of a feature name
         /// reach the native side.
         /// </summary>
         [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_FEATURENAME_LENGTH)]
         public string feature;
         public UInt32 productCode;
      }
      #endregion FTA_SetCMProductCodes

      #region FlexNet Reservations

      #region RemoteLog
      [DllImport("FTACommon.dll", CallingConvention = CallingConvention.Cdecl)]
      private static extern void FTA_RemoteLogBorrow(string feature, string version, string serialNumber, string server, Int32 port, Int32 days, Int32 hours);

      [DllImport("FTACommon.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
      private static extern void FTA_RemoteLogReturn(string feature, string version, string serialNumber, string server, Int32 port);
      #endregion RemoteLog

      #region CheckInCheckOut
      [DllImport("FTACommon.dll", CallingConvention = CallingConvention.Cdecl)]
      private static extern Int32 FTA_CheckOutLicenseEx(out UInt32 pJobID, string szFeature, string szFeatureVersion, 
         out Int64 plSerial, Int32 fLockNew, IntPtr pFxn, out Int32 nType, Int32 nSuppressFinder, Int32 nSystemType);

      [DllImport("FTACommon.dll", CallingConvention = CallingConvention.Cdecl)]
      private static extern Int32 FTA_CheckInLicense(UInt32 pJobID, string szFeature);
      #endregion CheckInCheckOut

      #region GetFeatureInfo
      [DllImport("FTACommon.dll", CallingConvention = CallingConvention.Cdecl)]
      private static extern Int32 FTA_GetFeatureInfo(UInt32 pJobID, string szFeature, IntPtr pBuf, out Int32 pdwBufLen);
      
      #endregion GetFeatureInfo

      #endregion FlexNet Reservations

      #region Win32 DLL Access

      [DllImport("kernel32.dll")]
      private static extern IntPtr LoadLibrary(string dllSpec);

      [DllImport("kernel32.dll")]
      private static extern bool FreeLibrary(IntPtr hModule);

      #endregion Win32 DLL Access

      #endregion DllImport definitions


      #region IDisposable Support
      /// <summary>
      /// FTA_Unload runs before FreeLibrary because it calls into the module being released; each
      /// step resets its own state, so a second Dispose does nothing.
      /// </summary>
      public void Dispose()
      {
         if (isInitialized)
         {
            FTA_Unload();
            isInitialized = false;
         }
         if (IntPtr.Zero != hFTACommon)
         {
            FreeLibrary(hFTACommon);
            hFTACommon = IntPtr.Zero;
         }
      }
      #endregion IDisposable Support

      /// <summary>
      /// Zero until LoadLibrary succeeds; loading by full path lets the DllImport declarations,
      /// which name only FTACommon.dll, use the module already loaded.
      /// </summary>
      private IntPtr hFTACommon = IntPtr.Zero;
      bool isInitialized = false;

      private bool Initialize()
      {
         // The load is attempted only while the handle is zero, so a failed load is tried again on
         // the next call.
         if (IntPtr.Zero == hFTACommon)
         {
            string commonProgramFilesPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles), @"Fenlevio\FTACommon.dll");
            hFTACommon = LoadLibrary(commonProgramFilesPath);
         }

         if (!isInitialized)
         {
            // The folder holding this assembly is passed as both the process path and the stub DLL
            // path.
            string WorkingDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            UInt32 piracyCode;

            isInitialized = FTA_Init2(WorkingDirectory, // Process path
                                          WorkingDirectory, // Stub DLL Path
                                          "E370FE65-34B4-4407-8AA3-B4DE037174D6", // ProductID, any Guid
                                          IntPtr.Zero, // optional locale
                                          out piracyCode // optional piracy code
                                          ); 
         }
         return isInitialized;
      }

      #region SetFeatureVersion

      /// <summary>
      /// Feature name to the job IDs from successful check-outs, in the order they were obtained;
      /// CheckIn takes IDs from the front.
      /// </summary>
      private Dictionary<string, List<UInt32>> calranexCheckOuts = new Dictionary<string, List<UInt32>>();

      /// <summary>
      /// Copies the map into an array in the dictionary's key order and passes its length as the
      /// count; returns false without a native call when Initialize fails.
      /// </summary>
      public Boolean SetCMProductCodes(Dictionary<string, uint> map)
      {
         bool success = false;

         if (Initialize())
         {
            UInt32 i = 0;
            FeatureCacheData[] cacheData = new FeatureCacheData[map.Count];
            foreach (string feature in map.Keys)
            {
               cacheData[i].feature = feature;
               cacheData[i].productCode = map[feature];
               i++;
            }

            success = FTA_SetCMProductCodeForFeature(cacheData, (UInt32)map.Count);
         }
         return success;
      }

      public void RemoteLogBorrow(string feature, string version, string serialNumber, string server, Int32 port, Int32 days, Int32 hours)
      {
         if (Initialize())
         {
            FTA_RemoteLogBorrow(feature, version, serialNumber, server, port, days, hours);
         }
      }

      public void RemoteLogReturn(string feature, string version, string serialNumber, string server, Int32 port)
      {
         if (Initialize())
         {
            FTA_RemoteLogReturn(feature, version, serialNumber, server, port);
         }
      }

      /// <summary>
      /// Returns null when Initialize fails or the reported count is zero or less; otherwise an
      /// array of exactly that many entries.
      /// </summary>
      public string[] GetBiosFeatures()
      {
         if (Initialize())
         {
            int numFeatures = FTA_GetBiosFeatureCount();
            if (numFeatures > 0)
            {
               // Setup the array for the out parameter with initialized strings
               string[] features = new string[numFeatures];
               // Every slot gets an empty string before the native call, so the array holds no
               // null entries going in.
               for (int i = 0; i < numFeatures; i++)
               {
                  features[i] = "";
               }

               FTA_GetBiosFeatures(features);
               return features;
            }
         }

         return null;
      }

      /// <summary>
      /// Checks out one license per loop pass until count are held or the native call returns a
      /// non-OK status. Example: count 3 and the third call fails with some code: the result is 2
      /// and errorStatus is that code. Reaching count leaves errorStatus FLEX_OK. A count of zero
      /// or less never matches, so the loop runs until a call fails.
      /// </summary>
      public Int32 CheckOut(string featureName, Int32 count, out Int32 errorStatus)
      {
         Int32 checkOutCount = 0;
         Int32 checkOutStatus = FLEX_NOT_INITIALIZED;

         if (Initialize())
         {
            Int32 nType = FLEX_DUP_NONE;
            string version = "1.00";
            Int32 suppressFinder = FLEX_SUPPRESS_FINDER;
            Int32 systemType = FLEX_SYS_TYPE_FLEXLM_ONLY;

            UInt32 pJobID;
            Int64 plSerial;
            Int32 nCheckOutType;

            while (FLEX_OK == (checkOutStatus = FTA_CheckOutLicenseEx(out pJobID, featureName, version, out plSerial, nType, IntPtr.Zero, out nCheckOutType, suppressFinder, systemType)))
            {
               // Add the returned pJobID to a list, so we can check it in later.
               // We ignore the plSerial and nType out parameters because we don't use them.

               List<UInt32> list = null;
               // The first successful check-out for a feature creates its list; later ones append
               // to it.
               if (!calranexCheckOuts.TryGetValue(featureName, out list))
               {
                  list = new List<UInt32>();
                  // Store off the jobID so we can check them back in
                  list.Add(pJobID);
                  calranexCheckOuts.Add(featureName, list);
               }
               else
               {
                  // Store off the jobID so we can check them back in
                  list.Add(pJobID);
               }

               checkOutCount++;

               if (checkOutCount == count)
               {
                  // We are finished
                  break;
               }
            }
         }

         errorStatus = checkOutStatus;

         return checkOutCount;
      }

      /// <summary>
      /// Checks in at most count recorded IDs for the feature, oldest first, and returns how many
      /// were sent. Each ID is removed and counted whatever FTA_CheckInLicense returns. Example: 3
      /// recorded and count 5 gives 3 and an empty list; an unknown feature gives 0.
      /// </summary>
      public Int32 CheckIn(string featureName, Int32 count)
      {
         Int32 checkInCount = 0;
         List<UInt32> list;

         if (Initialize() && calranexCheckOuts.TryGetValue(featureName, out list))
         {
            while (checkInCount != count && list.Count != 0)
            {
               FTA_CheckInLicense(list[0], featureName);
               list.RemoveAt(0);
               checkInCount++;
            }
         }

         return checkInCount;
      }

      /// <summary>
      /// Calls FTA_GetFeatureInfo twice: first with a null buffer to learn the needed byte length,
      /// then with a buffer of that size. Returns the native status; count and featureInfo stay 0
      /// and null unless the first call reports FLEX_BAD_ARG with at least one struct's worth of
      /// bytes.
      /// </summary>
      public Int32 GetFeatureInfo(string featureName, out Int32 count, out FeatureInfoWrapper[] featureInfo)
      {
         Int32 status = FLEX_NOT_INITIALIZED;
         count = 0;
         featureInfo = null;

         if (Initialize())
         {
            UInt32 pJobID = 0;
            IntPtr pBuf = IntPtr.Zero;
            Int32 pdwBufLen = 0;
            Int32 featureInfoLen = Marshal.SizeOf(typeof(FeatureInfoWrapper.FeatureInfoStruct));
            
            // The first get asks for the total length the information will be as we don't know the output size beforehand
            // The call always returns FLEX_BAD_ARG with the length of the data in pdwBufLen if the buffer is insufficient
            status = FTA_GetFeatureInfo(pJobID, featureName, pBuf, out pdwBufLen);
            
            // Verify the buffer length is >= the structure size, if not there must be something wrong
            if (FLEX_BAD_ARG == status && featureInfoLen <= pdwBufLen)
            {
               // Integer division drops a partial trailing struct; with a 100-byte struct, a
               // 250-byte length gives 2 entries.
               count = pdwBufLen / featureInfoLen;
               
               // Allocate a buffer pointer of the proper size manually
               pBuf = Marshal.AllocHGlobal(pdwBufLen);

               // Gather the feature info, there should be no error conditions this time
               status = FTA_GetFeatureInfo(pJobID, featureName, pBuf, out pdwBufLen);
               // If the second call fails, featureInfo stays null but count keeps the value
               // computed from the length; the buffer is freed either way.
               if (FLEX_OK == status && 0 < count)
               {
                  featureInfo = new FeatureInfoWrapper[count];

                  IntPtr pCurrent = pBuf;
                  for (int i = 0; i < count; i++)
                  {
                     FeatureInfoWrapper info = new FeatureInfoWrapper((FeatureInfoWrapper.FeatureInfoStruct) Marshal.PtrToStructure(pCurrent, typeof(FeatureInfoWrapper.FeatureInfoStruct)));
                     featureInfo[i] = info;
                     // Steps by the managed struct size, so the native entries are read as
                     // back-to-back structs of that size.
                     pCurrent = new IntPtr(pCurrent.ToInt64() + featureInfoLen);
                  }
               }

               // Free the allocated buffer pointer manually
               Marshal.FreeHGlobal(pBuf);

            }
         }

         return status;
      }

      #endregion SetFeatureVersion
   }
}
