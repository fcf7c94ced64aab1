/*
 * Runs color selection for ColorEditor: PopupColorPicker shows ColorPickerDialog and, when
 * IsMoreButton is set, the standard Windows color dialog, storing the result in PickedColor. The
 * constructor records the application series from a global service, which NeedValidColor turns
 * into ColorPalette's validity switch. The standard dialog's custom colors persist as JSON in the
 * user-settings registry, and its starting color is shared by all instances.
 */
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json;
using JALROTIX.PVcGlobalDataService.Interfaces;
using Microsoft.VisualStudio.Shell;

namespace JALROTIX.PVcCommonLibrary.Designtime
{
	/// <summary> special Color picker
	/// </summary>
	public class ColorPicker
	{
	    private const string CustomizedColorsRegistryKey = "CustomizedColors";

		public Color PickedColor { get; private set; }

		public uint PickedColorUnit
		{
			get
			{
				return ColorPalette.TranslateColor(this.PickedColor);
			}
		}

		public ColorPicker()
		{
			// If the service is missing the field keeps its default 0, and a failing call also
			// leaves 0; both mean colors must be validated.
			try
			{
				var gVarSpVcGlobalDataService = Package.GetGlobalService(typeof(SPVcGlobalDataService)) as IPVcGlobalDataService;
				gVarSpVcGlobalDataService?.GetCurrentApplicationSeries(ref _currentAppSeries);
			}
			catch (System.Exception)
			{
				_currentAppSeries = 0;
			}
		}

		public bool PopupColorPicker(Color color)
		{
			var colorPickerDialog = new ColorPickerDialog(color);
			if(colorPickerDialog.ShowDialog() == DialogResult.OK)
			{
				if (colorPickerDialog.IsMoreButton)
				{
					if (ColorPicker.PopupSystemColorPicker(out var system_selectedColor, colorPickerDialog))
					{
						colorPickerDialog.SelectedValue = system_selectedColor;
						ColorSwatch.AddRecentColor(colorPickerDialog.SelectedValue);
						PickedColor = colorPickerDialog.SelectedValue;
					}
					else
					{
						colorPickerDialog.SelectedValue = color;
						PickedColor = colorPickerDialog.SelectedValue;
					}
				}
				else
				{
					ColorSwatch.AddRecentColor(colorPickerDialog.SelectedValue);
					PickedColor = colorPickerDialog.SelectedValue;
				}
				colorPickerDialog.Dispose();
				return true;
			}
			colorPickerDialog.Dispose();
			return false;
		}
		/// <summary>
		/// system color selecter
		/// </summary>
		public static bool PopupSystemColorPicker(out Color pickedColor, Form parent = null)
		{
			pickedColor = default ;
			// Sets the calling thread's UI language to the current UI culture's LCID so the
			// dialog's text follows it.
			SetThreadUILanguage((ushort)Thread.CurrentThread.CurrentUICulture.LCID);
			var colorDlg = new ColorDialog ();
			// Custom colors are read before showing and written back only after OK, so a cancelled
			// dialog leaves the stored list unchanged.
			using (var stuRegistryKey = Microsoft.VisualStudio.Shell.VSRegistry.RegistryRoot(Microsoft.VisualStudio.Shell.Interop.__VsLocalRegistryType.RegType_UserSettings, false))
			{
				var txt = (string)stuRegistryKey.GetValue(CustomizedColorsRegistryKey, string.Empty, Microsoft.Win32.RegistryValueOptions.None);
				colorDlg.CustomColors = JsonConvert.DeserializeObject<int[]>(txt);
			}

			// _lastPickedColor is static, so the dialog opens on the color last confirmed through
			// any instance.
			colorDlg.Color = _lastPickedColor;
			if (parent != null)
			{
				if (colorDlg.ShowDialog(parent) != DialogResult.OK)
					return false;
			}
			else
			{
				if (colorDlg.ShowDialog() != DialogResult.OK)
					return false;
			}
			_lastPickedColor = colorDlg.Color;
			using (var stuRegistryKey = Microsoft.VisualStudio.Shell.VSRegistry.RegistryRoot(Microsoft.VisualStudio.Shell.Interop.__VsLocalRegistryType.RegType_UserSettings, true))
			{
				var colorsTxt = JsonConvert.SerializeObject(colorDlg.CustomColors, Formatting.Indented);
				stuRegistryKey.SetValue(CustomizedColorsRegistryKey, colorsTxt);
			}
			pickedColor = colorDlg.Color;
			return true;
		}
		internal bool NeedValidColor()
		{
			return _currentAppSeries == 0;
		}
		#region private data
		[System.Runtime.InteropServices.DllImport("Kernel32.dll", EntryPoint = "SetThreadUILanguage", CharSet = CharSet.Auto)]
		private static extern ushort SetThreadUILanguage(ushort langId);

		private readonly int _currentAppSeries;
		private static Color _lastPickedColor;
		#endregion
	}
}
