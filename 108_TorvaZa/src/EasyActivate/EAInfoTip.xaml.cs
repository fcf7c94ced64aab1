using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace TorvaZa.EasyActivate
{
    public partial class EAInfoTip : Window, INotifyPropertyChanged
    {
        #region Implementation of INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        private void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        #region Represents a message about some UI element

        /// <summary>
        /// One pending message for an element; the raw message holds problem and optional solution
        /// separated by '|'.
        /// </summary>
        private class TipData
        {
            public TipData(FrameworkElement element, string rawMessage)
            {
                this.Element = element;
                this.RawMessage = rawMessage;
            }

            public FrameworkElement Element
            {
                get;
                private set;
            }

            public string RawMessage
            {
                get;
                private set;
            }
        }

        #endregion

        #region Support for multiple "information" priorities

        /// <summary>
        /// Slots are fixed by priority, 0 being the highest; each slot holds at most one tip and a
        /// new tip replaces the old one at that level.
        /// </summary>
        private const int MaxPriorities = 2;
        private List<TipData> tipDataList = new List<TipData>(MaxPriorities);

        public EAInfoTip()
        {
            // Prime the priority list with space for all priorities. Index 0 is highest. This is safe, because we
            // enforce in the ShowTip function that we don't put data in higher than MaxPriorities.
            for (int index = 0; index < MaxPriorities; index++)
            {
                tipDataList.Add(null);
            }
            InitializeComponent();
            DataContext = this; // bind to self.
        }

        /// <summary>
        /// Returns the first non-null slot, which is the highest priority tip, or null when every
        /// slot is empty.
        /// </summary>
        private TipData GetHighestPriorityTipData()
        {
            foreach (TipData tipdata in tipDataList)
            {
                if (null != tipdata)
                {
                    return tipdata;
                }
            }
            return null;
        }

        #endregion

        #region Display of tip

        private string problem;
        private string solution;

        public string Problem
        {
            get { return this.problem; }
            set
            {
                if (value != this.problem)
                {
                    this.problem = value;
                    this.NotifyPropertyChanged("Problem");
                }
            }
        }
        public string Solution
        {
            get { return this.solution; }
            set
            {
                if (value != this.solution)
                {
                    this.solution = value;
                    this.NotifyPropertyChanged("Solution");
                }
            }
        }


        private const int XOffset = 10;
        private const int YOffset = 3;

        private FrameworkElement currentTipElement;

        /// <summary>
        /// PointToScreen returns device pixels; the transform converts them to WPF units so Left
        /// and Top are correct when scaling is not 100%.
        /// </summary>
        private void UpdateLocation(FrameworkElement element)
        {
            Point pt = element.PointToScreen(new Point(0, 0));
            // Throws if the element is not currently connected to a presentation source.
            Matrix mat = PresentationSource.FromVisual(element).CompositionTarget.TransformFromDevice;
            pt = mat.Transform(pt);
            this.Left = pt.X + XOffset;
            this.Top = pt.Y + element.ActualHeight + YOffset;
        }

        // To be called if the window that the tip's currently being shown for moves.
        public void UpdateLocation()
        {
            if (null == this.currentTipElement)
            {
                return;
            }
            UpdateLocation(this.currentTipElement);
        }

        /// <summary>
        /// Updates the tip data popup, based on whatever is the highest priority tip info.
        /// </summary>
        private void ShowHighestPriorityTip()
        {
            TipData highestPriorityTipData = GetHighestPriorityTipData();

            if (null == highestPriorityTipData)
            {
                this.Hide();
                return;
            }

            FrameworkElement element = highestPriorityTipData.Element;
            string rawMessage = highestPriorityTipData.RawMessage;

            // Hiding before moving avoids showing the tip at the old spot while it relocates.
            if (element != this.currentTipElement) // if we're moving to a new window...
            {
                this.Hide();
                UpdateLocation(element);
                this.currentTipElement = element;
            }

            // Extract the problem and solution from the info path   .
            string[] tokens = rawMessage.Split('|');
            this.Problem = tokens[0];
            if (tokens.Length > 1)
            {
                this.Solution = tokens[1];
            }
            else
            {
                this.Solution = string.Empty;
            }

            this.Show();
        }

        /// <summary>
        /// Negative levels are not rejected here and would throw on the list indexer.
        /// </summary>
        public void ShowTip(FrameworkElement element, string rawMessage, int priorityLevel)
        {
            // Abort if the priority specified is too high.
            if (priorityLevel >= MaxPriorities)
            {
                return;
            }

            // Replaces any tip already at this level, even for another element.
            this.tipDataList[priorityLevel] = new TipData(element, rawMessage);

            ShowHighestPriorityTip();
        }

        /// <summary>
        /// Hides an info tip that is currently shown.
        /// </summary>
        /// <param name="element">The window of the info tip.</param>
        public void HideTip(FrameworkElement element)
        {
            // Clears this element from every level, then hides the window without showing any tip
            // that remains for other elements.
            for (int priorityLevel = 0; priorityLevel < this.tipDataList.Count; priorityLevel++)
            {
                if (null != this.tipDataList[priorityLevel])
                {
                    if (element == this.tipDataList[priorityLevel].Element)
                    {
                        this.tipDataList[priorityLevel] = null;
                    }
                }
            }
            this.Hide();
        }

        /// <summary>
        /// Hides an info tip that is currently shown.
        /// </summary>
        /// <param name="element">The window of the info tip.</param>
        /// <param name="priorityLevel">The priority level of the info tip to remove. Priority levels
        /// above this will not be removed.</param>
        public void HideTip(FrameworkElement element, int priorityLevel)
        {
            // Abort if the priority specified is too high.
            if (priorityLevel >= this.tipDataList.Count)
            {
                return;
            }

            if (null != this.tipDataList[priorityLevel])
            {
                if (this.tipDataList[priorityLevel].Element == element)
                {
                    this.tipDataList[priorityLevel] = null;
                }
            }
            ShowHighestPriorityTip();
        }

        #endregion
    }
}
