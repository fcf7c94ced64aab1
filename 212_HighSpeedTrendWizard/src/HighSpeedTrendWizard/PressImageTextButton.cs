/*
 * An owner-drawn button that draws its caption centred in the upper half and an image centred in
 * the lower half. While the button is held, it swaps in the pressed image. All mouse, keyboard and
 * focus handlers change state only through the ButtonPressed setter. That setter repaints and
 * raises ButtonDown or ButtonUp, but only on an actual transition. m_bMouseDown remembers a press
 * that began on the control, so leaving releases the button and re-entering with the mouse still
 * down presses it again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace HighSpeedTrendWizard
{
    public class PressImageTextButton : Control, IButtonControl
    {
        /// <summary>
        /// Backing field for ButtonPressed; set it only through that property so the Down and Up
        /// events stay paired.
        /// </summary>
        private bool m_bButtonPressed;
        private Image m_UnpressedImage;
        private Image m_PressedImage;
        /// <summary>
        /// Set on any mouse button press, not only the left one, so re-entering after a
        /// right-button press also shows the pressed state.
        /// </summary>
        private bool m_bMouseDown;
        private DialogResult m_dialogResult;
        /// <summary>
        /// One instance is reused for every ButtonDown and ButtonUp.
        /// </summary>
        private EventArgs m_EventArgs = new EventArgs();

        protected bool ButtonPressed
        {
            get { return m_bButtonPressed; }
            set
            {
                // Repeated key-repeat or mouse events that do not change the state raise no events
                // and cause no repaint.
                if (m_bButtonPressed == value)
                    return;
                m_bButtonPressed = value;
                Invalidate();
                if (m_bButtonPressed)
                    OnButtonDown();
                else
                    OnButtonUp();
            }
        }

        public Image PressedImage
        {
            get { return m_PressedImage; }
            set
            {
                m_PressedImage = value;
                Invalidate();
            }
        }

        public Image UnpressedImage
        {
            get { return m_UnpressedImage; }
            set
            {
                m_UnpressedImage = value;
                Invalidate();
            }
        }

        public PressImageTextButton()
        {
            // Selectable lets the control take focus and key input. Double buffering with all
            // painting in WM_PAINT avoids flicker, since OnPaint clears the background itself.
            SetStyle(ControlStyles.Selectable | ControlStyles.AllPaintingInWmPaint, true);
            DoubleBuffered = true;
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            pevent.Graphics.Clear(BackColor);

            if (DesignMode)
            {
                using (Pen outline = new Pen(ForeColor))
                {
                    outline.DashStyle = DashStyle.Dash;
                    pevent.Graphics.DrawRectangle(outline, 0, 0, ClientRectangle.Width - 1, ClientRectangle.Height - 1);
                }
            }
            // The focus rectangle is drawn before the text and image so they paint over it.
            if (Focused && Enabled)
                ControlPaint.DrawFocusRectangle(pevent.Graphics, ClientRectangle);

            Image image = m_UnpressedImage;
            // Falls back to the unpressed image when no pressed image is set.
            if (ButtonPressed && m_PressedImage != null)
                image = m_PressedImage;

            int imageTop = 0;
            int imageLeft = 0;
            bool drawImage = (image != null);
            SizeF textSize = pevent.Graphics.MeasureString(Text, Font);
            if (drawImage)
            {
                // Example: a 100x60 client area with a 40x20 image gives imageTop 30 + (30-20)/2 =
                // 35 and imageLeft (100-40)/2 = 30. If reading the image size throws, only the
                // text is drawn.
                try
                {
                    // Image is centered in the lower half of the button
                    imageTop = ClientRectangle.Y + ClientRectangle.Height / 2 + (ClientRectangle.Height / 2 - image.Height) / 2;
                    imageLeft = ClientRectangle.X + (ClientRectangle.Width - image.Width) / 2;
                }
                catch
                {
                    drawImage = false;
                }
            }
            // Text is centered in the upper half of the button
            int textTop = (int)(ClientRectangle.Y + (ClientRectangle.Height / 2 - textSize.Height) / 2f);
            int textLeft = (int)(ClientRectangle.X + (ClientRectangle.Width - textSize.Width) / 2f);

            if (Enabled)
            {
                using (Brush textBrush = new SolidBrush(ForeColor))
                {
                    pevent.Graphics.DrawString(Text, Font, textBrush, (float)textLeft, (float)textTop);
                    if (drawImage)
                        pevent.Graphics.DrawImage(image, imageLeft, imageTop);
                }
            }
            else
            {
                ControlPaint.DrawStringDisabled(pevent.Graphics, Text, Font, BackColor,
                    new RectangleF((float)textLeft, (float)textTop, textSize.Width, textSize.Height), StringFormat.GenericDefault);
                if (drawImage)
                    ControlPaint.DrawImageDisabled(pevent.Graphics, image, imageLeft, imageTop, BackColor);
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // The button owns both images and disposes them with itself, so an image assigned here
            // must not be used elsewhere afterwards.
            if (m_PressedImage != null)
                m_PressedImage.Dispose();
            if (m_UnpressedImage != null)
                m_UnpressedImage.Dispose();
            m_PressedImage = null;
            m_UnpressedImage = null;
        }

        [Browsable(true)]
        public event EventHandler ButtonDown;
        [Browsable(true)]
        public event EventHandler ButtonUp;

        protected void OnButtonDown()
        {
            if (ButtonDown != null)
                ButtonDown(this, m_EventArgs);
        }

        protected void OnButtonUp()
        {
            if (ButtonUp != null)
                ButtonUp(this, m_EventArgs);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // Only Return or Space press the button, but any key release in OnKeyUp lets it go.
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Space)
                ButtonPressed = true;
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            ButtonPressed = false;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Clicking grabs focus so the focus rectangle and key handling follow the mouse.
            Focus();
            m_bMouseDown = true;
            if (e.Button == MouseButtons.Left)
                ButtonPressed = true;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            m_bMouseDown = false;
            if (e.Button == MouseButtons.Left)
                ButtonPressed = false;
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // Leaving releases the button without clearing m_bMouseDown, so OnMouseEnter can press
            // it again.
            ButtonPressed = false;
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            if (m_bMouseDown)
                ButtonPressed = true;
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            // Losing focus fully resets the press so no ButtonUp is left pending.
            m_bMouseDown = false;
            ButtonPressed = false;
            Invalidate();
        }

        #region IButtonControl Members
        public DialogResult DialogResult
        {
            // Only stored; nothing in this class reads it.
            get { return m_dialogResult; }
            set { m_dialogResult = value; }
        }

        /// <summary>
        /// The default-button state is ignored and does not change how the button is drawn.
        /// </summary>
        public void NotifyDefault(bool value)
        {
        }

        public void PerformClick()
        {
            // Raises Click only; it does not change the pressed state or raise ButtonDown or
            // ButtonUp.
            OnClick(EventArgs.Empty);
        }
        #endregion
    }
}
