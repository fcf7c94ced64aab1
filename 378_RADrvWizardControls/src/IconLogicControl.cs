using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace RADrvWizardControls
{
    /// <summary>
    /// Shows a step's logic condition as a row of icons (an arrow, a time, a digital input, AND/OR,
    /// a jump to a step, stop). Each entry of IconInfo is an IconParameters: the icon and its
    /// argument (the input or step number, or 0 for AND and 1 for OR). The icon art is lost: each
    /// icon is drawn as a short text in a box.
    /// </summary>
    public class IconLogicControl : Control
    {
        public const int Index_Empty = 0;
        public const int Index_Arrow = 1;
        public const int Index_Time = 2;
        public const int Index_LogicIn = 3;
        public const int Index_Conjugate = 4;
        public const int Index_Line = 5;
        public const int Index_JumpTo = 6;
        public const int Index_Stop = 7;

        [Serializable]
        public struct IconParameters
        {
            public int IconIndex;
            public int IconArgument;

            public IconParameters(int iconIndex, int iconArgument)
            {
                IconIndex = iconIndex;
                IconArgument = iconArgument;
            }
        }

        private ArrayList iconInfo = new ArrayList();
        private bool centerJustify;

        public IconLogicControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        public ArrayList IconInfo
        {
            get { return iconInfo; }
            set { iconInfo = value ?? new ArrayList(); Invalidate(); }
        }

        public bool CenterJustify
        {
            get { return centerJustify; }
            set { centerJustify = value; Invalidate(); }
        }

        private static string IconText(IconParameters ip)
        {
            switch (ip.IconIndex)
            {
                case Index_Arrow: return "\u2192";
                case Index_Time: return "T";
                case Index_LogicIn: return "In" + ip.IconArgument;
                case Index_Conjugate: return ip.IconArgument == 0 ? "&" : "|";
                case Index_Line: return "\u2014";
                case Index_JumpTo: return "\u2192" + ip.IconArgument;
                case Index_Stop: return "Stop";
                default: return null;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var texts = new ArrayList();
            foreach (object o in iconInfo)
            {
                string t = o is IconParameters ? IconText((IconParameters)o) : null;
                if (t != null) texts.Add(t);
            }
            int w = 0;
            var sizes = new Size[texts.Count];
            for (int i = 0; i < texts.Count; i++)
            {
                sizes[i] = TextRenderer.MeasureText((string)texts[i], Font);
                w += sizes[i].Width + 2;
            }
            int x = centerJustify ? Math.Max(0, (Width - w) / 2) : 0;
            for (int i = 0; i < texts.Count; i++)
            {
                var box = new Rectangle(x, Math.Max(0, (Height - sizes[i].Height) / 2), sizes[i].Width, Math.Min(Height - 1, sizes[i].Height));
                e.Graphics.DrawRectangle(SystemPens.ControlDark, box);
                TextRenderer.DrawText(e.Graphics, (string)texts[i], Font, box, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                x += sizes[i].Width + 2;
            }
        }
    }
}
