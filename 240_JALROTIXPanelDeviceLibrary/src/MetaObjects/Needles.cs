/*
 * Wraps the list of gauge needles edited through the needle editor and keeps a device's runtime
 * records in step with it. Assigning Items runs the sync in a fixed order. Needles flagged D are
 * removed and their Ids deleted, copies of needles flagged M are sent as modifications, and
 * needles flagged N or lacking an Id get a new runtime record and its Id. Every flag is then reset
 * to U. The ICollection members forward to whichever list was last assigned, and the panel control
 * is refreshed after each assignment.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;

using JALROTIX.CommonLibrary.Designtime.ComponentModel;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;
using JALROTIX.PanelDeviceLibrary.Designtime;
using JALROTIX.PanelDeviceLibrary.Designtime.TypeConverters;

namespace JALROTIX.PanelDeviceLibrary.MetaObjects
{
    [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "Needles")]
    [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Gauge")]
    [MergableProperty(false)]
    [Editor(typeof(NeedlesEditor), typeof(System.Drawing.Design.UITypeEditor))]
    public class Needles : ICollection
    {
        #region Feilds

        /// <summary>
        /// Panel control redrawn at the end of each Items assignment.
        /// </summary>
        private readonly UserControl m_PanelDev;
        private List<Needle> m_Needles;

        /// <summary>
        /// global data service
        /// </summary>
        protected IDeviceDataService m_DevDataSvc;

        /// <summary>
        /// device identity.
        /// </summary>
        private readonly int m_DeviceId = 0;

        #endregion

        #region Constructors

        /// <summary>
        /// deviceId keys every runtime call made by the save and delete steps; a null deviceDataSvc
        /// makes those steps skip their runtime calls.
        /// </summary>
        public Needles(DeviceManager.EnumPanelDeviceType deviceType, int deviceId, IDeviceDataService deviceDataSvc, UserControl panelDevice)
        {
            m_Needles = new List<Needle>();
            DeviceType = deviceType;

            m_DevDataSvc = deviceDataSvc;

            m_DeviceId = deviceId;
            m_PanelDev = panelDevice;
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
        public List<Needle> Items
        {
            get { return m_Needles; }
            // The order matters: deletion first keeps removed needles out of the later steps, and
            // the flag reset must come last because every step before it reads the flags. For
            // example, [A Id 5 D, B no Id N, C Id 7 M] deletes 5, sends a copy of C, gives B a new
            // Id and leaves [B, C] flagged U.
            set
            {
                // Delete objects with flag D
                DeleteNeedlesWithFlagD(value);
                // Save Modify objects to runtime
                SaveModifiesToRuntime(value);

                // Save new objects to runtime
                SaveNewNeedlesToRuntime(value);
                // reset all object flags
                ResetAllNeedlesFlags(value);

                // Keeps the very list passed in, already stripped of its deleted needles.
                m_Needles = value; // save designtime values in metaObjects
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
        /// Marks every needle unchanged so the next edit starts from clean flags.
        /// </summary>
        private void ResetAllNeedlesFlags(List<Needle> value)
        {
            foreach (Needle obj in value)
            {
                obj.Flag = EditFlagEnum.U;
            }
        }

        private void SaveNewNeedlesToRuntime(List<Needle> value)
        {
            // Without a data service there is nowhere to save, so nothing is done.
            if (m_DevDataSvc == null) return;

            // The count is read once; this loop only updates Ids and never adds or removes
            // needles.
            int needleCount = value.Count;
            if (needleCount >= 1)
            {
                for (int i = 0; i <= needleCount - 1; i++)
                {
                    Needle needle = value[i];
                    // Seeds the ref argument with the existing Id or 0; NewRuntimeRecord writes
                    // the assigned id back, and it is stored on the needle.
                    int id = (needle.Id != null) ? needle.Id.Value : 0;
                    if (needle.Flag.Equals(EditFlagEnum.N))
                    {
                        m_DevDataSvc.NewRuntimeRecord(m_DeviceId, needle, ref id, null, "Needles");
                        needle.Id = id;
                    }
                    else
                    {
                        // A needle with any other flag but no Id is also given a new runtime
                        // record.
                        if (needle.Id == null)
                        {
                            m_DevDataSvc.NewRuntimeRecord(m_DeviceId, needle, ref id, null, "Needles");
                            needle.Id = id;
                        }
                    }
                }
            }
        }

        private void SaveModifiesToRuntime(List<Needle> value)
        {
            // Fresh copies are sent, not the edited needles themselves.
            var modifies = new List<Needle>();
            foreach (Needle obj in value)
            {
                if (obj.Flag.Equals(EditFlagEnum.M))
                {
                    var dest = new Needle();
                    CopyToDestination(obj, ref dest);
                    modifies.Add(dest);
                }
            }
            if (m_DevDataSvc != null && modifies.Count > 0)
            {
                m_DevDataSvc.SetRuntimeModifies<Needle>(m_DeviceId, modifies, "Needles", null);
            }
        }

        /// <summary>
        /// Copies twenty fields including Id and Flag; a field missing here never reaches the
        /// runtime modification.
        /// </summary>
        private void CopyToDestination(Needle original, ref Needle destination)
        {
            destination.BackColor = original.BackColor;
            destination.BiColor = original.BiColor;
            destination.CenterX = original.CenterX;
            destination.CenterY = original.CenterY;
            destination.Flag = original.Flag;
            destination.ForeColor = original.ForeColor;
            destination.Id = original.Id;
            destination.Length = original.Length;
            destination.MajorTicks = original.MajorTicks;
            destination.MaxAngle = original.MaxAngle;
            destination.MaxValue = original.MaxValue;
            destination.MinAngle = original.MinAngle;
            destination.MinorTicks = original.MinorTicks;
            destination.MinValue = original.MinValue;
            destination.Pegged = original.Pegged;
            destination.ReadTag = original.ReadTag;
            destination.ScaleVisible = original.ScaleVisible;
            destination.Shadow = original.Shadow;
            destination.Sharpness = original.Sharpness;
            destination.Thickness = original.Thickness;
        }

        /// <summary>
        /// Only needles that have an Id and are flagged D are removed and deleted; a D needle
        /// without an Id stays in the list.
        /// </summary>
        private void DeleteNeedlesWithFlagD(List<Needle> value)
        {
            var deletes = new List<int>();

            for (int i = 0; i < value.Count; i++)
            {
                Needle needle = value[i];

                if (needle.Id != null)
                {
                    if (needle.Flag == EditFlagEnum.D)
                    {
                        deletes.Add(needle.Id.Value);
                        // Removing from value also changes the caller's list, which Items then
                        // keeps.
                        value.Remove(needle);
                        // Stepping back keeps the needle that shifted into slot i from being
                        // skipped; deleting index 1 of three moves the old index 2 into slot 1.
                        i--;
                    }
                }
            }

            // Save to runtime
            if (m_DevDataSvc != null && deletes.Count > 0)
            {
                m_DevDataSvc.DeleteRuntimePanelDeviceT(m_DeviceId, deletes, "Needles");
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// These ICollection members forward to m_Needles, so they reflect the list most recently
        /// assigned through Items.
        /// </summary>
        public void CopyTo(System.Array array, int index)
        {
            ((ICollection)m_Needles).CopyTo(array, index);
        }

        public int Count
        {
            get { return ((ICollection)m_Needles).Count; }
        }

        public bool IsSynchronized
        {
            get { return ((ICollection)m_Needles).IsSynchronized; }
        }

        public object SyncRoot
        {
            get { return ((ICollection)m_Needles).SyncRoot; }
        }

        public IEnumerator GetEnumerator()
        {
            return ((ICollection)m_Needles).GetEnumerator();
        }
        #endregion
    }
}
