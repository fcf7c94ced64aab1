/*
 * Provides a list view row with three subitems after the built-in first one: parameter name at
 * index 1, value at index 2 and unit at index 3. The accessor methods address these by position.
 * The constructor picks colors from the status flag, and the font and value placeholder from the
 * control type. The row can also carry a bound K3Parameter and a group flag for the page code.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Kinetix3_Configuration_Wizard
{
    public class K3ListViewItem : ListViewItem
    {
        #region data members

        /// <summary>
        /// Holds a K3PageCtrlType value as an int, chosen by the caller.
        /// </summary>
        private int m_controlType;

        //group ina control is a button,others are control in parameter table, and all of them are group repectively
        private bool m_isGroup;

        private ListViewSubItem m_paramSubItem;

        private ListViewSubItem m_pValueSubItem;

        private ListViewSubItem m_pUnitsSubItem;

        /// <summary>
        /// Bound parameter; the constructor does not set it, so it stays null until assigned
        /// through K3Param.
        /// </summary>
        private K3Parameter m_parameter;

        #endregion


        #region properties
        //every item in the table has a input way, such as combobox or numeric up down 
        public int ControlType
        {
            get { return m_controlType; }
            set { m_controlType = value; }
        }

        //group ina control is a button,others are control in parameter table, and all of them are group repectively
        public bool IsGroup
        {
            get { return m_isGroup; }
            set { m_isGroup = value; }
        }
        public K3Parameter K3Param
        {
            get { return m_parameter; }
            set { m_parameter = value; }
        }
        #endregion


        #region
        /// <summary>
        /// The subitems are added after the built-in first subitem, which gives the indexes 1, 2
        /// and 3 used by the Set and Get methods. The name also becomes the tooltip.
        /// </summary>
        public K3ListViewItem(int controlType,string paraName,string UnitName,bool isStatus)
        {
            m_controlType = controlType;

            //add subitem
            m_paramSubItem = new ListViewSubItem();
            m_pValueSubItem = new ListViewSubItem();
            m_pUnitsSubItem = new ListViewSubItem();
            this.SubItems.Add(m_paramSubItem);
            this.SubItems.Add(m_pValueSubItem);
            this.SubItems.Add(m_pUnitsSubItem);

            m_pUnitsSubItem.Text = UnitName;
            this.ToolTipText = paraName;
            // Status rows get one gray background for the whole row. Other rows turn off
            // UseItemStyleForSubItems so the name and unit cells can be gray while the value cell
            // stays white.
            if (isStatus)
            {
                this.BackColor = Color.FromArgb(0xff, 0xc0, 0xc0, 0xc0);
            }
            else
            {
                this.BackColor = Color.White;
                base.UseItemStyleForSubItems = false;
                m_pUnitsSubItem.BackColor = Color.FromArgb(0xff, 0xc0, 0xc0, 0xc0);
                m_paramSubItem.BackColor = Color.FromArgb(0xff, 0xc0, 0xc0, 0xc0);
            }

            // A null-control row shows only its name in bold 10 pt, with an empty value cell.
            // Every other type shows "..." in the value cell until a value is set.
            if (((int)K3PageCtrlType.K3NullCtrl) == controlType)
            {
                m_paramSubItem.Text = paraName;                
                this.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            }
            else
            {                
                m_paramSubItem.Text = paraName;      
                m_pValueSubItem.Text = "...";
                this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            }
        }
        #endregion

        #region

        /// <summary>
        /// Index 3 is the unit subitem only because the constructor adds the three subitems in
        /// name, value, unit order.
        /// </summary>
        public void SetUnitString(string unit)
        {
            this.SubItems[3].Text = unit;
        }
        public string GetUnitString()
        {
            return this.SubItems[3].Text;
        }

        public void SetValueString(string value)
        {
            this.SubItems[2].Text = value;
        }

        public string GetValueString()
        {
            return this.SubItems[2].Text;
        }

        public void SetNameString(string name)
        {
            this.SubItems[1].Text = name;
        }
        #endregion
    }    
}
