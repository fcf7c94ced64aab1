/*
 * A DataGridView that keeps its column widths in XML files in the common resource folder, laid out
 * as Columns, then one element per grid Name, then one element per column holding its width. When
 * the control is created, its widths are recorded in DefaultColData.xml. Right-clicking a header
 * offers Save, which writes the current widths to ColData.xml, and Reset, which reapplies the
 * recorded defaults and then saves them the same way.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Drawing;
using System.Windows;
using JALROTIX.CommonLibrary.Runtime.ApplicationManager;
using JALROTIX.CommonLibrary.Designtime;
using JALROTIX.CommonLibrary.Runtime;

namespace JALROTIX.CommonLibrary.Designtime
{
	public class PVcDataGridView : System.Windows.Forms.DataGridView
	{
		/// <summary>
		/// The file name is appended without a separator, so the resource path is expected to end
		/// with one.
		/// </summary>
		public static string GetXMLPath(bool defaultValues)
		{
			if (!defaultValues)
			{
				return PVcApplication.GetCommonResourcePath() + "ColData.xml";
			}
			else
			{
				return PVcApplication.GetCommonResourcePath() + "DefaultColData.xml";
			}
		}

		public PVcDataGridView()
		{
			ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(_ColumnHeaderMouseClick);
		}

		protected override void OnCreateControl()
		{
			this.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			// call the base class method 
			base.OnCreateControl();


			// Passing true records the widths set at design time; a later creation finds the
			// existing entry and leaves it unchanged.
			WriteXMLDataToFile(true);
		}

		public void ReadXMLDataFromFile(bool defaultValues)
		{
			//Load XML File here
			XmlDocument xDoc = new XmlDocument();

			// A missing file leaves all widths as they are.
			if (File.Exists(GetXMLPath(defaultValues)))
			{
				XmlTextReader reader = new XmlTextReader(GetXMLPath(defaultValues));
				reader.DtdProcessing = DtdProcessing.Ignore;
				reader.XmlResolver = null;
				xDoc.Load(reader);

				XmlElement root = xDoc.DocumentElement;
				if (root.Name == "Columns")
				{
					XmlNodeList nodes = root.ChildNodes;
					foreach (XmlNode node in nodes)
					{
						// select a node...
						XmlElement element1 = (XmlElement)node;
						// Only the element named after this grid is applied. Each child's name
						// must match a column name and its text must be an integer; for example,
						// Col1 with text 120 sets that column to 120 pixels.
						if (element1.Name == this.Name) // set the widths...
						{
							XmlNodeList childList = element1.ChildNodes;
							foreach (XmlNode childNode in childList)
							{
								XmlElement childEelment = (XmlElement)childNode;

								this.Columns[childEelment.Name].Width = Convert.ToInt32(childEelment.InnerText);
							}
						}
					} // next enumeration
				} // if columns..
				reader.Close();
			} // If file path exists..
		}

		public void WriteXMLDataToFile(bool defaultValues)
		{
			// Any failure, including a listed column the grid no longer has, falls into the empty
			// catch below, so the file is left unsaved and no error is reported.
			try
			{
				if (File.Exists(GetXMLPath(defaultValues)))
				{
					// load the document...
					XmlDocument xDoc = new XmlDocument();
					xDoc.XmlResolver = null;
					xDoc.Load(GetXMLPath(defaultValues));

					// write the elements...
					XmlElement root = xDoc.DocumentElement;

					XmlNode myNode = root.SelectSingleNode("/Columns/" + this.Name);
					// A grid missing from an existing file gets a new entry holding all its
					// current column widths.
					if (myNode == null)
					{
						XmlElement control = xDoc.CreateElement(this.Name);
						root.AppendChild(control);


						foreach (DataGridViewColumn col in this.Columns)
						{
							XmlElement Node = xDoc.CreateElement(col.Name);
							Node.InnerText = col.Width.ToString();
							control.AppendChild(Node);
						}
					}
					else
					{
						// The default file keeps the first widths recorded for a grid.
						if (defaultValues == true)
						{
							return;
						}
						// Only columns already listed are updated; columns added to the grid later
						// are never written here.
						foreach (XmlNode node in myNode.ChildNodes)
						{
							node.InnerText = this.Columns[node.Name].Width.ToString();
						}
					}

					xDoc.Save(GetXMLPath(defaultValues));
				}
				else // create the file
				{
					// A newly created file holds only this grid's entry.
					using (XmlWriter writer = XmlWriter.Create(GetXMLPath(defaultValues)))
					{
						// enter the values into the file...
						writer.WriteStartDocument();
						writer.WriteStartElement("Columns");
						writer.WriteStartElement(this.Name);
						foreach (DataGridViewColumn col in this.Columns)
						{
							writer.WriteElementString(col.Name, col.Width.ToString());
						} // next enumeration

						writer.WriteEndElement();
						writer.WriteEndElement();

						writer.WriteEndDocument();
						writer.Close();
					}
				}
			}
			catch (Exception) { }
		}

		public void Save_MouseClick(object sender, EventArgs e)
		{
			WriteXMLDataToFile(false);
		}

		/// <summary>
		/// Order matters: the default widths are applied to the columns first, so the write that
		/// follows copies them into ColData.xml.
		/// </summary>
		public void Reset_MouseClick(object sender, EventArgs e)
		{
			ReadXMLDataFromFile(true);
			WriteXMLDataToFile(false);
		}
		
		private void _ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			// Left clicks keep their normal header behaviour; any other button opens the layout
			// menu.
			if (e.Button == MouseButtons.Left) return;

			MenuItem itemSave = new MenuItem(PVcCommonLibraryStrRes.SaveAsDefaultLayoutSettings);
			MenuItem itemReset = new MenuItem(PVcCommonLibraryStrRes.ResetDefaultLayoutSettings);


			ContextMenu cm = new ContextMenu();
			cm.MenuItems.Add(itemSave);
			itemSave.Click += new EventHandler(Save_MouseClick);

			cm.MenuItems.Add(itemReset);
			itemReset.Click += new EventHandler(Reset_MouseClick);

			//The context menu is shown relative to the clicked column header, so its position is calculated from the columns left of it

			int columnPos = RowHeadersVisible ? RowHeadersWidth : 0; // start adjusting for row header
																	 // The column position...
			bool anyFrozens = false; // start with no frozen columns
			// Example: visible row headers 40 wide and visible columns 0 and 1 of widths 100 and
			// 80; a click in column 2 at e.X 10 gives 40 + 100 + 80 + 10 = 230, since e.X is
			// relative to the clicked header cell.
			for (int i = 0; i < e.ColumnIndex; i++)
			{
				if (Columns[i].Visible) columnPos += Columns[i].Width;
				// Frozen attribute assertion..
				if (!Columns[i].Frozen || !Columns[i + 1].Frozen) anyFrozens = true; // set the flag to true
			} // next enumeration...

			// The scroll offset is subtracted only if the clicked column or some column left of it
			// is not frozen; a click on column 0 never subtracts it.
			if (anyFrozens)
			{
				// adjust for the horizontal scroll offset..
				columnPos -= this.HorizontalScrollingOffset;
			}

			cm.Show(this, new System.Drawing.Point(e.X + columnPos, e.Y));
		}
	}
}
