/*
 * Builds a simulator window where the user ticks numbered checkboxes and types binary fault codes,
 * then pushes those values into an OnlineMonitorManager. The constructor fills each panel with
 * numbered checkboxes, or with label and textbox pairs for SMF faults. The numbers in the checkbox
 * text are parsed back as ids when the panels are read. On Refresh the monitor is disabled first,
 * then each panel is read and every value goes to the matching manager setter. Any exception on
 * that path is shown in a message box.
 */
using System;
using System.Windows;
using TORLELIX.SLE.Interfaces;
using TORLELIX.SLE.ViewModel;
using TORLELIX.Utility;
using TORLELIX.Vsx.Globalization;

namespace TORLELIX.SLE.View
{
  /// <summary>
  /// Interaction logic for OnlineMonitorSimulator.xaml
  /// </summary>
  public partial class OnlineMonitorSimulatorWnd
  {
    /// <summary>
    /// Shape of the manager setters that take an id and an on/off state, so one parser can feed any
    /// of them.
    /// </summary>
    private delegate void SetByteAndBool(byte byteValue, bool boolValue);
    private const int ControlMargin = 5;

    private OnlineMonitorManager editorSagMgr_;

    /// <summary>
    /// Adds one checkbox per number from start to end inclusive, shown as two digits (1..16 gives
    /// "01".."16"); that text is the only link from a checkbox back to its id.
    /// </summary>
    private void AddItemsToStackPanel(byte start, byte end, System.Windows.Controls.WrapPanel sp)
    {
      for (var i = start; i <= end; i++)
      {
        var checkBox = new System.Windows.Controls.CheckBox();
        checkBox.Content = string.Format("{0:D2}",i);
        checkBox.Margin = new Thickness(ControlMargin);
        checkBox.ToolTip = "Please check the item that you want to set its state to be ON";
        sp.Children.Add(checkBox);
      }
    }

    /// <summary>
    /// Adds a label and textbox pair per block number; ParseAndSetSMFFaults reads the textboxes by
    /// position, not by label, so the pair order must be kept.
    /// </summary>
    private void AddSMFFaultItem(byte start, byte end, System.Windows.Controls.WrapPanel wp)
    {
      for (byte i = start; i <= end; i++)
      {
        var label = new System.Windows.Controls.Label();
        label.Content = string.Format("{0:D2}", i);
        wp.Children.Add(label);

        var textBox = new System.Windows.Controls.TextBox();
        textBox.Width = 40;
        textBox.Margin = new Thickness(ControlMargin);
        textBox.ToolTip = "Please specify the fault code (in BINARY format, e.g. 101 means Fault bit 0 and 2 are ON) for the SMF block.";
        wp.Children.Add(textBox);
      }
    }

    #region ctor
    public OnlineMonitorSimulatorWnd(SafetyEditorVM editorVm)
    {
      InitializeComponent();
      // Embedded inputs start at 0, function-block panels at 1, and the cross-loop panel holds 12
      // to 17; the ids sent later come from these labels.
      AddItemsToStackPanel(0, 21, EmbededInputStackPanel);
      AddItemsToStackPanel(1, 24, this.SMFStateStackPanel);
      AddItemsToStackPanel(1, 16, LLAStateStackPanel);
      AddItemsToStackPanel(1, 16, LLBStateStackPanel);
      AddItemsToStackPanel(1, 16, SOFStateStackPanel);
      AddItemsToStackPanel(1, 16, ReadyToStartStackPanel);
      AddSMFFaultItem(1, 24, this.SMFFaultWrapPanel);
      AddItemsToStackPanel(1, 16, SOFFaultWrapPanel);
      AddItemsToStackPanel(12, 17, CrossT024WrapPanel);

      // The manager is not built here; EditorSagMgr creates it on first access from this view
      // model.
      EditorVm = editorVm;
    }
    #endregion

    #region methods

    /// <summary>
    /// Sends every box whose state is true or false, so unticked boxes actively set OFF;
    /// indeterminate boxes are skipped. Label "03" becomes block index 2.
    /// </summary>
    private void SetFunctionsState(System.Windows.Controls.WrapPanel sp, SafetyFunctionLane lane)
    {
      foreach (var child in sp.Children)
      {
        var check = child as System.Windows.Controls.CheckBox;
        if (check != null && check.IsChecked != null)
        {
          var content = (string)check.Content;
          byte embeddedId = new byte();
          ConvertUtil.StringToNumber(content, out embeddedId);
          bool state = check.IsChecked.Value;
          //The 'FunBlockId' is 1-based while 'SafetyOutputId' is 0-based, so it needs to be subtracted by 1.
          EditorSagMgr.SetFunctionBlockState(lane, (byte)(embeddedId - (byte)1), state);
        }
      }
    }
    
