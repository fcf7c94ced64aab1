/*
 * Shows the device-info values of the default module on one port of a DPI node and keeps them
 * current while the control is visible. A MultiUpdater holds the values for the selected port and
 * raises Update events. The handler matches each changed value by reference to a DeviceInfo member
 * and sets the matching control. Visibility changes set the polling interval: 500 ms while shown,
 * infinite while hidden. Buttons and keys write the ADC signature and user text, upload or
 * download the node, pause trends, export or import node files, and load defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows; 
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Threading;
using LORLEVEX.Model; 
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.DPI.DeviceInfo;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using System.Windows.Input;
using Microsoft.Win32;
using System.Threading.Tasks;

namespace SELDALOR.DeviceManager
{
  public partial class DpiDeviceInfoTest : UserControl
  {
    /// <summary>
    /// The node this control works on, set once by the parameterised constructor; every handler
    /// reads it.
    /// </summary>
    IDpiNode m_dpiNode;
    MultiUpdater m_updater;
    /// <summary>
    /// Null while updates run; while paused it holds the pause object from TrendManager, and
    /// disposing it ends the pause.
    /// </summary>
    IDisposable m_pausedUpdates;

    /// <summary>
    /// The device info of the selected port's default module; it stays null until PortSelect runs.
    /// </summary>
    public IDpiDeviceInfoClass DeviceInfo
    {
      get;
      private set;
    }

    public DpiDeviceInfoTest()
    {
      InitializeComponent();
    }

    public DpiDeviceInfoTest(IDpiNode dpiNode)
      : this()
    {
      m_dpiNode = dpiNode;
      // The keys are port numbers; PortSelect casts the selected key back to byte to index Ports.
      Ports.ItemsSource = m_dpiNode.Ports.Keys;
      m_updater = new MultiUpdater(m_dpiNode);
      m_updater.Update += new EventHandler<UpdaterEventArgs>(m_updater_Update);

      m_updater.CallbackData = CallbackData.AllReturned;
      IsVisibleChanged += new DependencyPropertyChangedEventHandler(DpiDeviceInfoTest_IsVisibleChanged);
      // A control that is not yet in a shown visual tree reports IsVisible false, so this call
      // only sets the updater to an infinite interval.
      DpiDeviceInfoTest_IsVisibleChanged(null, new DependencyPropertyChangedEventArgs());
      Ports.SelectedItem = (byte)0;
    }

    /// <summary>
    /// Rebuilds the updater's item list for the new port, so only that port's values are polled and
    /// matched in m_updater_Update.
    /// </summary>
    private void PortSelect(object sender, SelectionChangedEventArgs e)
    {
      // Without clearing, the previous port's values would stay in the updater.
      m_updater.Items.Clear();
      DeviceInfo = m_dpiNode.Ports[(byte)Ports.SelectedItem].DefaultModule.DeviceInfo;
      m_updater.Items.Add(DeviceInfo.AdcConfigSignature);
      m_updater.Items.Add(DeviceInfo.DateOfManufacture);
      m_updater.Items.Add(DeviceInfo.DeviceDetails);
      m_updater.Items.Add(DeviceInfo.ExtendedSupportBits);
      m_updater.Items.Add(DeviceInfo.LogicStatusRedefinition);
      m_updater.Items.Add(DeviceInfo.NvsCrc);
      m_updater.Items.Add(DeviceInfo.SerialNumber);
      m_updater.Items.Add(DeviceInfo.StatusText);
      m_updater.Items.Add(DeviceInfo.SupportBits);
      m_updater.Items.Add(DeviceInfo.TechSupportText1);
      m_updater.Items.Add(DeviceInfo.TechSupportText2);
      m_updater.Items.Add(DeviceInfo.UserText);
      // Fills the controls straight away from the current values instead of waiting for the first
      // Update event.
      DpiDeviceInfoTest_IsVisibleChanged(null, new DependencyPropertyChangedEventArgs()); 
    }

    /// <summary>
    /// Reads DeviceInfo, so the visible branch needs a port to have been selected.
    /// </summary>
    void DpiDeviceInfoTest_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      if (IsVisible)
      {
        m_updater.UpdateInterval = TimeSpan.FromMilliseconds(500);

        // Shows the database path found from the module's full id parts.
        databaseFileTextBox.Text = DatabasesV2.PathForDatabase(DeviceInfo.Owner.ModuleId.AllIdParts, true);
        adcTextBox.Text = DeviceInfo.AdcConfigSignature.Data.String;
        dateOfManufactureLabel.Content = DeviceInfo.DateOfManufacture.Data.String;
        // The tree view binds to a collection, so the single root node is wrapped in a one-item
        // list.
        detailsTreeView.ItemsSource = new List<Object> { new DevInfoTreeNode(DeviceInfo.DeviceDetails.Data.Value) };
        extendedSupportBitsLabel.Text = DeviceInfo.ExtendedSupportBits.Data.String;
        logicStatusRedefLabel.Content = DeviceInfo.LogicStatusRedefinition.Data.String;
        nvsCrcLabel.Content = DeviceInfo.NvsCrc.Data.String;
        serialNumberLabel.Content = DeviceInfo.SerialNumber.Data.String;
        statusTextLabel.Content = DeviceInfo.StatusText.Data.String;
        supportBitsLabel.Text = DeviceInfo.SupportBits.Data.String;
        techSupport1Label.Content = DeviceInfo.TechSupportText1.Data.String;
        techSupport2Label.Content = DeviceInfo.TechSupportText2.Data.String;
        userTextTextBox.Text = DeviceInfo.UserText.Data.String;
      }
      else
      {
        m_updater.UpdateInterval = System.Threading.Timeout.InfiniteTimeSpan;
      }
    }

    /// <summary>
    /// Each update is tested against every tracked value by reference; an update that matches none
    /// of them is ignored.
    /// </summary>
    void m_updater_Update(object sender, UpdaterEventArgs e)
    {
      foreach (var update in e.CurrentUpdates)
      {
        if (update.ChangingData.RefEquals(DeviceInfo.AdcConfigSignature))
        {
          adcTextBox.Text = update.Data.String;
        }
        else if (update.ChangingData.RefEquals(DeviceInfo.DateOfManufacture))
        {
          dateOfManufactureLabel.Content = update.Data.String;
        }
        else if (update.ChangingData.RefEquals(DeviceInfo.DeviceDetails))
        {
          // Device details are shown as a tree, so the datum is cast to get the structured value
          // rather than its string form.
          detailsTreeView.ItemsSource = new List<Object> { new DevInfoTreeNode(((Datum<DeviceDetailsInfo>)(update.Data)).Value) };
        }
        else if (update.ChangingData.RefEquals(DeviceInfo.ExtendedSupportBits))
        {
          extendedSupportBitsLabel.Text = update.Data.String;
        }
        else if (update.ChangingData.RefEquals(DeviceInfo.LogicStatusRedefinition))
        {
          logicStatusRedefLabel.Content = update.Data.String;
        }
        else if (update.ChangingData.RefEquals(DeviceInfo.NvsCrc))
        {
          nvsCrcLabel.Content = update.Data.String;
        }
        else if (update.ChangingData.RefEquals(DeviceInfo.SerialNumber))
        {
          serialNumberLabel.Content = update.Data.String;
        }
        else if (update.ChangingData.RefEquals(DeviceInfo.StatusText))
        {
          statusTextLabel.Content = update.Data.String;
        }
        else if (update.ChangingData.RefEquals(DeviceInfo.SupportBits))
        {
          supportBitsLabel.Text = update.Data.String;
        }
        else if (update.ChangingData.RefEquals(DeviceInfo.TechSupportText1))
        {
          techSupport1Label.Content = update.Data.String;
        }
        else if (update.ChangingData.RefEquals(DeviceInfo.TechSupportText2))
        {
          techSupport2Label.Content = update.Data.String;
        }
        else if (update.ChangingData.RefEquals(DeviceInfo.UserText))
        {
          userTextTextBox.Text = update.Data.String;
        }
      }
    }

    /// <summary>
    /// Only Return starts a write; other keys reach the text box as usual.
    /// </summary>
    private void adcTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
    {
      if (e.Key == Key.Return)
      {
        WriteAdc();
      }
    }

    /// <summary>
    /// Disables the whole control until the write finishes, so no second write or edit can start
    /// meanwhile. It is re-enabled on success and on failure; a failed result is shown with an OK
    /// button.
    /// </summary>
    private async void WriteAdc()
    {
      IsEnabled = false;
      Result result = await DataExtensions.WriteAsync(DeviceInfo.AdcConfigSignature, adcTextBox.Text);
      if (!result.IsSuccess())
      {
        BasicMessageHelper.ShowMessageBox(new ErrorMessage(result, MessageInputButtonData.GetOk()));
      }
      IsEnabled = true;
    }

    private void userTextTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
    {
      if (e.Key == Key.Return)
      {
        WriteUserText();
      }
    }

    /// <summary>
    /// Same pattern as WriteAdc, applied to the user text value.
    /// </summary>
    private async void WriteUserText()
    {
      IsEnabled = false;
      Result result = await DataExtensions.WriteAsync(DeviceInfo.UserText, userTextTextBox.Text);
      if (!result.IsSuccess())
      {
        BasicMessageHelper.ShowMessageBox(new ErrorMessage(result, MessageInputButtonData.GetOk()));
      }
      IsEnabled = true;
    }

    private async void Upload_Click(object sender, RoutedEventArgs e)
    {
      // The token is disposed when the await completes, so it only lives for this one upload.
      using (var token = new TaskToken())
      {
        // Runs the blocking upload on a thread-pool thread so the UI thread stays responsive.
        await System.Threading.Tasks.Task.Run(() => m_dpiNode.UploadFull(token));
      } 
    }

    private async void Download_Click(object sender, RoutedEventArgs e)
    {
      using (var token = new TaskToken())
      {
        // Writes the node's download data on a thread-pool thread with no download options set.
        await System.Threading.Tasks.Task.Run(() => m_dpiNode.DownloadNode.SynchronousWrite(token, DpiDownloadOptions.None));
      }
    }

    private async void UserInput_InputRequested(object sender, TaskUserInputEventArgs e)
    {
      // Claims the request before the first await, while the event is still being raised.
      e.WillHandleInput();
      // Yielding lets the raiser continue before the modal message box opens; the box is then
      // shown from the continuation.
      await Task.Yield();  
      BasicMessageHelper.ShowMessageBox(e.InputRequest);
    }

    private void PauseUpdates_Click(object sender, RoutedEventArgs e)
    {      
      // A null pause object means updates are running, so this click pauses them and relabels the
      // button.
      if (m_pausedUpdates.IsNull())
        {
          pauseResumeUpdates.Content = "Resume";
          m_pausedUpdates = TrendManager.GetTrendPause(m_dpiNode.Connection);
        }
        else
        {
          pauseResumeUpdates.Content = "Pause";
          // Disposing ends the pause; clearing the field lets the next click pause again.
          m_pausedUpdates.Dispose();
          m_pausedUpdates = null;
        }      
    }

    private void Save_Click(object sender, RoutedEventArgs e)
    {
      var saveFileDialog = new SaveFileDialog();
      var exporter = new IuuxExport();
      saveFileDialog.Filter = string.Format("iuux|{0}", exporter.FileExtensionDescription);
      saveFileDialog.DefaultExt = "iuux";
      if (saveFileDialog.ShowDialog() == true)
      {
        // Exports the node's primary module with node-level compatibility to the chosen file; a
        // failed result is shown as an error.
        var result = exporter.Export(m_dpiNode.PrimaryModule, FileCompatibility.Node, saveFileDialog.FileName);
        if (!result.IsSuccess())
        {
          var msg = new ErrorMessage(result);
          BasicMessageHelper.ShowMessageBox(msg);
        }
      }
    }

    private void Import_Click(object sender, RoutedEventArgs e)
    {
      var openFileDialog = new OpenFileDialog();
      openFileDialog.Filter = FileImportExport.ImportFileFilter;
      openFileDialog.CheckFileExists = true;
      openFileDialog.Multiselect = false;
      if (openFileDialog.ShowDialog() == true)
      {
        // The per-node callback does nothing; only the returned result and data are used.
        var response = FileImportExport.ImportNode(openFileDialog.FileName, (INode n) => { });
        if (!response.Result.IsSuccess())
        {
          var msg = new ErrorMessage(response.Result);
          BasicMessageHelper.ShowMessageBox(msg);
          // On a failed import nothing is pushed to the node.
          return;
        }
        try
        {
          // Copies all record types from the imported data into this node; an exception becomes a
          // Result so it is shown the same way as other errors.
          response.Data.PushToNode(m_dpiNode, RecordTypes.AllData);
        }
        catch (Exception ex)
        {
          var msg = new ErrorMessage(ex.GetAsResult());
          BasicMessageHelper.ShowMessageBox(msg);
        }
      }
    }

    private void ResetToDefault_Click(object sender, RoutedEventArgs e)
    {
      // The write task is not awaited, so the click returns at once and its result is never
      // checked here.
      DeviceInfo.Parameters.NvsCommandWrite.WriteAsync(NVSWriteCommand.LoadDefaults);
    }
  }   
}
