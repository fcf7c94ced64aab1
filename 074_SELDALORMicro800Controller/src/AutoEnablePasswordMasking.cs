/*
 * Declares a parameterless, void-returning delegate type named AutoEnablePasswordMasking.
 */
namespace SELDALOR.Micro800Controller
{
  public delegate void AutoEnablePasswordMasking();
}
