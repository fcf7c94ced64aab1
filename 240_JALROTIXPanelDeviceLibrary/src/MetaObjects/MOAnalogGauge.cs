/*
 * Describes an analog gauge for the designer, adding a Needles collection and a visibility tag to
 * Box. InitMyStates creates the needles, and the Name setter keeps their device name in step with
 * the gauge. ShowEditor can swap the collection through a dialog, and GetTooltipInfo lists each
 * needle's read tag in a second tooltip section.
 */
using JALROTIX.CommonLibrary.Designtime;
using JALROTIX.CommonLibrary.Designtime.ComponentModel;
using JALROTIX.PanelDeviceLibrary.Designtime;
using JALROTIX.PanelDeviceLibrary.Designtime.TypeConverters;
using JALROTIX.PanelDeviceLibrary.Properties;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;

namespace JALROTIX.PanelDeviceLibrary.MetaObjects
{
    public class MOAnalogGauge : Box
    {
        /// <summary>
        /// Null until InitMyStates runs, and both the Name setter and GetTooltipInfo dereference
        /// it.
        /// </summary>
        public Needles Needles { get; set; }

        // Visible
        string m_VisibilityTag = string.Empty;

        public MOAnalogGauge(UserControl device)
            : base(device)
        {
        }

        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "Name")]
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Common")]
        [MergableProperty(false)]
        [RuntimeProperty(Name = "Name")]
        public override string Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                base.Name = value;
                // Copies base.Name, not value, so the needles get whatever name the base stored.
                Needles.DeviceName = base.Name;
            }
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Animation")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "VisibilityTag")]
        [Editor(typeof(TagListEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(TagConverter))]
        [RuntimePropertyAttribute(Name = "Visible..snk")]
        public string VisibilityTag
        {
            get { return m_VisibilityTag; }
            set
            {
                if (!SetValue(ref m_VisibilityTag, value, "VisibilityTag"))
                    throw new System.Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        public override string GetComponentName()
        {
            return PVcPanelDeviceLibStrRes.MOAnalogGauge;
        }

        public override void InitMyStates()
        {
            base.InitMyStates();
            // Built after the base initialization, from the inherited device id, data service and
            // device fields.
            Needles = new Needles(DeviceManager.EnumPanelDeviceType.AnalogGauge,
                                  m_DeviceId, m_DevDataSvc, m_Device);
        }

        public override void ShowEditor()
        {
            var d = new NeedlesEditorDialog(Needles);
            // Only OK replaces Needles with the dialog's m_NeedlesOrignal; any other result keeps
            // the current collection.
            if (d.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                Needles = d.m_NeedlesOrignal;
        }

        public override ToolTipInfo GetTooltipInfo()
        {
            var dict = new System.Collections.Generic.Dictionary<string, string>();

            var t = base.GetTooltipInfo();

            var strparams = string.Empty;

            // Keys are the Needle resource text plus a 1-based index; an empty ReadTag shows the
            // Unassigned text.
            for (int i = 0; i < Needles.Count; i++)
            {
                if (Needles.Items[i].ReadTag == string.Empty)
                    dict.Add(PVcPanelDeviceLibStrRes.Needle + " " + (i + 1).ToString(), PVcPanelDeviceLibStrRes.Unassigned);
                else
                    dict.Add(PVcPanelDeviceLibStrRes.Needle + " " + (i + 1).ToString(), Needles.Items[i].ReadTag);
            }

            // Lines are key, colon, value, separated by newlines with none trailing. Tags T1 and
            // empty give two lines, the second showing Unassigned, and no needles give empty text.
            for (int i = 0; i < dict.Count; i++)
            {
                strparams += string.Format("{0}{1}{2}", dict.ElementAt(i).Key, ": ", dict.ElementAt(i).Value);

                if (i < dict.Count - 1)
                    strparams += Environment.NewLine;
            }

            // Fills only slot 1 of the base tooltip and declares two sections.
            t.Caption[1] = GetTooltipTitle();
            t.Text[1] = strparams;
            t.Image[1] = GetTooltipImage();
            t.Sections = 2;
            return t;
        }

        public string GetTooltipTitle()
        {
            return PVcPanelDeviceLibStrRes.Needles;
        }

        public Image GetTooltipImage()
        {
            return Resources.tooltip_needles;
        }
    }
}
