/*
 * Wraps the list of trend pens edited through the pens editor and keeps a device's runtime records
 * in step with it. Assigning Items deletes pens flagged D that have an Id and sends copies of pens
 * flagged M as modifications. Pens flagged N or lacking an Id get a new runtime record and its Id,
 * and then every flag is reset to U. The constructor reads the application series once; when it
 * equals 0, Visibility is left out of the modifications. The ICollection members forward to the
 * current list, and the panel control is refreshed after each assignment.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;

using JALROTIX.CommonLibrary.Designtime.ComponentModel;
using JALROTIX.PVcCommonLibrary.Objects;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;
using JALROTIX.PVcGlobalDataService.Interfaces;
using JALROTIX.PanelDeviceLibrary.Designtime;
using JALROTIX.PanelDeviceLibrary.Designtime.TypeConverters;

namespace JALROTIX.PanelDeviceLibrary.MetaObjects
{
    [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "Pens")]
    [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Trend")]
    [MergableProperty(false)]
    [Editor(typeof(PensEditor), typeof(System.Drawing.Design.UITypeEditor))]
    public class TrendPens : ICollection
    {
        #region Feilds

        /// <summary>
        /// Panel control redrawn at the end of each Items assignment.
        /// </summary>
        private readonly UserControl m_PanelDev;
        private List<TrendPen> m_Pens;

        /// <summary>
        /// global data service
        /// </summary>
        protected IDeviceDataService m_DevDataSvc;

        /// <summary>
        /// device identity.
        /// </summary>
        private readonly int m_DeviceId = 0;

        /// <summary>
        /// Series value compared with currentAppSeries; when they are equal, Visibility is skipped
        /// in runtime modifications.
        /// </summary>
        private const int PVcSeriesValue = 0;
        
        /// <summary>
        /// Initial Series of application to which current application has been converted
        /// </summary>
        private int currentAppSeries = 0;

        #endregion

        #region Constructors

        /// <summary>
        /// The series is read here only, so it stays fixed for the life of this collection.
        /// </summary>
        public TrendPens(DeviceManager.EnumPanelDeviceType deviceType, int deviceId, IDeviceDataService deviceDataSvc, UserControl panelDevice)
        {
            m_Pens = new List<TrendPen>();
            DeviceType = deviceType;

            m_DevDataSvc = deviceDataSvc;

            m_DeviceId = deviceId;
            m_PanelDev = panelDevice;

            //To know the current series
            InitializeCurrentAppSeries();
        }

        #endregion

        #region Properties

        [RuntimeProperty(Name = "Name")]
        public string DeviceName
        {
            get ;
            set;
        }

        public DeviceManager.EnumPanelDeviceType DeviceType
        {
            get; set;
        }

        /// <summary>
        /// The getter returns the live list, so changes made through it are not synced until a list
        /// is assigned back.
        /// </summary>
        public List<TrendPen> Items
        {
            get { return m_Pens; }
            // The order matters: deletion first keeps removed pens out of the later steps, and the
            // flag reset must come last because every step before it reads the flags. For example,
            // [P Id 3 D, Q no Id N] deletes 3, gives Q a new Id and leaves [Q] flagged U.
            set
            {
                // Delete objects with flag D
                DeletePensWithFlagD(value);
                // Save Modify objects to runtime
                SaveModifiesToRuntime(value);

                // Save new objects to runtime
                SaveNewPensToRuntime(value);
                // reset all object flags
                ResetAllPensFlags(value);

                // Keeps the very list passed in, already stripped of its deleted pens.
                m_Pens = value; // save designtime values in metaObjects
                m_PanelDev.Refresh(); // trigger update parent object.
            }
        }

        public List<string> TagList
        {
            get
            {
                return m_DevDataSvc.GetTagList();
            }
        }

        /// <summary>
        /// Marks every pen unchanged so the next edit starts from clean flags.
        /// </summary>
        private void ResetAllPensFlags(List<TrendPen> value)
        {
            foreach (TrendPen obj in value)
            {
                obj.Flag = EditFlagEnum.U;
            }
        }

        private void SaveNewPensToRuntime(List<TrendPen> value)
        {
            // Without a data service there is nowhere to save, so nothing is done.
            if (m_DevDataSvc == null) return;

            // The count is read once; this loop only updates Ids and never adds or removes pens.
            int needleCount = value.Count;
            if (needleCount >= 1)
            {
                for (int i = 0; i <= needleCount - 1; i++)
                {
                    TrendPen pen = value[i];
                    // Seeds the ref argument with the existing Id or 0; NewRuntimeRecord writes
                    // the assigned id back, and it is stored on the pen.
                    int id = (pen.Id != null) ? pen.Id.Value : 0;
                    if (pen.Flag.Equals(EditFlagEnum.N))
                    {
                        m_DevDataSvc.NewRuntimeRecord(m_DeviceId, pen, ref id, null, "Pens");
                        pen.Id = id;
                    }
                    else
                    {
                        // A pen with any other flag but no Id is also given a new runtime record.
                        if (pen.Id == null)
                        {
                            m_DevDataSvc.NewRuntimeRecord(m_DeviceId, pen, ref id, null, "Pens");
                            pen.Id = id;
                        }
                    }
                }
            }
        }

        private void SaveModifiesToRuntime(List<TrendPen> value)
        {
            // Fresh copies are sent, not the edited pens themselves.
            var modifies = new List<TrendPen>();
            foreach (TrendPen obj in value)
            {
                if (obj.Flag.Equals(EditFlagEnum.M))
                {
                    var dest = new TrendPen();
                    CopyToDestination(obj, ref dest);
                    modifies.Add(dest);
                }
            }
            var skipProperties = new List<string>();
            // With series 0 the skip list holds "Visibility", so that field of each copy is not
            // applied; otherwise the list is empty.
            if (currentAppSeries == PVcSeriesValue)
            {
                skipProperties.Add("Visibility");
            }
            if (m_DevDataSvc != null && modifies.Count > 0)
            {
                m_DevDataSvc.SetRuntimeModifies<TrendPen>(m_DeviceId, modifies, "Pens", skipProperties);
            }
        }

        /// <summary>
        /// Copies seven fields including Id, Flag and Visibility; a field missing here never
        /// reaches the runtime modification.
        /// </summary>
        private void CopyToDestination(TrendPen original, ref TrendPen destination)
        {
            destination.ReadTag = original.ReadTag;
            destination.LineColor = original.LineColor;
            destination.LineStyle = original.LineStyle;
            destination.LineWeight = original.LineWeight;
            destination.Id = original.Id;
            destination.Flag = original.Flag;
            destination.Visibility = original.Visibility;
        }

        /// <summary>
        /// Only pens that have an Id and are flagged D are removed and deleted; a D pen without an
        /// Id stays in the list.
        /// </summary>
        private void DeletePensWithFlagD(List<TrendPen> value)
        {
            var deletes = new List<int>();

            for (int i = 0; i < value.Count; i++)
            {
                TrendPen pen = value[i];

                if (pen.Id != null)
                {
                    if (pen.Flag == EditFlagEnum.D)
                    {
                        deletes.Add(pen.Id.Value);
                        // Removing from value also changes the caller's list, and stepping back
                        // keeps the pen that shifted into slot i from being skipped.
                        value.Remove(pen);
                        i--;
                    }
                }
            }

            // Save to runtime
            if (m_DevDataSvc != null && deletes.Count > 0)
            {
                m_DevDataSvc.DeleteRuntimePanelDeviceT(m_DeviceId, deletes, "Pens");
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Function to initialize the current application series
        /// </summary>
        private void InitializeCurrentAppSeries()
        {
            // Series_Current is kept unless the Visual Studio global data service is registered
            // and returns the application's series through the ref argument.
            currentAppSeries = (int)Series.Series_Current;
            var dataSvc = Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(SPVcGlobalDataService)) as IPVcGlobalDataService;
            if (dataSvc != null)
                dataSvc.GetCurrentApplicationSeries(ref currentAppSeries);
        }

        /// <summary>
        /// These ICollection members forward to m_Pens, so they reflect the list most recently
        /// assigned through Items.
        /// </summary>
        public void CopyTo(System.Array array, int index)
        {
            ((ICollection)m_Pens).CopyTo(array, index);
        }

        public int Count
        {
            get { return ((ICollection)m_Pens).Count; }
        }

        public bool IsSynchronized
        {
            get { return ((ICollection)m_Pens).IsSynchronized; }
        }

        public object SyncRoot
        {
            get { return ((ICollection)m_Pens).SyncRoot; }
        }

        public IEnumerator GetEnumerator()
        {
            return ((ICollection)m_Pens).GetEnumerator();
        }
        #endregion
    }
}
