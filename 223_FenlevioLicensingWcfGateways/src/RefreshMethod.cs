/*
 * Names six refresh methods numbered 1 to 6; no member has the value 0.
 */
namespace Fenlevio.LicensingWcf.Gateways
{
   public enum RefreshMethod
   {
      Local = 1,
      Web = 2,
      Remote = 3,
      Support = 4,
      Legacy = 5,
      EasyActivate = 6
   }
}
