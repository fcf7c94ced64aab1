/*
 * Defines two attached properties, Text and Image, that any element such as a button can carry so
 * a style or template can bind to them. The class holds no state itself and only wraps GetValue
 * and SetValue.
 */
using System.Windows;
using System.Windows.Media;

namespace LORLEVEX.Utilities.WPF
{
public class ImageTextButton
   {
   public static readonly DependencyProperty TextProperty = 
      DependencyProperty.RegisterAttached("Text",
                                          typeof(string),
                                          typeof(ImageTextButton),
                                          new UIPropertyMetadata(null));

   /// <summary>
   /// This static Get/Set pair, named after the property, is what XAML attached-property syntax
   /// calls.
   /// </summary>
   public static string GetText(DependencyObject obj)
      {
      return (string)obj.GetValue(TextProperty);
      }

   public static void SetText(DependencyObject obj, string value)
      {
      obj.SetValue(TextProperty, value);
      }

   public static readonly DependencyProperty ImageProperty = 
      DependencyProperty.RegisterAttached("Image", 
                                          typeof(ImageSource), 
                                          typeof(ImageTextButton), 
                                          new UIPropertyMetadata(null));

   public static ImageSource GetImage(DependencyObject obj)
      {
      return (ImageSource)obj.GetValue(ImageProperty);
      }

   public static void SetImage(DependencyObject obj, ImageSource value)
      {
      obj.SetValue(ImageProperty, value);
      }
   }
}
