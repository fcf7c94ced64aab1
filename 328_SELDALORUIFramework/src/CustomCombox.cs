using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using SELDALOR.Logger;

namespace SELDALOR.UI.Framework
{	
	/// <summary>
	/// CustomCombox extends the comboBox function. 
	/// </summary>
	public class CustomCombox
	{
		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="comboBox">onwer comboBox</param>
		public CustomCombox(ComboBox comboBox)
		{
			this.comboBox = comboBox;
			// DropDownList keeps the user from typing text that is not one of the items.
			comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			
			// draw the combox item with our function
			comboBox.DrawMode = DrawMode.OwnerDrawFixed;
			// DrawItem is raised only in an owner-draw mode; fixed mode gives every item the same
			// height.
			comboBox.DrawItem += new DrawItemEventHandler(this.CustomDrawItem);

			comboBox.SelectedIndexChanged += new EventHandler(CustomSelectedIndexChanged);
			// The index restored when an unavailable item is picked before any available one has
			// been accepted.
			previousSelectIndex = 0;
		}


		/// <summary>
		/// Add a new item in the comboBox items collenction
		/// </summary>
		/// <param name="item">a comboBoxFunction item with string ID and Availiable information</param>
		public void AddItem(ComboBoxFunction item)
		{
            try
            {
                // A null item throws ArgumentNullException, which is logged; the list is left
                // unchanged.
                comboBox.Items.Add(item);
            }
            catch (ArgumentNullException ex)
            {
                logger_.ErrorFormat("AddItem throw exception: {0}", ex.Message);
            }
		}

		/// <summary>
		/// Add a item array in the comboBox items collenction
		/// </summary>
		/// <param name="items">a comboBoxFunction item array</param>
		public void AddRange(ComboBoxFunction[] items)
		{
            try
            {
                comboBox.Items.AddRange(items);
            }
            catch (ArgumentNullException ex)
            {
                logger_.ErrorFormat("AddRange throw exception: {0}", ex.Message);
            }
		}

		/// <summary>
		/// Clear all the items in the comboBox
		/// </summary>
		public void Clear()
		{
            if (comboBox != null)
            {
                comboBox.Items.Clear();
            }
		}

		/// <summary>
		/// Remove the item
		/// </summary>
		/// <param name="item">item to be removed</param>
		public void Remove(ComboBoxFunction item)
		{
            if (comboBox != null)
            {
                try
                {
                    comboBox.Items.Remove(item);
                }
                catch (ArgumentOutOfRangeException ex)
                {
                    logger_.ErrorFormat("Remove throw exception: {0}", ex.Message);
                }
            }
		}
		
		/// <summary>
		/// Remove the item in the index
		/// </summary>
		/// <param name="index">item index to be removed</param>
		public void RemoveAt(int index)
		{
            if (comboBox != null)
            {
                try
                {
                    // An out-of-range index is logged rather than thrown, and the items stay as
                    // they were.
                    comboBox.Items.RemoveAt(index);
                }
                catch (ArgumentOutOfRangeException ex)
                {
                    logger_.ErrorFormat("Remove throw exception: {0}", ex.Message);
                }
            }
		}		
		
		/// <summary>
		/// get a item in the comboBox
		/// </summary>
		/// <param name="index">the item index</param>
		public ComboBoxFunction GetItem(int index)
		{
            if (comboBox == null)
            {
                return null;
            }
            // Count < index + 1 means index >= Count: with 3 items, index 3 returns null. An item
            // that is not a ComboBoxFunction also gives null.
            if (index < 0 || comboBox.Items.Count < index + 1)
            {
                logger_.ErrorFormat("Index is Out Of Range in the GetItem function.");
                return null;
            }
            return comboBox.Items[index] as ComboBoxFunction;
		}	

		/// <summary>
		/// drow attribute on the drop down list
		/// </summary>
		/// <param name="sender">agent</param>
		/// <param name="e">DrawItemEventArgs</param>
		private void CustomDrawItem(object sender, DrawItemEventArgs e)
		{
			// The index is -1 when there is no item to draw, such as an empty selection box.
			if(e.Index < 0)
			{
				return;
			}

			ComboBoxFunction comboFunction = comboBox.Items[e.Index] as ComboBoxFunction;
			if(comboFunction == null)
			{
				return;
			}

			// A disabled combo box draws every item gray, whatever its IsAvailable.
			if( comboFunction.IsAvailable && comboBox.Enabled) // drow with avaliable item
			{
				SolidBrush brush;
				Brush brushFore;

				if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
				{
					brush = new SolidBrush(Color.Blue);
					brushFore = Brushes.White;
				}
				else
				{
					brush = new SolidBrush(Color.White);
					brushFore = Brushes.Black;
				}

				e.Graphics.FillRectangle(brush, e.Bounds);
				e.DrawBackground();
				e.Graphics.DrawString(comboFunction.ToString(), 
							new Font("Microsoft Sans Serif", 8, FontStyle.Regular, GraphicsUnit.Point), 
							brushFore, new Point(e.Bounds.X, e.Bounds.Y));
				e.DrawFocusRectangle();
			}
			else// drow with unavaliable item
			{
				// Unavailable items get gray text only, with no background, highlight or focus
				// rectangle, so they never look selected.
				e.Graphics.DrawString(comboFunction.ToString(), 
					new Font("Microsoft Sans Serif", 8, FontStyle.Regular, GraphicsUnit.Point), 
					System.Drawing.Brushes.Gray	, new Point(e.Bounds.X, e.Bounds.Y));
			}
		}

