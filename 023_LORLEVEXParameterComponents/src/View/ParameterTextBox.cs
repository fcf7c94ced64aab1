using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.ParameterComponents.View
{
  /// <summary>
  /// A derived FilteredInputTextBox that provides behavior needed for
  /// On Edit mode. 
  /// </summary>
  public class ParameterTextBox : FilteredInputTextBox
  {
    /// <summary>
    /// Dependency property for On Edit mode 
    /// </summary>
    public static readonly DependencyProperty s_OnEditProperty =
        DependencyProperty.Register("OnEdit", typeof(bool), typeof(ParameterTextBox), new PropertyMetadata(OnEdit));

    /// <summary>
    /// Getter for On Edit mode property
    /// </summary>
    /// <param name="obj">source object on which the property is set</param>
    /// <returns></returns>
    public static bool GetOnEdit(TextBox obj)
    {
      // Throws if obj is null; the cast to bool is safe because the property is registered as
      // bool.
      return (bool)obj.GetValue(s_OnEditProperty);
    }

    /// <summary>
    /// Setter for On Edit mode property
    /// </summary>
    /// <param name="obj">object on which the property is set</param>
    /// <param name="value">value to set the property</param>
    public static void SetOnEdit(TextBox obj, bool value)
    {
      // Setting the same value again raises no change callback, so SelectAll runs only when OnEdit
      // actually flips.
      obj.SetValue(s_OnEditProperty, value);
    }

    /// <summary>
    /// Called when [edit].
    /// </summary>
    /// <param name="obj">dependency object on which the On Edit mode is set</param>
    /// <param name="e">arguments passed for property changed</param>
    public static void OnEdit(DependencyObject obj, DependencyPropertyChangedEventArgs e)
    {
      ((ParameterTextBox)obj).OnEdit(e);
    }

    /// <summary>
    /// Called when [edit].
    /// </summary>
    /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
    public void OnEdit(DependencyPropertyChangedEventArgs e)
    {
      // Any change of OnEdit, to true or to false, selects the whole text; the new value is not
      // checked.
      SelectAll();
    }

    /// <summary>
    /// Called when a mouse button is released.
    /// </summary>
    /// <param name="e">Event data for the event.</param>
    protected override void OnMouseUp(MouseButtonEventArgs e)
    {
      // Base handling runs first so the click's own caret placement happens before the selection
      // is widened to the whole text.
      base.OnMouseUp(e);

      // Selects the whole text upon mouse up
      this.SelectAll();
    }
  }
}
