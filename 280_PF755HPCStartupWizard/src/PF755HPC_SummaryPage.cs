/*
 * Collects the parameters changed on every page of the parent tree wizard, groups them by port,
 * and shows one read-only table per port, in ascending port order, inside a scrolling panel, or a
 * label when nothing changed. OnPageShow fills m_dataToDisplay and m_portNumbers in step, with
 * ConvertDictionaryToDataTable reading names, values and units through DeviceAccessObj.
 * OnPageUnshow empties both lists and the panel so the next show rebuilds from scratch. The print
 * button prints the same grids, and PrintDocument1_PrintPage, called once per page, keeps its
 * resume position in m_portsPrinted and m_rowsPrinted between calls.
 */
using RADrvWizardControls;
using ZenmeTro;
using System.Resources;
using System;
using System.Data;
using System.Drawing;
using System.Collections;
using System.Drawing.Printing;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.Versioning;

namespace PF755HPC_StartupWizard
{
    /// <summary>
    /// @file SummaryPage.cs 
    /// @brief Display the up/download changes the user has made. This is the final page in the wizard.
    /// @date 04/15/11
    /// </summary>

    public class PF755HPC_SummaryPage : WizardPageHPC
    {

        #region member variables

        /// <summary>
        /// Index of the next row to print in the table being printed; kept between PrintPage calls
        /// so a table split across pages resumes where the last page stopped, and reset to 0 when
        /// that table finishes.
        /// </summary>
        private int m_rowsPrinted = 0;                                                   /// number of rows printed
        /// <summary>
        /// Index in m_dataToDisplay of the table that printing resumes at on the next page; reset
        /// to 0 once every table is printed so a new print job starts from the first table.
        /// </summary>
        private int m_portsPrinted = 0;                                                  /// number of ports printed
        /// <summary>
        /// Grids built by OnPageShow in ascending port order; printing reads its rows and cells
        /// from these grids.
        /// </summary>
        private List<DataGridView> m_dataToDisplay = new List<DataGridView>();           /// collection of tables to display in wizard
        /// <summary>
        /// Port number for each grid, index-aligned with m_dataToDisplay because both are appended
        /// in the same loop iteration of OnPageShow.
        /// </summary>
        private List<int> m_portNumbers = new List<int>();                               /// collection of port numbers for the tables
        private System.Windows.Forms.Button printButton;
        private System.ComponentModel.IContainer components;
        private System.Drawing.Printing.PrintDocument printDocument;
        private System.Windows.Forms.PrintDialog printDialog;
        private System.Windows.Forms.Panel PanelChangeTables;
        private System.Windows.Forms.Label LabelHeader;
        /// <summary>
        /// These three styles are shared: AddPortTable writes the same settings into them on every
        /// call and assigns the same instances to every grid.
        /// </summary>
        private System.Windows.Forms.DataGridViewCellStyle m_dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
        private System.Windows.Forms.DataGridViewCellStyle m_dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
        private System.Windows.Forms.DataGridViewCellStyle m_dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
        private System.Windows.Forms.Label noChangesLabel;
        private System.Windows.Forms.Label loadingLabel;
        #endregion

        #region Constructors

        /// <summary>
        /// default constructor
        /// </summary>
        public PF755HPC_SummaryPage() :
            base()
        {
            // Builds the designer controls: print button, print dialog bound to printDocument, the
            // change-table panel and the header, loading and no-changes labels.
            InitializeComponent();
        }

        /// <summary>
        ///  constructor
        /// </summary>
        /// <param name="t">the parent tree wizard</param>
        public PF755HPC_SummaryPage(TreeWizardFormHPC t) :
            base(t)
        {
            // Same control setup as the default constructor; the tree wizard is handed to the base
            // page.
            InitializeComponent();
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Actiions that should be performed when the page is loaded.
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }


