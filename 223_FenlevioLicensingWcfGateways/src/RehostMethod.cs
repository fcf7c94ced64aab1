/*
 * Names six rehost methods, 1 to 6, matching RefreshMethod member for member.
 */
namespace Fenlevio.LicensingWcf.Gateways
{
   public enum RehostMethod
   {
      Local = 1,
      Web = 2,
      Remote = 3,
      Support = 4,
      Legacy = 5,
      EasyActivate = 6
   }
}