    private void ParseWrapPnlAndSetState(System.Windows.Controls.WrapPanel wp, SetByteAndBool setByteAndBoolFunc)
    {
      ParseWrapPnlAndSetState(wp, setByteAndBoolFunc, false);
    }
    /// <summary>
    /// With byteValueIsInstanceId the 1-based label is shifted to 0-based ("05" passes 4);
    /// otherwise the label number is passed unchanged.
    /// </summary>
    private void ParseWrapPnlAndSetState(System.Windows.Controls.WrapPanel wp, SetByteAndBool setByteAndBoolFunc, bool byteValueIsInstanceId)
    {
      foreach (var child in wp.Children)
      {
        var check = child as System.Windows.Controls.CheckBox;
        if (check != null && check.IsChecked != null)
        {
          var content = (string)check.Content;
          byte number = new byte();
          ConvertUtil.StringToNumber(content, out number);
          bool state = check.IsChecked.Value;
          if (byteValueIsInstanceId)
          {
            number--;
          }
          setByteAndBoolFunc(number, state);
        }
      }
    }

    /// <summary>
    /// The counter advances for every textbox, empty ones included, so the 24 boxes map to ids
    /// 0..23 by position.
    /// </summary>
    private void ParseAndSetSMFFaults()
    {
      byte funBlockId = 0;
      foreach (var child in SMFFaultWrapPanel.Children)
      {
        var textBox = child as System.Windows.Controls.TextBox;
        if (textBox != null)
        {
          string value = textBox.Text;
          if (!string.IsNullOrWhiteSpace(value))
          {
            // Parsed as base 2, so "101" gives 5; non-binary text or a value above 255 throws, and
            // the Refresh handler reports it.
            Byte faultCode = Convert.ToByte(value, 2);
            EditorSagMgr.SetSMFFunctionBlockFault(funBlockId, faultCode);
          }
          funBlockId++;
        }
      }
    }
    #endregion

    #region properties

    private SafetyEditorVM EditorVm { get; set; }
    /// <summary>
    /// Created on first use and reused afterwards; stays null while EditorVm is null.
    /// </summary>
    private OnlineMonitorManager EditorSagMgr
    {
      get
      {
        if (editorSagMgr_ == null && EditorVm != null)
        {
          editorSagMgr_ = new OnlineMonitorManager(EditorVm);
        }
        return editorSagMgr_;
      }
    }
    #endregion

    #region event handler

    private void RefreshButton_Click(object sender, RoutedEventArgs e)
    {
      try
      {
        //1. Disable current online monitor first.
        EditorSagMgr.DisableOnlineMonitor();

        //2. Parse the Embedded Input, SMF, LLA, LLB, SOF state and set them with the online monitor manager.
        ParseWrapPnlAndSetState(EmbededInputStackPanel, EditorSagMgr.SetEmbeddedTerminalState);   
        SetFunctionsState(SMFStateStackPanel, SafetyFunctionLane.SMF);
        SetFunctionsState(LLAStateStackPanel, SafetyFunctionLane.LLA);
        SetFunctionsState(LLBStateStackPanel, SafetyFunctionLane.LLB);
        SetFunctionsState(SOFStateStackPanel, SafetyFunctionLane.SOF);
        // Ready-to-start and SOF retrigger labels are 1-based and get shifted; embedded inputs and
        // cross-loop entries keep their label numbers.
        ParseWrapPnlAndSetState(ReadyToStartStackPanel, EditorSagMgr.SetReadyToStart, true);
        ParseWrapPnlAndSetState(SOFFaultWrapPanel, EditorSagMgr.SetSOFRetriggerFault, true);

        //3. Parse CrossT024WrapPanel and set them with the online monitor manager.
        ParseWrapPnlAndSetState(CrossT024WrapPanel, EditorSagMgr.SetTestSourceCrossLoopState);

        ParseAndSetSMFFaults();
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, GeneralRes.MessageBoxTitle);
      }
    }

    private void ClearButton_Click(object sender, RoutedEventArgs e)
    {
      EditorSagMgr.DisableOnlineMonitor();
    }
    #endregion
  }
}
