/*
 * Shows a dialog where the user picks a target platform and orientation for the current
 * application, and compares the current and target platforms. The constructor calls InitData,
 * which reads the current application info, the platform list and the list of allowed target
 * catalogs from the global project service. InitData then selects a target platform, and that
 * selection's handler sets the target version, the target name, the image and the comparison grid.
 * m_PlatformInfoList is shared by every lookup: the current platform is found by PlatformType and
 * the selected target by PlatformDisplayName. Pressing OK validates the target name and fills
 * NewCatalog, NewOrientation and NewAppName for the caller.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Drawing;

using Microsoft.VisualStudio.Shell;
using JALROTIX.CommonLibrary.Runtime.SystemInfo;
using JALROTIX.CommonLibrary.Runtime.ApplicationManager;
using JALROTIX.PVcPrjOrgPackage.Interfaces;
using JALROTIX.PVcBridgePackage.Interfaces;
using JALROTIX.PVcBridgePackage.Interfaces.PVcSystemInfo;
using JALROTIX.PanelDeviceLibrary;

namespace JALROTIX.PVcPrjOrgPackage
{
    public partial class ChangeCatalogDialog : Form
    {
        /// <summary>
        /// Target name used when leaving the SLC series with an application whose name still starts
        /// with "PVcApplication".
        /// </summary>
        const string PV800_DEFAULT_APP_NAME = "PV800_App1";
        /// <summary>
        /// Filled by InitData from the project service; stays null if that service is unavailable.
        /// </summary>
        private List<PlatformInfo> m_PlatformInfoList;
        /// <summary>
        /// Source of the left-hand column of the dialog, including the feature values compared in
        /// the grid.
        /// </summary>
        private ApplicationInfo m_CurrentAppInfo;

        /// <summary>
        /// Stays Landscape unless the OK handler reads a value from the orientation combo.
        /// </summary>
        private PlatformOrientation m_NewOrientation = PlatformOrientation.Landscape;

        /// <summary>
        /// Set in the OK handler from the selected platform text, before the name check runs, so it
        /// changes even when validation fails.
        /// </summary>
        public string NewCatalog
        {
            get;
            set;
        }

        /// <summary>
        /// Assigned only when CheckValidAppName succeeds.
        /// </summary>
        public string NewAppName
        {
            get;
            set;
        }

        public PlatformOrientation NewOrientation
        {
            get
            {
                return m_NewOrientation;
            }
            set
            {
                m_NewOrientation = value;
            }
        }

        /// <summary>
        /// InitGrid runs after InitData, so the grid is rebuilt once both combos hold their final
        /// selections.
        /// </summary>
        public ChangeCatalogDialog()
        {
            InitializeComponent();

            InitData();
            InitGrid();

            // The comparison panel starts hidden and the form shrinks by the panel's height;
            // linkLabel1_LinkClicked adds and removes the same amount, so the two stay paired.
            panel1.Visible = false;
            Height -= panel1.Height;

            linkLabel1.Text = PVcPrjOrgPkgStrRes.ShowDetailComparison;

            ShowIcon = false;

            StartPosition = FormStartPosition.CenterParent;
        }

        private void InitData()
        {
            // If the service is missing, nothing is loaded, and later grid code fails inside its
            // own try/catch.
            IPVcPrjOrgService prjSvr = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;

            if (prjSvr == null)
                return;

            prjSvr.GetCurrentApplicationInfo(out m_CurrentAppInfo);
            prjSvr.GetPlatformInfoList(out m_PlatformInfoList);

            List<string> changeCatalogList;
            prjSvr.GetChangePVcCatalogList(out changeCatalogList);

            #region set current data
            lblCurrentAppName.Text = m_CurrentAppInfo.Name;
            labelTargetAppName.Text = m_CurrentAppInfo.Name;

            // Compares the enum's name, so any orientation other than Landscape is shown as
            // Portrait.
            lblCurrentOrientation.Text = m_CurrentAppInfo.Orientation.ToString() == "Landscape" ? PVcPrjOrgPkgStrRes.Landscape :
                PVcPrjOrgPkgStrRes.Portrait;
            lblCurrentPlatform.Text = m_CurrentAppInfo.PlatformDisplayName;
            lblCurrentVersion.Text = m_CurrentAppInfo.Version;
            #endregion set current data

            #region set picture
            // RotateFlip changes an image in place, so the portrait path clones the shared
            // platform image first and leaves the list entry unrotated.
            if (m_CurrentAppInfo.Orientation == PlatformOrientation.Portrait)
            {
                PlatformInfo matchedInfo = m_PlatformInfoList.FirstOrDefault(x => x.PlatformType == m_CurrentAppInfo.PlatformInfo.PlatformType);

                if (matchedInfo != null)
                {
                    picCurrentCatalog.Image = matchedInfo.PlatformImageLarge.Clone() as Image;   
                }

                if (picCurrentCatalog.Image != null)
                {
                    // A 270-degree clockwise turn makes the landscape artwork stand upright for
                    // portrait.
                    picCurrentCatalog.Image.RotateFlip(RotateFlipType.Rotate270FlipNone);
                }
            }
            else
            {
                // Landscape shows the shared image as it is, with no clone because it is not
                // altered.
                picCurrentCatalog.Image = m_PlatformInfoList.FirstOrDefault(x => x.PlatformType == m_CurrentAppInfo.PlatformInfo.PlatformType).PlatformImageLarge;  
            }
            #endregion set picture

            #region new data
            cmbTargetPlatform.Items.AddRange(changeCatalogList.ToArray());
            // Setting SelectedItem raises cmbTargetPlatform_SelectedIndexChanged, which fills the
            // target version, name and grid. This happens before the orientation list is bound, so
            // ShowTargetImage returns early on that pass. If the string is not in the list,
            // the first entry is selected.
            cmbTargetPlatform.SelectedItem = "2711R-T10T";   
            // Falls back to the first catalog when the preferred one is not offered, which also
            // runs the platform handler.
            if (cmbTargetPlatform.SelectedIndex < 0 && cmbTargetPlatform.Items.Count > 0)
                cmbTargetPlatform.SelectedIndex = 0;

            // Landscape must stay at index 0, because the platform handler forces index 0 to mean
            // Landscape for platforms without orientation support.
            List<OrientationItem> orientationDs = new List<OrientationItem>();
            orientationDs.Add(new OrientationItem(PVcPrjOrgPkgStrRes.Landscape, PlatformOrientation.Landscape));
            orientationDs.Add(new OrientationItem(PVcPrjOrgPkgStrRes.Portrait, PlatformOrientation.Portrait));
            // Binding the data source raises the orientation SelectedIndexChanged event; the list
            // is no longer empty, so ShowTargetImage now draws the target image.
            cmbTargetOrientation.DataSource = orientationDs;
            cmbTargetOrientation.DisplayMember = "Description";
            cmbTargetOrientation.ValueMember = "Value";
            cmbTargetOrientation.SelectedIndex = 0;
            #endregion new data
        }

        #region process button click
        /// <summary>
        /// Because button2 carries no DialogResult of its own, the dialog closes only when this
        /// handler sets OK; None keeps it open after a failed check.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            NewCatalog = cmbTargetPlatform.SelectedItem.ToString();
            m_NewOrientation = (PlatformOrientation)cmbTargetOrientation.SelectedValue;

            if (CheckValidAppName())
            {
                NewAppName = labelTargetAppName.Text;
                DialogResult = DialogResult.OK;
            }
            else
            {
                DialogResult = DialogResult.None;

                // After a failed check, the target name goes back to the current application's
                // name.
                labelTargetAppName.Text = lblCurrentAppName.Text;
                labelTargetAppName.Focus();   
            }
        }

        /// <summary>
        /// Trims the name and checks it with IsValidAppName. A valid name longer than 50 characters
        /// is cut to 50, written back to the label and still accepted after a warning; a
        /// 63-character name, for example, keeps its first 50. A name of 50 or fewer characters is
        /// not written back, so NewAppName takes the label text as it was.
        /// </summary>
        private bool CheckValidAppName()
        {
            bool result = true;
            string appName = string.Empty;

            appName = labelTargetAppName.Text.Trim();

            result = PVcApplication.IsValidAppName(appName);

            if (result)
            {
                if( appName.Length > 50 )
                {
                    string tipText = string.Format(PVcPanelDeviceLibStrRes.TextLengthExceedAndTruncate, 
                                                    PVcPanelDeviceLibStrRes.Name, 50);
                    appName = appName.Substring( 0, 50 );
                    labelTargetAppName.Text = appName;

                    MessageBox.Show(tipText, PVcPanelDeviceLibStrRes.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }

            if (!result)
            {
                MessageBox.Show(PVcPrjOrgPkgStrRes.InvalidAppNameMessage, PVcPrjOrgPkgStrRes.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return result;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Toggles the comparison panel and its link text, then recentres the form because its
        /// height changed.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (panel1.Visible == false)
            {
                linkLabel1.Text = PVcPrjOrgPkgStrRes.HideDetailComparison;
                Height += panel1.Height;
                panel1.Visible = true;
            }
            else
            {
                linkLabel1.Text = PVcPrjOrgPkgStrRes.ShowDetailComparison;
                Height -= panel1.Height;
                panel1.Visible = false;
            }

            CenterToParent();
        }
        #endregion process button click

        private void cmbTargetOrientation_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowTargetImage();
        }

        /// <summary>
        /// Runs on every platform change, including the first selection made inside InitData. The
        /// bridge service supplies target versions; without it the handler does nothing.
        /// </summary>
        private void cmbTargetPlatform_SelectedIndexChanged(object sender, EventArgs e)
        {
            IPVcSystemInfo systemInfo = Package.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcSystemInfo;
            if (systemInfo == null)
                return;

            PlatformInfo matchedInfo = m_PlatformInfoList.FirstOrDefault(
                                                    x => x.PlatformDisplayName == cmbTargetPlatform.SelectedItem.ToString());

            // For platforms without orientation support, Landscape is forced and the combo is
            // locked. The item count check matters on the first pass, when the orientation list is
            // not yet bound.
            if (!matchedInfo.SupportsOrientation)
            {
                if (cmbTargetOrientation.Items.Count > 0)
                {
                    cmbTargetOrientation.SelectedIndex = 0;
                }

                cmbTargetOrientation.Enabled = false;
            }
            else
            {
                cmbTargetOrientation.Enabled = true;
            }

            ShowTargetImage();

            #region set new data
            // An SLC target gets a fixed version text and keeps the current name unchanged.
            if (matchedInfo.Series == JALROTIX.CommonLibrary.Runtime.SystemInfo.PlatformSeriesEnum.SLC)
            {
                lblTargetVersion.Text = "1.80";
                labelTargetAppName.Text = lblCurrentAppName.Text;
            }
            else
            {
                //get platform version
                lblTargetVersion.Text = systemInfo.GetPlatformVersion(matchedInfo.Series);

                Platform current = PlatformList.currentPlatform;

                if (current.Series == JALROTIX.CommonLibrary.Runtime.SystemInfo.PlatformSeriesEnum.SLC)
                {
                    const string appName = "PVcApplication";
                    const string appName2 = "PV800_";

                    if (lblCurrentAppName.Text.StartsWith(appName, StringComparison.InvariantCulture))
                    {
                        labelTargetAppName.Text = PV800_DEFAULT_APP_NAME;
                    }
                    else if( !lblCurrentAppName.Text.StartsWith(appName2, StringComparison.InvariantCulture))
                    {
                        labelTargetAppName.Text = appName2 + lblCurrentAppName.Text;
                    }
                }
                else
                {
                    labelTargetAppName.Text = lblCurrentAppName.Text;
                }
            }

            //clear the grid
            ClearResults();
            InitGrid();
            #endregion set new data
        }

        /// <summary>
        /// Returns early until the orientation list is bound. It then clones the target's large
        /// image so the rotation does not touch the shared one, and calls DoEvents so the picture
        /// repaints at once.
        /// </summary>
        private void ShowTargetImage()
        {
            if (cmbTargetOrientation.Items.Count <= 0)
                return;

            PlatformInfo matchedInfo = m_PlatformInfoList.FirstOrDefault( 
                                                x => x.PlatformDisplayName == cmbTargetPlatform.SelectedItem.ToString());
            if (cmbTargetPlatform.SelectedItem.ToString() != string.Empty)
            {
                picTargetCatalog.Image = matchedInfo.PlatformImageLarge.Clone() as Image;
            }

            picTargetCatalog.Invalidate();

            Application.DoEvents();

            OrientationItem selectItem = (OrientationItem)cmbTargetOrientation.SelectedItem;

            // The choice is made by matching the localized description text, not the enum value.
            if (selectItem.Description == PVcPrjOrgPkgStrRes.Portrait)
            {
                picTargetCatalog.Image.RotateFlip(RotateFlipType.Rotate270FlipNone);
            }

            picTargetCatalog.Invalidate();
            Application.DoEvents();   
        }
     
        #region compare
        /// <summary>
        /// Turning off column generation keeps the designer's four columns, which bind by
        /// DataPropertyName. A null NullValue leaves Status cells without a warning blank instead
        /// of showing a placeholder image.
        /// </summary>
        private void InitGrid()
        {
            dgComparisonView.AutoGenerateColumns = false;
            dgComparisonView.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            dgComparisonView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            dgComparisonView.Columns["Status"].DefaultCellStyle.NullValue = null;
            InitializeDataTable();
            SetGridData();
        }

        /// <summary>
        /// Creates an empty table whose four column names match the grid columns' DataPropertyName
        /// values.
        /// </summary>
        private DataTable InitializeDataTable()
        {
            DataTable dt = new DataTable();
            try
            {
                DataColumn dtcStatus = new DataColumn("Status", typeof(Image));
                DataColumn dtcFeature = new DataColumn("Feature", typeof(string));
                DataColumn dtcCurrentValue = new DataColumn("CurrentValue", typeof(string));
                DataColumn dtcTargetValue = new DataColumn("TargetValue", typeof(string));

                dt.Columns.AddRange(new DataColumn[] { dtcStatus, dtcFeature, dtcCurrentValue, dtcTargetValue });
            }
            catch (Exception)
            {
            }
            return dt;
        }

        /// <summary>
        /// Builds one row per feature in the fixed order of featureArr, so position i in both
        /// PlatformFeaturesArray values must hold the same feature. Any exception leaves the grid
        /// as it was, with no message shown.
        /// </summary>
        public void SetGridData()
        {
            try
            {
                DataTable dtResults = this.InitializeDataTable();

                string[] featureArr = { PVcPrjOrgPkgStrRes.Catalog, 
                                        PVcPrjOrgPkgStrRes.Dimension, 
                                        PVcPrjOrgPkgStrRes.Width,
                                        PVcPrjOrgPkgStrRes.Height,
                                        PVcPrjOrgPkgStrRes.Keys,
                                        PVcPrjOrgPkgStrRes.Colors, 
                                        PVcPrjOrgPkgStrRes.Touch, 
                                        PVcPrjOrgPkgStrRes.Ethernet, 
                                        PVcPrjOrgPkgStrRes.Serial, 
                                        PVcPrjOrgPkgStrRes.Orientation,
                                        PVcPrjOrgPkgStrRes.Animation,
                                        PVcPrjOrgPkgStrRes.RichSymbols,
                                        PVcPrjOrgPkgStrRes.RSLinx
                                      };

                string[] currentArr = m_CurrentAppInfo.PlatformInfo.PlatformFeaturesArray;

                PlatformInfo matchedInfo = m_PlatformInfoList.FirstOrDefault(
                                                    x => x.PlatformDisplayName == cmbTargetPlatform.SelectedItem.ToString());

                string[] newArr = matchedInfo.PlatformFeaturesArray;
                // Matches featureArr's 13 entries; a feature array shorter than 13 throws and
                // stops the build inside the try block.
                int len = 13;

                for (int i = 0; i < len; i++)
                {
                    // Literal "Yes" and "No" become the localized strings, and numbers such as
                    // widths pass through unchanged; CheckWarnings depends on both.
                    DataRow dr = dtResults.Rows.Add(null, featureArr[i],
                        currentArr[i] == "Yes" ? PVcPrjOrgPkgStrRes.Yes : (currentArr[i] == "No" ? PVcPrjOrgPkgStrRes.No : currentArr[i]),
                        newArr[i] == "Yes" ? PVcPrjOrgPkgStrRes.Yes : (newArr[i] == "No" ? PVcPrjOrgPkgStrRes.No : newArr[i]));
                }

                dgComparisonView.DataSource = dtResults;
                dgComparisonView.ClearSelection();

                //check warnings
                CheckWarnings();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Clears the rows and columns of the bound table before unbinding it.
        /// </summary>
        public void ClearResults()
        {
            try
            {
                DataTable dt = dgComparisonView.DataSource as DataTable;

                if (dt != null)
                {
                    dt.Clear();
                    dt.Columns.Clear();
                }

                dgComparisonView.DataSource = null;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Rows 1 to 5 warn when the current numeric value exceeds the target's; for example, a
        /// current width of 800 against a target of 640 flags row 2. Rows 6 to 8 warn when the
        /// current value is Yes and the target's is No. The warning image goes in column 0, and the
        /// tooltip names the target and current catalogs from row 0. A non-numeric value makes
        /// Convert throw, which skips every later check.
        /// </summary>
        private void CheckWarnings()
        {
            try
            {
                DataTable dt = dgComparisonView.DataSource as DataTable;

                if (dt != null)
                {
                    if (Convert.ToInt32(dt.Rows[1][2]) > Convert.ToInt32(dt.Rows[1][3]))
                    {
                        //size
                        dt.Rows[1][0] = PVcPrjOrgResources.Warnings;
                        DataGridViewCell cell = dgComparisonView.Rows[1].Cells[0];
                        cell.ToolTipText = string.Format(PVcPrjOrgPkgStrRes.WarningSize, dt.Rows[0][3], dt.Rows[0][2]);
                    }

                    if (Convert.ToInt32(dt.Rows[2][2]) > Convert.ToInt32(dt.Rows[2][3]))
                    {
                        //width
                        dt.Rows[2][0] = PVcPrjOrgResources.Warnings;
                        DataGridViewCell cell = dgComparisonView.Rows[2].Cells[0];
                        cell.ToolTipText = string.Format(PVcPrjOrgPkgStrRes.WarningWidth, dt.Rows[0][3], dt.Rows[0][2]);
                    }

                    if (Convert.ToInt32(dt.Rows[3][2]) > Convert.ToInt32(dt.Rows[3][3]))
                    {
                        //height
                        dt.Rows[3][0] = PVcPrjOrgResources.Warnings;
                        DataGridViewCell cell = dgComparisonView.Rows[3].Cells[0];
                        cell.ToolTipText = string.Format(PVcPrjOrgPkgStrRes.WarningHeight, dt.Rows[0][3], dt.Rows[0][2]);
                    }

                    if (Convert.ToInt32(dt.Rows[4][2]) > Convert.ToInt32(dt.Rows[4][3]))
                    {
                        //keys
                        dt.Rows[4][0] = PVcPrjOrgResources.Warnings;
                        DataGridViewCell cell = dgComparisonView.Rows[4].Cells[0];
                        cell.ToolTipText = string.Format(PVcPrjOrgPkgStrRes.WarningKeys, dt.Rows[0][3], dt.Rows[0][2]);
                    }

                    if (Convert.ToInt32(dt.Rows[5][2]) > Convert.ToInt32(dt.Rows[5][3]))
                    {
                        //colors
                        dt.Rows[5][0] = PVcPrjOrgResources.Warnings;
                        DataGridViewCell cell = dgComparisonView.Rows[5].Cells[0];
                        cell.ToolTipText = string.Format(PVcPrjOrgPkgStrRes.WarningColors, dt.Rows[0][3], dt.Rows[0][2]);
                    }

                    //touch
                    if (dt.Rows[6][2].ToString() == PVcPrjOrgPkgStrRes.Yes && dt.Rows[6][3].ToString() == PVcPrjOrgPkgStrRes.No)
                    {
                        dt.Rows[6][0] = PVcPrjOrgResources.Warnings;
                        DataGridViewCell cell = dgComparisonView.Rows[6].Cells[0];
                        cell.ToolTipText = string.Format(PVcPrjOrgPkgStrRes.WarningTouch, dt.Rows[0][3]);
                    }

                    //Ethernet
                    if (dt.Rows[7][2].ToString() == PVcPrjOrgPkgStrRes.Yes && dt.Rows[7][3].ToString() == PVcPrjOrgPkgStrRes.No)
                    {
                        dt.Rows[7][0] = PVcPrjOrgResources.Warnings;
                        DataGridViewCell cell = dgComparisonView.Rows[7].Cells[0];
                        cell.ToolTipText = string.Format(PVcPrjOrgPkgStrRes.WarningEthernet, dt.Rows[0][3]);
                    }

                    //Serial
                    if (dt.Rows[8][2].ToString() == PVcPrjOrgPkgStrRes.Yes && dt.Rows[8][3].ToString() == PVcPrjOrgPkgStrRes.No)
                    {
                        dt.Rows[8][0] = PVcPrjOrgResources.Warnings;
                        DataGridViewCell cell = dgComparisonView.Rows[8].Cells[0];
                        cell.ToolTipText = string.Format(PVcPrjOrgPkgStrRes.WarningSerial, dt.Rows[0][3]);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion compare

        /// <summary>
        /// Does not set e.ToolTipText; it reruns CheckWarnings, which writes ToolTipText directly
        /// on the flagged Status cells.
        /// </summary>
        private void dgComparisonView_CellToolTipTextNeeded(object sender, 
                        DataGridViewCellToolTipTextNeededEventArgs e)
        {
            CheckWarnings();
        }
    }
}