        /// <summary>
        /// Actions that should be performed when the page is shown.
        /// </summary>
        public override void OnPageShow()
        {
            // The loading label is shown and brought to front while the tables are built; it is
            // hidden at the end of this method, or earlier when no changes are found.
            loadingLabel.Visible = true;
            loadingLabel.BringToFront();
            noChangesLabel.Visible = false;
            base.OnPageShow();


            // Running Y position inside PanelChangeTables for the next control; starts at 40 and
            // grows by 30 per title panel and by each grid's height plus 50.
            int tableHeight = 40;

            // The tracker gathers the changed ids from all pages and groups them by port, as read
            // back through GetPortDictionary.
            ParameterChangeTracker changeTracker = new ParameterChangeTracker();
            // Go through each page in the tree wizard and add up all the changed parameters in each one
            foreach (WizardPageHPC p in ((TreeWizardForm)WizardHPC).Pages)
            {
                // Every page of the wizard is asked, this summary page included.
                foreach (ParameterID id in p.DetermineChangedParameters())
                {
                    changeTracker.Add(id);
                }
            }
            //If there are no parameters changed say so

            if (changeTracker.GetPortDictionary().Count <= 0)
            {
                // With no changed ports the later loops do nothing, so the page shows only this
                // label.
                noChangesLabel.Visible = true;
                noChangesLabel.Enabled = true;
                loadingLabel.Visible = false;
                noChangesLabel.BringToFront();
            }
            else
            {
                noChangesLabel.Visible = false;
            }


            // Copy of the port dictionary as (port, parameter dictionary) pairs so the entries can
            // be reordered by port number.
            List<DictionaryEntry> list = new List<DictionaryEntry>();


            foreach (int portNumber in changeTracker.GetPortDictionary().Keys)
            {
                list.Add(new DictionaryEntry(portNumber, changeTracker.GetPortDictionary()[portNumber]));
            }

            //Sort the ports so they appear in the correct order
            for (int i = 0; i < list.Count; ++i)
                for (int j = i; j < list.Count - 1; ++j)
                    if ((int)list[i].Key > (int)list[j + 1].Key)
                    {
                        // For each i the inner loop compares list[i] with every later entry and
                        // swaps when list[i] is larger, leaving the smallest remaining port at
                        // position i. Example with ports 5, 2, 4: i=0 swaps 5 and 2 giving 2, 5,
                        // 4; i=1 swaps 5 and 4 giving 2, 4, 5.
                        DictionaryEntry temp = list[j + 1];
                        list[j + 1] = list[i];
                        list[i] = temp;
                    }
            // Go through each device in the tracker and add a port label and a changed parameter table
            // for each
            // Loop through each device and display the changed parameters
            foreach (DictionaryEntry de in list)
            {
                //Make Family Title Panel
                string familyName;
                string portText;
                // Title row for the port: a two-column panel with the device family name on the
                // left and the port text in smaller gray type.
                TableLayoutPanel deviceTitlePanel = new TableLayoutPanel();
                deviceTitlePanel.Name = "portTitlePanel";
                deviceTitlePanel.Size = new Size(300, 25);
                deviceTitlePanel.Location = new Point(50, tableHeight);
                deviceTitlePanel.RowCount = 1;
                deviceTitlePanel.ColumnCount = 2;
                DeviceAccessObj.GetDeviceFamilyText((int)de.Key, out familyName);
                // Port text is the resource prefix followed by the port number formatted in the
                // current culture.
                portText = PF755HPC_StartupWizard.Resources.PF755HPC_SummaryPage.dashedPortText + ((int)de.Key).ToString(CultureInfo.CurrentCulture);
                Label familyLabel = MakeFamilyLabel();
                Label portLabel = MakePortLabelSmallerText();
                familyLabel.Text = familyName;
                portLabel.Text = portText;
                familyLabel.Anchor = AnchorStyles.Left;
                familyLabel.Width = 180;
                deviceTitlePanel.Controls.Add(familyLabel);
                deviceTitlePanel.Controls.Add(portLabel);
                tableHeight += 30;
                PanelChangeTables.Controls.Add(deviceTitlePanel);

                // Appended together with the grid below, so index i in m_portNumbers and
                // m_dataToDisplay refers to the same port when printing.
                m_portNumbers.Add((int)de.Key);

                DataGridView dt = AddPortTable((int)de.Key);

                // The source is a DataTable with one row per changed parameter of this port; the
                // cast to DataTable on the next line relies on this.
                dt.DataSource = ConvertDictionaryToDataTable((System.Collections.IDictionary)de.Value, (int)de.Key);

                // Height fits every row plus one more row height for the header, e.g. 3 parameters
                // with a 22-pixel row template give 22 * 4 = 88; the MaximumSize set in
                // AddPortTable caps it at the panel height.
                dt.Height = dt.RowTemplate.Height * (((DataTable)dt.DataSource).Rows.Count + 1);
                dt.Location = new Point(50, tableHeight);
                // The next port's title starts 50 pixels below this grid.
                tableHeight += dt.Size.Height + 50;
                PanelChangeTables.Controls.Add(dt);
                m_dataToDisplay.Add(dt);
                // Sorting on the first column orders the rows by parameter number, ascending.
                DataGridViewColumn column = dt.Columns[0];
                ListSortDirection direction = ListSortDirection.Ascending;
                dt.Sort(column, direction);
            }


            // Every control in the panel, title panels and grids alike, is moved to X 50 while
            // keeping its Y position.
            for (int i = 0; i < PanelChangeTables.Controls.Count; ++i)
            {
                PanelChangeTables.Controls[i].Location = new Point(50, PanelChangeTables.Controls[i].Location.Y);
            }
            loadingLabel.Visible = false;
        }


