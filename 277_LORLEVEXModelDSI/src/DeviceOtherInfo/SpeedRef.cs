/*
 * catalog settings for drive control and for speed-reference and start-source selection, held as
 * freezable objects. Every setter calls FailIfImmutable, so values can change only before Freeze,
 * and CloneUnfrozen gives an editable copy. DeviceOtherInfoCatalogData owns a list of
 * CatalogControlParameters and two optional SelectionInfo entries. Freezing it also freezes those
 * entries and swaps the list for a read-only wrapper.
 */
using LORLEVEX.Utilities;
using System.Collections.Generic;
using LORLEVEX.Model.Core;

namespace LORLEVEX.Model.DSI.DeviceOtherInfo
{
    /// <summary>
    /// four parameter numbers, each 0 until set; cloning copies them one by one into a new unfrozen
    /// object.
    /// </summary>
    internal class CatalogControlParameters : FreezableBase
    {
        public ushort Command
        {
            get { return m_command; }
            set
            {
                this.FailIfImmutable();
                m_command = value;
            }
        }

        public ushort Reference
        {
            get { return m_reference; }
            set
            {
                this.FailIfImmutable();
                m_reference = value;
            }
        }

        public ushort Status
        {
            get { return m_status; }
            set
            {
                this.FailIfImmutable();
                m_status = value;
            }
        }

        public ushort Feedback
        {
            get { return m_feedback; }
            set
            {
                this.FailIfImmutable();
                m_feedback = value;
            }
        }

        public override IFreezable CloneUnfrozen()
        {
            return new CatalogControlParameters
                                     {
                                         Command = this.Command,
                                         Reference = this.Reference,
                                         Status = this.Status,
                                         Feedback = this.Feedback,
                                     };
        }

        private ushort m_command = 0;
        private ushort m_reference = 0;
        private ushort m_status = 0;
        private ushort m_feedback = 0;
    }

    internal class DeviceOtherInfoCatalogData : FreezableBase
    {
        public bool ControlIsParameters
        {
            get { return m_controlIsParameters; }
            set
            {
                this.FailIfImmutable();
                m_controlIsParameters = value;
            }
        }

        /// <summary>
        /// there is no setter, so callers fill the returned list before freezing. After OnFrozen it
        /// returns a read-only wrapper whose Add throws NotSupportedException.
        /// </summary>
        public IList<CatalogControlParameters> ControlParameters
        {
            get { return m_controlParameters; }
        }

        public SelectionInfo DriveSpeedReference
        {
            get { return m_driveSpeedReference; }
            set
            {
                this.FailIfImmutable();
                m_driveSpeedReference = value;
            }
        }

        public SelectionInfo DriveStartSource
        {
            get { return m_driveStartSource; }
            set
            {
                this.FailIfImmutable();
                m_driveStartSource = value;
            }
        }

        public override IFreezable CloneUnfrozen()
        {
            // the fields are set directly here. The list is a new copy, but it holds the same
            // CatalogControlParameters objects as the original, so frozen entries stay frozen in
            // the clone.
            var clone = new DeviceOtherInfoCatalogData {
                m_controlIsParameters = this.m_controlIsParameters,
                m_controlParameters = new List<CatalogControlParameters>(m_controlParameters),
            };

            // each selection entry is cloned unfrozen only when present; a null entry stays null
            // in the clone.
            if (this.DriveSpeedReference.IsNotNull())
            {
                clone.DriveSpeedReference = (SelectionInfo)this.DriveSpeedReference.CloneUnfrozen();
            }

            if (this.DriveStartSource.IsNotNull())
            {
                clone.DriveStartSource = (SelectionInfo)this.DriveStartSource.CloneUnfrozen();
            }

            return clone;
        }

        protected override void OnFrozen()
        {
            base.OnFrozen();
            // only the list is wrapped; the CatalogControlParameters objects in it are not frozen
            // here, unlike the two SelectionInfo entries below.
            m_controlParameters = m_controlParameters.AsReadOnly();
            if (DriveSpeedReference.IsNotNull())
            {
                DriveSpeedReference.Freeze();
            }
            if (DriveStartSource.IsNotNull())
            {
                DriveStartSource.Freeze();
            }
        }

        private bool m_controlIsParameters = false;
        private IList<CatalogControlParameters> m_controlParameters = new List<CatalogControlParameters>();
        private SelectionInfo m_driveSpeedReference = null;
        private SelectionInfo m_driveStartSource = null;
    }

    /// <summary>
    /// a parameter number plus three optional values, Drive, Dsi and HsDsi, where null means no
    /// value was given; SourceRules starts as SourceRuleSet._4Class.
    /// </summary>
    internal class SelectionInfo: FreezableBase
    {
        public SourceRuleSet SourceRules
        {
            get { return m_sourceRules; }
            set
            {
                this.FailIfImmutable();
                m_sourceRules = value;
            }
        }

        public ushort Parameter
        {
            get { return m_parameter; }
            set
            {
                this.FailIfImmutable();
                m_parameter = value;
            }
        }

        public ushort? Drive
        {
            get { return m_drive; }
            set
            {
                this.FailIfImmutable();
                m_drive = value;
            }
        }

        public ushort? Dsi
        {
            get { return m_dsi; }
            set
            {
                this.FailIfImmutable();
                m_dsi = value;
            }
        }

        public ushort? HsDsi
        {
            get { return m_hsDsi; }
            set
            {
                this.FailIfImmutable();
                m_hsDsi = value;
            }
        }

        public override IFreezable CloneUnfrozen()
        {
            // the clone copies all five values and comes back unfrozen, so its setters accept
            // them.
            return new SelectionInfo
                       {
                           SourceRules = this.SourceRules,
                           Parameter = this.Parameter,
                           Drive = this.Drive,
                           Dsi = this.Dsi,
                           HsDsi = this.HsDsi
                       };
        }

        private SourceRuleSet m_sourceRules = SourceRuleSet._4Class;
        private ushort m_parameter = 0;
        private ushort? m_drive = null;
        private ushort? m_dsi = null;
        private ushort? m_hsDsi = null;

    }
}
