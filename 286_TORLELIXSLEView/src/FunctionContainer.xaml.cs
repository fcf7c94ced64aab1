/*
 * Holds one slot of a safety lane: a FunctionTargetCtrl placeholder and at most one
 * FunctionBlockCtrl, both placed in cell (0,0) of rootGrid. Adding a block sizes the container to
 * the block, copies its instance index into the block and hides the placeholder. Removing the
 * block shows the placeholder again and raises RemoveFunctionBlockEvent. The lane tag and instance
 * index also locate the previous container in the editor's list, which is used to tell whether the
 * previous block has an inverted input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using TORLELIX.SLE.ViewModel;
using TORLELIX.Logger;
using System.Reflection;
using TORLELIX.SLE.Interfaces;
using TORLELIX.SLE.View.Helpers;
using TORLELIX.SLE.Globalization;
using System.Xml.Linq;
using TORLELIX.Utility;

namespace TORLELIX.SLE.View
{
    public partial class FunctionContainer : UserControl
    {
        /// <summary>
        /// Added to the block's height so the container is 5 units taller than the block it holds.
        /// </summary>
        private const int ExtraSpaceInHeight = 5;
        private static GSRLogger logger;

        #region Events

        public delegate void RemoveFunctionBlockHandler(FunctionContainer fc);
        public event RemoveFunctionBlockHandler RemoveFunctionBlockEvent;
        #endregion

        private FunctionTargetCtrl functionTarget_ = null;
        private FunctionBlockCtrl functionBlock_ = null;
        private bool highlighted_ = false; // True -> The hardware requirement is not met.

        #region Public Properties
        /// <summary>
        /// Lazily created on first use and shared by all containers.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        protected static GSRLogger Logger
        {
            get
            {
                if (logger == null)
                {
                    logger = GSRLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                }

                return logger;
            }
        }

        public SafetyFunctionLane SafetyFunctionTag
        {
            get;
            set; 
        }

        // Instance Index used by Safety Lane
        public int InstanceIndex
        {
            get;
            set;
        }

        /// <summary>
        /// A container accepts a block only when it is empty and Visible; a Hidden or Collapsed
        /// container is never available.
        /// </summary>
        public bool IsAvailable
        {
            get { return (functionBlock_ == null && this.Visibility == System.Windows.Visibility.Visible); }
        }

        public bool Highlighted
        {
            get
            {
                return highlighted_;
            }
            // Forwards only real changes to the placeholder; functionTarget_ is always set,
            // because the constructor requires it.
            set
            {
                if (highlighted_ != value)
                {
                    highlighted_ = value;
                    functionTarget_.Highlighted = value;
                }
            }
        }


        /// <summary>
        /// Whether this function container has a previous container that has the FB input inverted.
        /// </summary>
        public bool IsFilledByPrevFbInputInvert
        {
            get
            {
                return this.PrevContainer != null && this.PrevContainer.IsFbInputInverted;
            }
        }

        /// <summary>
        /// Gets the previous function container in the lane.
        /// </summary>
        public FunctionContainer PrevContainer
        {
            // Searched on every call. It returns null when the container is not under an editor,
            // the lane has no list, or no container has index InstanceIndex - 1 (for example at
            // index 0).
            get
            {
                SafetyEditorCtrl editor = UIHelper.FindVisualParent<SafetyEditorCtrl>(this);
                if (editor != null)
                {
                    List<FunctionContainer> list = editor.GetFunctionTargetList(this.SafetyFunctionTag);
                    if (list != null)
                    {
                        return list.Find(i => i.InstanceIndex == this.InstanceIndex - 1);
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Check whether the function block in the function container has input pin inverted.
        /// </summary>
        public bool IsFbInputInverted
        {
            get
            {
                if (this.functionBlock_ == null)
                    return false; // There is no function block inside the container.

                return this.functionBlock_.HasInputPinInverted;
            }
        }
        #endregion

        public FunctionContainer(SafetyFunctionLane safetyFunctionLane, FunctionTargetCtrl ftc, int index)
        {
            InitializeComponent();

            this.SafetyFunctionTag = safetyFunctionLane;
            this.InstanceIndex = index;
            AddFunctionTargetCtrl(ftc);
        }

        /// <summary>
        /// Throws when ftc is null or a placeholder is already present. The placeholder goes into
        /// the same cell a block will later overlay.
        /// </summary>
        private void AddFunctionTargetCtrl(FunctionTargetCtrl ftc)
        {
            if (ftc == null || functionTarget_ != null)
            {
                throw new Exception("The FunctionContainer should contain one and only one valid FunctionTargetCtrl.");
            }

            functionTarget_ = ftc;
            rootGrid.Children.Add(ftc);
            Grid.SetColumn(ftc, 0);
            Grid.SetRow(ftc, 0);
        }

        /// <summary>
        /// A null block is ignored. An occupied or non-visible container logs and throws. Example:
        /// a block of height 100 makes the container 105 high.
        /// </summary>
        public void AddFunctionBlockCtrl(FunctionBlockCtrl fbc)
        {
            if (fbc == null)
            {
                return;
            }

            if (!IsAvailable)
            {
                string strMsg = string.Format("There is already a function block on the container: " +
                    "Group={0}, Index={1}", this.SafetyFunctionTag, this.InstanceIndex);
                Logger.Error(strMsg);
                throw new Exception(strMsg);
            }

            this.Height = fbc.Height + ExtraSpaceInHeight;
            this.Width = fbc.Width;
            fbc.InstanceIndex = this.InstanceIndex;
            functionBlock_ = fbc;
            rootGrid.Children.Add(fbc);
            Grid.SetColumn(fbc, 0);
            Grid.SetRow(fbc, 0);

            // Hidden rather than Collapsed, so the placeholder keeps its layout space under the
            // block.
            functionTarget_.Visibility = System.Windows.Visibility.Hidden;   
        }

        /// <summary>
        /// Remove the function block control from the grid.
        /// </summary>
        public void RemoveFunctionBlockCtrl()
        {
            // Does nothing when the container is empty, so the event fires only when a block was
            // actually removed.
            if (functionBlock_ != null)
            {
                rootGrid.Children.Remove(functionBlock_);
                functionBlock_ = null;
                functionTarget_.Visibility = System.Windows.Visibility.Visible;

                // Fire the remove event, so other listener could be notified.
                if (RemoveFunctionBlockEvent != null)
                {
                    this.RemoveFunctionBlockEvent(this);
                }
            }
        }

        /// <summary>
        /// Make this function container be resilient when another function block is removed.
        /// </summary>
        public void OnAssociatedFBRemoved(FunctionContainer fc)
        {
            // Used as a RemoveFunctionBlockEvent handler. It makes this container visible again
            // and unsubscribes from fc, so each subscription runs at most once.
            this.Visibility = System.Windows.Visibility.Visible;
            fc.RemoveFunctionBlockEvent -= OnAssociatedFBRemoved;
        }

    }
}
