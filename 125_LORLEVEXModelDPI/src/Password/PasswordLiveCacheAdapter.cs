using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using System;

namespace LORLEVEX.Model.DPI.Password
{
   /// <summary>
   /// An implementation of the Basic Password adapter
   /// features for DPI devices.
   /// </summary>
   /// <remarks>
   /// This is used to implement the differences
   /// in the Member Functions provided by the 
   /// Interface, but who's implementation can differ
   /// from module to module.
   /// </remarks>  
   internal class PasswordLiveCacheAdapter : ILiveCacheAdapter
   {
      #region Constructor

      /// <summary>
      /// Initializes a new instance of the <see cref="PasswordLiveCacheAdapter" /> class.
      /// </summary>
      /// <param name="manager">The manager.</param>
      public PasswordLiveCacheAdapter(IDpiPasswordClass manager)
      {
         // All record handling is passed to this manager. The adapter keeps no data of its own.
         Manager = manager;
      }

      #endregion

      #region Properties

      /// <summary>
      /// Gets the manager.
      /// </summary>
      /// <value>The manager.</value>
      public IDpiPasswordClass Manager
      {
         get;
      }

      #endregion

      #region ILiveCacheAdapter Members

      /// <include file='IncludeComments.xml' path='Comments/Adapters/LiveSetData/*' />
      public void SetData(RecordInfo recordData, Core.SetLiveDataOptions options, DateTime utcTimeStamp, UpdatedDataSet updater)
      {
         // The record must be PasswordLiveData. Any other record type makes the cast throw.
         Manager.SetLiveData((PasswordLiveData)recordData, options, utcTimeStamp, updater);
      }


      /// <include file='IncludeComments.xml' path='Comments/Adapters/GetData/*' />
      public RecordInfo GetData(RecordTypes loadTypes, Core.GetLiveDataOptions options)
      {
         // The record types and options are passed on to the manager unchanged.
         return Manager.GetLiveData(loadTypes, options);
      }

      #endregion
   }
}
