/*
 * Slider that raises FinishedValueChange once a change is complete: at the end of a thumb drag, or
 * on each value change made while no drag is running. During a drag, it also sets the built-in
 * auto tooltip to the raw Value, which it reaches by reflecting on Slider's non-public
 * _autoToolTip field.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Reflection;

namespace LORLEVEX.WpfDriveViews.Views
{
    public class SliderEx : Slider
    {
        public event EventHandler<EventArgs> FinishedValueChange;

        private ToolTip m_autoToolTip;
        public ToolTip AutoToolTip
        {
            get
            {
                // The result is cached once it is not null; while the field holds no tooltip, the
                // reflection lookup is repeated on each read.
                if(this.m_autoToolTip == null)
                {
                    var privateProperty = typeof(Slider).GetField("_autoToolTip", BindingFlags.NonPublic | BindingFlags.Instance);
                    this.m_autoToolTip = privateProperty.GetValue(this) as ToolTip;
                }
                return m_autoToolTip;
            }
        }

        private void FormatAutoToolTipContent()
        {
            // The content is the unformatted double, replacing whatever text the base slider put
            // there.
            if (AutoToolTip != null) AutoToolTip.Content = this.Value;
        }

        bool m_isDragging;
        protected override void OnThumbDragStarted(System.Windows.Controls.Primitives.DragStartedEventArgs e)
        {
            // The flag is set before the base call, so value changes during the drag do not raise
            // FinishedValueChange.
            this.m_isDragging = true;
            base.OnThumbDragStarted(e);
            // This runs after the base call on each drag step, so the base slider's tooltip text
            // is overwritten.
            FormatAutoToolTipContent();
        }

        protected override void OnThumbDragDelta(System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            base.OnThumbDragDelta(e);
            FormatAutoToolTipContent();
        }

        protected override void OnThumbDragCompleted(System.Windows.Controls.Primitives.DragCompletedEventArgs e)
        {
            base.OnThumbDragCompleted(e);
            // Example: a drag from 2 to 8 through many steps raises a single event here, at the
            // end.
            this.m_isDragging = false;
            this.FinishedValueChange?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnValueChanged(double oldValue, double newValue)
        {
            base.OnValueChanged(oldValue, newValue);
            // Outside a drag, each change raises the event. Example: three arrow-key presses raise
            // it three times.
            if (!this.m_isDragging)
            {
                this.FinishedValueChange?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
