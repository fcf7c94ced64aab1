/*
 * Declares a three-value enum whose first member, Empty, is its default.
 */
namespace SELDALOR.Micro800Controller
{
    public enum DownloadOption
    {
      Empty,
      Zalvelia,
      LogicalValue,
    }
}
