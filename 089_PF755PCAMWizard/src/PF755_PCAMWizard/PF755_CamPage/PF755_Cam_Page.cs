/*
 * Edits one cam's profile as a table of master/slave points shown both in a grid and on a chart,
 * where the user drags or adds points on the chart or types values into the grid.
 * m_MasterPointList holds one point per grid row; UpdateUsedPointList keeps row 0 plus every row
 * up to EndPoint whose X exceeds all earlier kept rows, UpdateSlopeList derives one slope per kept
 * point, and the Calculate* and *CurveBuffer methods turn those kept points into position,
 * velocity, acceleration and jerk curves. After an edit the handlers rerun
 * UpdateDataGridViewErrors, UpdateUsedPointList, UpdateSlopeList and UpdatePointLists, and the
 * kept points must be rebuilt before the slopes. Cam One and the Aux cam share their first point
 * through AllCamInformation.PointZero: cam One publishes it when its row 0 moves or its page is
 * hidden, and the Aux page copies it in when shown. GetPendingChanges and ApplyChanges walk the
 * rows as two consecutive parameters per point, plus a bit mask of Cubic rows.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using RADrvWizardControls;
using RADrvWizardControls.Graph;
using ZenmeTro;

namespace PF755_PCAMWizard.PF755_CamPage
{
    /// <summary>
    /// Wizard page for one cam; the number passed to the constructor picks CamReference.One for 1
    /// and Aux for any other value, and that choice drives all later Aux-specific behaviour.
    /// </summary>
    public class PF755_Cam_Page : WizardPage
    {
        /// <summary>
        /// Owning wizard, set in OnLoad by casting Wizard; its AllCamInformation holds the values
        /// both cam pages share, such as PointZero, the start and end slopes, the point value
        /// limits and UseAuxCam.
        /// </summary>
        private PF755_PCAMWizard m_PCAMWizard;
        /// <summary>
        /// Supplies this cam's parameter numbers, EndPoint and the CamTypes mask, in which bit i
        /// set marks row i as Cubic, as PopulateDataGridView reads it.
        /// </summary>
        private CamInfo m_CamInfo;
        private CamReference m_CamRef;
        /// <summary>
        /// One entry per grid row in row order; the handlers that change an element also write the
        /// matching X and Y cells of dataGridView1 so row i and element i agree.
        /// </summary>
        private List<PointF> m_MasterPointList;
        /// <summary>
        /// Row 0 plus every row from 1 to EndPoint whose X is strictly greater than all earlier
        /// kept rows, so its X values strictly increase; rebuilt by UpdateUsedPointList and read by
        /// every curve calculation.
        /// </summary>
        private List<PointF> m_UsedPointList;
        /// <summary>
        /// Parallel to m_UsedPointList: the Linear or Cubic type of each kept row, taken from its
        /// CamTypes bit; entry i governs the span from kept point i to kept point i+1.
        /// </summary>
        private List<CamType> m_UsedCamTypes;
        /// <summary>
        /// Slope at each kept point, the same length as m_UsedPointList: StartSlope first, EndSlope
        /// last, secant slopes in between.
        /// </summary>
        private List<double> m_SlopeList;
        /// <summary>
        /// Visibility flag per data kind, keyed by the resource strings for Position, Velocity,
        /// Acceleration and Jerk; filled by UpdateVisibleData and flipped by the Show buttons.
        /// </summary>
        private Dictionary<string, bool> m_VisibleData;
        /// <summary>
        /// True when some row from 1 to EndPoint fails IsPointValid; set by
        /// UpdateDataGridViewErrors and read when adding points and when deciding the end-point
        /// error text.
        /// </summary>
        private bool m_bPointListError;
        /// <summary>
        /// Chart size as a fraction of the page size, measured right after InitializeComponent;
        /// these two fields hold the height and width ratios.
        /// </summary>
        private double m_WidthPercent;
        private double m_HeightPercent;

        /// <summary>
        /// Sets only the titles and the cam reference; all setup that needs the owning wizard is
        /// done in OnLoad.
        /// </summary>
        public PF755_Cam_Page(int cam_num)
        {
            // InitializeComponent must come first, since the size ratios below read the chart's
            // and page's designed sizes.
            InitializeComponent();

            // With a 400-pixel-high chart on an 800-pixel-high page this gives 0.5; the double
            // cast avoids integer division, which would give 0.
            m_HeightPercent = (double)Cam1ChartControl.Height / Height;
            m_WidthPercent = (double)Cam1ChartControl.Width / Width;

            // CamTitle is a format string that receives the cam number.
            string labelText = string.Format(My.Resources.PF755_Cam_Page2.CamTitle, cam_num);
            TreeItemText = labelText;
            // The += appends the title suffix to labelText after TreeItemText was already
            // assigned, so only TitleLabel shows the suffix.
            TitleLabel.Text = labelText += My.Resources.PF755_Cam_Page2.TitleLabel;

            // Only cam number 1 maps to CamReference.One; any other number, including 0, gives
            // Aux.
            m_CamRef = cam_num == 1 ? CamReference.One : CamReference.Aux;
        }

        /// <summary>
        /// Builds all page state once the page is attached to its wizard; the order of steps
        /// matters because each Update* call reads what the earlier ones produced.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {

            // The page requires a PF755_PCAMWizard: with any other wizard type the as-cast yields
            // null and the next line throws a NullReferenceException.
            m_PCAMWizard = Wizard as PF755_PCAMWizard;

            // CamInfo is built before base.OnLoad so this cam's end-point parameter number is
            // available for the text box below.
            m_CamInfo = new CamInfo(m_CamRef, m_PCAMWizard.AllCamInformation, m_PCAMWizard);

            // Replaces the parameter number given to EndPointTextBox in InitializeComponent with
            // this cam's own end-point parameter, and does so before base.OnLoad runs.
            EndPointTextBox.ParameterNumber = m_CamInfo.EndPointParam;

            base.OnLoad(e);


            // The lists are created here rather than in the constructor, so no Update* method may
            // run before OnLoad.
            m_MasterPointList = new List<PointF>();
            m_UsedPointList = new List<PointF>();
            m_UsedCamTypes = new List<CamType>();
            m_SlopeList = new List<double>();
            m_VisibleData = new Dictionary<string, bool>();
            // LoadPointValues fixes the number of rows; later edits replace elements in place but
            // never add or remove any, so the count stays equal to the grid's row count.
            m_MasterPointList.AddRange(m_CamInfo.LoadPointValues());

            //this function updates UsedPointList, so it should be called before UpdateSlopeList
            UpdateUsedPointList();

            UpdateSlopeList();

            // Grid rows must exist before tool tips are set, since SetDataGridViewToolTips indexes
            // rows directly; the chart gets its position list only further down, and
            // dataGridView1_CellEnter returns early until it exists.
            PopulateDataGridView();
            SetDataGridViewToolTips();

            // The graph scale uses the shared MinPointValue and MaxPointValue, the same bounds
            // DataGridView1_CellEndEdit clamps typed values to.
            Cam1ChartControl.SetGraphScale(new GraphScale(0, 0, 1000, 1000, m_PCAMWizard.AllCamInformation.MinPointValue, m_PCAMWizard.AllCamInformation.MinPointValue, m_PCAMWizard.AllCamInformation.MaxPointValue, m_PCAMWizard.AllCamInformation.MaxPointValue));


            // Position is the only curve and point list not marked read-only: its point list is
            // what the user drags, while CalculatePosition and PositionCurveBuffer supply the
            // drawn line.
            Cam1ChartControl.AddCurve(new Curve(My.Resources.PF755_Cam_Page2.PositionCurve,Color.Blue, true, new Curve.CurveFunction(CalculatePosition)));
            Cam1ChartControl.AddPointList(new PointList(My.Resources.PF755_Cam_Page2.PositionPointList, Color.Blue, true));
            Cam1ChartControl.SetMaxPoints(My.Resources.PF755_Cam_Page2.PositionPointList, 16);
            Cam1ChartControl.SetNumDecimalPlaces(My.Resources.PF755_Cam_Page2.PositionPointList, 2);
            Cam1ChartControl.SetCurveBufferFunction(My.Resources.PF755_Cam_Page2.PositionCurve, new Curve.CurveBufferFunction(PositionCurveBuffer));

            // Velocity, acceleration and jerk are derived from the position points, so their
            // curves and point lists are read-only and each gets its own scale and buffer
            // function.
            Cam1ChartControl.AddCurve(new Curve(My.Resources.PF755_Cam_Page2.VelocityCurve, Color.Red, true, new Curve.CurveFunction(CalculateVelocity)));
            Cam1ChartControl.AddPointList(new PointList(My.Resources.PF755_Cam_Page2.VelocityPointList, Color.Red, true));
            Cam1ChartControl.SetReadOnlyDataObject(My.Resources.PF755_Cam_Page2.VelocityCurve);
            Cam1ChartControl.SetReadOnlyDataObject(My.Resources.PF755_Cam_Page2.VelocityPointList);
            Cam1ChartControl.SetCurveBufferFunction(My.Resources.PF755_Cam_Page2.VelocityCurve, new Curve.CurveBufferFunction(VelocityCurveBuffer));
            Cam1ChartControl.SetCurveScale(My.Resources.PF755_Cam_Page2.VelocityCurve, new GraphScale(0, 0, 1000, 20, -100000, -100000, 100000, 100000));
            Cam1ChartControl.SetPointListScale(My.Resources.PF755_Cam_Page2.VelocityPointList, new GraphScale(0, 0, 1000, 20, -100000, -100000, 100000, 100000));

            Cam1ChartControl.AddCurve(new Curve(My.Resources.PF755_Cam_Page2.AccelerationCurve, Color.Green, true, new Curve.CurveFunction(CalculateAcceleration)));
            Cam1ChartControl.AddPointList(new PointList(My.Resources.PF755_Cam_Page2.AccelerationPointList, Color.Green, true));
            Cam1ChartControl.SetReadOnlyDataObject(My.Resources.PF755_Cam_Page2.AccelerationCurve);
            Cam1ChartControl.SetReadOnlyDataObject(My.Resources.PF755_Cam_Page2.AccelerationPointList);
            Cam1ChartControl.SetCurveBufferFunction(My.Resources.PF755_Cam_Page2.AccelerationCurve, new Curve.CurveBufferFunction(AccelerationCurveBuffer));
            Cam1ChartControl.SetCurveScale(My.Resources.PF755_Cam_Page2.AccelerationCurve, new GraphScale(0, 0, 1000, 40, -100000, -100000, 100000, 100000));
            Cam1ChartControl.SetPointListScale(My.Resources.PF755_Cam_Page2.AccelerationPointList, new GraphScale(0, 0, 1000, 40, -100000, -100000, 100000, 100000));

            Cam1ChartControl.AddCurve(new Curve(My.Resources.PF755_Cam_Page2.JerkCurve, Color.Maroon, true, new Curve.CurveFunction(CalculateJerk)));
            Cam1ChartControl.AddPointList(new PointList(My.Resources.PF755_Cam_Page2.JerkPointList, Color.Maroon, true));
            Cam1ChartControl.SetReadOnlyDataObject(My.Resources.PF755_Cam_Page2.JerkCurve);
            Cam1ChartControl.SetReadOnlyDataObject(My.Resources.PF755_Cam_Page2.JerkPointList);
            Cam1ChartControl.SetCurveBufferFunction(My.Resources.PF755_Cam_Page2.JerkCurve, new Curve.CurveBufferFunction(JerkCurveBuffer));
            Cam1ChartControl.SetCurveScale(My.Resources.PF755_Cam_Page2.JerkCurve, new GraphScale(0, 0, 1000, 20, -100000, -100000, 100000, 100000));
            Cam1ChartControl.SetPointListScale(My.Resources.PF755_Cam_Page2.JerkPointList, new GraphScale(0, 0, 1000, 20, -100000, -100000, 100000, 100000));

            Cam1ChartControl.Show_GraphScale = true;
            Cam1ChartControl.UpdateDisplayItems();

            int[] zoomRange = new int[] {100000000,10000000,1000000,500000,100000,50000,20000,10000,5000,1000,500,200,100,50,20,10 };
            Cam1ChartControl.SetZoomRange(zoomRange,9);

            // Pointer moves over the chart refresh the read-out text boxes; selection changes on
            // the position point list carry every drag and every new point into
            // CamPage_OnSelectedPointChangeEvent.
            Cam1ChartControl.OnMouseLocationChangeEvent += new ChartControl.MouseLocationChangeEventHandler(Cam1ChartControl_OnMouseLocationChangeEvent);
            Cam1ChartControl.getPointList(My.Resources.PF755_Cam_Page2.PositionPointList).OnSelectedPointChangeEvent += new PointList.SelectedPointChangeEventHandler(CamPage_OnSelectedPointChangeEvent);

            // On the Aux page point 0 follows PointZero from cam One, so its chart point and grid
            // row are locked and the start and end slope controls are disabled and hidden.
            if (m_CamRef == CamReference.Aux)
            {
                m_PCAMWizard.AllCamInformation.OnUseAuxCamChangeEvent += AllCamInformation_OnUseAuxCamChangeEvent;
                // Applies the current UseAuxCam state at once, since the subscription only reports
                // later changes.
                UpdateUseAuxCam();

                Cam1ChartControl.SetReadOnlyDataPoint(My.Resources.PF755_Cam_Page2.PositionPointList, 0);

                // This row stays read-only for the page's life, because UpdateDataGridViewErrors
                // starts at row 1 and never resets row 0.
                dataGridView1.Rows[0].ReadOnly = true;
                dataGridView1.Rows[0].DefaultCellStyle.BackColor = Color.Gray;

                BeginSlopeDescUnits.Enabled = false;
                EndSlopeDescUnits.Enabled = false;

                BeginSlopeDescUnits.Visible = false;
                EndSlopeDescUnits.Visible = false;
            }

            // UpdateVisibleData must run before UpdatePointLists, which iterates the visibility
            // dictionary and would find it empty and draw nothing.
            UpdateDataGridViewErrors();
            UpdateVisibleData();
            UpdatePointLists();

            // Subscribed only after the lists and the chart exist, since both handlers rebuild
            // lists and redraw the chart.
            m_CamInfo.OnEndPointValueChangeEvent += new CamInfo.EndPointValueChangeEventHandler(m_CamInfo_OnEndPointValueChangeEvent);
            m_PCAMWizard.AllCamInformation.OnSlopeValueChangeEvent += new AllCamInfo.SlopeValueChangeEventHandler(AllCamInformation_OnSlopeValueChangeEvent);
        }





        private void AllCamInformation_OnUseAuxCamChangeEvent(object obj, EventArgs e)
        {
            UpdateUseAuxCam();
        }

        /// <summary>
        /// Disabling the page disables all its child controls while the Aux cam is unused, and the
        /// label explains why; errors are recomputed because UpdateDataGridViewErrors hides the
        /// end-point error for an unused Aux cam.
        /// </summary>
        private void UpdateUseAuxCam()
        {
            bool useAuxCam = m_PCAMWizard.AllCamInformation.UseAuxCam;
            Enabled = useAuxCam;
            EnableAuxCamLabel.Visible = !useAuxCam;

            UpdateDataGridViewErrors();

        }

        #region Accessors


        private List<PointF> MasterPointList
        {
            get { return m_MasterPointList; }
        }

        private List<PointF> UsedPointList
        {
            get { return m_UsedPointList; }
        }

        private List<double> SlopeList
        {
            get { return m_SlopeList; }
        }

        private Dictionary<string, bool> VisibleDataList
        {
            get { return m_VisibleData; }
        }

        /// <summary>
        /// Written by UpdateDataGridViewErrors each time it runs; other methods only read it.
        /// </summary>
        private bool PointListContainsErrors
        {
            get { return m_bPointListError; }
            set { m_bPointListError = value; }
        }

        #endregion

        #region GraphControl Stuff
        /// <summary>
        /// Shows the pointer's chart coordinates and the derived values at its X.
        /// </summary>
        private void Cam1ChartControl_OnMouseLocationChangeEvent(object obj, RADrvWizardControls.ChartControl.MouseLocationEventArgs e)
        {
            UpdateTextBoxes(e.Location);
        }

        /// <summary>
        /// Handles both a dragged point, whose OldPoint is still in the master list, and a newly
        /// added one, whose OldPoint is not; it rewrites master rows and grid cells so rows stay in
        /// ascending X where it can, then rebuilds the kept points, slopes and plots.
        /// </summary>
        void CamPage_OnSelectedPointChangeEvent(object obj, MouseLocationEventArgs e)
        {

            bool bError = false;

            // Clears the grid selection so only the row chosen below ends up selected.
            foreach (DataGridViewCell item in dataGridView1.SelectedCells)
            {
                item.Selected = false;
            }

            // Contains and IndexOf compare points by value, so when two rows hold equal
            // coordinates the first such row is taken.
            if (m_MasterPointList.Contains(e.OldPoint))
            {

                // Then we just move the already existing point on the master list(the listing from all points).
                int masterIndex = m_MasterPointList.IndexOf(e.OldPoint);
                int usedIndex = masterIndex;


                // Row 0 case: find the next valid row and, if the drag reached or crossed it, swap
                // the two so row 0 keeps the smallest X.
                if (masterIndex == 0)
                {
                    usedIndex++;

                    // The search stops at the last row even when that row is invalid.
                    while (!IsPointValid(usedIndex) && usedIndex < m_MasterPointList.Count - 1)
                        usedIndex++;


                    // Example: X values 0, 10, 20 and row 0 dragged to 15 give usedIndex 1 and 15
                    // >= 10, so row 0 becomes the old (10, y) and row 1 the dragged point, giving
                    // 0 replaced by 10, 15, 20. Only this one neighbour is swapped, and no swap
                    // happens while only one point is kept.
                    if (e.NewPoint.X >= m_MasterPointList[usedIndex].X && UsedPointList.Count > 1)
                    {
                        m_MasterPointList[masterIndex] = m_MasterPointList[usedIndex];

                        dataGridView1[1, masterIndex].Value = m_MasterPointList[usedIndex].X;
                        dataGridView1[2, masterIndex].Value = m_MasterPointList[usedIndex].Y;

                        m_MasterPointList[usedIndex] = e.NewPoint;

                        dataGridView1[1, usedIndex].Value = e.NewPoint.X;
                        dataGridView1[2, usedIndex].Value = e.NewPoint.Y;
                        dataGridView1.Rows[usedIndex].Selected = true;


                    }
                    else
                    {
                        m_MasterPointList[masterIndex] = e.NewPoint;

                        dataGridView1[1, masterIndex].Value = e.NewPoint.X;
                        dataGridView1[2, masterIndex].Value = e.NewPoint.Y;
                        dataGridView1.Rows[masterIndex].Selected = true;
        
                    }
                    // Cam One publishes its new first point at once so the Aux page can pick it up
                    // when shown.
                    if (m_CamRef == CamReference.One)
                        m_PCAMWizard.AllCamInformation.PointZero = MasterPointList[0];

                }
                else if (masterIndex == m_MasterPointList.Count - 1)
                {
                    // Last-row case mirrors the row-0 case: find the previous valid row and swap
                    // with it if the point was dragged left of it.
                    usedIndex--;

                    while (!IsPointValid(usedIndex) && usedIndex > 0)
                        usedIndex--;


                    // Example: X values 0, 10, 20 and the last row dragged to 5 give usedIndex 1
                    // and 5 < 10, so row 2 takes (10, y) and row 1 the dragged point, giving 0, 5,
                    // 10.
                    if (e.NewPoint.X < m_MasterPointList[usedIndex].X)
                    {
                        m_MasterPointList[masterIndex] = m_MasterPointList[usedIndex];

                        dataGridView1[1, masterIndex].Value = m_MasterPointList[usedIndex].X;
                        dataGridView1[2, masterIndex].Value = m_MasterPointList[usedIndex].Y;

                        m_MasterPointList[usedIndex] = e.NewPoint;

                        dataGridView1[1, usedIndex].Value = e.NewPoint.X;
                        dataGridView1[2, usedIndex].Value = e.NewPoint.Y;
                        dataGridView1.Rows[usedIndex].Selected = true;


                    }
                    else
                    {
                        m_MasterPointList[masterIndex] = e.NewPoint;

                        dataGridView1[1, masterIndex].Value = e.NewPoint.X;
                        dataGridView1[2, masterIndex].Value = e.NewPoint.Y;

                        dataGridView1.Rows[masterIndex].Selected = true;
        
                    }


                }
                else
                {
                    // Middle-row case, moving right onto or past the next row. master[masterIndex]
                    // still holds OldPoint here, so the last test means the drag went right; the
                    // point moves at most one row forward and never past EndPoint.
                    if (e.NewPoint.X >= m_MasterPointList[masterIndex + 1].X && masterIndex != m_CamInfo.EndPoint && e.NewPoint.X >= m_MasterPointList[masterIndex].X)
                    {
                        // usedIndex still equals masterIndex, so this holds when the point moved
                        // strictly right, and the row it moves into must itself be valid.
                        if (e.NewPoint.X > m_MasterPointList[usedIndex].X && IsPointValid(usedIndex + 1))
                            usedIndex++;

                        // Clamps the target so the point never lands in a row past EndPoint, which
                        // UpdateUsedPointList would ignore.
                        if (m_CamInfo.EndPoint < usedIndex)
                            usedIndex = m_CamInfo.EndPoint;

                        // When usedIndex was not advanced, these writes hit the same row and
                        // simply store the new point there.
                        m_MasterPointList[masterIndex] = m_MasterPointList[usedIndex];
                        dataGridView1[1, masterIndex].Value = m_MasterPointList[usedIndex].X;
                        dataGridView1[2, masterIndex].Value = m_MasterPointList[usedIndex].Y;

                        m_MasterPointList[usedIndex] = e.NewPoint;
                        dataGridView1[1, usedIndex].Value = e.NewPoint.X;
                        dataGridView1[2, usedIndex].Value = e.NewPoint.Y;
                    }
                    else if (e.NewPoint.X < m_MasterPointList[masterIndex - 1].X)
                    {
                        // Moving left past the previous row: walk back to the nearest valid row,
                        // row 0 at the latest, and swap with it. Example: X 0, 10, 20, 30 with row
                        // 2 dragged to 5 gives usedIndex 1, so row 2 takes (10, y) and row 1 the
                        // dragged point, giving 0, 5, 10, 30.
                        usedIndex--;
                        while (!IsPointValid(usedIndex) && usedIndex > 0)
                            usedIndex--;

                        m_MasterPointList[masterIndex] = m_MasterPointList[usedIndex];
                        dataGridView1[1, masterIndex].Value = m_MasterPointList[usedIndex].X;
                        dataGridView1[2, masterIndex].Value = m_MasterPointList[usedIndex].Y;

                        m_MasterPointList[usedIndex] = e.NewPoint;
                        dataGridView1[1, usedIndex].Value = e.NewPoint.X;
                        dataGridView1[2, usedIndex].Value = e.NewPoint.Y;
                    }
                    //Full Condition to move past last point used rather than to the error point AND beyond
                    else if (e.NewPoint.X == m_MasterPointList[masterIndex + 1].X && masterIndex != m_CamInfo.EndPoint)
                    {
                        // Reached only when the new X equals the next row's X but lies left of the
                        // old X; usedIndex is still masterIndex unless EndPoint is smaller, so
                        // normally this just stores the point in its own row.
                        if (m_CamInfo.EndPoint < usedIndex)
                            usedIndex = m_CamInfo.EndPoint;

                        m_MasterPointList[masterIndex] = m_MasterPointList[usedIndex];
                        dataGridView1[1, masterIndex].Value = m_MasterPointList[usedIndex].X;
                        dataGridView1[2, masterIndex].Value = m_MasterPointList[usedIndex].Y;

                        m_MasterPointList[usedIndex] = e.NewPoint;
                        dataGridView1[1, usedIndex].Value = e.NewPoint.X;
                        dataGridView1[2, usedIndex].Value = e.NewPoint.Y;
                    }
                    else
                    {
                        // Any other move keeps the point in its own row.
                        m_MasterPointList[masterIndex] = e.NewPoint;
                        dataGridView1[1, masterIndex].Value = e.NewPoint.X;
                        dataGridView1[2, masterIndex].Value = e.NewPoint.Y;
                    }
                    // A swap changes which rows are out of order, so only then are the error
                    // colours recomputed.
                    bError = masterIndex != usedIndex;

                    dataGridView1.Rows[usedIndex].Selected = true;
                }
            }
            // This is the case when we insert a new point in the middle of the master point list.
            // This point HAS NOT been added to the master lists yet.
            else
            {

                // Adding a point: errors are redrawn afterwards whenever the list already had
                // errors.
                bError = PointListContainsErrors;

                // Insertion needs a free slot, meaning some row that is not kept because it is
                // invalid or lies past EndPoint; when every row is kept, the new point is
                // discarded.
                if (UsedPointList.Count < m_MasterPointList.Count) // that is less than max Points
                {
                    int new_index = 1;

                    if (PointListContainsErrors)
                        bError = true;

                    // If the new X lies right of row 0, find the first kept point whose X is not
                    // smaller than the new X, or the last kept point.
                    if (e.NewPoint.X > m_MasterPointList[0].X)
                    {
                        // Here we fing out where we need to shift the points
                        List<PointF> tempList = UsedPointList;
                        int k = 0;
                        while (e.NewPoint.X > tempList[k].X && k < tempList.Count - 1)
                        {
                            k++;
                        }

                        // bSpecial marks that the search ran to the last kept point, where the new
                        // point may belong after it rather than before it.
                        bool bSpecial = k == tempList.Count - 1;

                        // IndexOf maps the kept point back to its master row.
                        new_index = m_MasterPointList.IndexOf(tempList[k]);

                        //Makes sure we don't take the place of the previous point on the master list if the new point is greater  
                        if (bSpecial)
                            if (e.NewPoint.X >= m_MasterPointList[new_index].X)
                                new_index++;

                        // For a valid target row, rows from it up to the first invalid row (or the
                        // last row) shift one place down, overwriting that row, and the new point
                        // fills the freed slot. Example: X 0, 10, 20, 5 with row 3 invalid and 15
                        // added: k stops at 20 in row 2, row 3 takes 20 and row 2 takes 15, giving
                        // 0, 10, 15, 20.
                        if (IsPointValid(new_index))
                        {
                            int index = new_index;

                            while (IsPointValid(index) && index < m_MasterPointList.Count - 1)
                                index++;

                            while (index > new_index)
                            {
                                m_MasterPointList[index] = m_MasterPointList[index - 1];

                                dataGridView1[1, index].Value = m_MasterPointList[index - 1].X;
                                dataGridView1[2, index].Value = m_MasterPointList[index - 1].Y;
                                index--;
                            }
                            m_MasterPointList[new_index] = e.NewPoint;
                            dataGridView1[1, new_index].Value = e.NewPoint.X;
                            dataGridView1[2, new_index].Value = e.NewPoint.Y;
                        }
                        else
                        {
                            // An invalid target row is simply overwritten.
                            m_MasterPointList[new_index] = e.NewPoint;
                            dataGridView1[1, new_index].Value = e.NewPoint.X;
                            dataGridView1[2, new_index].Value = e.NewPoint.Y;
                        }
                    }
                    else
                    {
                        // New X at or left of row 0: find the first invalid row after row 0 (or
                        // the last row), shift every row before it down one, and put the new point
                        // in row 0.
                        while (IsPointValid(new_index) && new_index < m_MasterPointList.Count - 1)
                            new_index++;

                        while (new_index > 0)
                        {
                            m_MasterPointList[new_index] = m_MasterPointList[new_index - 1];

                            dataGridView1[1, new_index].Value = m_MasterPointList[new_index - 1].X;
                            dataGridView1[2, new_index].Value = m_MasterPointList[new_index - 1].Y;
                            new_index--;
                        }

                        m_MasterPointList[0] = e.NewPoint;
                        dataGridView1[1, 0].Value = e.NewPoint.X;
                        dataGridView1[2, 0].Value = e.NewPoint.Y;
                        // The new first point is published for the Aux page, as in the drag case.
                        if (m_CamRef == CamReference.One)
                            m_PCAMWizard.AllCamInformation.PointZero = m_MasterPointList[0];

    
                    }
                }

            }

            // Rebuild order matters: kept points first, then the slopes indexed by them, then the
            // plotted lists.
            UpdateUsedPointList();
            UpdateSlopeList();



            UpdatePointLists();



            if (bError)
                UpdateDataGridViewErrors();

            if (Cam1ChartControl.Tiled)
                Cam1ChartControl.UpdateTileDisplay();
        }

        /// <summary>
        /// Position shows the pointer's own Y, while velocity, acceleration and jerk are evaluated
        /// on the curve at the pointer's X; outside the kept X range those methods return positive
        /// infinity, which is shown as the text for infinity.
        /// </summary>
        private void UpdateTextBoxes(PointF point)
        {
            MasterTextBox.Text = Math.Round(point.X, 2).ToString();
            PositionTextBox.Text = Math.Round(point.Y, 2).ToString();
          
            VelocityTextBox.Text = Math.Round(CalculateVelocity(point.X), 2).ToString();
            AccelerationTextBox.Text = Math.Round(CalculateAcceleration(point.X), 2).ToString();
            JerkTextBox.Text = Math.Round(CalculateJerk(point.X), 2).ToString();
        }
        #endregion


        #region PointsGridView
        private void PF755_Cam_Page_SizeChanged(object sender, EventArgs e)
        {
        }
        #endregion

        #region Buttons
        /// <summary>
        /// Toggles the chart's add-point mode; when EndPoint is 15 and no row is in error the mode
        /// is only ever switched off.
        /// </summary>
        private void AddPointButton_Click(object sender, EventArgs e)
        {

            if (m_CamInfo.EndPoint == 15 && !PointListContainsErrors)
            {
                Cam1ChartControl.SetAddNewPointActive(My.Resources.PF755_Cam_Page2.PositionPointList, false);
                AddPointButton.BackColor = SystemColors.Control;
            }

            else
            {
                Cam1ChartControl.SetAddNewPointActive(My.Resources.PF755_Cam_Page2.PositionPointList, !Cam1ChartControl.AddNewPointActive);
                // The button colour mirrors the chart's add-point state after the toggle.
                AddPointButton.BackColor = Cam1ChartControl.AddNewPointActive ? Color.YellowGreen : SystemColors.Control;
            }

        }

        /// <summary>
        /// Toggles position visibility; on showing, the point list is refreshed first, because
        /// UpdatePointLists skips hidden kinds and the chart may still hold older points.
        /// </summary>
        private void ShowPositionButton_Click(object sender, EventArgs e)
        {
            bool visibility = !VisibleDataList[My.Resources.PF755_Cam_Page2.Position];

            VisibleDataList[My.Resources.PF755_Cam_Page2.Position] = visibility;

            if (visibility)
                Cam1ChartControl.ChangePointList(My.Resources.PF755_Cam_Page2.PositionPointList, UsedPointList);

            Cam1ChartControl.SetPointListVisible(My.Resources.PF755_Cam_Page2.PositionPointList, visibility);
            Cam1ChartControl.SetCurveVisible(My.Resources.PF755_Cam_Page2.PositionCurve, visibility);
        }

        /// <summary>
        /// Same pattern for velocity: on showing, the point list is recalculated from the current
        /// slopes before it becomes visible.
        /// </summary>
        private void ShowVelocityButton_Click(object sender, EventArgs e)
        {
            bool visibility = !VisibleDataList[My.Resources.PF755_Cam_Page2.Velocity];


            VisibleDataList[My.Resources.PF755_Cam_Page2.Velocity] = visibility;

            if (visibility)
                Cam1ChartControl.ChangePointList(My.Resources.PF755_Cam_Page2.VelocityPointList,
                    CalculateVelocityPointList(((GraphDataObject)Cam1ChartControl.getPointList(My.Resources.PF755_Cam_Page2.VelocityPointList)).Graph_Scale));

            Cam1ChartControl.SetPointListVisible(My.Resources.PF755_Cam_Page2.VelocityPointList, visibility);
            Cam1ChartControl.SetCurveVisible(My.Resources.PF755_Cam_Page2.VelocityCurve, visibility);

           
        }

        /// <summary>
        /// Same toggle for acceleration, recalculating the value at each kept X before showing.
        /// </summary>
        private void ShowAccelerationButton_Click(object sender, EventArgs e)
        {
            bool visibility = !VisibleDataList[My.Resources.PF755_Cam_Page2.Acceleration];

            VisibleDataList[My.Resources.PF755_Cam_Page2.Acceleration] = visibility;

            if (visibility)
                Cam1ChartControl.ChangePointList(My.Resources.PF755_Cam_Page2.AccelerationPointList,
                        CalculateAccelerationPointList(((GraphDataObject)Cam1ChartControl.getPointList(My.Resources.PF755_Cam_Page2.AccelerationPointList)).Graph_Scale));

            Cam1ChartControl.SetPointListVisible(My.Resources.PF755_Cam_Page2.AccelerationPointList, visibility);
            Cam1ChartControl.SetCurveVisible(My.Resources.PF755_Cam_Page2.AccelerationCurve, visibility);

        }

        /// <summary>
        /// Same toggle for jerk, recalculating the value at each kept X before showing.
        /// </summary>
        private void ShowJerkButton_Click(object sender, EventArgs e)
        {
            bool visibility = !VisibleDataList[My.Resources.PF755_Cam_Page2.Jerk];

            VisibleDataList[My.Resources.PF755_Cam_Page2.Jerk] = visibility;

            if (visibility)
                Cam1ChartControl.ChangePointList(My.Resources.PF755_Cam_Page2.JerkPointList, CalculateJerkPointList(((GraphDataObject)Cam1ChartControl.getPointList(My.Resources.PF755_Cam_Page2.JerkPointList)).Graph_Scale));

            Cam1ChartControl.SetPointListVisible(My.Resources.PF755_Cam_Page2.JerkPointList, visibility);
            Cam1ChartControl.SetCurveVisible(My.Resources.PF755_Cam_Page2.JerkCurve, visibility);
           
        }

        private void ZoomButton_Click(object sender, EventArgs e)
        {
            Cam1ChartControl.Show_ZoomTrackBar = !Cam1ChartControl.Show_ZoomTrackBar;
        }

        private void UndoButton_Click(object sender, EventArgs e)
        {
            Cam1ChartControl.Undo();
        }

        private void RedoButton_Click(object sender, EventArgs e)
        {
            Cam1ChartControl.Redo();
        }

        /// <summary>
        /// Passes three curve and point-list pairs (position, velocity, acceleration) with fixed
        /// English headers to TileGraph; afterwards the chart's Tiled state decides whether adding
        /// points and zooming stay available.
        /// </summary>
        private void TileButton_Click(object sender, EventArgs e)
        {
            List<List<string>> tileList = new List<List<string>>();
            List<string>headers = new List<string>();

            tileList.Add(new List<string>() { My.Resources.PF755_Cam_Page2.PositionCurve, My.Resources.PF755_Cam_Page2.PositionPointList });
            tileList.Add(new List<string>() { My.Resources.PF755_Cam_Page2.VelocityCurve, My.Resources.PF755_Cam_Page2.VelocityPointList });
            tileList.Add(new List<string>() { My.Resources.PF755_Cam_Page2.AccelerationCurve, My.Resources.PF755_Cam_Page2.AccelerationPointList });

            headers.Add("Position");
            headers.Add("Velocity");
            headers.Add("Acceleration");


            Cam1ChartControl.TileGraph(tileList,headers);

            // While tiled, add-point mode is forced off and its button disabled together with
            // zoom, and the tile button text offers Overlay to switch back.
            if (Cam1ChartControl.Tiled)
            {
                Cam1ChartControl.SetAddNewPointActive(My.Resources.PF755_Cam_Page2.PositionPointList, false);
                AddPointButton.BackColor = SystemColors.Control;

                AddPointButton.Enabled = false;
                ZoomButton.Enabled = false;
                TileButton.Text = My.Resources.PF755_Cam_Page2.Overlay;
            }
            else
            {
                AddPointButton.Enabled = true;
                ZoomButton.Enabled = true;
                TileButton.Text = My.Resources.PF755_Cam_Page2.Tile;
            }
        }

        /// <summary>
        /// Sets one selected row to Linear by clearing its CamTypes bit, then reselects its point
        /// on the chart.
        /// </summary>
        private void LinearButton_Click(object sender, EventArgs e)
        {
            DataGridViewSelectedRowCollection rows = dataGridView1.SelectedRows;

            // Nothing happens without a selected row; with several rows selected the types are
            // left alone and only the chart selection moves.
            if (rows.Count == 0)
                return;

            if (rows.Count == 1)
            {
                if ((string)dataGridView1[3, rows[0].Index].Value != CamType.Linear.ToString())
                {
                    dataGridView1[3, rows[0].Index].Value = CamType.Linear.ToString();
                    int index = rows[0].Index;
                    // Row i owns bit 2^i: for row 3 the value is 8, so CamTypes 10 (rows 1 and 3
                    // Cubic) becomes 2. Subtracting clears the bit on the precondition that the
                    // grid showed Cubic, meaning the bit was set.
                    double power = Math.Pow(2, index);
                    m_CamInfo.CamTypes -= (int)power;
                    UpdateSlopeList();
                    UpdatePointLists();
                }
            }

            // Invalid rows have no chart point, so the chart selection falls back to point 0.
            if (IsPointValid(rows[0].Index))
                Cam1ChartControl.SetSelectedPoint(My.Resources.PF755_Cam_Page2.PositionPointList, m_MasterPointList[rows[0].Index]);
            else
                Cam1ChartControl.SetSelectedPoint(My.Resources.PF755_Cam_Page2.PositionPointList, m_MasterPointList[0]);
        }

        /// <summary>
        /// Mirror of LinearButton_Click that marks one selected row Cubic by setting its CamTypes
        /// bit.
        /// </summary>
        private void CubicButton_Click(object sender, EventArgs e)
        {
            DataGridViewSelectedRowCollection rows = dataGridView1.SelectedRows;

            if (rows.Count == 0)
                return;

            if (rows.Count == 1)
            {
                if ((string)dataGridView1[3, rows[0].Index].Value != CamType.Cubic.ToString())
                {
                    dataGridView1[3, rows[0].Index].Value = CamType.Cubic.ToString();
                    int index = rows[0].Index;
                    double power = Math.Pow(2, index);
                    // Adding 2^i sets bit i on the precondition that the grid showed Linear, so
                    // the bit was clear; for row 2, CamTypes 1 becomes 5.
                    m_CamInfo.CamTypes += (int)power;
                    UpdateSlopeList();
                    UpdatePointLists();
                }
            }
            if (IsPointValid(rows[0].Index))
                Cam1ChartControl.SetSelectedPoint(My.Resources.PF755_Cam_Page2.PositionPointList, m_MasterPointList[rows[0].Index]);
            else
                Cam1ChartControl.SetSelectedPoint(My.Resources.PF755_Cam_Page2.PositionPointList, m_MasterPointList[0]);

        }

        /// <summary>
        /// Rebuilds slopes and plots; the shared StartSlope and EndSlope become the first and last
        /// slope entries.
        /// </summary>
        void AllCamInformation_OnSlopeValueChangeEvent(object obj, EventArgs e)
        {

            UpdateSlopeList();
            UpdatePointLists();
            
        }

        #endregion

        #region CamInformation Event Handlers
        /// <summary>
        /// After an EndPoint change errors are recomputed first, since rows past the new EndPoint
        /// change colour and stop counting as errors; then the kept points, slopes and plots follow
        /// in that order.
        /// </summary>
        void m_CamInfo_OnEndPointValueChangeEvent(object obj, EventArgs e)
        {
            UpdateDataGridViewErrors();
            UpdateUsedPointList();
            UpdateSlopeList();
            UpdatePointLists();
           

        }
        /// <summary>
        /// Copies the shared PointZero into row 0 of the master list and rebuilds as for an
        /// end-point change.
        /// </summary>
        void AllCamInformation_OnEndPointValueChangeEvent(object obj, EventArgs e)
        {
            MasterPointList[0] = m_PCAMWizard.AllCamInformation.PointZero;


            UpdateDataGridViewErrors();
            UpdateUsedPointList();
            UpdateSlopeList();
            UpdatePointLists();
        }

        #endregion

        #region Functions

        #region Functions-- DataGrid
        /// <summary>
        /// Row 0's X and Y tips name PointZeroXParam and the next number; later rows take two
        /// consecutive numbers each starting at FirstPointParam, so with FirstPointParam P row 1
        /// shows P and P+1 and row 2 P+2 and P+3. Every type tip names CamTypeParam and the row
        /// number, which is the bit that row controls.
        /// </summary>
        private void SetDataGridViewToolTips()
        {

            // The shared point limits appear in each X and Y tip.
            double min = m_PCAMWizard.AllCamInformation.MinPointValue;
            double max = m_PCAMWizard.AllCamInformation.MaxPointValue;

            int parameter = m_PCAMWizard.AllCamInformation.PointZeroXParam;
            int rowNum = 0;

            dataGridView1[1, rowNum].ToolTipText = string.Format(My.Resources.PF755_Cam_Page2.PointToolTip, parameter.ToString(), min, max);
            parameter++;
            dataGridView1[2, rowNum].ToolTipText = string.Format(My.Resources.PF755_Cam_Page2.PointToolTip, parameter.ToString(), min, max);
            dataGridView1[3, rowNum].ToolTipText = string.Format(My.Resources.PF755_Cam_Page2.PointTypeToolTip, m_CamInfo.CamTypeParam.ToString(), rowNum.ToString());

            rowNum++;

            parameter = m_CamInfo.FirstPointParam;
            while (rowNum < dataGridView1.Rows.Count)
            {
                dataGridView1[1, rowNum].ToolTipText = string.Format(My.Resources.PF755_Cam_Page2.PointToolTip, parameter.ToString(),min,max);
                parameter++;
                dataGridView1[2, rowNum].ToolTipText = string.Format(My.Resources.PF755_Cam_Page2.PointToolTip, parameter.ToString(), min, max);
                parameter++;
                dataGridView1[3, rowNum].ToolTipText = string.Format(My.Resources.PF755_Cam_Page2.PointTypeToolTip, m_CamInfo.CamTypeParam.ToString(), rowNum.ToString());

                rowNum++;
            }

        }

        /// <summary>
        /// Creates one grid row per master point: the index, X and Y rounded to two decimals, and
        /// Linear or Cubic from bit i of CamTypes; for example CamTypes 5 marks rows 0 and 2 Cubic.
        /// </summary>
        private void PopulateDataGridView()
        {

            for (int i = 0; i < MasterPointList.Count; i++)
            {
                dataGridView1.Rows.Add(new DataGridViewRow());
                PointF point = m_MasterPointList[i];
                double x_val = Math.Round((double)point.X, 2);
                double y_val = Math.Round((double)point.Y, 2);
                string camType;
                // Math.Pow returns a double, so it is cast back to the integer bit value.
                int power = (int)Math.Pow(2, i);
                if ((m_CamInfo.CamTypes & power) == power)
                    camType = CamType.Cubic.ToString();
                else
                    camType = CamType.Linear.ToString();
                
                dataGridView1[0, i].Value = i;
                dataGridView1[1, i].Value = x_val;
                dataGridView1[2, i].Value = y_val;
                dataGridView1[3, i].Value = camType;
                dataGridView1.Rows[i].Resizable = DataGridViewTriState.False;
            }

        }

        /// <summary>
        /// Colours rows and sets the end-point error: invalid rows turn tomato, rows past EndPoint
        /// turn light grey and read-only, overriding the tomato, and only invalid rows up to
        /// EndPoint count as errors. Row 0 is never checked, since it is always valid.
        /// </summary>
        private void UpdateDataGridViewErrors()
        {
            int endPoint = m_CamInfo.EndPoint;
            PointListContainsErrors = false;

            for (int i = 1; i < m_MasterPointList.Count; i++)
            {
                if (!IsPointValid(i))
                {
                    // Both branches re-enable editing, so rows that lay past an earlier EndPoint
                    // become editable again.
                    dataGridView1.Rows[i].ReadOnly = false;
                    dataGridView1.Rows[i].DefaultCellStyle.BackColor = Color.Tomato;

                    if (i <= endPoint)
                        PointListContainsErrors = true;
                }
                else
                {
                    dataGridView1.Rows[i].ReadOnly = false;
                    dataGridView1.Rows[i].DefaultCellStyle.BackColor = Color.White;
                }
                if (i > endPoint)
                {
                    dataGridView1.Rows[i].ReadOnly = true;
                    dataGridView1.Rows[i].DefaultCellStyle.BackColor = Color.LightGray;
                }

            }

            // An unused Aux cam shows no end-point error even with bad rows, since its page is
            // disabled then.
            if (PointListContainsErrors)
            {
                if (m_CamRef == CamReference.Aux && !m_PCAMWizard.AllCamInformation.UseAuxCam)
                    EndPointTextBox.AuxiliaryError = "";
                else
                    EndPointTextBox.AuxiliaryError = My.Resources.PF755_Cam_Page2.EndPointError;
                    
            }
            else
                EndPointTextBox.AuxiliaryError = "";

        }

        /// <summary>
        /// Selecting a grid cell selects the matching chart point when that row is kept and valid;
        /// otherwise only the grid row is selected.
        /// </summary>
        private void dataGridView1_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            // The chart's position list is added after PopulateDataGridView in OnLoad, so cell
            // events raised before then return here.
            if (!Cam1ChartControl.ContainsPointList(My.Resources.PF755_Cam_Page2.PositionPointList))
                return;
            if (UsedPointList.Contains(m_MasterPointList[e.RowIndex]) && IsPointValid(e.RowIndex))
                Cam1ChartControl.SetSelectedPoint(My.Resources.PF755_Cam_Page2.PositionPointList, m_MasterPointList[e.RowIndex]);
            else
                dataGridView1.Rows[e.RowIndex].Selected = true;

        }
        /// <summary>
        /// Commits a typed value: X and Y cells are parsed, clamped to the shared point range and
        /// pushed to both the chart and the master list; unparsable text restores the old value,
        /// and the Type column, whose Linear or Cubic text never parses as a number, sets or clears
        /// the row's CamTypes bit.
        /// </summary>
        private void DataGridView1_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            string stringValue = (string)dataGridView1[e.ColumnIndex, e.RowIndex].FormattedValue;
            double value;

            if (double.TryParse(stringValue, out value))
            {
                // Example: with MaxPointValue 100, typing 250 stores 100.
                if (value > m_PCAMWizard.AllCamInformation.MaxPointValue)
                    value = m_PCAMWizard.AllCamInformation.MaxPointValue;
                else if (value < m_PCAMWizard.AllCamInformation.MinPointValue)
                    value = m_PCAMWizard.AllCamInformation.MinPointValue;

                PointF newPoint;
                if (e.ColumnIndex == 1)
                {
                    newPoint = new PointF((float)value, m_MasterPointList[e.RowIndex].Y);
                    // ChangePoint receives the old point, so it is read from the master list
                    // before that element is overwritten.
                    Cam1ChartControl.ChangePoint(My.Resources.PF755_Cam_Page2.PositionPointList, m_MasterPointList[e.RowIndex], newPoint);
                    dataGridView1[e.ColumnIndex, e.RowIndex].Value = value;

                    m_MasterPointList[e.RowIndex] = newPoint;

                }
                else if (e.ColumnIndex == 2)
                {
                    newPoint = new PointF(m_MasterPointList[e.RowIndex].X, (float)value);
                    Cam1ChartControl.ChangePoint(My.Resources.PF755_Cam_Page2.PositionPointList, m_MasterPointList[e.RowIndex], newPoint);
                    dataGridView1[e.ColumnIndex, e.RowIndex].Value = value;

                    m_MasterPointList[e.RowIndex] = newPoint;
                }
            }
            else
            {
                if (e.ColumnIndex == 1)
                    dataGridView1[e.ColumnIndex, e.RowIndex].Value = m_MasterPointList[e.RowIndex].X;
                else if (e.ColumnIndex == 2)
                    dataGridView1[e.ColumnIndex, e.RowIndex].Value = m_MasterPointList[e.RowIndex].Y;
                else if (e.ColumnIndex == 3)
                {
                    int index = e.RowIndex;
                    double power = Math.Pow(2, index);
                    // Tests bit i alone; the += and -= below are applied only when the bit has to
                    // change, so picking the same type again leaves the mask alone. Example: row 2
                    // set to Cubic with CamTypes 1 gives 5.
                    int camType = (int)m_CamInfo.CamTypes & (int)power;

                    if (stringValue == CamType.Cubic.ToString() && camType != (int)power)
                        m_CamInfo.CamTypes += (int)power;
                    else if (stringValue == CamType.Linear.ToString() && camType != 0)
                        m_CamInfo.CamTypes -= (int)power;
                }

            }

            // Full rebuild in the same order as the other handlers: errors, kept points, slopes,
            // plots.
            UpdateDataGridViewErrors();
            UpdateUsedPointList();

            UpdateSlopeList();
            UpdatePointLists();

            // Invalid rows have no chart point, so selection falls back to point 0.
            if (IsPointValid(e.RowIndex))
                Cam1ChartControl.SetSelectedPoint(My.Resources.PF755_Cam_Page2.PositionPointList, m_MasterPointList[e.RowIndex]);
            else
                Cam1ChartControl.SetSelectedPoint(My.Resources.PF755_Cam_Page2.PositionPointList, m_MasterPointList[0]);

        }
        #endregion



        /// <summary>
        /// A row is valid when its X is strictly greater than the X of every earlier row, valid or
        /// not; row 0 is always valid and indices outside the list are invalid. Example: X 0, 10,
        /// 5, 8 makes rows 2 and 3 invalid, since both are at or below 10.
        /// </summary>
        private bool IsPointValid(int index)
        {

            if (index == 0)
                return true;
            else if (index >= m_MasterPointList.Count || index < 0)
                return false;

            for (int i = 0; i < index; ++i)
            {
                if (m_MasterPointList[index].X <= m_MasterPointList[i].X)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Running form for a left-to-right scan: compares against the largest X accepted so far
        /// and raises it on success. Any rejected row was at or below that running value, so it
        /// equals the maximum of all earlier rows, and the result matches the one-argument form
        /// when called for each row in order starting from row 0's X.
        /// </summary>
        private bool IsPointValid(int index, ref float largestX_SoFar)
        {
            if (index == 0)
                return true;
            else if (index >= m_MasterPointList.Count || index < 0)
                return false;
            else if (m_MasterPointList[index].X <= largestX_SoFar )
                return false;
            
            largestX_SoFar = m_MasterPointList[index].X;
            return true;

        }

        /// <summary>
        /// Pushes fresh data to the chart for each visible kind; hidden kinds are skipped and
        /// refreshed by their Show button. The switch compares keys with the literal names
        /// Position, Velocity, Acceleration and Jerk while the keys come from resource strings, so
        /// a kind is refreshed only when its resource text equals that literal.
        /// </summary>
        private void UpdatePointLists()
        {
            Dictionary<string, bool> dataList = VisibleDataList;

            foreach (string dataType in dataList.Keys)
            {
                if (dataList[dataType])
                {
                    switch (dataType)
                    {
                        case "Position":
                            Cam1ChartControl.ChangePointList(My.Resources.PF755_Cam_Page2.PositionPointList, UsedPointList);
                            break;
                        case "Velocity":
                            Cam1ChartControl.ChangePointList(My.Resources.PF755_Cam_Page2.VelocityPointList, CalculateVelocityPointList(((GraphDataObject)Cam1ChartControl.getPointList(My.Resources.PF755_Cam_Page2.VelocityPointList)).Graph_Scale));
                            break;
                        case "Acceleration":
                            Cam1ChartControl.ChangePointList(My.Resources.PF755_Cam_Page2.AccelerationPointList, CalculateAccelerationPointList(((GraphDataObject)Cam1ChartControl.getPointList(My.Resources.PF755_Cam_Page2.AccelerationPointList)).Graph_Scale));
                            break;
                        case "Jerk":
                            Cam1ChartControl.ChangePointList(My.Resources.PF755_Cam_Page2.JerkPointList, CalculateJerkPointList(((GraphDataObject)Cam1ChartControl.getPointList(My.Resources.PF755_Cam_Page2.JerkPointList)).Graph_Scale));
                            break;
                    }
                }
            }

            // Clears the add-point highlight once EndPoint is 15 without errors, matching the rule
            // in AddPointButton_Click.
            if (m_CamInfo.EndPoint == 15 && !PointListContainsErrors)
            {
                AddPointButton.BackColor = SystemColors.Control;
            }
        }

        /// <summary>
        /// Resets every kind to visible; OnLoad calls it to fill the dictionary that the Show
        /// buttons and UpdatePointLists read.
        /// </summary>
        private void UpdateVisibleData()
        {
            m_VisibleData.Clear();
            m_VisibleData.Add(My.Resources.PF755_Cam_Page2.Position, true);
            m_VisibleData.Add(My.Resources.PF755_Cam_Page2.Velocity, true);
            m_VisibleData.Add(My.Resources.PF755_Cam_Page2.Acceleration, true);
            m_VisibleData.Add(My.Resources.PF755_Cam_Page2.Jerk, true);
        }

        /// <summary>
        /// Rebuilds the kept points and their types from the master list: row 0 always, then rows 1
        /// to EndPoint that pass the running-maximum test. Example: EndPoint 3 and X 0, 10, 5, 20,
        /// 30 keep rows 0, 1 and 3; row 2 is out of order and row 4 lies past EndPoint.
        /// </summary>
        private void UpdateUsedPointList()
        {
            m_UsedPointList.Clear();
            m_UsedCamTypes.Clear();
            m_UsedPointList.Add(m_MasterPointList[0]);
            int power = 1;
            // Bit 0, value 1, gives row 0's type.
            m_UsedCamTypes.Add((m_CamInfo.CamTypes & power) == 0 ? CamType.Linear : CamType.Cubic);
            int last = m_CamInfo.EndPoint;
            float largestX = m_MasterPointList[0].X;

            // EndPoint is used as an inclusive row index; the test yields invalid for any index
            // past the list.
            for (int i = 1; i <= last; ++i)
            {
                if (IsPointValid(i, ref largestX))
                {
                    m_UsedPointList.Add(m_MasterPointList[i]);
                    power = (int)Math.Pow(2, i);
                    m_UsedCamTypes.Add((m_CamInfo.CamTypes & power) == 0 ? CamType.Linear : CamType.Cubic);
                }
            }
        }
        #endregion

        #region Calculation Functions

        #region Calculation Functions -- Save/Writeback
        /// <summary>
        /// Cam One hands its first point to the shared PointZero whenever its page is hidden, so
        /// the Aux page also sees a row 0 changed by typing, which does not publish it directly.
        /// </summary>
        public override void OnPageUnshow()
        {
            if (m_CamRef == CamReference.One)
                m_PCAMWizard.AllCamInformation.PointZero = MasterPointList[0];
        }

        /// <summary>
        /// Returns at once while the Aux cam is unused, on either page; otherwise the Aux page
        /// copies a changed PointZero into row 0 and its grid cells and rebuilds.
        /// </summary>
        public override void OnPageShow()
        {
            if (!m_PCAMWizard.AllCamInformation.UseAuxCam)
                return;

            // PointF inequality compares both coordinates, so nothing is rebuilt when the first
            // point is unchanged.
            if (m_CamRef == CamReference.Aux && m_PCAMWizard.AllCamInformation.PointZero != m_MasterPointList[0])
            {
                m_MasterPointList[0] = m_PCAMWizard.AllCamInformation.PointZero;

                dataGridView1[1, 0].Value = m_MasterPointList[0].X;
                dataGridView1[2, 0].Value = m_MasterPointList[0].Y;

                UpdateDataGridViewErrors();
                UpdateUsedPointList();
                UpdateSlopeList();
                UpdatePointLists();
            }
        }

        /// <summary>
        /// Adds to the base list one change line for each point parameter whose cached original
        /// text differs from the current value, plus one for the type mask; parameters are walked
        /// two per row in consecutive numbers, X then Y.
        /// </summary>
        public override ArrayList GetPendingChanges()
        {
            ArrayList as_return = base.GetPendingChanges();

            CachedParameter cp;
            PointF point = new PointF();
            int x_param = m_PCAMWizard.AllCamInformation.PointZeroXParam;

            int index = 0;

            // The Aux page skips row 0, whose values belong to cam One's PointZero, and starts
            // numbering at FirstPointParam; an unused Aux cam contributes nothing beyond the base
            // list.
            if (m_CamRef == CamReference.Aux)
            {
                if (!m_PCAMWizard.AllCamInformation.UseAuxCam)
                    return base.GetPendingChanges();
                else
                {
                    x_param = m_CamInfo.FirstPointParam;
                    index++;
                }
            }


            // Example: for cam One with PointZeroXParam P, row 0 uses P and P+1 and row 1 P+2 and
            // P+3; for Aux with FirstPointParam F, row 1 uses F and F+1.
            while (index < m_MasterPointList.Count)
            {
                point = m_MasterPointList[index];
               
                cp = Wizard.GetCachedParameter(portNumber, x_param);
                // The comparison is on text, so a value counts as changed whenever its float
                // ToString differs from the cached engineering string.
                if (cp.OriginalEngineeringValue != point.X.ToString())
                    as_return.Add(string.Format(My.Resources.PF755_Cam_Page2.ChangeParameter, new object[] {x_param.ToString(), cp.pi.strName, cp.OriginalEngineeringValue, point.X.ToString() }));

                x_param++;
                cp = Wizard.GetCachedParameter(portNumber, x_param);
                if (cp.OriginalEngineeringValue != point.Y.ToString())
                    as_return.Add(string.Format(My.Resources.PF755_Cam_Page2.ChangeParameter, new object[] {x_param.ToString(), cp.pi.strName, cp.OriginalEngineeringValue, point.Y.ToString() }));

                x_param++;
                index++;
            }

            cp = Wizard.GetCachedParameter(portNumber, m_CamInfo.CamTypeParam);
            // The type mask is compared with the cached internal value, not as text.
            if (m_CamInfo.CamTypes != cp.OriginalInternalValue)
                as_return.Add(string.Format(My.Resources.PF755_Cam_Page2.ChangeParameter, new object[] { m_CamInfo.CamTypeParam.ToString(), cp.pi.strName, cp.OriginalInternalValue, m_CamInfo.CamTypes }));
            return as_return;
        }

        /// <summary>
        /// Writes the same parameters GetPendingChanges lists, in the same order and only where
        /// they differ, then returns the base class result.
        /// </summary>
        public override WriteResult ApplyChanges()
        {
            PointF point = new PointF();
            int x_param = m_PCAMWizard.AllCamInformation.PointZeroXParam;
            int index = 0;

            if (m_CamRef == CamReference.Aux)
            {
                // An unused Aux cam writes nothing of its own.
                if (!m_PCAMWizard.AllCamInformation.UseAuxCam)
                    return base.ApplyChanges();
                else
                {
                    index++;
                    x_param = m_CamInfo.FirstPointParam;
                }
            }

            while (index < m_MasterPointList.Count)
            {
                point = m_MasterPointList[index];

                if (Wizard.GetCachedParameter(portNumber, x_param).OriginalEngineeringValue != point.X.ToString())
                    Wizard.WriteStringValueToParameter(point.X.ToString(), x_param);

                x_param++;

                if (Wizard.GetCachedParameter(portNumber, x_param).OriginalEngineeringValue != point.Y.ToString())
                    Wizard.WriteStringValueToParameter(point.Y.ToString(), x_param);

                x_param++;
                index++;
            }

            if (Wizard.GetCachedParameter(portNumber, m_CamInfo.CamTypeParam).OriginalInternalValue != m_CamInfo.CamTypes)
                Wizard.WriteInternalValueToParameter(m_CamInfo.CamTypes, m_CamInfo.CamTypeParam);

            return base.ApplyChanges();
        }
        #endregion

        /// <summary>
        /// Builds one slope per kept point, so its length equals UsedPointList's: StartSlope first,
        /// EndSlope last, and each interior point i takes the secant of the span into it when that
        /// span is Linear, else the secant of the span leaving it. Denominators are never zero
        /// because kept X values strictly increase.
        /// </summary>
        private void UpdateSlopeList()
        {
            List<PointF> pointsList = UsedPointList;
            m_SlopeList.Clear();
            CamType type;

            double slope = m_PCAMWizard.AllCamInformation.StartSlope;
            m_SlopeList.Add(slope);

            // With a single kept point only StartSlope is stored.
            if (pointsList.Count < 2)
                return;
            else if (pointsList.Count == 2)
            {
                slope = m_PCAMWizard.AllCamInformation.EndSlope;
                m_SlopeList.Add(slope);
                return;
            }

            for (int i = 1; i < pointsList.Count - 1; ++i)
            {
                // m_UsedCamTypes[i - 1] is the type of the span from point i-1 to point i.
                // Example: points (0,0), (10,20), (20,20) with that span Linear give slope 20/10 =
                // 2 at point 1; with it Cubic, (20-20)/10 = 0.
                type = m_UsedCamTypes[i - 1];
                if (type == CamType.Linear)
                    slope = (pointsList[i].Y - pointsList[i - 1].Y) / (pointsList[i].X - pointsList[i - 1].X);
                else
                    slope = (pointsList[i + 1].Y - pointsList[i].Y) / (pointsList[i + 1].X - pointsList[i].X);

                m_SlopeList.Add(slope);
            }

            slope = m_PCAMWizard.AllCamInformation.EndSlope;
            m_SlopeList.Add(slope);
        }

        #region Graph Function Calcs

        /// <summary>
        /// Piecewise position: positive infinity when fewer than two points are kept or x lies
        /// outside the kept X range; otherwise a straight line on a Linear span or a cubic Hermite
        /// using the slopes at both ends on a Cubic span.
        /// </summary>
        private double CalculatePosition(double x_val)
        {
            List<PointF> pointsList = UsedPointList;
            int i = 0;

            if (pointsList.Count <= 1 || x_val < pointsList[i].X || x_val > pointsList[pointsList.Count - 1].X)
                return double.PositiveInfinity;

            // Finds span i with X[i] <= x <= X[i+1]; at an interior knot x equals X[i+1] and stops
            // the loop, so a knot belongs to the span on its left, and i never passes Count-2,
            // keeping i+1 in range.
            while (i < pointsList.Count - 1 && x_val > pointsList[i].X && x_val > pointsList[i + 1].X)
                i++;

            if (m_UsedCamTypes[i] == CamType.Linear)
            {
                // Line through both span ends. Example: (0,0) to (10,20) gives slope 2 and
                // intercept 0, so x = 5 yields 10.
                double slopeOfSecantLine = (pointsList[i + 1].Y - pointsList[i].Y) / (pointsList[i + 1].X - pointsList[i].X);
                double y_intercept = -(slopeOfSecantLine * pointsList[i].X - pointsList[i].Y);
                return (slopeOfSecantLine * x_val + y_intercept);
            }
            else
            {
                double x0 = x_val;
                double valDif;
                // ** This is to avoid NaN which arises when we calc 0.0/0.0
                if (pointsList[i + 1].X - pointsList[i].X == 0.0)
                    valDif = 0;
                else
                    valDif = (x0 - pointsList[i].X) / (pointsList[i + 1].X - pointsList[i].X);

                // ** This is to avoid NaN which arises when we calc 0.0/0.0
                double Delta = pointsList[i + 1].X - pointsList[i].X;
                if (Delta <= 0)
                    Delta = 0.01;

                // Hermite coefficients in t = (x - X[i]) / Delta, with end slopes scaled by Delta
                // from x units to t units; at t = 0 the value is Y[i] and at t = 1 it is a+b+c+d =
                // Y[i+1]. Example: (0,0) to (10,10) with both slopes 1 gives Delta 10, a = 0, b =
                // 0, c = 10, d = 0, so x = 5 yields 5.
                double a = 2.0 * pointsList[i].Y - 2.0 * pointsList[i + 1].Y + (SlopeList[i] + SlopeList[i + 1]) * Delta;
                double b = -3.0 * pointsList[i].Y + 3.0 * pointsList[i + 1].Y - (2 * SlopeList[i] + SlopeList[i + 1]) * Delta;
                double c = SlopeList[i] * Delta;
                double d = pointsList[i].Y;

                // Horner form of a·t³ + b·t² + c·t + d.
                return (valDif * (valDif * (valDif * a + b) + c) + d);
            }

        }

        /// <summary>
        /// Derivative of the position with respect to x, found with the same span search as
        /// CalculatePosition.
        /// </summary>
        private double CalculateVelocity(double x_val)
        {
            List<PointF> pointsList = UsedPointList;
            int i = 0;

            //for error
            if (pointsList.Count <= 1 || x_val < pointsList[i].X || x_val > pointsList[pointsList.Count - 1].X)
                return double.PositiveInfinity;

            while (i < pointsList.Count - 1 && x_val > pointsList[i].X && x_val > pointsList[i + 1].X)
                i++;

            // A Linear span reports SlopeList[i], the slope stored for its start point.
            if (m_UsedCamTypes[i] == CamType.Linear)
                return SlopeList[i];
            else
            {

                double x0 = x_val;
                double valDif;
                // ** This is to avoid NaN which arises when we calc 0.0/0.0
                if (pointsList[i + 1].X - pointsList[i].X == 0.0)
                    valDif = 0;
                else
                    valDif = (x0 - pointsList[i].X) / (pointsList[i + 1].X - pointsList[i].X);

                // ** This is to avoid NaN which arises when we calc 0.0/0.0
                double Delta = pointsList[i + 1].X - pointsList[i].X;
                if (Delta <= 0)
                    Delta = 0.01;
                double u = 1 / Delta;

                // These are the position coefficients differentiated and divided by Delta
                // (3a/Delta, 2b/Delta, c/Delta), giving velocity a·t² + b·t + c in x units.
                // Example: (0,0) to (10,10) with both slopes 0 gives a = -6, b = 6, c = 0, so t =
                // 0.5 yields 1.5.
                double a = (6.0 * pointsList[i].Y - 6.0 * pointsList[i + 1].Y) * u + 3 * SlopeList[i] + 3 * SlopeList[i + 1];
                double b = (-6.0 * pointsList[i].Y + 6.0 * pointsList[i + 1].Y) * u - 4 * SlopeList[i] - 2 * SlopeList[i + 1];
                double c = SlopeList[i];

                return (valDif * (valDif * a + b) + c);
            }
        }

        /// <summary>
        /// Rate of change of the velocity polynomial with respect to t: 2·a·t + b with the a and b
        /// of CalculateVelocity, and 0 on Linear spans. In the example there, t = 0.5 gives
        /// 2·(-6)·0.5 + 6 = 0.
        /// </summary>
        private double CalculateAcceleration(double x_val)
        {
            List<PointF> pointsList = UsedPointList;
            int i = 0;

            //for error
            if (pointsList.Count <= 1 || x_val < pointsList[i].X || x_val > pointsList[pointsList.Count - 1].X)
                return double.PositiveInfinity;

            while (i < pointsList.Count - 1 && x_val > pointsList[i].X && x_val > pointsList[i + 1].X)
                i++;

            if (m_UsedCamTypes[i] == CamType.Linear)
                return 0;
            else
            {
                double x = 0;
                // t is forced to 0 for a zero-width span so 0/0 cannot occur.
                x = pointsList[i + 1].X - pointsList[i].X == 0.0 ? 0 : (x_val - pointsList[i].X) / (pointsList[i + 1].X - pointsList[i].X);

                double Delta = pointsList[i + 1].X - pointsList[i].X;
                if (Delta <= 0)
                    Delta = 0.01;
                double u = 1 / Delta;

                double a = (6.0 * pointsList[i].Y - 6.0 * pointsList[i + 1].Y) * u + 3 * SlopeList[i] + 3 * SlopeList[i + 1];
                double b = (-6.0 * pointsList[i].Y + 6.0 * pointsList[i + 1].Y) * u - 4 * SlopeList[i] - 2 * SlopeList[i + 1];

                return (2 * a * x + b);
            }

        }

        /// <summary>
        /// Derivative of the acceleration expression with respect to t, which is 2·a and so
        /// constant over a Cubic span, and 0 on Linear spans; the velocity example gives -12.
        /// </summary>
        private double CalculateJerk(double x_val)
        {
            List<PointF> pointsList = UsedPointList;
            int i = 0;
            double delta;

            //for error
            if (pointsList.Count <= 1 || x_val < pointsList[i].X || x_val > pointsList[pointsList.Count - 1].X)
                return double.PositiveInfinity;

            while (i < pointsList.Count - 1 && x_val > pointsList[i].X && x_val > pointsList[i + 1].X)
                i++;

            if (m_UsedCamTypes[i] == CamType.Linear)
                return 0;
            else
            {
                delta = pointsList[i + 1].X - pointsList[i].X;
                if (delta <= 0)
                    delta = 0.01;
                double u = 1 / delta;

                double a = (6.0 * pointsList[i].Y - 6.0 * pointsList[i + 1].Y) * u + 3 * SlopeList[i] + 3 * SlopeList[i + 1];

                return (2 * a);
            }

        }

        #endregion

        #region PointList Function Calcs

        /// <summary>
        /// One point per kept point at its stored slope; with a single kept point it returns (X0,
        /// 0).
        /// </summary>
        private List<PointF> CalculateVelocityPointList(GraphScale scale)
        {
            List<PointF> returnList = new List<PointF>();
            List<PointF> pointList = UsedPointList;

            if (pointList.Count <= 1)
            {
                returnList.Add(new PointF(pointList[0].X, 0));
                return returnList;
            }

            for (int i = 0; i < pointList.Count; ++i)
                returnList.Add(new PointF(pointList[i].X, (float)SlopeList[i]));

            return returnList;
        }

        /// <summary>
        /// Value at each kept X; a knot after the first lies at t = 1 of the span on its left, so
        /// it carries that span's end value. With a single kept point its one entry is positive
        /// infinity.
        /// </summary>
        private List<PointF> CalculateAccelerationPointList(GraphScale scale)
        {
            List<PointF> returnList = new List<PointF>();

            foreach (PointF point in UsedPointList)
                returnList.Add(new PointF(point.X, (float)CalculateAcceleration(point.X)));

            return returnList;

        }

        /// <summary>
        /// Same sampling for jerk, so each knot after the first carries the jerk of the span ending
        /// there.
        /// </summary>
        private List<PointF> CalculateJerkPointList(GraphScale scale)
        {
            List<PointF> returnList = new List<PointF>();

            foreach (PointF point in UsedPointList)
                returnList.Add(new PointF(point.X, (float)CalculateJerk(point.X)));

            return returnList;
        }

        #endregion

        #region Curve Buffer Calcs
        /// <summary>
        /// Polylines for the position curve inside the scale's rectangle: Linear spans become one
        /// clipped segment each, Cubic spans are sampled every increment in X and cut into separate
        /// runs wherever the value leaves the open Y range. Empty when fewer than two points are
        /// kept or the kept range misses the visible X range.
        /// </summary>
        public List<PointF[]> PositionCurveBuffer(GraphScale scale, double increment)
        {

            List<PointF[]> curveList = new List<PointF[]>();
            List<PointF> points = new List<PointF>();
            List<PointF> pointsList = UsedPointList;
            PointF[] addList;
            int first = 0;
            int last = pointsList.Count - 1;
            double X;
            double Y;
            int i, k;


            if (pointsList.Count <= 1 || pointsList[pointsList.Count - 1].X < scale.X_Min || pointsList[0].X > scale.X_Max)
                return curveList;

            // first steps to the first kept point at or right of X_Min and then back one, so the
            // span crossing the left edge is drawn; the guard above makes the loop stop inside the
            // list.
            if (scale.X_Min > pointsList[first].X)
            {
                while (scale.X_Min > pointsList[first].X)
                    first++;

                first--;
            }

            // Likewise last becomes the first kept point right of X_Max, so the span crossing the
            // right edge is included.
            if (scale.X_Max < pointsList[last].X)
            {
                while (scale.X_Max < pointsList[last].X)
                    last--;

                last++;
            }


            // k always equals i + 1, so each pass handles the span from kept point i to i+1.
            i = first;
            for (k = first + 1; k <= last; k++)
            {
                if (m_UsedCamTypes[i] == CamType.Linear)
                {
                    PointF start = pointsList[i];
                    PointF end = pointsList[k];
                    PointF[] segment = new PointF[2];
                    // ClipLine moves the ends onto the visible rectangle in place before the
                    // segment is stored.
                    ClipLine(ref start, ref end, new RectangleF((float)scale.X_Min, (float)scale.Y_Min, (float)(scale.X_Max - scale.X_Min), (float)(scale.Y_Max - scale.Y_Min)));

                    segment[0] = start;
                    segment[1] = end;

                    curveList.Add(segment);
                }
                else
                {


                    X = pointsList[i].X;
                    double Xv = pointsList[k].X;
                    if (i < k)
                    {
                        // Each outer pass collects one run of in-range samples, stores it, then
                        // skips the samples whose value lies outside the Y range.
                        while (X <= Xv)
                        {


                            double x = 0;
                            double valDif = pointsList[k].X - pointsList[i].X;
                            // ** This is to avoid NaN which arises when we calc 0.0/0.0
                            x = valDif == 0 ? 0 : (X - pointsList[i].X) / valDif;

                            double Delta = pointsList[i + 1].X - pointsList[i].X;
                            if (Delta <= 0)
                                Delta = 0.01;

                            // Same Hermite coefficients as CalculatePosition, recomputed each pass
                            // with unchanged values.
                            double a = 2.0 * pointsList[i].Y - 2.0 * pointsList[k].Y + (SlopeList[i] + SlopeList[k]) * Delta;
                            double b = -3.0 * pointsList[i].Y + 3.0 * pointsList[k].Y - (2 * SlopeList[i] + SlopeList[k]) * Delta;
                            double c = SlopeList[i] * Delta;
                            double d = pointsList[i].Y;
                            Y = (x * (x * (x * a + b) + c) + d);


                            // Y limits are exclusive and the sample at Xv itself is not collected.
                            // Example: a span from 0 to 10 with increment 1 and all values in
                            // range yields one run at X = 0 to 9, after which X passes 10 and the
                            // span ends.
                            while ((Y < scale.Y_Max) && (Y > scale.Y_Min) && (X < Xv))
                            {


                                points.Add(new PointF((float)X, (float)Y));
                                X += increment;
                                if (valDif == 0)
                                    x = 0;
                                else
                                    x = (X - pointsList[i].X) / valDif;


                                Y = (x * (x * (x * a + b) + c) + d);

                            }

                            // Copies the run into an array for the chart; empty runs are dropped.
                            addList = new PointF[points.Count];

                            {
                                int j = 0;
                                while (j < points.Count)
                                {
                                    addList[j] = points[j];
                                    j++;
                                }
                            }

                            if (addList.Length > 0)
                                curveList.Add(addList);

                            while ((Y > scale.Y_Max || Y < scale.Y_Min) && X < Xv)
                            {
                                X += increment;

                                if (valDif == 0)
                                    x = 0;
                                else
                                    x = (X - pointsList[i].X) / valDif;

                                Y = (x * (x * (x * a + b) + c) + d);

                            }
                            // One more sample is stepped over after the out-of-range part, so the
                            // next run starts one increment after the value returns into range.
                            X += increment;
                            points.Clear();
                        }
                    }// end if
                }
                i++;
            }//end for loop

            return curveList;
        }

        /// <summary>
        /// Same clipping and sampling as PositionCurveBuffer but for velocity: Linear spans draw a
        /// level segment at the start point's stored slope, Cubic spans sample a·t² + b·t + c as in
        /// CalculateVelocity.
        /// </summary>
        public List<PointF[]> VelocityCurveBuffer(GraphScale scale, double increment)
        {
            List<PointF[]> curveList = new List<PointF[]>();
            List<PointF> points = new List<PointF>();
            List<PointF> pointsList = UsedPointList;
            PointF[] addList;
            int first = 0;
            int last = pointsList.Count - 1;
            double X;
            double Y;
            int i, k;


            if (pointsList.Count <= 1 || pointsList[pointsList.Count - 1].X < scale.X_Min || pointsList[0].X > scale.X_Max)
                return curveList;

            if (scale.X_Min > pointsList[first].X)
            {
                while (scale.X_Min > pointsList[first].X)
                    first++;

                first--;
            }

            if (scale.X_Max < pointsList[last].X)
            {
                while (scale.X_Max < pointsList[last].X)
                    last--;

                last++;
            }


            i = first;
            for (k = first + 1; k <= last; k++)
            {
                if (m_UsedCamTypes[i] == CamType.Linear)
                {

                    // Both ends use SlopeList[i], matching what CalculateVelocity reports on
                    // Linear spans.
                    PointF start = new PointF(pointsList[i].X, (float)SlopeList[i]);
                    PointF end = new PointF(pointsList[k].X, (float)SlopeList[i]);
                    PointF[] segment = new PointF[2];
                    ClipLine(ref start, ref end, new RectangleF((float)scale.X_Min, (float)scale.Y_Min, (float)(scale.X_Max - scale.X_Min), (float)(scale.Y_Max - scale.Y_Min)));

                    segment[0] = start;
                    segment[1] = end;

                    curveList.Add(segment);
                }
                else
                {

                    X = pointsList[i].X;
                    double Xv = pointsList[k].X;
                    if (i < k)
                    {
                        while (X <= Xv)
                        {


                            double x = 0;
                            double valDif = pointsList[k].X - pointsList[i].X;
                            // ** This is to avoid NaN which arises when we calc 0.0/0.0
                            x = valDif == 0 ? 0 : (X - pointsList[i].X) / valDif;

                            double Delta = pointsList[i + 1].X - pointsList[i].X;
                            if (Delta <= 0)
                                Delta = 0.01;
                            double u = 1 / Delta;

                            // Coefficients match CalculateVelocity, with k in place of i + 1.
                            double a = (6.0 * pointsList[i].Y - 6.0 * pointsList[k].Y) * u + 3 * SlopeList[i] + 3 * SlopeList[k];
                            double b = (-6.0 * pointsList[i].Y + 6.0 * pointsList[k].Y) * u - 4 * SlopeList[i] - 2 * SlopeList[k];
                            double c = SlopeList[i];
                            Y = x * (x * a + b) + c;


                            while ((Y < scale.Y_Max) && (Y > scale.Y_Min) && (X < Xv))
                            {


                                points.Add(new PointF((float)X, (float)Y));
                                X += increment;
                                if (valDif == 0)
                                    x = 0;
                                else
                                    x = (X - pointsList[i].X) / valDif;


                                Y = x * (x * a + b) + c;

                            }

                            addList = new PointF[points.Count];

                            {
                                int j = 0;
                                while (j < points.Count)
                                {
                                    addList[j] = points[j];
                                    j++;
                                }
                            }

                            if (addList.Length > 0)
                                curveList.Add(addList);

                            while ((Y > scale.Y_Max || Y < scale.Y_Min) && X < Xv)
                            {
                                X += increment;

                                if (valDif == 0)
                                    x = 0;
                                else
                                    x = (X - pointsList[i].X) / valDif;

                                Y = x * (x * a + b) + c;

                            }
                            X += increment;
                            points.Clear();
                        }
                    }// end if
                }
                i++;
            }//end for loop
            return curveList;

        }

        /// <summary>
        /// Acceleration is drawn as straight lines between span ends: zero on linear spans and the
        /// end values on cubic spans. The start value is taken from span i itself; at the span
        /// end, CalculateAcceleration finds its segment by its own search rule.
        /// </summary>
        public List<PointF[]> AccelerationCurveBuffer(GraphScale scale, double increment)
        {

            // Acceleration is linear in t on a Cubic span, so its two end values describe each
            // span exactly.
            List<PointF[]> curveList = new List<PointF[]>();
            List<PointF> pointsList = UsedPointList;
            int first = 0;
            int last = pointsList.Count - 1;
            int i, k;


            if (pointsList.Count <= 1 || pointsList[pointsList.Count - 1].X < scale.X_Min || pointsList[0].X > scale.X_Max)
                return curveList;

            if (scale.X_Min > pointsList[first].X)
            {
                while (scale.X_Min > pointsList[first].X)
                    first++;

                first--;
            }

            if (scale.X_Max < pointsList[last].X)
            {
                while (scale.X_Max < pointsList[last].X)
                    last--;

                last++;
            }


            i = first;
            for (k = first + 1; k <= last; k++)
            {
                if (m_UsedCamTypes[i] == CamType.Linear)
                {

                    PointF start = new PointF(pointsList[i].X, 0);
                    PointF end = new PointF(pointsList[k].X, 0);
                    PointF[] segment = new PointF[2];
                    ClipLine(ref start, ref end, new RectangleF((float)scale.X_Min, (float)scale.Y_Min, (float)(scale.X_Max - scale.X_Min), (float)(scale.Y_Max - scale.Y_Min)));

                    segment[0] = start;
                    segment[1] = end;

                    curveList.Add(segment);
                }
                else
                {

                    double Xi = pointsList[i].X;
                    double Xk = pointsList[k].X;
                    // b here equals CalculateAcceleration's b, the value at t = 0.
                    double Delta = Xk - Xi <= 0 ? 0.01 : Xk - Xi;
                    double b = (-6.0 * pointsList[i].Y + 6.0 * pointsList[k].Y) * (1 / Delta) - 4 * SlopeList[i] - 2 * SlopeList[k];
                    PointF start = new PointF(pointsList[i].X, (float)b);
                    PointF end = new PointF(pointsList[k].X, (float)CalculateAcceleration(Xk));
                    PointF[] segment = new PointF[2];
                    ClipLine(ref start, ref end, new RectangleF((float)scale.X_Min, (float)scale.Y_Min, (float)(scale.X_Max - scale.X_Min), (float)(scale.Y_Max - scale.Y_Min)));
                    segment[0] = start;
                    segment[1] = end;

                    curveList.Add(segment);

                }
                i++;
            }//end for loop
            return curveList;

        }

        /// <summary>
        /// Jerk is constant per span, so each span is one level segment: 0 for Linear, 2·a for
        /// Cubic.
        /// </summary>
        public List<PointF[]> JerkCurveBuffer(GraphScale scale, double increment)
        {

            List<PointF[]> curveList = new List<PointF[]>();
            List<PointF> pointsList = UsedPointList;
            int first = 0;
            int last = pointsList.Count - 1;
            int i, k;


            if (pointsList.Count <= 1 || pointsList[pointsList.Count - 1].X < scale.X_Min || pointsList[0].X > scale.X_Max)
                return curveList;

            if (scale.X_Min > pointsList[first].X)
            {
                while (scale.X_Min > pointsList[first].X)
                    first++;

                first--;
            }

            if (scale.X_Max < pointsList[last].X)
            {
                while (scale.X_Max < pointsList[last].X)
                    last--;

                last++;
            }


            i = first;
            for (k = first + 1; k <= last; k++)
            {
                if (m_UsedCamTypes[i] == CamType.Linear)
                {

                    PointF start = new PointF(pointsList[i].X, 0);
                    PointF end = new PointF(pointsList[k].X, 0);
                    PointF[] segment = new PointF[2];
                    ClipLine(ref start, ref end, new RectangleF((float)scale.X_Min, (float)scale.Y_Min, (float)(scale.X_Max - scale.X_Min), (float)(scale.Y_Max - scale.Y_Min)));

                    segment[0] = start;
                    segment[1] = end;

                    curveList.Add(segment);
                }
                else
                {

                    // Evaluating 0.1 right of X[i] makes CalculateJerk's search pick span i
                    // instead of the span ending at X[i]; this holds while the span is wider than
                    // 0.1.
                    double Xi = pointsList[i].X + .1;
                    PointF start = new PointF(pointsList[i].X, (float)CalculateJerk(Xi));
                    PointF end = new PointF(pointsList[k].X, (float)CalculateJerk(Xi));
                    PointF[] segment = new PointF[2];
                    ClipLine(ref start, ref end, new RectangleF((float)scale.X_Min, (float)scale.Y_Min, (float)(scale.X_Max - scale.X_Min), (float)(scale.Y_Max - scale.Y_Min)));
                    segment[0] = start;
                    segment[1] = end;

                    curveList.Add(segment);
                }
                i++;
            }//end for loop
            return curveList;

        }

        /// <summary>
        /// Repeatedly moves an end lying outside the rectangle onto its edge along the line, until
        /// both ends are inside (returns true) or both lie beyond the same edge (returns false);
        /// Start and End change in place. Example: rectangle 0..10 by 0..10 and line (-5, 5) to (5,
        /// 5): Start is outside left, moves to (0, 5), and the call returns true.
        /// </summary>
        protected bool ClipLine(ref PointF Start, ref PointF End, RectangleF BoundingRect)
        {
            const int TOP = 8;
            const int BOTTOM = 4;
            const int RIGHT = 2;
            const int LEFT = 1;

            // A rectangle with negative height or width is turned into the equivalent positive one
            // so the edge tests below hold.
            if (BoundingRect.Top > BoundingRect.Bottom)
            {
                // Swap the values.
                BoundingRect.Y = BoundingRect.Bottom;
                BoundingRect.Height = -BoundingRect.Height;
            }
            if (BoundingRect.Left > BoundingRect.Right)
            {
                // Swap the values.
                BoundingRect.X = BoundingRect.Right;
                BoundingRect.Width = -BoundingRect.Width;
            }

            // A flag to exit the loop when we succeed.
            int out_code1, out_code2, out_code;
            // -1 means still clipping, 1 accepted, 0 rejected.
            int done = -1;
            float x = 0;
            float y = 0;

            // Prepare the Cohen-Sutherland codes in out_code1 and out_code2.
            out_code1 = outcodes(Start, BoundingRect);
            out_code2 = outcodes(End, BoundingRect);

            do
            {
                if ((out_code1 | out_code2) == 0)
                {
                    done = 1;
                }
                else if ((out_code1 & out_code2) != 0)
                {
                    done = 0;
                }
                else
                {
                    // An outside end is picked; at least one exists here, since the two codes are
                    // not both zero.
                    if (out_code1 != 0)
                        out_code = out_code1;
                    else
                        out_code = out_code2;

                    // When both a vertical and a horizontal bit are set, the left or right result
                    // below replaces this one; the next pass recomputes the code for the moved
                    // end.
                    if ((out_code & TOP) != 0)
                    {
                        y = BoundingRect.Top;
                        x = Start.X + (End.X - Start.X) * (y - Start.Y) / (End.Y - Start.Y);
                    }
                    else if ((out_code & BOTTOM) != 0)
                    {
                        y = BoundingRect.Bottom;
                        x = Start.X + (End.X - Start.X) * (y - Start.Y) / (End.Y - Start.Y);
                    }

                    if ((out_code & RIGHT) != 0)
                    {
                        x = BoundingRect.Right;
                        y = Start.Y + (End.Y - Start.Y) * (x - Start.X) / (End.X - Start.X);
                    }
                    else if ((out_code & LEFT) != 0)
                    {
                        x = BoundingRect.Left;
                        y = Start.Y + (End.Y - Start.Y) * (x - Start.X) / (End.X - Start.X);
                    }

                    // Comparing with out_code1 tells which end was chosen, so that end is moved
                    // and its code recomputed.
                    if (out_code == out_code1)
                    {
                        Start.X = x;
                        Start.Y = y;
                        out_code1 = outcodes(Start, BoundingRect);
                    }
                    else
                    {
                        End.X = x;
                        End.Y = y;
                        out_code2 = outcodes(End, BoundingRect);
                    }
                }
            } while (done == -1);

            if (done == 1)
            {
                return true;
            }
            // the segment missed the rectangle.
            return false;
        }

        /// <summary>
        /// Bit code of a point against the rectangle: TOP 8 when Y is below the rectangle's Y,
        /// BOTTOM 4 when beyond Bottom, LEFT 1 and RIGHT 2 likewise for X, and 0 inside or on an
        /// edge. Example: (-1, 20) against 0..10 by 0..10 gives 4 | 1 = 5.
        /// </summary>
        protected int outcodes(PointF point, RectangleF BoundingRect)
        {
            int code;
            const int TOP = 8;
            const int BOTTOM = 4;
            const int RIGHT = 2;
            const int LEFT = 1;

            code = 0;
            if (point.Y < BoundingRect.Top)
                code |= TOP;
            else if (point.Y > BoundingRect.Bottom)
                code |= BOTTOM;
            if (point.X < BoundingRect.Left)
                code |= LEFT;
            else if (point.X > BoundingRect.Right)
                code |= RIGHT;
            return code;
        }
        #endregion

        #endregion

        #region TextBoxChanged functions

        private void EndSlopeTextBox_TextChanged(object sender, EventArgs e)
        {

        }

        private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {



        }


        #endregion

        #region Windows Form Designer generated code

        internal System.Windows.Forms.Label TitleLabel;
        /// <summary>
        /// Four columns: the read-only row number, X (Master), Y (Slave) and a Linear or Cubic
        /// combo; row i mirrors m_MasterPointList[i].
        /// </summary>
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Label MasterLabel;
        private System.Windows.Forms.Label PositionLabel;
        private System.Windows.Forms.Label VelocityLabel;
        private System.Windows.Forms.Label AccelerationLabel;
        private System.Windows.Forms.Label JerkLabel;
        private System.Windows.Forms.TextBox MasterTextBox;
        private System.Windows.Forms.TextBox PositionTextBox;
        private System.Windows.Forms.TextBox VelocityTextBox;
        private System.Windows.Forms.TextBox AccelerationTextBox;
        private System.Windows.Forms.TextBox JerkTextBox;

        /// <summary>
        /// Holds the four curves and point lists named by the resource strings set up in OnLoad.
        /// </summary>
        private ChartControl Cam1ChartControl;
        private System.Windows.Forms.Button AddPointButton;
        private System.Windows.Forms.Button ShowPositionButton;
        private System.Windows.Forms.Button UndoButton;
        private System.Windows.Forms.Button RedoButton;
        private System.Windows.Forms.Button ZoomButton;
        private System.Windows.Forms.Button ShowVelocityButton;
        private System.Windows.Forms.Button ShowAccelerationButton;
        private System.Windows.Forms.Button ShowJerkButton;
        private System.Windows.Forms.Button TileButton;
        private System.Windows.Forms.Button LinearButton;
        private System.Windows.Forms.Button CubicButton;
        private RADrvWizardControls.ParameterDescUnits EndPointDescUnits;
        /// <summary>
        /// Its ParameterNumber is replaced in OnLoad, and UpdateDataGridViewErrors sets its
        /// AuxiliaryError text.
        /// </summary>
        private RADrvWizardControls.ParameterTextBox EndPointTextBox;
        /// <summary>
        /// Disabled and hidden on the Aux page, together with the end-slope control.
        /// </summary>
        private RADrvWizardControls.ParameterDescUnits BeginSlopeDescUnits;
        private RADrvWizardControls.ParameterTextBox BeginSlopeTextBox;
        private RADrvWizardControls.ParameterDescUnits EndSlopeDescUnits;
        private RADrvWizardControls.ParameterTextBox EndSlopeTextBox;
        /// <summary>
        /// Shown while the Aux cam is unused; see UpdateUseAuxCam.
        /// </summary>
        private System.Windows.Forms.Label EnableAuxCamLabel;
        private System.Windows.Forms.DataGridViewTextBoxColumn Index;
        private System.Windows.Forms.DataGridViewTextBoxColumn Master;
        private System.Windows.Forms.DataGridViewTextBoxColumn Slave;
        private System.Windows.Forms.DataGridViewComboBoxColumn Type;

        //Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF755_Cam_Page));
            System.Windows.Forms.DataGridViewCellStyle DataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle DataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.TitleLabel = new System.Windows.Forms.Label();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.Index = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Master = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Slave = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Type = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.MasterLabel = new System.Windows.Forms.Label();
            this.PositionLabel = new System.Windows.Forms.Label();
            this.VelocityLabel = new System.Windows.Forms.Label();
            this.AccelerationLabel = new System.Windows.Forms.Label();
            this.JerkLabel = new System.Windows.Forms.Label();
            this.MasterTextBox = new System.Windows.Forms.TextBox();
            this.PositionTextBox = new System.Windows.Forms.TextBox();
            this.VelocityTextBox = new System.Windows.Forms.TextBox();
            this.AccelerationTextBox = new System.Windows.Forms.TextBox();
            this.JerkTextBox = new System.Windows.Forms.TextBox();
            this.Cam1ChartControl = new RADrvWizardControls.ChartControl();
            this.AddPointButton = new System.Windows.Forms.Button();
            this.ShowPositionButton = new System.Windows.Forms.Button();
            this.UndoButton = new System.Windows.Forms.Button();
            this.RedoButton = new System.Windows.Forms.Button();
            this.ZoomButton = new System.Windows.Forms.Button();
            this.ShowVelocityButton = new System.Windows.Forms.Button();
            this.ShowAccelerationButton = new System.Windows.Forms.Button();
            this.ShowJerkButton = new System.Windows.Forms.Button();
            this.TileButton = new System.Windows.Forms.Button();
            this.LinearButton = new System.Windows.Forms.Button();
            this.CubicButton = new System.Windows.Forms.Button();
            this.EndPointDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.EndPointTextBox = new RADrvWizardControls.ParameterTextBox();
            this.BeginSlopeDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.BeginSlopeTextBox = new RADrvWizardControls.ParameterTextBox();
            this.EndSlopeDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.EndSlopeTextBox = new RADrvWizardControls.ParameterTextBox();
            this.EnableAuxCamLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.EndPointDescUnits.SuspendLayout();
            this.BeginSlopeDescUnits.SuspendLayout();
            this.EndSlopeDescUnits.SuspendLayout();
            this.SuspendLayout();
            // 
            // TitleLabel
            // 
            resources.ApplyResources(this.TitleLabel, "TitleLabel");
            this.TitleLabel.Name = "TitleLabel";
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            resources.ApplyResources(this.dataGridView1, "dataGridView1");
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Index,
            this.Master,
            this.Slave,
            this.Type});
            this.dataGridView1.Name = "dataGridView1";
            DataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            DataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            DataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            DataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            DataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            DataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            DataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.RowHeadersDefaultCellStyle = DataGridViewCellStyle1;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGridView1.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView1.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGridView1_CellEndEdit);
            this.dataGridView1.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellEnter);
            this.dataGridView1.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellContentClick);
            // 
            // Index
            // 
            DataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            DataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Index.DefaultCellStyle = DataGridViewCellStyle2;
            resources.ApplyResources(this.Index, "Index");
            this.Index.Name = "Index";
            this.Index.ReadOnly = true;
            this.Index.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Index.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Master
            // 
            resources.ApplyResources(this.Master, "Master");
            this.Master.Name = "Master";
            this.Master.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Slave
            // 
            resources.ApplyResources(this.Slave, "Slave");
            this.Slave.Name = "Slave";
            this.Slave.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Type
            // 
            resources.ApplyResources(this.Type, "Type");
            this.Type.Items.AddRange(new object[] {
            "Linear",
            "Cubic"});
            this.Type.Name = "Type";
            this.Type.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // MasterLabel
            // 
            resources.ApplyResources(this.MasterLabel, "MasterLabel");
            this.MasterLabel.Name = "MasterLabel";
            // 
            // PositionLabel
            // 
            resources.ApplyResources(this.PositionLabel, "PositionLabel");
            this.PositionLabel.ForeColor = System.Drawing.Color.Blue;
            this.PositionLabel.Name = "PositionLabel";
            // 
            // VelocityLabel
            // 
            resources.ApplyResources(this.VelocityLabel, "VelocityLabel");
            this.VelocityLabel.ForeColor = System.Drawing.Color.Red;
            this.VelocityLabel.Name = "VelocityLabel";
            // 
            // AccelerationLabel
            // 
            resources.ApplyResources(this.AccelerationLabel, "AccelerationLabel");
            this.AccelerationLabel.ForeColor = System.Drawing.Color.Green;
            this.AccelerationLabel.Name = "AccelerationLabel";
            // 
            // JerkLabel
            // 
            resources.ApplyResources(this.JerkLabel, "JerkLabel");
            this.JerkLabel.ForeColor = System.Drawing.Color.Maroon;
            this.JerkLabel.Name = "JerkLabel";
            // 
            // MasterTextBox
            // 
            resources.ApplyResources(this.MasterTextBox, "MasterTextBox");
            this.MasterTextBox.BackColor = System.Drawing.SystemColors.Control;
            this.MasterTextBox.Name = "MasterTextBox";
            // 
            // PositionTextBox
            // 
            resources.ApplyResources(this.PositionTextBox, "PositionTextBox");
            this.PositionTextBox.BackColor = System.Drawing.SystemColors.Control;
            this.PositionTextBox.Name = "PositionTextBox";
            // 
            // VelocityTextBox
            // 
            resources.ApplyResources(this.VelocityTextBox, "VelocityTextBox");
            this.VelocityTextBox.BackColor = System.Drawing.SystemColors.Control;
            this.VelocityTextBox.Name = "VelocityTextBox";
            // 
            // AccelerationTextBox
            // 
            resources.ApplyResources(this.AccelerationTextBox, "AccelerationTextBox");
            this.AccelerationTextBox.BackColor = System.Drawing.SystemColors.Control;
            this.AccelerationTextBox.Name = "AccelerationTextBox";
            // 
            // JerkTextBox
            // 
            resources.ApplyResources(this.JerkTextBox, "JerkTextBox");
            this.JerkTextBox.BackColor = System.Drawing.SystemColors.Control;
            this.JerkTextBox.Name = "JerkTextBox";
            // 
            // Cam1ChartControl
            // 
            resources.ApplyResources(this.Cam1ChartControl, "Cam1ChartControl");
            this.Cam1ChartControl.BackColor = System.Drawing.SystemColors.Control;
            this.Cam1ChartControl.Name = "Cam1ChartControl";
            this.Cam1ChartControl.Show_GraphScale = false;
            this.Cam1ChartControl.Show_hScrollBar = true;
            this.Cam1ChartControl.Show_vScrollBar = true;
            this.Cam1ChartControl.Show_ZoomTrackBar = false;
            this.Cam1ChartControl.Tiled = false;
            // 
            // AddPointButton
            // 
            resources.ApplyResources(this.AddPointButton, "AddPointButton");
            this.AddPointButton.Name = "AddPointButton";
            this.AddPointButton.UseVisualStyleBackColor = true;
            this.AddPointButton.Click += new System.EventHandler(this.AddPointButton_Click);
            // 
            // ShowPositionButton
            // 
            this.ShowPositionButton.Image = global::PF755_PCAMWizard.My.Resources.Resources.Bitmap1;
            resources.ApplyResources(this.ShowPositionButton, "ShowPositionButton");
            this.ShowPositionButton.Name = "ShowPositionButton";
            this.ShowPositionButton.UseVisualStyleBackColor = true;
            this.ShowPositionButton.Click += new System.EventHandler(this.ShowPositionButton_Click);
            // 
            // UndoButton
            // 
            resources.ApplyResources(this.UndoButton, "UndoButton");
            this.UndoButton.Name = "UndoButton";
            this.UndoButton.UseVisualStyleBackColor = true;
            this.UndoButton.Click += new System.EventHandler(this.UndoButton_Click);
            // 
            // RedoButton
            // 
            resources.ApplyResources(this.RedoButton, "RedoButton");
            this.RedoButton.Name = "RedoButton";
            this.RedoButton.UseVisualStyleBackColor = true;
            this.RedoButton.Click += new System.EventHandler(this.RedoButton_Click);
            // 
            // ZoomButton
            // 
            resources.ApplyResources(this.ZoomButton, "ZoomButton");
            this.ZoomButton.Name = "ZoomButton";
            this.ZoomButton.UseVisualStyleBackColor = true;
            this.ZoomButton.Click += new System.EventHandler(this.ZoomButton_Click);
            // 
            // ShowVelocityButton
            // 
            this.ShowVelocityButton.Image = global::PF755_PCAMWizard.My.Resources.Resources.Bitmap2;
            resources.ApplyResources(this.ShowVelocityButton, "ShowVelocityButton");
            this.ShowVelocityButton.Name = "ShowVelocityButton";
            this.ShowVelocityButton.UseVisualStyleBackColor = true;
            this.ShowVelocityButton.Click += new System.EventHandler(this.ShowVelocityButton_Click);
            // 
            // ShowAccelerationButton
            // 
            this.ShowAccelerationButton.Image = global::PF755_PCAMWizard.My.Resources.Resources.Bitmap3;
            resources.ApplyResources(this.ShowAccelerationButton, "ShowAccelerationButton");
            this.ShowAccelerationButton.Name = "ShowAccelerationButton";
            this.ShowAccelerationButton.UseVisualStyleBackColor = true;
            this.ShowAccelerationButton.Click += new System.EventHandler(this.ShowAccelerationButton_Click);
            // 
            // ShowJerkButton
            // 
            this.ShowJerkButton.Image = global::PF755_PCAMWizard.My.Resources.Resources.Bitmap4;
            resources.ApplyResources(this.ShowJerkButton, "ShowJerkButton");
            this.ShowJerkButton.Name = "ShowJerkButton";
            this.ShowJerkButton.UseVisualStyleBackColor = true;
            this.ShowJerkButton.Click += new System.EventHandler(this.ShowJerkButton_Click);
            // 
            // TileButton
            // 
            resources.ApplyResources(this.TileButton, "TileButton");
            this.TileButton.Name = "TileButton";
            this.TileButton.UseVisualStyleBackColor = true;
            this.TileButton.Click += new System.EventHandler(this.TileButton_Click);
            // 
            // LinearButton
            // 
            resources.ApplyResources(this.LinearButton, "LinearButton");
            this.LinearButton.Name = "LinearButton";
            this.LinearButton.UseVisualStyleBackColor = true;
            this.LinearButton.Click += new System.EventHandler(this.LinearButton_Click);
            // 
            // CubicButton
            // 
            resources.ApplyResources(this.CubicButton, "CubicButton");
            this.CubicButton.Name = "CubicButton";
            this.CubicButton.UseVisualStyleBackColor = true;
            this.CubicButton.Click += new System.EventHandler(this.CubicButton_Click);
            // 
            // EndPointDescUnits
            // 
            resources.ApplyResources(this.EndPointDescUnits, "EndPointDescUnits");
            this.EndPointDescUnits.Controls.Add(this.EndPointTextBox);
            this.EndPointDescUnits.Name = "EndPointDescUnits";
            // 
            // EndPointTextBox
            // 
            resources.ApplyResources(this.EndPointTextBox, "EndPointTextBox");
            this.EndPointTextBox.KeepFocusWhenInvalid = false;
            this.EndPointTextBox.Name = "EndPointTextBox";
            this.EndPointTextBox.OverrideParameterBounds = false;
            this.EndPointTextBox.ParameterID = new ZenmeTro.ParameterID(0, 1405, ZenmeTro.ParameterType.RealParameter);
            this.EndPointTextBox.ParameterNumber = 1405;
            this.EndPointTextBox.PortNumber = 0;
            this.EndPointTextBox.UserEngMaxValue = "0";
            this.EndPointTextBox.UserEngMinValue = "0";
            this.EndPointTextBox.UserInternalMaxValue = 0;
            this.EndPointTextBox.UserInternalMinValue = 0;
            // 
            // BeginSlopeDescUnits
            // 
            resources.ApplyResources(this.BeginSlopeDescUnits, "BeginSlopeDescUnits");
            this.BeginSlopeDescUnits.Controls.Add(this.BeginSlopeTextBox);
            this.BeginSlopeDescUnits.Name = "BeginSlopeDescUnits";
            // 
            // BeginSlopeTextBox
            // 
            resources.ApplyResources(this.BeginSlopeTextBox, "BeginSlopeTextBox");
            this.BeginSlopeTextBox.KeepFocusWhenInvalid = false;
            this.BeginSlopeTextBox.Name = "BeginSlopeTextBox";
            this.BeginSlopeTextBox.OverrideParameterBounds = false;
            this.BeginSlopeTextBox.ParameterID = new ZenmeTro.ParameterID(0, 1403, ZenmeTro.ParameterType.RealParameter);
            this.BeginSlopeTextBox.ParameterNumber = 1403;
            this.BeginSlopeTextBox.PortNumber = 0;
            this.BeginSlopeTextBox.UserEngMaxValue = "0";
            this.BeginSlopeTextBox.UserEngMinValue = "0";
            this.BeginSlopeTextBox.UserInternalMaxValue = 0;
            this.BeginSlopeTextBox.UserInternalMinValue = 0;
            // 
            // EndSlopeDescUnits
            // 
            resources.ApplyResources(this.EndSlopeDescUnits, "EndSlopeDescUnits");
            this.EndSlopeDescUnits.Controls.Add(this.EndSlopeTextBox);
            this.EndSlopeDescUnits.Name = "EndSlopeDescUnits";
            // 
            // EndSlopeTextBox
            // 
            resources.ApplyResources(this.EndSlopeTextBox, "EndSlopeTextBox");
            this.EndSlopeTextBox.KeepFocusWhenInvalid = false;
            this.EndSlopeTextBox.Name = "EndSlopeTextBox";
            this.EndSlopeTextBox.OverrideParameterBounds = false;
            this.EndSlopeTextBox.ParameterID = new ZenmeTro.ParameterID(0, 1404, ZenmeTro.ParameterType.RealParameter);
            this.EndSlopeTextBox.ParameterNumber = 1404;
            this.EndSlopeTextBox.PortNumber = 0;
            this.EndSlopeTextBox.UserEngMaxValue = "0";
            this.EndSlopeTextBox.UserEngMinValue = "0";
            this.EndSlopeTextBox.UserInternalMaxValue = 0;
            this.EndSlopeTextBox.UserInternalMinValue = 0;
            this.EndSlopeTextBox.TextChanged += new System.EventHandler(this.EndSlopeTextBox_TextChanged);
            // 
            // EnableAuxCamLabel
            // 
            resources.ApplyResources(this.EnableAuxCamLabel, "EnableAuxCamLabel");
            this.EnableAuxCamLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.EnableAuxCamLabel.Name = "EnableAuxCamLabel";
            // 
            // PF755_Cam_Page
            // 
            this.Controls.Add(this.EnableAuxCamLabel);
            this.Controls.Add(this.EndSlopeDescUnits);
            this.Controls.Add(this.BeginSlopeDescUnits);
            this.Controls.Add(this.EndPointDescUnits);
            this.Controls.Add(this.CubicButton);
            this.Controls.Add(this.LinearButton);
            this.Controls.Add(this.TileButton);
            this.Controls.Add(this.ShowJerkButton);
            this.Controls.Add(this.ShowAccelerationButton);
            this.Controls.Add(this.ShowVelocityButton);
            this.Controls.Add(this.ZoomButton);
            this.Controls.Add(this.RedoButton);
            this.Controls.Add(this.UndoButton);
            this.Controls.Add(this.ShowPositionButton);
            this.Controls.Add(this.AddPointButton);
            this.Controls.Add(this.JerkTextBox);
            this.Controls.Add(this.AccelerationTextBox);
            this.Controls.Add(this.VelocityTextBox);
            this.Controls.Add(this.PositionTextBox);
            this.Controls.Add(this.MasterTextBox);
            this.Controls.Add(this.JerkLabel);
            this.Controls.Add(this.AccelerationLabel);
            this.Controls.Add(this.VelocityLabel);
            this.Controls.Add(this.PositionLabel);
            this.Controls.Add(this.MasterLabel);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.TitleLabel);
            this.Controls.Add(this.Cam1ChartControl);
            this.Name = "PF755_Cam_Page";
            resources.ApplyResources(this, "$this");
            this.SizeChanged += new System.EventHandler(this.PF755_Cam_Page_SizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.EndPointDescUnits.ResumeLayout(false);
            this.EndPointDescUnits.PerformLayout();
            this.BeginSlopeDescUnits.ResumeLayout(false);
            this.BeginSlopeDescUnits.PerformLayout();
            this.EndSlopeDescUnits.ResumeLayout(false);
            this.EndSlopeDescUnits.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        /// <summary>
        /// When called with disposing true, releases the component container if one was created,
        /// then lets the base page dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

    }

}
