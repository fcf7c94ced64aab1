/*
 * A WPF control that lists the ports of a DPI node and shows the password items of the selected
 * port's default module in a grid. Choosing a port swaps in that module's password data and, when
 * supported, starts an updater whose Update events rebuild the grid. The commit button writes the
 * typed value to the item at a 1-based instance number, then reloads the grid.
 */
#pragma warning disable 0105
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Diagnostics.CodeAnalysis;
using LORLEVEX.Utilities;
using System.Globalization;
using Aut = LORLEVEX.Model.Core;
using DA = LORLEVEX.Model.DPI.Password;
using DN = LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities.WPF;

namespace SELDALOR.DeviceManager
{
	/// <summary>
	/// Interaction logic for DpiPasswordTest.xaml
	/// </summary>
	public partial class DpiPasswordTest : UserControl
	{
		private DN.IDpiNode m_dpiNode = null;
		private DA.IDpiPasswordClass m_moduleData = null;
		private PasswordContext m_currentItem = null;
		private Aut.MultiUpdater m_updater = null;

		public DpiPasswordTest()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Only this constructor sets the node and hooks visibility, so the port list is filled
		/// each time the control becomes visible.
		/// </summary>
		public DpiPasswordTest(DN.IDpiNode dpiNode)
			: this()
		{
			m_dpiNode = dpiNode;
			this.IsVisibleChanged += DpiPasswordTest_IsVisibleChanged;
		}

		private void DpiPasswordTest_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			if (this.IsVisible)
			{
			    Ports.ItemsSource = m_dpiNode.Ports.Keys;

				Ports.Items.Refresh();
			}
		}

		private void PortSelect(object sender, SelectionChangedEventArgs e)
		{
		    // The selected key's text is parsed back to a number and narrowed to Byte to index
		    // Ports; for example "3" selects port 3.
		    var port = m_dpiNode.Ports[(Byte)short.Parse(Ports.SelectedItem.ToString(), CultureInfo.CurrentCulture)];

			m_moduleData = port.DefaultModule.Password;

			if (m_moduleData.IsNotNull() && m_moduleData.IsSupported)
            {
			    NotSupported.Visibility = Visibility.Collapsed;
				DataDisplay.Visibility = Visibility.Visible;
				// The updater watches every password item's value; its Update event calls
				// ReloadData.
				SetupUpdater();
			}
			else
			{
				NotSupported.Visibility = Visibility.Visible;
				DataDisplay.Visibility = Visibility.Collapsed;
			}

			// Runs in both branches; ReloadData returns early when the module has no password
			// data.
			ReloadData();
		}

		private void SetupUpdater()
		{
			m_updater = new LORLEVEX.Model.Core.MultiUpdater(m_dpiNode);
			m_updater.Update += this.Updater_Update;
			m_updater.CallbackData = LORLEVEX.Model.Core.CallbackData.AllReturned;
			m_updater.Items.AddRange(m_moduleData.Items.Select(x => x.Value));
		}

		private void Updater_Update(object sender, UpdaterEventArgs e)
		{
			ReloadData();
		}

		private void ReloadData()
		{
		    if (m_moduleData.IsNull()) { return; }

			// Rebuilds the whole grid from a fresh snapshot of the items.
			Passwords.ItemsSource = CreateDataContext(m_moduleData.Items);
		}

		private System.Collections.IEnumerable CreateDataContext(IReadOnlyList<DA.IDpiPasswordItem> readOnlyCollection)
		{
			var result = new List<PasswordContext>();

            foreach (var item in readOnlyCollection)
			{
				result.Add(new PasswordContext
				{
					AccessText = item.AccessLevelText,
					Instance = item.Instance,
					Password = item.Value.Data.Value,
					Privileges = item.Privileges
				});
			}

			return result;
		}

		private void Password_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			var ctx = (sender as DataGrid).SelectedItem as PasswordContext;
			m_currentItem = ctx;
		}

		private async void CommitValue_Click(object sender, RoutedEventArgs e)
		{
            int value;

            // Instance is 1-based, and a failed parse leaves value at 0, which the check below
            // rejects; with "2" and three items, Items[1] is written.
            Int32.TryParse(Instance.Text, out value);

			if (value > 0 && m_moduleData.Items.Count > value - 1)
			{
				var result = await DataExtensions.WriteAsync(m_moduleData.Items[value - 1].Value, Value.Text);

				if (result.IsError())
				{
					var msg = new LORLEVEX.Utilities.ErrorMessage(result, MessageInputButtonData.GetOk());
					BasicMessageHelper.ShowMessageBox(msg);
				}
			}

			// Reloads even after an error or a rejected instance, so the grid shows the device's
			// current values.
			this.ReloadData();
		}

		/// <summary>
		/// Class supporting Password grid data
		/// </summary>
		private class PasswordContext
		{
			public ushort Instance { get; set; }
			public string AccessText { get; set; }
			public DA.DpiPasswordPrivileges Privileges { get; set; }
			public ushort Password { get; set; }
		}
	}
}
