/*
 * Describes one gauge needle as a plain settings object for a design-time property grid. Each
 * visible property carries a grid label, a category and a RuntimePropertyAttribute naming the
 * runtime property it maps to. Those runtime names often differ from the C# names: ReadTag maps to
 * "ReadTag..snk" and Length maps to "Length.Val". Id and Flag are hidden from the grid and hold
 * bookkeeping instead: a nullable id that is null until assigned, and an edit flag that starts at
 * EditFlagEnum.U.
 */
using System.ComponentModel;
using System.Windows.Forms;

using PVcCommonDTEnvCompMod = JALROTIX.CommonLibrary.Designtime.ComponentModel;
using PVcPVcCommonEnums = JALROTIX.PVcCommonLibrary.Designtime.Enumerations;

namespace JALROTIX.PanelDeviceLibrary.MetaObjects
{
    /// <summary>
    /// Needle class
    /// </summary>
    public class Needle
    {
        /// <summary>
        /// Stays null from construction until a caller assigns an id through Id.
        /// </summary>
        protected int? m_NeedleId;
        /// <summary>
        /// Exposed through Flag; the constructor sets it to EditFlagEnum.U.
        /// </summary>
        protected PVcPVcCommonEnums.EditFlagEnum m_Flag;

        /// <summary>
        /// The runtime name here is not the property name, so any code that maps by
        /// RuntimePropertyAttribute must look for "ReadTag..snk", not "ReadTag".
        /// </summary>
        [DisplayName("Read Tag")]
        [Category("Needle")]
        [PVcCommonDTEnvCompMod.RuntimePropertyAttribute(Name = "ReadTag..snk")]
        public string ReadTag { get; set; }

        /// <summary>
        /// The value range and the angle range are plain auto-properties that store whatever they
        /// are given; any ordering between a minimum and its maximum is left to the code that reads
        /// them.
        /// </summary>
        [DisplayName("Minimum Value")]
        [Category("Needle")]
        [PVcCommonDTEnvCompMod.RuntimePropertyAttribute(Name = "MinValue")]
        public float MinValue { get; set; }

        [DisplayName("Maximum Value")]
        [Category("Needle")]
        [PVcCommonDTEnvCompMod.RuntimePropertyAttribute(Name = "MaxValue")]
        public float MaxValue { get; set; }

        [DisplayName("Minimum Angle")]
        [Category("Needle")]
        [PVcCommonDTEnvCompMod.RuntimePropertyAttribute(Name = "MinAngle")]
        public float MinAngle { get; set; }

        [DisplayName("Maximum Angle")]
        [Category("Needle")]
        [PVcCommonDTEnvCompMod.RuntimePropertyAttribute(Name = "MaxAngle")]
        public float MaxAngle { get; set; }

        [DisplayName("Pegged")]
        [Category("Needle")]
        [PVcCommonDTEnvCompMod.RuntimePropertyAttribute(Name = "Pegged")]
        public bool Pegged { get; set; }

        [DisplayName("Show Scale")]
        [Category("Needle")]
        [PVcCommonDTEnvCompMod.RuntimePropertyAttribute(Name = "ScaleVisible")]
        public bool ScaleVisible { get; set; }

        /// <summary>
        /// Colors are kept as raw uint values, with no check on set.
        /// </summary>
        [DisplayName("Foreground Color")]
        [Category("Appearance")]
        [PVcCommonDTEnvCompMod.RuntimePropertyAttribute(Name = "ForeColor")]
        public uint ForeColor { get; set; }

        [DisplayName("Background Color")]
        [Category("Appearance")]
        [PVcCommonDTEnvCompMod.RuntimePropertyAttribute(Name = "BackColor")]
        public uint BackColor { get; set; }

        /// <summary>
        /// Length, Thickness, CenterX and CenterY map to runtime names ending in ".Val", while the
        /// other properties map to bare names.
        /// </summary>
        [DisplayName("Length")]
        [Category("Appearance")]
        [PVcCommonDTEnvCompMod.RuntimePropertyAttribute(Name = "Length.Val")]
        public uint Length { get; set; }

        [DisplayName("Thickness")]
        [Category("Appearance")]
        [PVcCommonDTEnvCompMod.RuntimePropertyAttribute(Name = "Thickness.Val")]
        public uint Thickness { get; set; }

        [DisplayName("Sharpness")]
        [Category("Appearance")]
        [PVcCommonDTEnvCompMod.RuntimePropertyAttribute(Name = "Sharpness")]
        public float Sharpness { get; set; }

        [DisplayName("CenterX")]
        [Category("Appearance")]
        [PVcCommonDTEnvCompMod.RuntimePropertyAttribute(Name = "CenterX.Val")]
        public long CenterX { get; set; }

        [DisplayName("CenterY")]
        [Category("Appearance")]
        [PVcCommonDTEnvCompMod.RuntimePropertyAttribute(Name = "CenterY.Val")]
        public long CenterY { get; set; }

        [DisplayName("BiColor")]
        [Category("Appearance")]
        [PVcCommonDTEnvCompMod.RuntimePropertyAttribute(Name = "Bicolor")]
        public bool BiColor { get; set; }

        [DisplayName("Shadow")]
        [Category("Appearance")]
        [PVcCommonDTEnvCompMod.RuntimePropertyAttribute(Name = "Shadow")]
        public bool Shadow { get; set; }

        [DisplayName("Major Tick Marks")]
        [Category("Scale")]
        [PVcCommonDTEnvCompMod.RuntimePropertyAttribute(Name = "Scale.MajorTicks")]
        public uint MajorTicks { get; set; }

        [DisplayName("Minor Tick Marks")]
        [Category("Scale")]
        [PVcCommonDTEnvCompMod.RuntimePropertyAttribute(Name = "Scale.MinorTicks")]
        public uint MinorTicks { get; set; }

        /// <summary>
        /// Every other property keeps its type default (zero, false or null); only the id and the
        /// flag are set here.
        /// </summary>
        public Needle()
        {
            m_NeedleId = null;
            m_Flag = PVcPVcCommonEnums.EditFlagEnum.U;
        }

        /// <summary>
        /// Browsable(false) keeps Id and Flag out of the property grid, so they are set from code
        /// and not by the user.
        /// </summary>
        [Browsable(false)]
        public int? Id
        {
            get { return m_NeedleId; }
            set { m_NeedleId = value; }
        }

        [Browsable(false)]
        public PVcPVcCommonEnums.EditFlagEnum Flag
        {
            get { return m_Flag; }
            set { m_Flag = value; }
        }
    }
}
