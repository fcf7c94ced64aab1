/*
 * A Label that draws its text turned by a chosen angle and shrinks the control's window region to
 * the rotated text's padded bounds. Changes to the rotation, font, text, size or alignment call
 * UpdateRegion, which measures the text, recomputes the offset m_Start from TextAlign and sets
 * Region, then repaint. OnPaint draws with MyMatrix, which uses the same rotation and offset, so
 * the painted text lands inside that region. UpdateRegion reads this.Handle, so it is also run
 * from OnHandleCreated.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace PFDC_Controls {
    public class RotateLabel : Label {

        /// <summary>
        /// Client-pixel position of the text origin after rotation; set by UpdateRegion and read by
        /// MyMatrix.
        /// </summary>
        protected PointF m_Start = new PointF(0, 0);
        /// <summary>
        /// Angle in degrees, passed to Matrix.Rotate and RotateAt.
        /// </summary>
        protected float m_Rotate;
        private IContainer components;
        /// <summary>
        /// Set while UpdateRegion runs so a nested call returns at once instead of re-entering.
        /// </summary>
        private bool bRecursive = false;

        public RotateLabel() {

            //This call is required by the Windows.Forms Designer.
            InitializeComponent();

        }

        protected override void OnHandleCreated(EventArgs e) {

            base.OnHandleCreated(e);

            UpdateRegion();

        }

        public float Rotate {
            get { return m_Rotate; }
            set {
                m_Rotate = value;
                UpdateRegion();
                this.Invalidate();
            }
        }

        /// <summary>
        /// With the default prepend order, points are rotated about (0,0) first and then moved to
        /// m_Start, matching the order UpdateRegion uses to build the region.
        /// </summary>
        protected Matrix MyMatrix() {

            Matrix m = new Matrix();
            m.Translate(m_Start.X, m_Start.Y);
            m.RotateAt(m_Rotate, new PointF(0, 0));

            return m;

        }

        protected override void OnFontChanged(EventArgs e) {

            base.OnFontChanged(e);
            UpdateRegion();
            this.Invalidate();

        }

        protected override void OnTextChanged(EventArgs e) {

            base.OnTextChanged(e);
            UpdateRegion();
            this.Invalidate();

        }

        protected override void OnSizeChanged(EventArgs e) {

            base.OnSizeChanged(e);
            UpdateRegion();
            this.Invalidate();

        }

        protected override void OnTextAlignChanged(EventArgs e) {

            base.OnTextAlignChanged(e);
            UpdateRegion();
            this.Invalidate();

        }

        protected void UpdateRegion() {

            if (bRecursive) { return; }
            bRecursive = true;

            Graphics gfx = Graphics.FromHwnd(this.Handle);
            StringFormat sf = new StringFormat();
            // One range covering the whole text, so the measurement yields a single region.
            CharacterRange[] g = { new CharacterRange(0, this.Text.Length) };
            sf.SetMeasurableCharacterRanges(g);
            sf.FormatFlags = StringFormatFlags.NoClip;
            sf.Trimming = StringTrimming.None;

            // A zero-sized layout rectangle with NoClip lays the text out unbounded, so nothing is
            // wrapped or cut off.
            Region[] rarr = gfx.MeasureCharacterRanges(this.Text, this.Font, new RectangleF(0, 0, 0, 0), sf);

            // If nothing was measured, Region and m_Start keep their previous values.
            if (rarr.Length > 0) {

                Matrix m = new Matrix();

                //Setup a transform to scale the bounding area a bit
                m.Reset();
                // Pads the bounds. Example: Font.Height 15 and text 100x15 give a width scale of 1
                // + 10/100 = 1.1 and a height scale of 1 + 7/15, because 15/2 is integer division.
                // The shift below is 15/-4 = -3 in each axis, applied before the scale.
                m.Scale(1 + (this.Font.Height / 1.5f) / rarr[0].GetBounds(gfx).Width, 1 + (this.Font.Height / 2) / rarr[0].GetBounds(gfx).Height);
                m.Translate(this.Font.Height / -4, this.Font.Height / -4);
                rarr[0].Transform(m);

                //Rotate the region
                m.Reset();
                // Rotates about the origin, as MyMatrix does, so the region follows the drawn
                // text.
                m.Rotate(m_Rotate);
                rarr[0].Transform(m);

                // After rotation X and Y can be negative; each case below subtracts them to move
                // the box to its aligned spot.
                RectangleF bnds = rarr[0].GetBounds(gfx);

                switch (this.TextAlign) {
                    case ContentAlignment.BottomLeft:
                    case ContentAlignment.BottomCenter:
                    case ContentAlignment.BottomRight:
                        m_Start.Y = ((this.ClientRectangle.Bottom - bnds.Height) - bnds.Y);
                        break;
                    case ContentAlignment.MiddleLeft:
                    case ContentAlignment.MiddleCenter:
                    case ContentAlignment.MiddleRight:
                        // Example: client height 40 and bounds height 30 at Y -10 give 20 - 15 +
                        // 10 = 15.
                        m_Start.Y = ((this.ClientRectangle.Height / 2) - (bnds.Height / 2) - bnds.Y);
                        break;
                    case ContentAlignment.TopLeft:
                    case ContentAlignment.TopCenter:
                    case ContentAlignment.TopRight:
                        m_Start.Y = (this.ClientRectangle.Y - bnds.Y);
                        break;
                }
                switch (this.TextAlign) {
                    case ContentAlignment.TopLeft:
                    case ContentAlignment.MiddleLeft:
                    case ContentAlignment.BottomLeft:
                        m_Start.X = this.ClientRectangle.X - bnds.X;
                        break;
                    case ContentAlignment.TopCenter:
                    case ContentAlignment.MiddleCenter:
                    case ContentAlignment.BottomCenter:
                        m_Start.X = (this.ClientRectangle.Width / 2) - (bnds.Width / 2) - bnds.X;
                        break;
                    case ContentAlignment.TopRight:
                    case ContentAlignment.MiddleRight:
                    case ContentAlignment.BottomRight:
                        m_Start.X = (this.ClientRectangle.Right - bnds.Width) - bnds.X;
                        break;
                }

                //Transform it back to our control
                m.Reset();
                // The same translation that MyMatrix applies, so region and painting coincide.
                m.Translate(m_Start.X, m_Start.Y);
                rarr[0].Transform(m);

                //Set the region
                this.Region = rarr[0];

            }

            gfx.Dispose();
            sf.Dispose();

            bRecursive = false;

        }

        #region Painting

        protected override void OnPaint(PaintEventArgs pe) {

            base.OnPaint(pe);

            // Clears what base.OnPaint drew unrotated before redrawing through the matrix.
            pe.Graphics.Clear(this.BackColor);
            pe.Graphics.Transform = this.MyMatrix();
            SolidBrush sb = new SolidBrush(this.ForeColor);
            pe.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            pe.Graphics.DrawString(this.Text, this.Font, sb, new PointF(0, 0));
            // Restores the identity transform after drawing the text.
            pe.Graphics.ResetTransform();
            sb.Dispose();

        }

        #endregion

        #region Component Designer generated code

        protected override void Dispose(bool disposing) {

            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);

        }

        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
        }

        #endregion

    }

}
