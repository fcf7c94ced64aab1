using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using TORLELIX.SLE.View.Helpers;

namespace TORLELIX.SLE.View
{
    /// <summary>
    /// auto scrollview when dragover.
    /// </summary>
    public class DragDropScrollViewer : ScrollViewer
    {
        #region Fields

        /// <summary>
        /// Timer period in milliseconds, and also the multiplier for per-tick distance and
        /// acceleration, so changing it changes scroll speed too.
        /// </summary>
        static readonly double dragInterval_ = 10;
        // this value changes the scroll distance move in constant unit time
        static readonly double dragAcceleration_ = 0.0005;
        /// <summary>
        /// Cap on speed for both axes; with Y starting at 1 and growing 0.005 per tick, the cap is
        /// reached after 200 ticks, about 2 seconds at 10 ms.
        /// </summary>
        static readonly double maxDragSpeed_ = 2;
        // the scroll speed of X is much slower than Y
        static readonly double initialDragSpeed_X_ = 0.05;
        /// <summary>
        /// At speed 1 and a 10 ms interval, the first vertical tick moves the offset by 10 units.
        /// </summary>
        static readonly double initialDragSpeed_Y_ = 1;
        /// <summary>
        /// auto scrollview when mouse is out of the zoom of the control
        /// </summary>
        static double dragScrollMargin_ = 40;
        /// <summary>
        /// Non-null only while an edge scroll is running; null means the next edge drag-over starts
        /// a fresh timer with initial speeds.
        /// </summary>
        DispatcherTimer dragScrollTimer_;
        double dragScrollSpeed_X_;
        double dragScrollSpeed_Y_;

        /// <summary>
        /// Drag direction
        /// </summary>
        enum DragDirection
        {
            Down,
            Up,
            Left,
            Right
        }

        #endregion

        #region Private Mothods

        /// <summary>
        /// Drag-over only starts the timer; the tick handler does the scrolling and decides when to
        /// stop, so repeated drag-over events never restart or speed up a running scroll.
        /// </summary>
        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);

            Point pos = MouseUtilities.GetMousePosition(this);

            if ((pos.Y < dragScrollMargin_) 
                || (pos.Y > this.RenderSize.Height - dragScrollMargin_)
                || (pos.X < dragScrollMargin_)
                || (pos.X > this.RenderSize.Width - dragScrollMargin_))
            {
                // Speeds are reset only here, so acceleration keeps building across ticks until
                // the timer is cancelled.
                if (dragScrollTimer_ == null)
                {
                    dragScrollTimer_ = new DispatcherTimer();
                    dragScrollTimer_.Tick += new EventHandler(TickDragScroll);
                    dragScrollTimer_.Interval = new TimeSpan(0, 0, 0, 0, (int)dragInterval_);

                    dragScrollSpeed_X_ = initialDragSpeed_X_;
                    dragScrollSpeed_Y_ = initialDragSpeed_Y_;
                    dragScrollTimer_.Start();
                }
            }
        }

        /// <summary>
        /// Hook onto the scrollTimer tick event and scroll the scrollviewer
        /// if the mouse is still close to the edges.
        /// if not then stop the timer.
        /// </summary>
        void TickDragScroll(object sender, EventArgs e)
        {
            // do not cancel scroll timer here if outside the boundry, which may cause crash.
            bool bShouldCancelTimer = false;
            
            
            // Stop the timer rather than read RenderSize or the mouse position of a control that
            // is not loaded.
            if (this.IsLoaded)  
            {
                Rect clientRect = new Rect(this.RenderSize);
                Point orgPos = MouseUtilities.GetMousePosition(this);
                // When the pointer leaves the control entirely, the timer is left running and
                // nothing scrolls; it stops only once the pointer is back inside and off all four
                // margins.
                if (clientRect.Contains(orgPos))
	            {
                    if (orgPos.Y < dragScrollMargin_)
                    {
                        // drag-scroll up.
                        DragScroll(DragDirection.Up);
                    }
                    else if (orgPos.Y > this.RenderSize.Height - dragScrollMargin_)
                    {
                        // drag-scroll down.
                        DragScroll(DragDirection.Down);
                    }

                    // The last branch below runs only when the pointer is in none of the four
                    // margins, so a vertical scroll keeps the timer running.
                    if (orgPos.X < dragScrollMargin_)
                    {
                        // drag-scroll left.
                        DragScroll(DragDirection.Left);
                    }
                    else if (orgPos.X > this.RenderSize.Width - dragScrollMargin_)
                    {
                        // drag-scroll right.
                        DragScroll(DragDirection.Right);
                    }
                    else if (orgPos.Y >= dragScrollMargin_ && orgPos.Y <= this.RenderSize.Height - dragScrollMargin_)
                    {
                        bShouldCancelTimer = true;
                    }
	            }
            }
            else
            {
                bShouldCancelTimer = true;    // if not loaded yet, it should not have possibility to drag.

            }

            if (bShouldCancelTimer)
            {
                CancelScrollTimer();
            }
        }

        /// <summary>
        /// Moves one tick in the given direction and then raises that axis's speed, so a held edge
        /// scrolls faster over time. Example: Y at speed 1.5 moves 15 units this tick and then
        /// becomes 1.505.
        /// </summary>
        void DragScroll(DragDirection direction)
        {
            if (direction == DragDirection.Up || direction == DragDirection.Down)
            {
                bool bScrollUp = direction == DragDirection.Up;

                // Clamped at 0 so scrolling up never asks for a negative offset; the far end is
                // left to ScrollViewer's own clamping.
                double newVerticalPos = Math.Max(0,VerticalOffset + (bScrollUp ? -(dragScrollSpeed_Y_ * dragInterval_) : (dragScrollSpeed_Y_ * dragInterval_)));
                ScrollToVerticalOffset(newVerticalPos);

                dragScrollSpeed_Y_ = Math.Min(maxDragSpeed_, dragScrollSpeed_Y_ + dragAcceleration_ * dragInterval_);
            }
            else
            {
                bool bScrollLeft = direction == DragDirection.Left;

                double newHorizontalPos = Math.Max(0,HorizontalOffset + (bScrollLeft?-(dragScrollSpeed_X_ * dragInterval_) : (dragScrollSpeed_X_ * dragInterval_)));
                ScrollToHorizontalOffset(newHorizontalPos);

                dragScrollSpeed_X_ = Math.Min(maxDragSpeed_, dragScrollSpeed_X_ + dragAcceleration_ * dragInterval_);
            }
        }

        void CancelScrollTimer()
        {
            if (dragScrollTimer_ != null)
            {
                // Unsubscribing with a new delegate works because delegate removal compares target
                // and method, not instance.
                dragScrollTimer_.Tick -= new EventHandler(TickDragScroll);
                dragScrollTimer_.Stop();
                dragScrollTimer_ = null;
            }
        }

        #endregion

    }
}
