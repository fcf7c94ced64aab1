using System;
using System.Collections.Generic;
using System.Configuration;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Xml.Serialization;

using ZenmeTro;
using RADrvWizardControls;

namespace DataLoggingWizard
{
	/// <summary>
	/// Data structure for grabbing parameter info.
	/// Used inside the required data structures.
	/// </summary>
	public class ParamInfo
	{
		public ParameterID ParameterID;
		public List<string> BitEnumValues;
		public structFullParameterInfo FullInfo;
	}

	/// <summary>
	/// Data structure for updating parameter sections.
	/// Used inside the required data structures.
	/// </summary>
	public class SectionOfParamsToUpdate
	{
		/// <summary>
		/// Generated list of full param info to update at the same time
		/// </summary>
		public List<ParameterID> Parameters;

		/// <summary>
		/// Dictionary that contains all parameters to read names
		/// </summary>
		public Dictionary<ParameterID, bool> NamesYetToRead;

		/// <summary>
		/// Dictionary that contains all parameters to read enums
		/// </summary>
		public Dictionary<ParameterID, bool> EnumsYetToRead;
		
		/// <summary>
		/// Bool to tell which scrolling check to use
		/// </summary>
		public bool SectionIsFileGroup;
	}
	
	/// <summary>
	/// Class stores section info.
	/// </summary>
	public class SectionID
	{
		private int m_Port;
		private ParameterType m_Type;
		private int m_File;
		private int m_Group;

		/// <summary>
		/// Get the port number of the section
		/// </summary>
		public int Port { get { return m_Port; } }
		/// <summary>
		/// Get the type of the section
		/// </summary>
		public ParameterType Type { get { return m_Type; } }
		/// <summary>
		/// Get the file number of the section
		/// </summary>
		public int File { get { return m_File; } }
		/// <summary>
		/// Get the group number of the section
		/// </summary>
		public int Group { get { return m_Group; } }

		/// <summary>
		/// The values are fixed at construction and only exposed through read-only properties, so a
		/// SectionID keeps the same hash while it is a dictionary key.
		/// </summary>
		public SectionID(int port, ParameterType type, int file, int group)
		{
			m_Port = port;
			m_Type = type;
			m_File = file;
			m_Group = group;
		}

		/// <summary>
		/// Sections are equal when port, type, file and group all match; anything that is not a
		/// SectionID, including null, is unequal.
		/// </summary>
		public override bool Equals(object obj)
		{
			SectionID otherObj = obj as SectionID;
			if (otherObj == null)
			{
				return false;
			}
			
			return otherObj.Port == Port
				&& otherObj.Type == Type
				&& otherObj.File == File
				&& otherObj.Group == Group;
		}

		public override int GetHashCode()
		{
			// Port fills the low byte unmasked, so a port above 255 overlaps the Type bits; only
			// File and Group are cut to their low 8 bits. Equal sections always hash alike, but
			// e.g. files 1 and 257 in the same group collide, which is allowed because Equals
			// still compares the full values.
			return Port | ((int)Type << 8) | ((File & 0xFF) << 16) | ((Group & 0xFF) << 24);
		}
	}
	
	/// <summary>
	/// Delegate used to catch the scrolling event
	/// </summary>
	/// <param name="sender">Object that threw the event</param>
	/// <param name="e">Argument that contains the first item in the listview</param>
	public delegate void ScrollPosChangedEventHandler(object sender, ScrollPosChangedEventArgs e);

	/// <summary>
	/// Creates the scrolling event
	/// </summary>
	public class ScrollEventListView : ListView
	{
		ListViewItem lastTopItem = null;

		/// <summary>
		/// A list view that raises ScrollPosChanged when its first visible item changes, checked
		/// after vertical scrolls, wheel moves and selection changes.
		/// </summary>
		public ScrollEventListView()
		{
			// stops the flickering that developed when moving items around the list while data updates
			DoubleBuffered = true;
		}

		// event Handler that will get called when the top item changes
		public event ScrollPosChangedEventHandler ScrollPosChanged;

		/// <summary>
		/// OnScrollPosChanged is where the event is actually fired through, it calls the ScrollPosChanged event handler when called
		/// </summary>
		/// <param name="e">Event arguments to be passed into the event</param>
		protected void OnScrollPosChanged(ScrollPosChangedEventArgs e)
		{
			// Copy-free null check; subscribers are added and removed on the UI thread that also
			// raises this.
			if (ScrollPosChanged != null)
				ScrollPosChanged(this, e);
		}

		/// <summary>
		/// DoScrollChangeUpdate checks to see if the updated item at the top of the list is different than the last and
		/// if so it calles OnScrollPosChanged to fire the event.
		/// </summary>
		private void DoScrollChangeUpdate()
		{
			// TopItem can be null on an empty list; then lastTopItem is null and the event fires
			// again on every check.
			if ((lastTopItem != null) && lastTopItem.Equals(TopItem))
				return;

			// The event fires only when the top item changed, so repeated wheel, scroll or
			// selection messages at the same position raise nothing.
			lastTopItem = TopItem;

			ScrollPosChangedEventArgs e = new ScrollPosChangedEventArgs(this, TopItem);
			OnScrollPosChanged(e);
		}

		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
		protected override void WndProc(ref Message m)
		{
			base.WndProc(ref m);

			// The top item is read in a posted call rather than here, so it reflects the scroll
			// position after the list has finished handling the message.
			if (m.Msg == 0x115) // WM_VSCROLL
				BeginInvoke(new EmptyDel(DoScrollChangeUpdate));
		}

