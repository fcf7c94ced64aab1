/*
 * Lists per-record outcome codes with fixed numeric values. Success is 0, and codes 1 through 55
 * name individual failure causes, such as missing, malformed or unmatched serial numbers, product
 * keys, binding IDs and rehost or refresh inputs.
 */
using System;

namespace Fenlevio.LicensingWcf.Gateways
{
   /// <summary>
   /// Every value is set explicitly, so inserting a member does not shift the numbers of existing
   /// members.
   /// </summary>
   public enum RecordStatusCode
   {
      Success = 0,
      /// <summary>
      /// Names shared with ResponseStatusCode do not share numbers: here SystemException is 1 and
      /// DataErrors is 3, there they are 3 and 2. Converting between the two enums by integer cast
      /// therefore mislabels the code.
      /// </summary>
      SystemException = 1,
      UnknownError = 2,
      DataErrors = 3,
      ExceedsSelfServiceRehostCount = 4,
      FeaturesAreExpired = 5,
      BindingIdInvalid = 6,
      BindingIdLengthTooLong = 7,
      BindingIdLengthTooShort = 8,
      InsufficientInstallsLeftForUseOnNewHost = 9,
      InvalidActivationMethod = 10,
      InvalidRehostMethod = 11,
      InvalidRefreshMethod = 12,
      InvalidBindingType = 13,
      InvalidLicenseConfigInfo = 14,
      InvalidRehostCode = 15,
      InvalidSedbId = 16,
      SedbIdNeeded = 17,
      LicenseBuildingError = 18,
      LicenseRequestFileNeeded = 19,
      RehostContextFileNeeded = 20,
      AlreadyRehosted = 21,
      NoCatalogSetupInDb = 22,
      ProductKeyNeeded = 23,
      ProductKeyInvalidCharacter = 24,
      ProductKeyInvalidCheckDigit = 25,
      ProductKeyLengthTooLong = 26,
      ProductKeyLengthTooShort = 27,
      RequestInstallsLessThanOne = 28,
      RequestNodeLockedInstallsGreaterThanOne = 29,
      SerialNumOrSedbIdNeeded = 30,
      SerialNumAndOrProdKeyNotInDb = 31,
      SerialNumHostIdCombinationNotFoundInDb = 32,
      SerialNumHostIdBlacklisted = 33,
      SerialNumProdKeyCombinationNotFoundInDb = 34,
      SerialNumOrderNoCombinationNotFoundInDb = 35,
      SerialNumContractNoCombinationNotFoundInDb = 36,
      SerialNumCompanyCombinationNotFoundInDb = 37,
      SerialNumNotActive = 38,
      SerialNumNotInActiveStatus = 39,
      SerialNumberNeeded = 40,
      SerialNumberInvalid = 41,
      SerialNumberLengthTooLong = 42,
      SerialNumberLengthTooShort = 43,
      SerialNumberNotFoundInDb = 44,
      VersionNeeded = 45,
      VersionGreaterThanEntitlementVersion = 46,
      InvalidSsoProfileId = 47,
      SerialNumberNotRefreshable = 48,
      InvalidExpirationTime = 49,
      ActivationSedbIdNeeded = 50,
      RehostSedbIdNeeded = 51,
      InvalidRehostSedbId = 52,
      InvalidRefreshInstalls = 53,
      InvalidInstallToDeactivate = 54,
      CurrentActivatedInstallsNotMatchInDb = 55
   }
}
