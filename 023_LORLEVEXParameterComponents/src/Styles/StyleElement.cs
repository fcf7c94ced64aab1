/*
 * Declares an empty FrameworkElement subclass that adds no members of its own.
 */
using System.Windows;

namespace LORLEVEX.ParameterComponents.Styles
{
  public class StyleElement : FrameworkElement
  {
  }
}
