/*
 * Describes one trend pen as a plain settings object for a property grid, with each setting tagged
 * by the runtime property name it maps to. Id and Flag are hidden bookkeeping: a nullable id that
 * is null until assigned, and an edit flag that starts at EditFlagEnum.U.
 */
using System.ComponentModel;
using System.Windows.Forms;

using PVcCommonDTEnvCompMod = JALROTIX.CommonLibrary.Designtime.ComponentModel;
using PVcPVcCommonEnums = JALROTIX.PVcCommonLibrary.Designtime.Enumerations;

namespace JALROTIX.PanelDeviceLibrary.MetaObjects
{
    /// <summary>
    /// TrendPen class
    /// </summary>
    public class TrendPen
    {
        protected int? m_PenId;
        protected PVcPVcCommonEnums.EditFlagEnum m_Flag;

        /// <summary>
        /// Holds the same text as the runtime name on the Visibility property, so code can refer to
        /// that runtime property through this constant.
        /// </summary>
        public const string VisibilityAttribute = "Visibility";

        /// <summary>
        /// Starts at 1, so a new pen has a line width of 1, while the other appearance values start
        /// at their type defaults.
        /// </summary>
        private uint m_LineWidth = 1u;

        public TrendPen()
        {
            m_PenId = null;
            m_Flag = PVcPVcCommonEnums.EditFlagEnum.U;
            Visibility = PVcPVcCommonEnums.EnumVisibility.Visible;
        }

        [Browsable(false)]
        public int? Id
        {
            get { return m_PenId; }
            set { m_PenId = value; }
        }

        [Browsable(false)]
        public PVcPVcCommonEnums.EditFlagEnum Flag
        {
            get { return m_Flag; }
            set { m_Flag = value; }
        }

        [DisplayName("Read Tag")]
        [Category("Pen")]
        [PVcCommonDTEnvCompMod.RuntimePropertyAttribute(Name = "DataPoint..snk")]
        public string ReadTag { get; set; }

        [DisplayName("Line Color")]
        [Category("Appearance")]
        [PVcCommonDTEnvCompMod.RuntimePropertyAttribute(Name = "ForeColor")]
        public uint LineColor { get; set; }

        [DisplayName("Line Width")]
        [Category("Appearance")]
        [PVcCommonDTEnvCompMod.RuntimePropertyAttribute(Name = "LineWeight")]
        public uint LineWeight
        {
            get { return m_LineWidth; }
            set { m_LineWidth = value; }
        }

        [DisplayName("Line Style")]
        [Category("Appearance")]
        [PVcCommonDTEnvCompMod.RuntimePropertyAttribute(Name = "LineStyle")]
        public PVcPVcCommonEnums.EnumLineStyle LineStyle { get; set; }

        /// <summary>
        /// Unlike the other visible properties, it has no DisplayName or Category. It defaults to
        /// Visible from the constructor.
        /// </summary>
        [PVcCommonDTEnvCompMod.RuntimePropertyAttribute(Name = "Visibility")]
        public PVcPVcCommonEnums.EnumVisibility Visibility { get; set; }
    }
}