		/// <summary>
		/// Catches when a mouse wheel moves in the list view, and calls the scrolling event.
		/// </summary>
		/// <param name="e">Event arguments passed through from base method</param>
		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			// Posted for the same reason as the scroll message: the new top item is only known
			// after the wheel scroll is applied.
			BeginInvoke(new EmptyDel(DoScrollChangeUpdate));
		}


		/// <summary>
		/// Catches when the selected index changes, and calls the scrolling event
		/// </summary>
		/// <param name="e">Event arguments passed through from base method</param>
		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			BeginInvoke(new EmptyDel(DoScrollChangeUpdate));
		}

		delegate void EmptyDel();
	}

	/// <summary>
	/// Contains the information being passed into the event.
	/// </summary>
	public class ScrollPosChangedEventArgs : EventArgs
	{
		// keeps the object that called the event
		private ScrollEventListView m_listview;

		// Keeps the list view item that is the top item of the list
		private ListViewItem m_item;

		/// <summary>
		/// Returns the scrolling list view
		/// </summary>
		public ScrollEventListView ListView { get { return m_listview; } }
		/// <summary>
		/// Returns the list view item that is always the first in the list
		/// </summary>
		public ListViewItem TopItem { get { return m_item; } }

		/// <summary>
		/// constructor for this arguments
		/// </summary>
		/// <param name="listView">List view object calling the event</param>
		/// <param name="TopItem">value to be the list view item that is always at the top of the list</param>
		public ScrollPosChangedEventArgs(ScrollEventListView listView, ListViewItem TopItem)
		{
			m_item = TopItem;
			m_listview = listView;
		}
	}

	/// <summary>
	/// Access class for the application configuration file, enabling 'safe' access to
	/// application settings, and providing a centralised strategy for file updates.
	/// 
	/// Only attempts to write to the configuration file when necessary, calls to Save will fail if app has
	/// insufficient permissions (assumes calling code will handle). However reading an appSetting
	/// that doesn't exist returns a null (TryGetAppSetting_Setting). 
	/// </summary>
	public class ConfigFileAccess : IDisposable
	{
		private System.Reflection.Assembly m_executingAssembly;
		private System.Configuration.Configuration m_configuration;
		private bool m_bSaveNeeded;

		/// <summary>
		/// Opens the configuration of the given assembly's executable once; all reads and writes go
		/// through this single object until Save.
		/// </summary>
		public ConfigFileAccess(System.Reflection.Assembly executingAssembly)
		{
			m_executingAssembly = executingAssembly;
			m_configuration = ConfigurationManager.OpenExeConfiguration(m_executingAssembly.Location);
		}

		/// <summary>
		/// Attempt to find and return an appSetting identified by key
		/// </summary>
		/// <param name="key">
		/// key to (try to) match in appSettings
		/// </param>
		/// <param name="value">
		/// appSetting value if found, else null is returned
		/// </param>
		/// <returns>
		/// True if an appSetting with a matching key was found, else false 
		/// </returns>
		public bool TryGetAppSetting_Setting(string key, out string value)
		{
			value = null;
			// A missing key gives null from the settings collection, so a key that is absent
			// returns false instead of throwing.
			if (m_configuration.AppSettings.Settings[key] != null)
			{
				value = m_configuration.AppSettings.Settings[key].Value;
				return true;
			}

			return false;
		}

		/// <summary>
		/// Configuration object
		/// </summary>
		public Configuration Configuration
		{
			get { return m_configuration; }
		}

		/// <summary>
		/// Will try to update (setting only, not adding if non-existent) an appSetting's value if possible (i.e. if key name 
		/// already contained in object) and that it might be possible to save file (depending on app permissions which are not
		/// checked or handled here - so if there isn't permission, this silently fails - as no exception is thrown).
		/// </summary>
		/// <param name="key">
		/// appSetting key to find & update
		/// </param>
		/// <param name="value">
		/// value to update appSetting with
		/// </param>
		/// <returns>
		/// True if appSetting found (but not if appSetting not updateable), else false 
		/// </returns>
		public bool TrySetAppSetting_Setting(string key, string value)
		{
			// Only existing keys are updated here; use SetAppSetting_Setting to add a key.
			if (m_configuration.AppSettings.Settings[key] != null)
			{
				m_configuration.AppSettings.Settings[key].Value = value;
				m_bSaveNeeded = true;
				return true;
			}

			return false;
		}

		/// <summary>
		/// Sets the value, adding the key when absent, and always marks the file for saving even
		/// when the value is unchanged.
		/// </summary>
		public void SetAppSetting_Setting(string key, string value)
		{
			if (m_configuration.AppSettings.Settings[key] != null)
			{
				m_configuration.AppSettings.Settings[key].Value = value;
			}
			else
			{
				m_configuration.AppSettings.Settings.Add(key, value);
			}

			m_bSaveNeeded = true;
		}

		/// <summary>
		/// Save any changes (if required)
		/// </summary>
		public void Save()
		{
			// Writes only after a setting changed, so read-only use never touches the file; a
			// failing Save leaves the flag set for a retry.
			if (m_bSaveNeeded)
			{
				m_configuration.Save();
				m_bSaveNeeded = false;
			}
		}

		/// <summary>
		/// Disposing saves pending changes, so a using block persists edits; an exception from Save
		/// surfaces here.
		/// </summary>
		public void Dispose()
		{
			Save();
		}
	}
}
