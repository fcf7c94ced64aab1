/*
 * A WPF column header control that holds five dependency properties and raises a bubbling
 * ButtonClick routed event. When RaiseButtonClickEvent runs on an inner click, it re-raises the
 * click as ButtonClick, so an ancestor handler can tell which column header was pressed.
 */
namespace SELDALOR.CrossReferenceBrowserPackage.View
{
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;

  /// <summary>
  /// Interaction logic for DatagridColumnControl.xaml
  /// </summary>
  public partial class DatagridColumnControl : UserControl, IComponentConnector
  {
    /// <summary>
    /// The cross-reference browser uses HeaderName as the key into its view model's Columns when it
    /// opens the filter popup, so it must match a column key. It is registered without metadata, so
    /// it defaults to null.
    /// </summary>
    public static readonly DependencyProperty HeaderNameProperty = DependencyProperty.Register("HeaderName", typeof(string), typeof(DatagridColumnControl));

    public static readonly DependencyProperty HeaderNameDisplayProperty = DependencyProperty.Register("HeaderNameDisplay", typeof(string), typeof(DatagridColumnControl));

    public static readonly DependencyProperty ToolTipCaptionProperty =
           DependencyProperty.Register("ToolTipCaption", typeof(string), typeof(DatagridColumnControl));

    /// <summary>
    /// There is no metadata here, so the default is the enum's zero value, Visible.
    /// </summary>
    public static readonly DependencyProperty HeadButtonVisibilityProperty =
           DependencyProperty.Register("HeadButtonVisibility", typeof(Visibility), typeof(DatagridColumnControl));

    /// <summary>
    /// The type is nullable, so the value can be null as a third state besides true and false; null
    /// is also its default.
    /// </summary>
    public static readonly DependencyProperty SelectAllCheckStatusProperty =
          DependencyProperty.Register("SelectAllCheckStatus", typeof(bool?), typeof(DatagridColumnControl));

    public string HeaderName
    {
      get
      {
        return (string)GetValue(HeaderNameProperty);
      }
      set
      {
        SetValue(HeaderNameProperty, value);
      }
    }

    public string HeaderNameDisplay
    {
      get
      {
        return (string)GetValue(HeaderNameDisplayProperty);
      }
      set
      {
        SetValue(HeaderNameDisplayProperty, value);
      }
    }

    public string ToolTipCaption
    {
      get
      {
        return (string)GetValue(ToolTipCaptionProperty);
      }
      set
      {
        SetValue(ToolTipCaptionProperty, value);
      }
    }

    public Visibility HeadButtonVisibility
    {
      get
      {
        return (Visibility)GetValue(HeadButtonVisibilityProperty);
      }
      set
      {
        SetValue(HeadButtonVisibilityProperty, value);
      }
    }

    public bool? SelectAllCheckStatus
    {
      get
      {
        return (bool?)GetValue(SelectAllCheckStatusProperty);
      }
      set
      {
        SetValue(SelectAllCheckStatusProperty, value);
      }
    }

    public DatagridColumnControl()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Handlers go into the routed event system through AddHandler and RemoveHandler, not into a
    /// delegate field, so ButtonClick can bubble.
    /// </summary>
    public event RoutedEventHandler ButtonClick
    {
      add
      {
        AddHandler(ButtonClickEvent, value);
      }
      remove
      {
        RemoveHandler(ButtonClickEvent, value);
      }
    }
    public static readonly RoutedEvent ButtonClickEvent = EventManager.RegisterRoutedEvent(
      "ButtonClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DatagridColumnControl));


    /// <summary>
    /// The incoming sender and args are dropped. Since the new args have no Source, RaiseEvent sets
    /// this control as the source.
    /// </summary>
    void RaiseButtonClickEvent(object sender, RoutedEventArgs e)
    {
      RoutedEventArgs newEventArgs = new RoutedEventArgs(DatagridColumnControl.ButtonClickEvent);
      RaiseEvent(newEventArgs);
    }

  }
}
