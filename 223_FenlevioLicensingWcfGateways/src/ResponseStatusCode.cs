/*
 * Lists whole-response outcome codes 0 to 7, covering backend, data and system failures and three
 * communications-version results.
 */
using System;

namespace Fenlevio.LicensingWcf.Gateways
{
   public enum ResponseStatusCode
   {
      Success = 0,
      BackEndDatabaseUnavailable = 1,
      DataErrors = 2,
      SystemException = 3,
      UnknownError = 4,
      CommsVersionInvalidFormat = 5,
      CommsVersionUpdateRecommended = 6,
      CommsVersionUpdateRequired = 7
   }
}
