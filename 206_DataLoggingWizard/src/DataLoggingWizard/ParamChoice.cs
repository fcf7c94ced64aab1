/*
 * Lets the user pick which drive parameters to log and how long and how often to sample them, and
 * saves or loads those choices as files. A parameter picked in the selector (by button, activation
 * or drag) goes through GetParamData, which caches a ParamInfo with its bit or enum labels.
 * AddLineToChoice then appends it to the wizard's shared m_AllParametersToRead and fills the grid
 * row at the same index. Removal deletes from both at one index and appends a blank row, so list
 * index and grid row always match. The interval, time and scan boxes are reconciled by
 * UpdateInput, which publishes ReadPeriod and ReadTime to the wizard.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Remoting.Messaging;
using System.Reflection;
using System.Runtime.Serialization.Formatters;
using System.Diagnostics;
using System.Xml;
using System.ComponentModel.Design;
using System.Runtime.Versioning;
using System.IO;
using ZenmeTro;
using RADrvWizardControls;

namespace DataLoggingWizard
{
  /// <Summary>
  /// A wizard page for choosing which parameters to log
  /// </Summary>
  public class ParamChoice : RADrvWizardControls.WizardPage
	{
    #region Private Variables
    /// <summary>
    /// Built from the executing assembly; OnLoad reads the MaxTrends setting from it.
    /// </summary>
    private ConfigFileAccess m_ConfigFile;
    protected DataLogging_Wizard m_Wizard;

    /// <summary>
    /// Held by UpdateListForParamInfo while it edits a section's Parameters, NamesYetToRead and
    /// EnumsYetToRead lists together.
    /// </summary>
    protected object m_AsyncLock = new object(); //lock object for locking while reading online parameters.
    /// <summary>
    /// Also the grid's fixed row count, so it is the capacity that AddLineToChoice and the copy
    /// button check against; OnLoad may replace it from configuration.
    /// </summary>
    private int m_MaxLoggingRows = 6; //Max number of Live data rows allowed.
    /// <summary>
    /// Guards against re-entry: UpdateInput writes corrected text back into the boxes, which raises
    /// TextChanged and would call UpdateInput again.
    /// </summary>
    private bool UpdatingInput;

    //The parameters that will be in the initial update list.
    private Dictionary<ParameterID, ParamInfo> m_AllParameterInfo = new Dictionary<ParameterID, ParamInfo>();

    //The sections and the parameters that will be in them.
    private Dictionary<SectionID, SectionOfParamsToUpdate> m_AllSections = new Dictionary<SectionID, SectionOfParamsToUpdate>();

    /// <summary>
    /// Set on a left press in the grid and cleared on release, on Leave, or once a drag starts;
    /// MouseMove uses it to start a Move drag when the pointer leaves the grid.
    /// </summary>
    private bool m_LeftMouseButtonDown;
    /// <summary>
    /// Tracked from the grid's KeyDown/KeyUp so that MouseDown can tell a Ctrl+left press, which
    /// starts a Copy drag of the selected rows.
    /// </summary>
    private bool m_CtrlKeyDown;
    #endregion

    #region Public Methods

    /// <summary>
    /// The wizard supplies the shared parameter list, ReadPeriod, ReadTime and SetActiveButtons
    /// that every other member of this page uses.
    /// </summary>
    public ParamChoice(DataLogging_Wizard Wizard)
    {
      InitializeComponent();

      m_Wizard = Wizard;
      // Rows are pre-created slots; users cannot add rows, and an entry's list index is its row
      // index.
      m_ChoiceGrid.RowCount = m_MaxLoggingRows;

      m_ConfigFile = new ConfigFileAccess(Assembly.GetExecutingAssembly());

      // The EnabledChanged handlers ignore their arguments, so calling them directly sets the
      // button images to match the starting enabled state.
      CopyToChoiceListButton_EnabledChanged(null, null);
      RemoveFromChoicesButton_EnabledChanged(null, null);
    }

    /// <summary>
    /// Sets up the controls and row count only; m_Wizard is not assigned here.
    /// </summary>
    public ParamChoice()
    {
      InitializeComponent();

      m_ChoiceGrid.RowCount = m_MaxLoggingRows;

      m_ConfigFile = new ConfigFileAccess(Assembly.GetExecutingAssembly());
    }

    #region Overriden protected methods

    protected override void OnLoad(EventArgs e)
    {
      String value;
      int val;

      // A missing setting or a non-integer value keeps the default row count; a parsed value is
      // clamped to 1..100, so "0" gives 1 and "250" gives 100.
      if ((null != m_ConfigFile) && m_ConfigFile.TryGetAppSetting_Setting("MaxTrends", out value) &&
        int.TryParse(value, out val))
      {
        val = Math.Max(1, val);
        val = Math.Min(100, val);
        m_MaxLoggingRows = val;
        // Resizing the grid here changes how many entries AddLineToChoice will accept.
        m_ChoiceGrid.RowCount = m_MaxLoggingRows;
      }

      int primaryPortNumber = 0;
      // A non-zero return is treated as failure, and port 0 is used instead.
      if (0 != this.DeviceAccessObj.GetPortValue(out primaryPortNumber))
        primaryPortNumber = 0;

      parameterSelector1.SelectedParameter = new ParameterID(primaryPortNumber, 1, ParameterType.RealParameter);

      PositionCopyButtons();
      base.OnLoad(e);

      // Typing in the scan count recalculates the spans live, without rewriting the boxes
      // (UpdateInput(false)).
      m_ScanSamplesUpDown.TextChanged += m_Scan_TextChanged;
    }

    protected override void OnResize(EventArgs e)
    {
      base.OnResize(e);
      PositionCopyButtons();
    }

    /// <Summary>
    /// Position the copy buttons so they are centered on the Choice grid.
    /// </Summary>
    private void PositionCopyButtons()
    {
      // Sums the grid's half-height and each Top up the parent chain to get its vertical centre in
      // this page's coordinates; for example, height 200 at Top 40 inside a panel at Top 30 gives
      // y = 100 + 40 + 30 = 170.
      Control control = m_ChoiceGrid;
      if (null == control)
        return;
      int y = control.Height / 2;
      while (((object)control != (object)this) && (null != control))
      {
        y += control.Top;
        control = control.Parent;
      }
      // A null here means the chain ended without reaching this page, so there is no valid
      // reference point.
      if (null == control)
        return;

      //Position the copy buttons.
      CopyToChoiceListButton.Location = new Point(CopyToChoiceListButton.Location.X, y - CopyToChoiceListButton.Height - CopyToChoiceListButton.Margin.Bottom);
      // The copy button sits just above the centre line and the remove button just below, each
      // with its X left unchanged.
      RemoveFromChoicesButton.Location = new Point(RemoveFromChoicesButton.Location.X, y + RemoveFromChoicesButton.Margin.Top);
    }
    #endregion

    #endregion //End Public Methods

    #region Private/Protected Methods

    /// <summary>
    /// Updates the Section of Params to match the new Param Info
    /// </summary>
    /// <param name="currentUpdate">The Section-of-Params to update</param>
    /// <param name="paramInfo">The new Param Info</param>
    /// <param name="listIndex">The current position of the Parameter in the list</param>
    private void UpdateListForParamInfo(SectionOfParamsToUpdate currentUpdate, ParamInfo paramInfo, Int32 listIndex)
    {
      // Re-runs itself on the UI thread through the synchronous Invoke, so the lists are only
      // edited on that thread.
      if (this.InvokeRequired)
      {
        this.Invoke(new UpdateList_del(UpdateListForParamInfo), new object[] { currentUpdate, paramInfo, listIndex });
        return;
      }
      lock (m_AsyncLock)
      {
        // A parameter that no longer exists is dropped from the section and from its pending name
        // and enum reads; listIndex must be its position in Parameters.
        if (!paramInfo.FullInfo.Exists_Valid)
        {
          if (currentUpdate.Parameters.Contains(paramInfo.ParameterID))
          {
            currentUpdate.NamesYetToRead.Remove(paramInfo.ParameterID);
            currentUpdate.EnumsYetToRead.Remove(paramInfo.ParameterID);
            currentUpdate.Parameters.RemoveAt(listIndex);
          }
          return;
        }
        // Only at the highest access level and outside file groups: when the next parameter number
        // skips past Number + 1, the numbers in between are rechecked.
        if (this.DeviceAccessObj.AccessLevelSetToHighest && !currentUpdate.SectionIsFileGroup &&
          (paramInfo.FullInfo.nNextParameterNumber > (paramInfo.ParameterID.Number + 1)))
        {
          //if this is a virtual parameter, then maybe some were added and need to be placed in the list. The safest way
          //is to recheck and replace all of the parameters in the section from this point.
          Trace.WriteLine("Main_2 remove start");
          var sw = Stopwatch.StartNew();
          var maxVal = paramInfo.FullInfo.nNextParameterNumber;
          ParameterID tempparamID;
          var index = listIndex + 1; Int32 count = 0;
          // For example, parameter 10 with next number 14 checks 11, 12 and 13. Each one present
          // is removed at listIndex + 1, because each removal shifts the following entries down
          // one place, so these must sit straight after listIndex.
          for (var VirtualParamNumber = paramInfo.ParameterID.Number + 1; VirtualParamNumber < maxVal; ++VirtualParamNumber)
          {
            tempparamID = new ParameterID(paramInfo.ParameterID.Port, VirtualParamNumber, paramInfo.ParameterID.Type);
            if (currentUpdate.Parameters.Contains(tempparamID))
            {
              ++count;
              currentUpdate.NamesYetToRead.Remove(tempparamID);
              currentUpdate.EnumsYetToRead.Remove(tempparamID);
              currentUpdate.Parameters.RemoveAt(index);
            }
          }
          sw.Stop();
          Trace.WriteLine("Main_2 remove range: " + paramInfo.ParameterID.Number.ToString() + " - " + maxVal.ToString() + " took: " + sw.ElapsedMilliseconds.ToString());
        }
      }
    }


    /// <summary>
    /// Gets the param info for the selected parameter,
    /// either gets from the dictionary or reads from the drive, then inputs in the dictionary
    /// </summary>
    /// <param name="paramID">Selected parameter to read</param>
    /// <returns>The fullinfo structure(by ref) that holds all the info for the selected param</returns>
    private ParamInfo GetParamData(ParameterID paramID)
    {
      // Returns null for a missing or invalid ID; AddLineToChoice treats null as nothing to add.
      if (paramID == null || !paramID.IsValid)
        return null; //can't read this kind of parameter

      using (new WaitCursor())
      {
        // Serializes access to the m_AllParameterInfo cache.
        lock (this)
        {
          ParamInfo paramInfo;
          // Cache hit: the same ParamInfo instance is returned, so every grid entry for one
          // parameter shares it.
          if (m_AllParameterInfo.TryGetValue(paramID, out paramInfo))
            return paramInfo;

          paramInfo = new ParamInfo();
          paramInfo.ParameterID = paramID;

          //Because we can't make structFullParameterInfo nullable, so we'll assume that
          //the parameterSelector is always doing its job.
          structFullParameterInfo info;

          // Full info is taken from the selector's copy first and read from the device only if
          // that fails. A non-zero device result returns null and caches nothing, so a later call
          // tries again.
          if (this.parameterSelector1.TryGetParameterFullInfo(paramID, out info))
          {
            paramInfo.FullInfo = info;
          }
          else //Try to read it outright.
          {
            if (0 != this.DeviceAccessObj.GetNonValueOnlineParameterInfo(paramID, out info))
              return null; //can't read this parameter

            paramInfo.FullInfo = info;
          }

          //Find the number of bits
          bool isEnum = true;
          Int32 numberOfBits = 0;
          // The data type decides how many bits get labels; the _ENUM variants also fetch enum
          // text for each bit.
          switch (paramInfo.FullInfo.descriptorAttributes.nParameterDataType)
          {
            case eRADrvDataType._DATATYPE_BOOL_8_ENUM:
              numberOfBits = 8; break;
            case eRADrvDataType._DATATYPE_BOOL_16_ENUM:
              numberOfBits = 16; break;
            case eRADrvDataType._DATATYPE_BOOL_32_ENUM:
              numberOfBits = 32; break;
            case eRADrvDataType._DATATYPE_BOOL_8:
              numberOfBits = 8; isEnum = false; break;
            case eRADrvDataType._DATATYPE_BOOL_16:
              numberOfBits = 16; isEnum = false; break;
            case eRADrvDataType._DATATYPE_BOOL_32:
              numberOfBits = 32; isEnum = false; break;
            default:
              // Types that are not bit types get an empty label list, which AddLineToChoice turns
              // into a read-only grey cell.
              paramInfo.BitEnumValues = new List<String>();
              m_AllParameterInfo[paramID] = paramInfo;
              return paramInfo;
          }
          var strings = new List<String>();

          String str = "";

          // Index 0 is "All", so bit i's label sits at index i + 1; UpdateBits (IndexOf - 1) and
          // file loading (Bit + 1) rely on this offset.
          strings.Add(My.Resources.ParamChoice2.All);

          for (int i = 0; i < numberOfBits; ++i)
          {
            // Bits that are not legal still add an empty string, which keeps the index offset;
            // AddLineToChoice leaves empty entries out of the combo box.
            if (((RADrvWizardControls.RADrvAPIForm)this.Wizard).IsParameterBitStateLegal(true, (uint)i, paramID))
            {
              //if this is an enumerated parameter
              if (isEnum && (i < paramInfo.FullInfo.nMaxValue))
              {
                //get the enum string
                if (0 != this.DeviceAccessObj.GetEnumText(paramID, i, out str))
                  return null;
              }
              // No enum text, or a bit at or beyond nMaxValue, falls back to the formatted
              // bit-number text; either way the label is then prefixed, e.g. bit 3 with text
              // "Fault" becomes "3: Fault".
              if (string.IsNullOrEmpty(str))
              {
                str = String.Format(My.Resources.ParamChoice2.BitNumber, i.ToString());
              }
              str = i.ToString() + ": " + str;
            }
            strings.Add(str);
            // Reset so the next bit does not inherit this label.
            str = "";
          }
          paramInfo.BitEnumValues = strings;
          m_AllParameterInfo[paramID] = paramInfo;
          return paramInfo;
        }
      }
    }

    /// <Summary>
    /// Resturns false if not able to add due to full grid.
    /// Adds a param to the log section
    /// </Summary>
    /// <param name="paramInfo">Line Params to add to list</param>
    protected bool AddLineToChoice(ParamInfo paramInfo)
    {
      if (paramInfo == null)
        return false;

      // The grid is full when the list has as many entries as the grid has rows.
      if (m_Wizard.m_AllParametersToRead.Count >= m_ChoiceGrid.Rows.Count)
        return false;

      // The new entry goes at the end of the list, and the grid row with the same index is filled,
      // so the two stay aligned.
      int ListIndex = m_Wizard.m_AllParametersToRead.Count;
      m_Wizard.m_AllParametersToRead.Add(new ParameterData());
      m_Wizard.m_AllParametersToRead[ListIndex].ParameterInformation = paramInfo;
      // -2 stays for parameters without bit labels; combo rows change it to -1 below, which pairs
      // with the "All" selection.
      m_Wizard.m_AllParametersToRead[ListIndex].BitToRead = -2;

      m_ChoiceGrid[(int)ChoiceGridCols.port, ListIndex].Value = paramInfo.ParameterID.Port.ToString();
      // The parameter column shows the trimmed name followed by the formatted parameter number.
      m_ChoiceGrid[(int)ChoiceGridCols.param, ListIndex].Value = paramInfo.FullInfo.strName.Trim() + " " + String.Format(My.Resources.ParamChoice2.ParameterAbbr, paramInfo.ParameterID.Number);

      if (paramInfo.BitEnumValues == null || paramInfo.BitEnumValues.Count == 0)
      {
        // The value cell is replaced with a read-only text cell, greyed for both normal and
        // selected states, because there are no bits to choose.
        DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
        m_ChoiceGrid[(int)ChoiceGridCols.value, ListIndex] = cell;
        cell.ReadOnly = true;

        // The style is read from the cell just placed in the grid, then changed and assigned back.
        DataGridViewCellStyle style = m_ChoiceGrid[(int)ChoiceGridCols.value, ListIndex].Style;
        style.BackColor = Color.LightGray;
        style.SelectionBackColor = Color.LightGray;
        cell.Style = style;
      }
      else
      {
        // Bit parameters get a combo box of their labels, which starts on "All".
        DataGridViewComboBoxCell cell = new DataGridViewComboBoxCell();
        m_ChoiceGrid[(int)ChoiceGridCols.value, ListIndex] = cell;
        cell.ReadOnly = false;
        cell.Items.Clear();
        DataGridViewCellStyle style = m_ChoiceGrid[(int)ChoiceGridCols.value, ListIndex].Style;
        style.BackColor = Color.White;
        style.SelectionBackColor = Color.Black;
        cell.Style = style;
        for (Int32 i = 0; i < paramInfo.BitEnumValues.Count; ++i)
        {
          // Skips the placeholders that GetParamData left for bits that are not legal.
          if (!String.IsNullOrEmpty(paramInfo.BitEnumValues[i]))
          {
            ((DataGridViewComboBoxCell)m_ChoiceGrid[(int)ChoiceGridCols.value, ListIndex]).Items.Add(paramInfo.BitEnumValues[i]);
          }
        }
        ((DataGridViewComboBoxCell)m_ChoiceGrid[(int)ChoiceGridCols.value, ListIndex]).Value = My.Resources.ParamChoice2.All;
        m_Wizard.m_AllParametersToRead[ListIndex].BitToRead = -1;
      }
      this.Cursor = Cursors.Default;

      // The wizard's navigation buttons depend on how many entries there are.
      m_Wizard.SetActiveButtons();
      // Re-evaluates the remove button for the current selection; Int32.MaxValue is never below
      // the entry count, so having no selection disables the button.
      if (m_ChoiceGrid.SelectedRows.Count > 0)
        m_ChoiceGrid_RowEnter(null, new DataGridViewCellEventArgs((int)ChoiceGridCols.port, m_ChoiceGrid.SelectedRows[0].Index));
      else
        m_ChoiceGrid_RowEnter(null, new DataGridViewCellEventArgs((int)ChoiceGridCols.port, Int32.MaxValue));
      return true;
    }

    /// <summary>
    /// Removes the entry and its row at the same index, then appends a blank row, so the grid keeps
    /// its fixed size and later entries move up one row.
    /// </summary>
    protected void RemoveLineFromChoice(int index)
    {
      m_Wizard.m_AllParametersToRead.RemoveAt(index);
      m_ChoiceGrid.Rows.RemoveAt(index);
      m_ChoiceGrid.Rows.Add();

      m_Wizard.SetActiveButtons();
      if(m_ChoiceGrid.SelectedRows.Count > 0)
        m_ChoiceGrid_RowEnter(null, new DataGridViewCellEventArgs((int)ChoiceGridCols.port, m_ChoiceGrid.SelectedRows[0].Index));
      else
        m_ChoiceGrid_RowEnter(null, new DataGridViewCellEventArgs((int)ChoiceGridCols.port, Int32.MaxValue));
    }

    /// <summary>
    /// Live edits recalculate the spans without correcting the other boxes.
    /// </summary>
    private void m_Scan_TextChanged(object sender, EventArgs e)
    {
      UpdateInput(false);
    }

    /// <summary>
    /// On validation, UpdateInput(true) may also rewrite the derived box to match.
    /// </summary>
    private void m_Scan_Validating(object sender, CancelEventArgs e)
    {
      UpdateInput();
    }

    /// <summary>
    /// The masked boxes hold HHHMMSS as digits. Reading from the box splits the integer in base
    /// 100: "0013045" gives 13045, so hours = 1, mins = 30 and secs = 45. Writing (FromBox false)
    /// always rewrites the box from value.
    /// </summary>
    private void UpdateValue(MaskedTextBox Box, ref TimeSpan value, bool FromBox)
    {
      bool changed = !FromBox;

      var minutes = 60; //seconds in minutes
      var hours = (Int32)value.TotalHours;
      var mins = value.Minutes;
      var secs = value.Seconds;

      if (FromBox)
      {
        Int32 boxValue;
        // Text that does not parse leaves boxValue at 0, giving a zero span.
        Int32.TryParse(Box.Text, out boxValue);
        minutes = 100; //ms in second
        hours = boxValue / (minutes * minutes);
        mins = (boxValue - (hours * (minutes * minutes))) / minutes;
        secs = boxValue - (hours * (minutes * minutes) + mins * minutes);
      }

      // Minutes or seconds of 60 or more are clamped to 59 and the box is rewritten; for example
      // "0000075" becomes "0000059".
      if (secs >= 60 || mins >= 60)
      {
        secs = Math.Min(59, secs);
        mins = Math.Min(59, mins);
        changed = true;
      }

      if (hours > 999)
      {
        hours = 999;
        changed = true;
      }

      if (changed)
      {
        // Seven digits: three for hours, two for minutes and two for seconds.
        Box.Text = hours.ToString("D3") + mins.ToString("D2") + secs.ToString("D2");
      }

      // The result is built from the clamped parts, so value always matches what the box shows.
      value = new TimeSpan(hours, mins, secs);

    }

    private void UpdateInput()
    { UpdateInput(true); }

    /// <summary>
    /// bAllowChanges is false for keystrokes and true on validation; only true lets the derived box
    /// be rewritten to match the other.
    /// </summary>
    private void UpdateInput(bool bAllowChanges)
    {
      if (UpdatingInput)
        return;
      UpdatingInput = true;
      try
      {
        WizardErrorProvider.SetError(m_ScanSamplesUpDown, "");

        TimeSpan timeSpan = new TimeSpan(0);
        TimeSpan intervalSpan = new TimeSpan(0);

        // -1 until read from the box or computed below.
        Int32 scans = -1;

        // The interval is always read from its box; then, depending on the mode, either the time
        // box or the scan count is the input.
        UpdateValue(m_ScanInterval, ref intervalSpan, true);
        if (m_TimeRadio.Checked)
          UpdateValue(m_ScanTime, ref timeSpan, true);
        else
          UpdateScans(ref scans, true);

        // A zero interval (the box has one-second resolution) publishes the spans and stops early,
        // before any division by the interval and without error checks.
        if (intervalSpan.TotalMilliseconds <= 10)
        {
          m_Wizard.ReadPeriod = intervalSpan;
          m_Wizard.ReadTime = timeSpan;
          m_Wizard.SetActiveButtons();
          UpdatingInput = false;
          return;
        }

        // Whole seconds only: the boxes have no finer resolution.
        Int32 seconds = (Int32)timeSpan.TotalSeconds;
        Int32 interval = (Int32)intervalSpan.TotalSeconds;

        if (m_TimeRadio.Checked)
        {
          // Time mode: for example, 125 s at a 10 s interval gives 12 scans, which are written to
          // the scan box, capped at 65000.
          scans = (Int32)(seconds / interval);
          UpdateScans(ref scans, false);
          if ((bAllowChanges) &&
            ((seconds < (scans * interval)) ||
             (seconds >= (scans * interval))) &&
            (scans != 0))
          {
            // The time is snapped to a whole number of scans: 12 × 10 = 120 s, shown as "0000200".
            // TimeSpan turns seconds over 59 into minutes and hours.
            timeSpan = new TimeSpan(0, 0, scans * interval);
            UpdateValue(m_ScanTime, ref timeSpan, false);
          }
        }
        else
        {
          // Scan mode: time = scans × interval, with a floor of 0 for an empty scan box; for
          // example, 30 scans × 5 s = 150 s, shown as "0000230".
          seconds = Math.Max(scans * interval, 0);
          timeSpan = new TimeSpan(0, 0, seconds);
          UpdateValue(m_ScanTime, ref timeSpan, false);
          if (bAllowChanges)
          {
            // The scan count is re-derived from the computed time when it falls outside the range
            // that time allows.
            if ((scans < (seconds / interval)) || (scans >= ((seconds + 1) * interval)))
            {
              scans = (Int32)(seconds / interval);
              UpdateScans(ref scans, false);
            }
          }
        }

        // Each error is shown on the scan box; both checks run after the error was cleared at the
        // start.
        if (scans > 65000)
          WizardErrorProvider.SetError(m_ScanSamplesUpDown, My.Resources.ParamChoice2.TooManyScans);
        if (scans < 1)
          WizardErrorProvider.SetError(m_ScanSamplesUpDown, My.Resources.ParamChoice2.NoScans);

        // Published even when an error is shown; SetActiveButtons decides what the wizard allows.
        m_Wizard.ReadPeriod = intervalSpan;
        m_Wizard.ReadTime = timeSpan;
        m_Wizard.SetActiveButtons();
      }
      finally
      {
        UpdatingInput = false;
      }
    }

    /// <summary>
    /// Reads from the box when FromBox is true; otherwise writes Scans into it. An empty box gives
    /// 0 and leaves the box untouched.
    /// </summary>
    private void UpdateScans(ref Int32 Scans, bool FromBox)
    {
      bool changed = !FromBox;
      if (FromBox)
      {
        if (String.IsNullOrEmpty(m_ScanSamplesUpDown.Text))
        {
          Scans = 0;
          return;
        }
        Scans = Convert.ToInt32(m_ScanSamplesUpDown.Value);
      }
      // Matches the box's 65000 Maximum set in the designer.
      if (Scans > 65000)
      {
        changed = true;
        Scans = 65000;
      }

      if (changed)
      { m_ScanSamplesUpDown.Value = Scans; }
    }

    /// <summary>
    /// For each combo row, the chosen label's index minus one becomes BitToRead: "All" at index 0
    /// gives -1, and bit 3's label at index 4 gives 3. Text-cell rows keep their existing value.
    /// </summary>
    public void UpdateBits()
    {
      for (int i = 0; i < m_Wizard.m_AllParametersToRead.Count; ++i)
      {
        DataGridViewComboBoxCell cell = m_ChoiceGrid[(int)ChoiceGridCols.value, i] as DataGridViewComboBoxCell;
        if (cell != null)
        {
          m_Wizard.m_AllParametersToRead[i].BitToRead = m_Wizard.m_AllParametersToRead[i].ParameterInformation.BitEnumValues.IndexOf(cell.Value as String) - 1;
        }
      }
    }

    /// <summary>
    /// Both radio buttons share this handler: only the input for the selected mode is editable.
    /// </summary>
    private void m_SizeRadio_CheckedChanged(object sender, EventArgs e)
    {
      if (m_TimeRadio.Checked)
      {
        m_ScanSamplesUpDown.Enabled = false;
        m_ScanTime.Enabled = true;
      }
      else
      {
        m_ScanSamplesUpDown.Enabled = true;
        m_ScanTime.Enabled = false;
      }
    }

    /// <summary>
    /// A ParameterID comes from the selector. A row collection comes from this grid's own
    /// Ctrl-drag, and its entries are appended again as extra entries.
    /// </summary>
    private void m_ChoiceGrid_DragDrop(object sender, DragEventArgs e)
    {
      if (e.Data.GetDataPresent(typeof(ParameterID)))
      {
        var paramID = (ParameterID)e.Data.GetData(typeof(ParameterID));

        AddLineToChoice(GetParamData(paramID));
      }
      else if (e.Data.GetDataPresent(typeof(DataGridViewSelectedRowCollection)))
      {
        DataGridViewSelectedRowCollection row = (DataGridViewSelectedRowCollection)e.Data.GetData(typeof(DataGridViewSelectedRowCollection));
        // Blank rows past the entry count are ignored, and copying stops as soon as the grid is
        // full.
        for (int i = 0; i < row.Count; ++i)
          if(row[i].Index < m_Wizard.m_AllParametersToRead.Count)
            if (!AddLineToChoice(m_Wizard.m_AllParametersToRead[row[i].Index].ParameterInformation))
              break;
      }
    }

    private void m_ChoiceGrid_DragEnter(object sender, DragEventArgs e)
    {
      // A non-empty parameter column in the last row means every slot is used, so no drop is
      // allowed.
      int lastRow = m_ChoiceGrid.RowCount - 1;
			if((m_ChoiceGrid[1, lastRow].Value != null && ((String)m_ChoiceGrid[1, lastRow].Value) != "")) {
        e.Effect = DragDropEffects.None;
      } else if (e.Data.GetDataPresent(typeof(ParameterID))) {
				e.Effect = DragDropEffects.Copy;
			} else if((m_ChoiceGrid[1, lastRow].Value == null || ((String)m_ChoiceGrid[1, lastRow].Value) == "")
        && e.Data.GetDataPresent(typeof(DataGridViewSelectedRowCollection)))
      {
        e.Effect = DragDropEffects.Copy;
      }
      else
      {
        e.Effect = DragDropEffects.None;
      }
    }

    private void parameterSelector1_ListItemDrag(object sender, ItemDragEventArgs e)
    {
			// Carries the selected ParameterID; the grid's DragEnter and DragDrop recognise that
			// type.
			parameterSelector1.DoDragDrop(parameterSelector1.SelectedParameter, DragDropEffects.Copy);
    }

    private void m_ChoiceGrid_MouseDown(object sender, MouseEventArgs e)
    {
      if (e.Button == MouseButtons.Left && m_CtrlKeyDown)
      {
        // Ctrl+left drags the selected rows as a Copy; dropping them back on the grid duplicates
        // them.
        m_ChoiceGrid.DoDragDrop(m_ChoiceGrid.SelectedRows, DragDropEffects.Copy);
      }
      if (e.Button == MouseButtons.Left)
      {
        m_LeftMouseButtonDown = true;
      }
    }

    /// <summary>
    /// Delete or Backspace removes the selected entries, working from the end so that earlier
    /// indices do not shift; selected blank rows are skipped.
    /// </summary>
    private void m_ChoiceGrid_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.ControlKey)
      {
        m_CtrlKeyDown = true;
      }
      else if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
      {
        DataGridViewSelectedRowCollection row = m_ChoiceGrid.SelectedRows;
        for (int i = Math.Min(row.Count-1, m_Wizard.m_AllParametersToRead.Count); i >= 0; --i)
          if(row[i].Index < m_Wizard.m_AllParametersToRead.Count)
            RemoveLineFromChoice(row[i].Index);
      }
    }

    private void m_ChoiceGrid_KeyUp(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.ControlKey)
      {
        m_CtrlKeyDown = false;
      }
    }

    /// <summary>
    /// Clears the drag state and commits the combo choices to BitToRead before focus moves away.
    /// </summary>
    private void m_ChoiceGrid_Leave(object sender, EventArgs e)
    {
      m_LeftMouseButtonDown = false;
      m_CtrlKeyDown = false;
      UpdateBits();
    }

    private void m_ChoiceGrid_MouseUp(object sender, MouseEventArgs e)
    {
      if (e.Button == MouseButtons.Left)
      {
        m_LeftMouseButtonDown = false;
      }
    }

    private void m_ChoiceGrid_MouseMove(object sender, MouseEventArgs e)
    {
      if (m_LeftMouseButtonDown)
        if (e.X < 0 || e.X > m_ChoiceGrid.Width || e.Y < 0 || e.Y > m_ChoiceGrid.Height)
        {
          // Dragging out of the grid starts a Move; the parameter selector accepts it and removes
          // those rows.
          m_ChoiceGrid.DoDragDrop(m_ChoiceGrid.SelectedRows, DragDropEffects.Move);
          m_LeftMouseButtonDown = false;
        }
    }

    /// <summary>
    /// Commits the combo choice to BitToRead as soon as editing ends.
    /// </summary>
    private void m_ChoiceGrid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
    {
      UpdateBits();
    }

    private void CopyToChoiceListButton_Click(object sender, EventArgs e)
    {
      ParameterID paramID = parameterSelector1.SelectedParameter;
      AddLineToChoice(GetParamData(paramID));
    }


    private void RemoveFromChoicesButton_Click(object sender, EventArgs e)
    {
      DataGridViewSelectedRowCollection row = m_ChoiceGrid.SelectedRows;
      for (int i = Math.Min(row.Count - 1, m_Wizard.m_AllParametersToRead.Count); i >= 0; --i )
        if(row[i].Index < m_Wizard.m_AllParametersToRead.Count)
          RemoveLineFromChoice(row[i].Index);
    }

    private void openToolStripMenuItem_Click(object sender, EventArgs e)
    {
      // Any existing interval, time or entry prompts for confirmation, with No as the default.
      if (m_Wizard.ReadTime > new TimeSpan(0) || m_Wizard.ReadPeriod > new TimeSpan(0) ||
        m_Wizard.m_AllParametersToRead.Count > 00)
      {
        if (DialogResult.Yes != MessageBox.Show(this, My.Resources.ParamChoice2.LoseSettings, "", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
          return;
      }
      if (DialogResult.OK != openFileDialog1.ShowDialog(this))
        return;

      bool goodSettings = true;
      try
      {
        this.UseWaitCursor = true;
        SavingData loadData = null;

        using (System.IO.FileStream stream = new System.IO.FileStream(openFileDialog1.FileName, System.IO.FileMode.Open, System.IO.FileAccess.Read))
        {
          // FileInfo.Extension includes the leading dot; LoadSavingData matches it exactly against
          // ".dlw" and ".dlwx".
          string extension= new System.IO.FileInfo(openFileDialog1.FileName).Extension;

          loadData = LoadSavingData(stream, extension);
          stream.Close();
        }

        // A failed or unknown format gives null; throwing here routes it to the general "unable to
        // load" message.
        if (loadData == null) throw new Exception();

        // Always removing index 0 empties the list and leaves the grid with only blank rows.
        while (m_Wizard.m_AllParametersToRead.Count > 0)
        {
          RemoveLineFromChoice(0);
        }

        TimeSpan interval = loadData.SampleInterval;
        UpdateValue(m_ScanInterval, ref interval, false);
        TimeSpan time = loadData.SizeOfCapture;
        // The time radio is checked before the time is written; the scan radio is selected
        // afterwards only if the file used samples.
        m_TimeRadio.Checked = true;
        UpdateValue(m_ScanTime, ref time, false);
        if (loadData.UseSamples)
          m_ScanRadio.Checked = true;
        // Recomputes and publishes the spans from the restored boxes.
        UpdateInput();

        List<ParameterID> failedParameters = new List<ParameterID>();
        int[] ports;
        this.DeviceAccessObj.GetPortsInUse(out ports);
        var portsList= new List<Int32>(ports);

        foreach (SavingInstanceData data in loadData.InstanceData)
        {
          ParameterID paramID = new ParameterID(data.Port, data.Number, data.Type);
          bool test;
          // An entry fails if its port is not in use, the existence query returns non-zero, or the
          // parameter does not exist; failed entries are listed for the user.
          if (!portsList.Contains(data.Port) || 0 != this.DeviceAccessObj.GetDoesParameterExists(paramID, out test) || !test)
            failedParameters.Add(paramID);
          else if (AddLineToChoice(GetParamData(paramID)))
          {
            // The saved bit is restored on the new last entry; in combo rows the matching label
            // (Bit + 1) is selected, while -1 keeps "All". Entries beyond the grid's capacity are
            // not added.
            m_Wizard.m_AllParametersToRead[m_Wizard.m_AllParametersToRead.Count - 1].BitToRead = data.Bit;
            DataGridViewComboBoxCell cell = m_ChoiceGrid[(int)ChoiceGridCols.value, m_Wizard.m_AllParametersToRead.Count - 1] as DataGridViewComboBoxCell;
            if (cell != null && data.Bit >= 0)
            {
              cell.Value = m_Wizard.m_AllParametersToRead[m_Wizard.m_AllParametersToRead.Count - 1].ParameterInformation.BitEnumValues[data.Bit + 1];
            }
          }
        }
        if (failedParameters.Count > 0)
        {
          String str = My.Resources.ParamChoice2.SomeBadData + Environment.NewLine;
          foreach (ParameterID parameterID in failedParameters)
            str += Environment.NewLine + parameterID.ToString();
          MessageBox.Show(this, str, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
      }
      catch (VersionException)
      {
        goodSettings = false;
        MessageBox.Show(this, My.Resources.ParamChoice2.InvalidVersion, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
      catch
      {
        goodSettings = false;
        MessageBox.Show(this, My.Resources.ParamChoice2.UnableToLoad, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
      finally
      {
        this.UseWaitCursor = false;
      }
      if (goodSettings)
        saveFileDialog1.FileName = Path.ChangeExtension(openFileDialog1.FileName, ".dlwx");
    }


    /// <summary>
    /// ".dlw" is read with BinaryFormatter, using MyBinder as its binder. ".dlwx" is read as XML
    /// with no resolver, so external resources are not fetched. Any other extension, or any
    /// exception, returns null.
    /// </summary>
    internal static SavingData LoadSavingData(System.IO.FileStream stream, string extension)
    {
      SavingData savingData = null;
      try
      {
        if (extension == ".dlw")
        {
          BinaryFormatter binaryFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
          binaryFormatter.Binder = new MyBinder();
          savingData = (SavingData)binaryFormatter.Deserialize(stream);
        }
        else if (extension == ".dlwx")
        {
          XmlDocument xmlDoc = new XmlDocument();
          xmlDoc.XmlResolver = null;
          xmlDoc.Load(stream);
          savingData = SavingData.Load(xmlDoc);
        }
      }
      catch
      {
        savingData = null;
      }
      return savingData;
    }

    private void saveToolStripMenuItem_Click(object sender, EventArgs e)
    {
      if (DialogResult.OK != saveFileDialog1.ShowDialog(this))
        return;
      // The file is always saved as .dlwx, whatever extension was typed.
      saveFileDialog1.FileName = Path.ChangeExtension(saveFileDialog1.FileName, ".dlwx");
      try
      {
        var fi = new FileInfo(saveFileDialog1.FileName);
        // An existing read-only file is refused before anything is written.
        if (fi.Exists && ((fi.Attributes & FileAttributes.ReadOnly) != 0))
        {
          MessageBox.Show(this, My.Resources.ParamChoice2.FileIsReadonly, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
          return;
        }

        List<SavingInstanceData> instanceData = new List<SavingInstanceData>();
        foreach (ParameterData data in m_Wizard.m_AllParametersToRead)
        {
          // Each entry is stored as type, port, number and BitToRead, the same fields the load
          // path rebuilds from.
          instanceData.Add(new SavingInstanceData(data.ParameterInformation.ParameterID.Type, data.ParameterInformation.ParameterID.Port, data.ParameterInformation.ParameterID.Number, data.BitToRead));
        }

        // The last argument records whether scan-count mode is selected, which load reads back as
        // UseSamples.
        SavingData savingData = new SavingData(instanceData, m_Wizard.ReadPeriod, m_Wizard.ReadTime, m_ScanRadio.Checked);

        using(System.IO.FileStream stream = new System.IO.FileStream(saveFileDialog1.FileName, System.IO.FileMode.Create, System.IO.FileAccess.Write))
        {
          XmlWriterSettings settings = new XmlWriterSettings();
          settings.Indent = true;
          settings.NewLineOnAttributes = true;
          XmlWriter writer = XmlWriter.Create(stream, settings);
          writer.WriteStartDocument();
          savingData.Save(writer);
          writer.Flush();
          stream.Close();
        }
      }
      catch (UnauthorizedAccessException ex)
      {
        MessageBox.Show(this, ex.Message, My.Resources.ParamChoice2.UnableToSave, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
      catch
      {
        // On any other failure, a partly written file is deleted; errors from the delete are
        // ignored.
        FileInfo file = new FileInfo(saveFileDialog1.FileName);
        if(file.Exists)
        {
          try
          {
            file.Delete();
          }
          catch
          {}
        }
        MessageBox.Show(this, My.Resources.ParamChoice2.UnableToSave, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }

    /// <summary>
    /// Activating an item in the selector adds it, just like the copy button.
    /// </summary>
    private void parameterSelector1_ListItemActivate(object sender, EventArgs e)
    {
			ParameterID paramID = parameterSelector1.SelectedParameter;
			AddLineToChoice(GetParamData(paramID));
    }

		/// <summary>
		/// The selector accepts only grid rows, and only as a Move, which means removal.
		/// </summary>
		private void parameterSelector1_DragEnter(object sender, DragEventArgs e)
		{
			if(e.Data.GetDataPresent(typeof(DataGridViewSelectedRowCollection))) {
				e.Effect = DragDropEffects.Move;
			} else {
				e.Effect = DragDropEffects.None;
			}
		}

		private void parameterSelector1_DragDrop(object sender, DragEventArgs e)
		{
			if(e.Data.GetDataPresent(typeof(DataGridViewSelectedRowCollection))) {
        DataGridViewSelectedRowCollection row = (DataGridViewSelectedRowCollection)e.Data.GetData(typeof(DataGridViewSelectedRowCollection));
        // Removes from the last selected row to the first so that earlier indices stay valid.
        for (int i = row.Count - 1; i >= 0; --i)
          if (row[i].Index < m_Wizard.m_AllParametersToRead.Count)
            RemoveLineFromChoice(row[i].Index);
      }
		}

    public override void OnPageShow()
    {
      base.OnPageShow();
      // portNumber comes from the base page; parameter 1 of that port is the default selection.
      if (parameterSelector1.SelectedParameter == null)
        parameterSelector1.SelectedParameter = new ParameterID(portNumber, 1, ParameterType.RealParameter);
      else
        parameterSelector1.SelectedParameter = parameterSelector1.SelectedParameter; //This forces a recheck for drag coloring.
    }

    private void parameterSelector1_SelectedParameterChanged(object sender, EventArgs e)
    {
      // The copy button is disabled when there is no valid selection or the grid is full; this is
      // only re-evaluated when the selection changes.
      if (parameterSelector1.SelectedParameter == null || !parameterSelector1.SelectedParameter.IsValid || m_Wizard.m_AllParametersToRead.Count >= m_ChoiceGrid.Rows.Count)
        CopyToChoiceListButton.Enabled = false;
      else
        CopyToChoiceListButton.Enabled = true;
    }

    private void m_ChoiceGrid_RowEnter(object sender, DataGridViewCellEventArgs e)
    {
      // The remove button is enabled only when the entered row holds an entry.
      if (m_Wizard.m_AllParametersToRead.Count > e.RowIndex)
        RemoveFromChoicesButton.Enabled = true;
      else
        RemoveFromChoicesButton.Enabled = false;
    }

    private void CopyToChoiceListButton_EnabledChanged(object sender, EventArgs e)
    {
      if (CopyToChoiceListButton.Enabled)
        CopyToChoiceListButton.Image = My.Resources.ParamChoice.CopyToChoiceListButton_Image;
      else
      {
        // The grey image is drawn once from the resource image against the button's back colour,
        // then reused.
        if (null == m_CopyToImage_disabled)
        {
          m_CopyToImage_disabled = new Bitmap(CopyToChoiceListButton.Image.Width, CopyToChoiceListButton.Image.Height);
          using (Graphics g = Graphics.FromImage(m_CopyToImage_disabled))
            ControlPaint.DrawImageDisabled(g, My.Resources.ParamChoice.CopyToChoiceListButton_Image, 0, 0, CopyToChoiceListButton.BackColor);
        }
        CopyToChoiceListButton.Image = m_CopyToImage_disabled;
      }
    }

    /// <summary>
    /// Cache for the disabled copy image; null until the button is first disabled.
    /// </summary>
    private Bitmap m_CopyToImage_disabled;

    private void RemoveFromChoicesButton_EnabledChanged(object sender, EventArgs e)
    {
      if (RemoveFromChoicesButton.Enabled)
        RemoveFromChoicesButton.Image = My.Resources.ParamChoice.RemoveFromChoicesButton_Image;
      else
      {
        if (null == m_RemoveFromImage_disabled)
        {
          // Same lazy grey image as the copy button, sized to the button's current image.
          m_RemoveFromImage_disabled = new Bitmap(RemoveFromChoicesButton.Image.Width, RemoveFromChoicesButton.Image.Height);
          using (Graphics g = Graphics.FromImage(m_RemoveFromImage_disabled))
            ControlPaint.DrawImageDisabled(g, My.Resources.ParamChoice.RemoveFromChoicesButton_Image, 0, 0, RemoveFromChoicesButton.BackColor);
        }
        RemoveFromChoicesButton.Image = m_RemoveFromImage_disabled;
      }
    }
    private Bitmap m_RemoveFromImage_disabled;

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Designer code
    /// <summary>
    /// Holds designer-created components that Dispose releases.
    /// </summary>
    private IContainer components;

    /// <summary>
    /// Grid settings that this page relies on: users cannot add or delete rows, only one row can be
    /// selected, the whole row is selected, and combo cells open on enter.
    /// </summary>
    private void InitializeComponent()
		{
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ParamChoice));
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.m_ScanRadio = new System.Windows.Forms.RadioButton();
      this.m_TimeRadio = new System.Windows.Forms.RadioButton();
      this.label9 = new System.Windows.Forms.Label();
      this.m_ScanTime = new System.Windows.Forms.MaskedTextBox();
      this.label12 = new System.Windows.Forms.Label();
      this.label3 = new System.Windows.Forms.Label();
      this.m_ScanInterval = new System.Windows.Forms.MaskedTextBox();
      this.label11 = new System.Windows.Forms.Label();
      this.label5 = new System.Windows.Forms.Label();
      this.m_ChoiceGrid = new System.Windows.Forms.DataGridView();
      this.Port = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Parameter = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.BitNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.CopyToChoiceListButton = new System.Windows.Forms.Button();
      this.RemoveFromChoicesButton = new System.Windows.Forms.Button();
      this.onlineStatus1 = new RADrvWizardControls.OnlineStatus();
      this.menuStrip1 = new System.Windows.Forms.MenuStrip();
      this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
      this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
      this.m_ScanSamplesUpDown = new System.Windows.Forms.NumericUpDown();
      this.parameterSelector1 = new RADrvWizardControls.ParameterSelector();
      ((System.ComponentModel.ISupportInitialize)(this.m_ChoiceGrid)).BeginInit();
      this.menuStrip1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.m_ScanSamplesUpDown)).BeginInit();
      this.SuspendLayout();
      // 
      // groupBox1
      // 
      resources.ApplyResources(this.groupBox1, "groupBox1");
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.TabStop = false;
      // 
      // m_ScanRadio
      // 
      resources.ApplyResources(this.m_ScanRadio, "m_ScanRadio");
      this.m_ScanRadio.Name = "m_ScanRadio";
      this.m_ScanRadio.UseVisualStyleBackColor = true;
      this.m_ScanRadio.CheckedChanged += new System.EventHandler(this.m_SizeRadio_CheckedChanged);
      // 
      // m_TimeRadio
      // 
      resources.ApplyResources(this.m_TimeRadio, "m_TimeRadio");
      this.m_TimeRadio.Checked = true;
      this.m_TimeRadio.Name = "m_TimeRadio";
      this.m_TimeRadio.TabStop = true;
      this.m_TimeRadio.UseVisualStyleBackColor = true;
      this.m_TimeRadio.CheckedChanged += new System.EventHandler(this.m_SizeRadio_CheckedChanged);
      // 
      // label9
      // 
      resources.ApplyResources(this.label9, "label9");
      this.label9.Name = "label9";
      // 
      // m_ScanTime
      // 
      this.m_ScanTime.AllowPromptAsInput = false;
      this.m_ScanTime.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Overwrite;
      resources.ApplyResources(this.m_ScanTime, "m_ScanTime");
      this.m_ScanTime.Name = "m_ScanTime";
      this.m_ScanTime.TextMaskFormat = System.Windows.Forms.MaskFormat.IncludePrompt;
      this.m_ScanTime.TextChanged += new System.EventHandler(this.m_Scan_TextChanged);
      this.m_ScanTime.Validating += new System.ComponentModel.CancelEventHandler(this.m_Scan_Validating);
      // 
      // label12
      // 
      resources.ApplyResources(this.label12, "label12");
      this.label12.Name = "label12";
      // 
      // label3
      // 
      resources.ApplyResources(this.label3, "label3");
      this.label3.Name = "label3";
      // 
      // m_ScanInterval
      // 
      this.m_ScanInterval.AllowPromptAsInput = false;
      this.m_ScanInterval.InsertKeyMode = System.Windows.Forms.InsertKeyMode.Overwrite;
      resources.ApplyResources(this.m_ScanInterval, "m_ScanInterval");
      this.m_ScanInterval.Name = "m_ScanInterval";
      this.m_ScanInterval.TextMaskFormat = System.Windows.Forms.MaskFormat.IncludePrompt;
      this.m_ScanInterval.ValidatingType = typeof(System.DateTime);
      this.m_ScanInterval.TextChanged += new System.EventHandler(this.m_Scan_TextChanged);
      // 
      // label11
      // 
      resources.ApplyResources(this.label11, "label11");
      this.label11.Name = "label11";
      // 
      // label5
      // 
      resources.ApplyResources(this.label5, "label5");
      this.label5.Name = "label5";
      // 
      // m_ChoiceGrid
      // 
      this.m_ChoiceGrid.AllowDrop = true;
      this.m_ChoiceGrid.AllowUserToAddRows = false;
      this.m_ChoiceGrid.AllowUserToDeleteRows = false;
      this.m_ChoiceGrid.AllowUserToResizeRows = false;
      resources.ApplyResources(this.m_ChoiceGrid, "m_ChoiceGrid");
      this.m_ChoiceGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.m_ChoiceGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Port,
            this.Parameter,
            this.BitNumber});
      this.m_ChoiceGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
      this.m_ChoiceGrid.MultiSelect = false;
      this.m_ChoiceGrid.Name = "m_ChoiceGrid";
      this.m_ChoiceGrid.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
      this.m_ChoiceGrid.RowHeadersVisible = false;
      this.m_ChoiceGrid.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToDisplayedHeaders;
      this.m_ChoiceGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
      this.m_ChoiceGrid.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.m_ChoiceGrid_CellEndEdit);
      this.m_ChoiceGrid.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.m_ChoiceGrid_RowEnter);
      this.m_ChoiceGrid.DragDrop += new System.Windows.Forms.DragEventHandler(this.m_ChoiceGrid_DragDrop);
      this.m_ChoiceGrid.DragEnter += new System.Windows.Forms.DragEventHandler(this.m_ChoiceGrid_DragEnter);
      this.m_ChoiceGrid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_ChoiceGrid_KeyDown);
      this.m_ChoiceGrid.KeyUp += new System.Windows.Forms.KeyEventHandler(this.m_ChoiceGrid_KeyUp);
      this.m_ChoiceGrid.Leave += new System.EventHandler(this.m_ChoiceGrid_Leave);
      this.m_ChoiceGrid.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_ChoiceGrid_MouseDown);
      this.m_ChoiceGrid.MouseMove += new System.Windows.Forms.MouseEventHandler(this.m_ChoiceGrid_MouseMove);
      this.m_ChoiceGrid.MouseUp += new System.Windows.Forms.MouseEventHandler(this.m_ChoiceGrid_MouseUp);
      // 
      // Port
      // 
      resources.ApplyResources(this.Port, "Port");
      this.Port.Name = "Port";
      this.Port.ReadOnly = true;
      // 
      // Parameter
      // 
      resources.ApplyResources(this.Parameter, "Parameter");
      this.Parameter.Name = "Parameter";
      this.Parameter.ReadOnly = true;
      this.Parameter.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      // 
      // BitNumber
      // 
      resources.ApplyResources(this.BitNumber, "BitNumber");
      this.BitNumber.Name = "BitNumber";
      this.BitNumber.ReadOnly = true;
      this.BitNumber.Resizable = System.Windows.Forms.DataGridViewTriState.True;
      this.BitNumber.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      // 
      // CopyToChoiceListButton
      // 
      resources.ApplyResources(this.CopyToChoiceListButton, "CopyToChoiceListButton");
      this.CopyToChoiceListButton.Name = "CopyToChoiceListButton";
      this.CopyToChoiceListButton.UseVisualStyleBackColor = true;
      this.CopyToChoiceListButton.EnabledChanged += new System.EventHandler(this.CopyToChoiceListButton_EnabledChanged);
      this.CopyToChoiceListButton.Click += new System.EventHandler(this.CopyToChoiceListButton_Click);
      // 
      // RemoveFromChoicesButton
      // 
      resources.ApplyResources(this.RemoveFromChoicesButton, "RemoveFromChoicesButton");
      this.RemoveFromChoicesButton.Name = "RemoveFromChoicesButton";
      this.RemoveFromChoicesButton.UseVisualStyleBackColor = true;
      this.RemoveFromChoicesButton.EnabledChanged += new System.EventHandler(this.RemoveFromChoicesButton_EnabledChanged);
      this.RemoveFromChoicesButton.Click += new System.EventHandler(this.RemoveFromChoicesButton_Click);
      // 
      // onlineStatus1
      // 
      resources.ApplyResources(this.onlineStatus1, "onlineStatus1");
      this.onlineStatus1.Name = "onlineStatus1";
      // 
      // menuStrip1
      // 
      this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem});
      resources.ApplyResources(this.menuStrip1, "menuStrip1");
      this.menuStrip1.Name = "menuStrip1";
      this.menuStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
      // 
      // fileToolStripMenuItem
      // 
      this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.saveToolStripMenuItem});
      this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
      resources.ApplyResources(this.fileToolStripMenuItem, "fileToolStripMenuItem");
      // 
      // openToolStripMenuItem
      // 
      this.openToolStripMenuItem.Name = "openToolStripMenuItem";
      resources.ApplyResources(this.openToolStripMenuItem, "openToolStripMenuItem");
      this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
      // 
      // saveToolStripMenuItem
      // 
      this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
      resources.ApplyResources(this.saveToolStripMenuItem, "saveToolStripMenuItem");
      this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
      // 
      // openFileDialog1
      // 
      this.openFileDialog1.DefaultExt = "dlwx";
      resources.ApplyResources(this.openFileDialog1, "openFileDialog1");
      // 
      // saveFileDialog1
      // 
      this.saveFileDialog1.DefaultExt = "dlwx";
      this.saveFileDialog1.FileName = "Untitled.dlwx";
      resources.ApplyResources(this.saveFileDialog1, "saveFileDialog1");
      // 
      // m_ScanSamplesUpDown
      // 
      resources.ApplyResources(this.m_ScanSamplesUpDown, "m_ScanSamplesUpDown");
      this.m_ScanSamplesUpDown.Maximum = new decimal(new int[] {
            65000,
            0,
            0,
            0});
      this.m_ScanSamplesUpDown.Name = "m_ScanSamplesUpDown";
      this.m_ScanSamplesUpDown.Validating += new System.ComponentModel.CancelEventHandler(this.m_Scan_Validating);
      // 
      // parameterSelector1
      // 
      this.parameterSelector1.AllowDrop = true;
      resources.ApplyResources(this.parameterSelector1, "parameterSelector1");
      this.parameterSelector1.Name = "parameterSelector1";
      this.parameterSelector1.OnlyVirtuals = false;
			this.parameterSelector1.SelectedParameterChanged += new EventHandler<EventArgs>(this.parameterSelector1_SelectedParameterChanged);
			this.parameterSelector1.ListItemDrag += new EventHandler<ItemDragEventArgs>(this.parameterSelector1_ListItemDrag);
			this.parameterSelector1.ListItemActivate += new EventHandler<EventArgs>(this.parameterSelector1_ListItemActivate);
			this.parameterSelector1.DragDrop += new DragEventHandler(this.parameterSelector1_DragDrop);
			this.parameterSelector1.DragEnter += new DragEventHandler(this.parameterSelector1_DragEnter);
			// 
			// ParamChoice
			// 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.parameterSelector1);
      this.Controls.Add(this.m_ScanSamplesUpDown);
      this.Controls.Add(this.onlineStatus1);
      this.Controls.Add(this.RemoveFromChoicesButton);
      this.Controls.Add(this.CopyToChoiceListButton);
      this.Controls.Add(this.m_ChoiceGrid);
      this.Controls.Add(this.m_ScanRadio);
      this.Controls.Add(this.m_TimeRadio);
      this.Controls.Add(this.label9);
      this.Controls.Add(this.m_ScanTime);
      this.Controls.Add(this.groupBox1);
      this.Controls.Add(this.label12);
      this.Controls.Add(this.label5);
      this.Controls.Add(this.label3);
      this.Controls.Add(this.m_ScanInterval);
      this.Controls.Add(this.label11);
      this.Controls.Add(this.menuStrip1);
      this.Name = "ParamChoice";
      ((System.ComponentModel.ISupportInitialize)(this.m_ChoiceGrid)).EndInit();
      this.menuStrip1.ResumeLayout(false);
      this.menuStrip1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.m_ScanSamplesUpDown)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.RadioButton m_ScanRadio;
    private System.Windows.Forms.RadioButton m_TimeRadio;
    private System.Windows.Forms.Label label9;
    private System.Windows.Forms.MaskedTextBox m_ScanTime;
    private System.Windows.Forms.Label label12;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.MaskedTextBox m_ScanInterval;
    private System.Windows.Forms.Label label11;
    private System.Windows.Forms.Label label5;
    /// <summary>
    /// Protected so that derived pages can reach the grid that AddLineToChoice fills.
    /// </summary>
    protected System.Windows.Forms.DataGridView m_ChoiceGrid;
    private System.Windows.Forms.Button CopyToChoiceListButton;
    private System.Windows.Forms.Button RemoveFromChoicesButton;
    private RADrvWizardControls.OnlineStatus onlineStatus1;
    private System.Windows.Forms.MenuStrip menuStrip1;
    private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
    private System.Windows.Forms.OpenFileDialog openFileDialog1;
    private System.Windows.Forms.SaveFileDialog saveFileDialog1;
    private System.Windows.Forms.NumericUpDown m_ScanSamplesUpDown;
    private RADrvWizardControls.ParameterSelector parameterSelector1;
    private System.Windows.Forms.DataGridViewTextBoxColumn Port;
    private System.Windows.Forms.DataGridViewTextBoxColumn Parameter;
    private System.Windows.Forms.DataGridViewTextBoxColumn BitNumber;
		/// <summary>
		/// Column indices in the order Port, Parameter and BitNumber were added to the grid;
		/// "value" is the bit or enum column.
		/// </summary>
		private enum ChoiceGridCols
		{
			port = 0,
			param,
			value,
		}
    #endregion
    #endregion //End Private/Protected methods

    #region Private Class
    /// <summary>
    /// Signature used by UpdateListForParamInfo to marshal itself onto the UI thread.
    /// </summary>
    private delegate void UpdateList_del(SectionOfParamsToUpdate currentUpdate, ParamInfo paramInfo, Int32 listIndex);
    #endregion
  }
}
