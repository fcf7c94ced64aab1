/*
 * Borderless pop-up form for picking a tag. It lists the tag names from the global data service,
 * headed by an empty entry and the NewTag text, and narrows the list as the user types in the
 * filter box. Enter, or a mouse press on the list, stores the highlighted item and closes the
 * form, so the caller reads SelectedItem after the form closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using JALROTIX.PVcGlobalDataService.Interfaces;
using Microsoft.VisualStudio.Shell;
using System.Windows;
using JALROTIX.CommonLibrary.Runtime;
using System.Linq;

namespace JALROTIX.CommonLibrary.Designtime
{
	public partial class TagListControl : Form
	{
		/// <summary>
		/// Initialises a new instance of the <see cref="TagListControl" /> class.
		/// </summary>
		public TagListControl()
		{
			InitializeComponent();
			// updating the taglist control..
			IPVcGlobalDataService globalService = Package.GetGlobalService(typeof(SPVcGlobalDataService)) as IPVcGlobalDataService;
			if (globalService != null)
			{
				globalService.GetTagList(out m_tagList);
			}
			else
			{
				// Without the service, the list ends up holding only the two entries inserted
				// below.
				m_tagList = new List<string>();
			}

			// Inserting both at index 0 in this order puts the empty entry first and NewTag
			// second.
			m_tagList.Insert(0,PVcCommonLibraryStrRes.NewTag);
			m_tagList.Insert(0, "");
			taglistBox.DataSource = m_tagList;

			filtertextBox.TextChanged +=OnTextChanged;
			taglistBox.MouseDown+=ListBoxMouseDown;
			filtertextBox.KeyDown +=OnKeyBoardKeyDown;
			taglistBox.KeyDown +=OnKeyBoardKeyDown;
			taglistBox.PreviewKeyDown +=OnPreviewKeyDown;
		}

		private void OnPreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			Keys key = e.KeyCode;
			if (key == Keys.Return)
			{
				// Marks Return as an input key, so the list box raises KeyDown for it instead of
				// treating it as a dialog key.
				e.IsInputKey = true;
			}
		}

		private void OnKeyBoardKeyDown(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.Return:
					if (taglistBox.SelectedItem != null)
					{
						m_selectedItem = taglistBox.SelectedItem.ToString();
						Close();
					}
					break;

				case Keys.Down:
					if (filtertextBox.Focused)
					{
						taglistBox.Focus();
					}
					break;

				case Keys.Up:
					// Pressing Up on the first item moves focus back to the filter box.
					if (taglistBox.SelectedIndex == 0)
					{
						filtertextBox.Focus();
					}
					break;
			}
		}

		private void OnTextChanged(object sender, EventArgs e)
		{
			// Filtering always starts from the full list and compares lower-cased text, so "PU"
			// matches "pump1". An empty filter matches every entry, which restores the full list.
			var retun = from r in m_tagList
						where r.ToLower().Contains(filtertextBox.Text.ToLower())
						select r;
			taglistBox.DataSource = retun.ToList();
			taglistBox.Refresh();
		}

		private void ListBoxMouseDown(object sender, MouseEventArgs e)
		{
			if (taglistBox.SelectedItem != null)
			{
				m_selectedItem = taglistBox.SelectedItem.ToString();
				Close();
			}
		}

		/// <summary>
		/// Gets or sets the selected item.
		/// </summary>
		/// <value>The selected item.</value>
		public string SelectedItem
		{
			get { return m_selectedItem; }
			set
			{
				m_selectedItem = value;
				taglistBox.SelectedItem = m_selectedItem;
			}
		}

		private readonly List<string> m_tagList;
		private string m_selectedItem;
	}
}