		/// <summary>
		/// when the selectIndex changed we should Test whether it is avaliable
		/// </summary>
		/// <param name="sender">agent</param>
		/// <param name="e">eventargs</param>
		private void CustomSelectedIndexChanged(object sender, EventArgs e)
		{
			//get the selected item
			ComboBoxFunction item = comboBox.SelectedItem as ComboBoxFunction;
			if(item != null)
			{
				if(!item.IsAvailable)//unavaliable, set back the former index
				{
					// Setting SelectedIndex raises this handler again for the restored item, which
					// records it and notifies subscribers before this call notifies them too.
					comboBox.SelectedIndex = previousSelectIndex < comboBox.Items.Count ? previousSelectIndex : -1;
				}
				else//avaliable, replace the former index
				{
					// Only available picks become the fallback, so a refused pick returns to the
					// last accepted index, or to index 0 if none was accepted yet.
					previousSelectIndex = comboBox.SelectedIndex;
				}
			}

			// Raised for every change, including refused picks and a null or non-ComboBoxFunction
			// selection.
			this.OnSelectedIndexChanged(e);
		}
		
		/// <summary>
		/// Get SelectedIndex when the selectIndex changed
		/// </summary>
		public int SelectedIndex
		{
			get
			{
                if (comboBox != null)
                {
				    return comboBox.SelectedIndex;
                }
                return 0;
			}
			set
			{
                if (comboBox != null)
                {
                    try
                    {
                        // An unavailable index set here is refused by CustomSelectedIndexChanged
                        // as well; an out-of-range one is logged and ignored.
                        comboBox.SelectedIndex = value;
                    }
                    catch (ArgumentOutOfRangeException ex)
                    {
                        logger_.ErrorFormat("SelectedIndex throw exception: {0}", ex.Message);
                    }
                }
			}
		}

		/// <summary>
		/// Get Count when the selectIndex changed
		/// </summary>
		public int Count
		{
			get
			{
                if (comboBox != null)
                {
				    return comboBox.Items.Count;
                }
                return 0;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the control can respond to user interaction.
		/// </summary>
		public bool Enabled
		{
			get
			{
                return (comboBox != null && comboBox.Enabled);
			}
			set
			{
                if (comboBox != null)
                {
				    comboBox.Enabled = value;
                }
			}
		}

		/// <summary>
		/// Occurs after the selected index changed.
		/// </summary>
		public event EventHandler<EventArgs> SelectedIndexChanged;
		private void OnSelectedIndexChanged(EventArgs e)
		{
			//Raise the event
			EventHandler<EventArgs> localEvent = SelectedIndexChanged;
			if( localEvent != null )
				localEvent(this, e);
		}
		#region Private Members

		/// <summary>
		/// items in the comboBox
		/// </summary>
		private ComboBox comboBox = null;

		/// <summary>
		/// Previous seleted index
		/// </summary>
		private int previousSelectIndex;

		private static CCWLogger logger_ = CCWLogger.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

		#endregion
	}

	/// <summary>
	/// combobox item class
	/// </summary>
	public class ComboBoxFunction
	{
		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="stringID">content</param>
		/// <param name="avaliable">is avaliable or not</param>
		public ComboBoxFunction(string stringID, bool avaliable)
		{
			// init the attributes
			customValue = stringID;	
			customIsAvailable = avaliable;
		}

		/// <summary>
		/// Get the value
		/// </summary>
		public string Value
		{
			get
			{
				return customValue;
			}
		}	

		/// <summary>
		/// Gets or sets IsAvailable
		/// </summary>
		public bool IsAvailable
		{
			get
			{
				return customIsAvailable;
			}
			// A change takes effect at the next draw and the next selection; it neither repaints
			// nor moves the current selection.
			set
			{
				customIsAvailable = value;
			}
		}		
		
		/// <summary>
		/// ToString
		/// </summary>
		/// <returns>value</returns>
		public override string ToString()
		{
			// The display text is the stringID passed to the constructor.
			return customValue;
		}
		
		/// <summary>
		/// content
		/// </summary>
		private string customValue; 

		/// <summary>
		/// availiable
		/// </summary>
		private bool customIsAvailable;
	}
}