        /// <summary>
        /// Actions that should be performed when the page is unshown.
        /// </summary>
        public override void OnPageUnshow()
        {
            // OnPageShow only appends, so the lists are replaced and the panel emptied here;
            // without this, showing the page again would stack a second copy of every table and
            // the printout would list each port twice.
            base.OnPageUnshow();
            m_dataToDisplay = new List<DataGridView>();
            m_portNumbers = new List<int>();
            PanelChangeTables.Controls.Clear();
        }


        /// <summary>
        /// The help information to display for this page.
        /// </summary>
        /// <returns>The help information for this page.</returns>
        public override string HelpInfo()
        {
            // Help text comes from an RTF string in the project resources.
            return Properties.Resources.SummaryRTF;
        }
        #endregion

        #region Methods


        /// <summary>
        /// Creates the label that shows the device family of a port
        /// </summary>
        /// <returns>the family label</returns>
        private Label MakeFamilyLabel()
        {
            // The text set here is a default; OnPageShow overwrites it with the family name and
            // changes Anchor to Left.
            return new Label
            {
                Anchor = AnchorStyles.Top,
                Font = new Font("Segoe UI", 10, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))),
                Name = "LabelFamilyText",
                TabIndex = 1,
                Text = PF755HPC_StartupWizard.Resources.PF755HPC_SummaryPage.familyText


            };
        }

        private Label MakePortLabelSmallerText()
        {
            // The text set here is a default; OnPageShow overwrites it with the port text.
            return new Label
            {
                Anchor = AnchorStyles.Bottom,
                Font = new Font("Segoe UI", 8, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0))),
                ForeColor = Color.Gray,
                Name = "LabelFamilyText2",
                TabIndex = 2,
                Text = PF755HPC_StartupWizard.Resources.PF755HPC_SummaryPage.dashedPortText
            };
        }

        private DataGridView AddPortTable(int portNo)
        {

            // The grid is read-only to the user: no adding, deleting or resizing here, and below
            // edits only from code, single selection and no row headers.
            DataGridView dataGridView = new DataGridView
            {
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AllowUserToResizeColumns = false,
                AllowUserToResizeRows = false,
            };

            // The shared style fields are rewritten with the same values on every call before
            // being assigned to this grid.
            this.m_dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            this.m_dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.m_dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Control;
            this.m_dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            dataGridView.AlternatingRowsDefaultCellStyle = m_dataGridViewCellStyle1;
            dataGridView.Anchor = ((AnchorStyles)((AnchorStyles.Top)));
            dataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dataGridView.BackgroundColor = System.Drawing.SystemColors.Window;
            dataGridView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            dataGridView.CellBorderStyle = DataGridViewCellBorderStyle.Single;
            dataGridView.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            this.m_dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            this.m_dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            this.m_dataGridViewCellStyle2.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.m_dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Window;
            this.m_dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this.m_dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            dataGridView.ColumnHeadersDefaultCellStyle = m_dataGridViewCellStyle2;
            dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            this.m_dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            this.m_dataGridViewCellStyle3.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.m_dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Window;
            this.m_dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            this.m_dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            dataGridView.DefaultCellStyle = m_dataGridViewCellStyle3;
            dataGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            dataGridView.EnableHeadersVisualStyles = false;
            dataGridView.MultiSelect = false;
            // Name carries the port number in invariant culture so it does not vary with the
            // user's locale.
            dataGridView.Name = "portTable" + portNo.ToString(CultureInfo.InvariantCulture);
            dataGridView.ReadOnly = true;
            dataGridView.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridView.RowHeadersVisible = false;
            dataGridView.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            // Width stays between the panel width less 50 and the full panel width; height is
            // capped at the panel height, which limits the height OnPageShow sets.
            dataGridView.MinimumSize = new Size(this.PanelChangeTables.Width - 50, 0);
            dataGridView.MaximumSize = new Size(this.PanelChangeTables.Width, this.PanelChangeTables.Height);

            return dataGridView;
        }
        /// <summary>
        /// Method that takes a dictionary and converts it into a datatable to be used in the datagridview to be displayed on the newparameterspage
        /// </summary>
        /// <param name="dic">dictionary containing parameter information</param>
        /// <param name="portNo">the port number the parameters belong to</param>
        /// <returns>the datatable containing the parameter information</returns>
        private DataTable ConvertDictionaryToDataTable(IDictionary dic, int portNo)
        {
            // Create the new little table to put in the port table
            DataTable dt = new DataTable();
            dt.Locale = CultureInfo.CurrentCulture;

            // Four columns with localized headers, in the order parameter number, description,
            // value, units, matching the row arrays added below.
            dt.Columns.Add(PF755HPC_StartupWizard.Resources.PF755HPC_SummaryPage.ParameterText, typeof(object));
            dt.Columns.Add(PF755HPC_StartupWizard.Resources.PF755HPC_SummaryPage.DescriptionText, typeof(object));
            dt.Columns.Add(PF755HPC_StartupWizard.Resources.PF755HPC_SummaryPage.ValueText, typeof(object));
            dt.Columns.Add(PF755HPC_StartupWizard.Resources.PF755HPC_SummaryPage.UnitsText, typeof(object));

            #region fillPortTable

            // A null dictionary gives a table with headers and no rows.
            if (dic != null)
            {
                foreach (ParameterID param in dic.Keys)
                {
                    structFullParameterInfo fpi;
                    // Only the dictionary keys are read; each lookup builds a new ParameterID from
                    // portNo with the key's number and type, so the port passed in decides which
                    // device is queried.
                    DeviceAccessObj.GetFullParameterDescription(new ParameterID(portNo, param.Number, param.Type), out fpi);
                    string s = "";
                    DeviceAccessObj.GetParameterEngineerValueString(new ParameterID(portNo, param.Number, param.Type), out s);
                    // Row holds the parameter number, its name, the engineering value string and
                    // the unit text.
                    dt.Rows.Add(new object[] { param.Number, fpi.strName, s, fpi.strUnit });
                }
            }

            #endregion

            return dt;
        }

        /// <summary>
        /// Prints one page of the summary
        /// </summary>
        /// <param name="sender">generic sender</param>
        /// <param name="e">printpage arguments</param>
        private void PrintDocument1_PrintPage(object sender, PrintPageEventArgs e)
        {
            // Layout in page units: 10 is the text offset inside a row, 50 the left margin, 30 the
            // row height, 100 the title's Y; extraHeight is used only in the page-fit estimate.
            // currentHeight counts rows drawn on this page and tableCount numbers tables started
            // on this page from 1.
            int marginBetweenSections = 10;
            int width = 0;
            int sideMargin = 50;

            int height = 30;
            int yPosition = 100;
            int currentHeight = 0;
            int tableCount = 1;
            int extraHeight = 150;

            string deviceFamily;

            // The title uses the family text of port 0 and is drawn on every page, since each call
            // starts here.
            DeviceAccessObj.GetDeviceFamilyText(0, out deviceFamily);
            Font titleFont = new Font(new DataGridView().Font.FontFamily, 18, FontStyle.Bold);
            string title = String.Format(CultureInfo.CurrentCulture, PF755HPC_StartupWizard.Resources.PF755HPC_SummaryPage.titleText, deviceFamily);
            e.Graphics.DrawString(title, titleFont, Brushes.Black, sideMargin + 140, yPosition);
            yPosition += 75;

            // With no tables only the title prints and HasMorePages keeps its default false, so
            // the job is one page.
            if (m_dataToDisplay.Count < 1)
            {
                return;
            }


            // Column widths are shared by all tables so columns line up across ports; the count
            // comes from the first grid, and every table is built with the same four columns.
            float[] maxWidth = new float[m_dataToDisplay[0].Columns.Count];

            Font printFont = new Font(Font.Name, 12);


            //find the maximum width for each column amongst all pages
            for (int i = 0; i < maxWidth.Length; i++)
            {
                // Each width starts at the header text width and grows to the widest cell in that
                // column across every grid, measured in the 12-point print font; width sums them
                // for the header band.
                maxWidth[i] = e.Graphics.MeasureString(m_dataToDisplay[0].Columns[i].HeaderCell.Value.ToString(), printFont).Width;
                for (int k = 0; k < m_dataToDisplay.Count; k++)
                {
                    for (int j = 0; j < m_dataToDisplay[k].Rows.Count; j++)
                    {
                        if (maxWidth[i] < e.Graphics.MeasureString(m_dataToDisplay[k].Rows[j].Cells[i].Value.ToString(), printFont).Width)
                        {
                            maxWidth[i] = e.Graphics.MeasureString(m_dataToDisplay[k].Rows[j].Cells[i].Value.ToString(), printFont).Width;
                        }
                    }
                }
                width += (int)maxWidth[i];
            }

            // Starts at the table where the previous page stopped.
            for (int i = m_portsPrinted; i < m_dataToDisplay.Count; i++)
            {

                sideMargin = 50;
                string deviceName;
                DeviceAccessObj.GetDeviceFamilyText((int)m_portNumbers[i], out deviceName);

                Font portNameFont = new Font(m_dataToDisplay[i].Font.FontFamily, 18);
                string textToDraw = String.Format(CultureInfo.CurrentCulture, PF755HPC_StartupWizard.Resources.PF755HPC_SummaryPage.portText, deviceName, m_portNumbers[i]);
                // When a table continues onto a new page its port heading, header band and column
                // headers are drawn again.
                e.Graphics.DrawString(textToDraw, portNameFont, Brushes.Black, sideMargin - 5, yPosition);
                yPosition += 50;

                e.Graphics.FillRectangle(Brushes.LightGray, sideMargin, yPosition, width, height);
                e.Graphics.DrawRectangle(new Pen(Brushes.DarkGray, 2), sideMargin, yPosition, width, height);

                //Draw Column Headers
                for (int j = 0; j < m_dataToDisplay[i].Columns.Count; j++)
                {
                    e.Graphics.DrawString(m_dataToDisplay[i].Columns[j].HeaderText, printFont, Brushes.Black, sideMargin, yPosition + marginBetweenSections);
                    sideMargin += (int)maxWidth[j];
                }

                // Resume row is m_rowsPrinted, which is nonzero only for a table carried over from
                // the previous page.
                int tracker = this.m_rowsPrinted;
                yPosition += height;
                bool isFirstPage = true;
                int alternator = 0;

                while (tracker < m_dataToDisplay[i].Rows.Count)
                {
                    sideMargin = 50;

                    // alternator becomes 1 only when the first row drawn for this table on this
                    // page has an odd index, and rows whose parity differs from alternator are
                    // shaded; so the first row on a page is unshaded, e.g. resuming at row 7
                    // shades rows 8, 10 and so on.
                    if ((tracker % 2 != 0) && (isFirstPage == true))
                    {
                        alternator = 1;
                    }

                    for (int j = 0; j < m_dataToDisplay[i].Columns.Count; j++)
                    {
                        if (tracker % 2 != alternator)
                        {
                            e.Graphics.FillRectangle(Brushes.LightGray, sideMargin, yPosition, maxWidth[j], height);
                        }
                        e.Graphics.DrawString(m_dataToDisplay[i].Rows[tracker].Cells[j].Value.ToString(), printFont, Brushes.Black, sideMargin, yPosition + marginBetweenSections);
                        sideMargin += (int)maxWidth[j];
                    }

                    // The row is counted before the fit check, so the row that crosses the limit
                    // stays on this page and the next page resumes at the following row.
                    m_rowsPrinted++;
                    tracker++;
                    currentHeight++;

                    // Estimated height used: (rows on this page + 2) row heights, plus the port
                    // heading font height and 50 per table started, plus the title font height, 75
                    // and 150 spare; e.g. 10 rows in the first table give a row part of (10 + 2) *
                    // 30 = 360. It is compared with the bottom margin, not with yPosition.
                    int tableHeight = (((currentHeight + 2) * height) + (((portNameFont.Height) + 50) * tableCount) + titleFont.Height + 75 + extraHeight);
                    yPosition += height;
                    if (tableHeight > e.MarginBounds.Bottom)
                    {
                        // Returning with HasMorePages true makes the print document call this
                        // handler again for a new page, with m_portsPrinted and m_rowsPrinted
                        // still pointing into this table.
                        e.HasMorePages = true;
                        return;
                    }
                    else
                    {
                        e.HasMorePages = false;
                        isFirstPage = false;
                    }
                }

                e.HasMorePages = false;
                // Table finished: move to the next table, leave a 50 gap and restart its rows at
                // 0.
                m_portsPrinted++;
                tableCount++;
                yPosition += 50;
                m_rowsPrinted = 0;
            }

            // All tables printed, so the next print job starts with the first table.
            m_portsPrinted = 0;



        }

        /// <summary>
        /// Opens the dialog for printing the page
        /// </summary>
        /// <param name="sender">generic sender</param>
        /// <param name="e">EventArgs</param>
        private void PrintButton_Click(object sender, EventArgs e)
        {

            // Prints only when the user confirms the dialog; the dialog is bound to printDocument,
            // so the printer chosen there applies.
            if (printDialog.ShowDialog() == DialogResult.OK)
            {
                printDocument.PrinterSettings = printDocument.PrinterSettings;
                // Removing before adding keeps exactly one subscription however often the button
                // is clicked; removing a handler that is not attached does nothing. Two
                // subscriptions would run this handler twice per page and advance the shared
                // counters twice.
                printDocument.PrintPage -= new PrintPageEventHandler(this.PrintDocument1_PrintPage);
                printDocument.PrintPage += new PrintPageEventHandler(this.PrintDocument1_PrintPage);
                // Print raises PrintPage once per page until the handler leaves HasMorePages
                // false.
                printDocument.Print();
            }
        }
        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing"> to indicate whether object is being disposed</param>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer component container, if one was created, before the base
            // dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initialize Components
        /// </summary>
        private void InitializeComponent()
        {

            ComponentResourceManager resources = new ComponentResourceManager(typeof(PF755HPC_SummaryPage));
            this.printDocument = new System.Drawing.Printing.PrintDocument();
            this.printDialog = new System.Windows.Forms.PrintDialog();
            this.printButton = new System.Windows.Forms.Button();
            this.PanelChangeTables = new System.Windows.Forms.Panel();
            this.noChangesLabel = new System.Windows.Forms.Label();
            this.LabelHeader = new System.Windows.Forms.Label();
            this.loadingLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // printDialog
            // 
            this.printDialog.Document = this.printDocument;
            // 
            // printButton
            // 
            resources.ApplyResources(this.printButton, "printButton");
            this.printButton.Name = "printButton";
            this.printButton.UseVisualStyleBackColor = true;
            this.printButton.Click += new System.EventHandler(this.PrintButton_Click);
            // 
            // PanelChangeTables
            // 
            resources.ApplyResources(this.PanelChangeTables, "PanelChangeTables");
            this.PanelChangeTables.Name = "PanelChangeTables";
            // 
            // noChangesLabel
            // 
            resources.ApplyResources(this.noChangesLabel, "noChangesLabel");
            this.noChangesLabel.Name = "noChangesLabel";
            // 
            // LabelHeader
            // 
            resources.ApplyResources(this.LabelHeader, "LabelHeader");
            this.LabelHeader.ForeColor = System.Drawing.Color.FromArgb(0, 51, 153);
            this.LabelHeader.Name = "LabelHeader";
            // 
            // loadingLabel
            // 
            resources.ApplyResources(this.loadingLabel, "loadingLabel");
            this.loadingLabel.Name = "loadingLabel";
            // 
            // PF755HPC_SummaryPage
            // 
            this.Controls.Add(this.loadingLabel);
            this.Controls.Add(this.noChangesLabel);
            this.Controls.Add(this.LabelHeader);
            this.Controls.Add(this.printButton);
            this.Controls.Add(this.PanelChangeTables);
            this.Name = "PF755HPC_SummaryPage";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
