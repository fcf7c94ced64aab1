/*
 * Persists the grid's column layout as three semicolon-separated strings on an options page and
 * keeps them in sync with the LayoutOptions singleton. When the user changes the layout, the
 * columns are written to the strings and saved straight away. Loading from storage or from
 * imported XML parses the strings back into columns and raises the settings-updated notification.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using ZalveLia.ObviFen.Workbench.LCDDisplay.UI;

using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace ZalveLia.ObviFen.Workbench.LCDDisplay.Vsx.OptionsPage {
  [ComVisible(true)]
  [Guid("c16591f4-5300-4bda-b298-46fc0d962dd0")]
  [ClassInterface(ClassInterfaceType.AutoDual)]
  [CLSCompliant(false)]
  public class LayoutSettings : DialogPage {
    /// <summary>
    /// Three parallel lists: the i-th entry of each string describes the same column.
    /// </summary>
    string _columnsOrder = "";
    string _columnsWidth = "";
    string _columnVisibility = "";
    public LayoutSettings() {
      LayoutOptions.Instance.UpdatedFromUser += Instance_UpdatedFromUser;
    }


    void Instance_UpdatedFromUser(object sender, EventArgs e) {
      var columns = LayoutOptions.Instance.Columns
                               .Select(c => c.Name)
                               .ToArray();
      // For columns A (width 80, visible) and B (width 120, hidden), the strings become "A;B",
      // "80;120" and "True;False".
      NameArray = string.Join(";", columns);

      columns = LayoutOptions.Instance.Columns
                                      .Select(c => c.Width.ToString())
                                      .ToArray();
      WidthArray = string.Join(";", columns);

      columns = LayoutOptions.Instance.Columns
                                      .Select(c => c.Visible.ToString())
                                      .ToArray();
      VisibilityArray = string.Join(";", columns);

      SaveSettingsToStorage();
    }

    void UpdateLayout() {
      var delimiterChars = new char[] { ';' };
      // RemoveEmptyEntries makes an empty string yield zero entries, which gives an empty column
      // list.
      var names = NameArray.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
      var widths = WidthArray.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
      var visibilities = VisibilityArray.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);

      // The list is cleared first. If the three counts differ, it stays empty, but the
      // notification below still fires. Parse errors throw partway through and leave only the
      // columns added so far.
      LayoutOptions.Instance.Columns.Clear();
      if(names.Length == widths.Length
            && names.Length == visibilities.Length) {
        for(int i = 0; i < names.Length; i++) {
          var ci = new ColumnOptions();
          ci.Name = names[i];
          ci.Width = int.Parse(widths[i]);
          ci.Visible = bool.Parse(visibilities[i]);
          LayoutOptions.Instance.Columns.Add(ci);
        }
      }


      LayoutOptions.Instance.CallUpdatedFromSettings();
    }

    public string NameArray {
      get {
        // Never returns null, so UpdateLayout can call Split without a check.
        return _columnsOrder ?? string.Empty;
      }
      set {
        _columnsOrder = value;
      }
    }
    public string WidthArray {
      get {
        return _columnsWidth ?? string.Empty;
      }
      set {
        _columnsWidth = value;
      }
    }
    public string VisibilityArray {
      get {
        return _columnVisibility ?? string.Empty;
      }
      set {
        _columnVisibility = value;
      }
    }

    /// <summary>
    /// Loads the settings from storage and updates the column layout.
    /// </summary>
    public override void LoadSettingsFromStorage() {
      base.LoadSettingsFromStorage();

      // The base class first fills the three string properties; UpdateLayout then turns them into
      // columns.
      UpdateLayout();
    }

    public override void LoadSettingsFromXml(IVsSettingsReader reader) {
      base.LoadSettingsFromXml(reader);

      // Imported settings go through the same rebuild as settings loaded from storage.
      UpdateLayout();
    }
  }

}
