/*
 * Models a connection line from an input pin to an output pin as a four-point orthogonal route:
 * horizontal from the input anchor, vertical at a branch X, then horizontal to the output anchor.
 * GetPointsFromStartToEnd rebuilds the route whenever StartPoint, EndPoint or BranchLengthPercent
 * changes. Each rebuild replaces VMPoints with new point objects and raises its notification. The
 * line listens to both pins' DeleteEvent, so deleting either pin deletes the line. Its colour
 * follows selection, and IsPulse is re-announced when the online state or the output block's level
 * changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TORLELIX.Utility;
using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.ViewModel
{
    public class ConnectLineVM : VMBase, IConnectLineVM
    {
        /// <summary>
        /// Minimum horizontal run at each end of the route while the percent lies between 0 and 1;
        /// derived lines may override it.
        /// </summary>
        protected virtual double MinBranchLength
        {
            get
            {
                return 10;
            }
        }

        public ConnectLineVM(InputPinVM input, OutputPinVM output, float tunningPercent, VMBase parent)
            : base(parent)
        {
            VMInput = input;
            VMOutput = output;

            //这里绑定删除事件为了监视，任何一端被删除时，链接线会一起被删除。
            input.DeleteEvent += IOPin_DeleteEvent;
            output.DeleteEvent += IOPin_DeleteEvent;

            VMParent = parent;
            double startX = input.AnchorPointX, startY = input.AnchorPointY, endX = output.AnchorPointX, endY = output.AnchorPointY;

            // The field is set directly because the BranchLengthPercent setter reads StartPoint
            // and EndPoint, which are still null at this point.
            branchLengthPercent_ = tunningPercent;

            VMPoints = GetPointsFromStartToEnd(startX, startY, endX, endY, branchLengthPercent_);
            // Assigning StartPoint and then EndPoint each rebuilds VMPoints, so the final list
            // holds fresh points whose coordinates match these two but which are different
            // objects.
            StartPoint = VMPoints.First();
            EndPoint = VMPoints.Last();

            DisplayContextMenu = true;

            //默认线条颜色。
            SetDefaultColor();
        }

        /// <summary>
        /// Either pin's deletion deletes the line; Delete ignores repeat calls on the same
        /// instance, so a second notification does nothing.
        /// </summary>
        void IOPin_DeleteEvent(VMBase sender)
        {
            this.Delete();
        }
        /// <summary>
        /// 连接线的各点位置。
        /// </summary>
        private List<ConnectLinePointVM> _vmPoints = new List<ConnectLinePointVM>();
        public List<ConnectLinePointVM> VMPoints
        {
            get
            {
                return _vmPoints;
            }
            set
            {
                _vmPoints = value;
                OnPropertyChanged("VMPoints");
            }
        }

        /// <summary>
        /// 连接线的分支循环点是否可见。
        /// </summary>
        private bool branchPointVisibility_;
        public bool BranchPointVisibility
        {
            get
            {
                return branchPointVisibility_;
            }
            set
            {
                branchPointVisibility_ = value;
                OnPropertyChanged("BranchPointVisibility");
            }
        }

        /// <summary>
        /// 起始点。
        /// </summary>
        private ConnectLinePointVM startPoint_;
        public ConnectLinePointVM StartPoint
        {
            get
            {
                return startPoint_;
            }
            set
            {
                // Compares references, so assigning a new point object with equal coordinates
                // still rebuilds the route, keeping the current last point as the end.
                if (startPoint_ != value)
                {
                    startPoint_ = value;
                    var endPoint = VMPoints.Last();
                    VMPoints = GetPointsFromStartToEnd(startPoint_.XPos, startPoint_.YPos, endPoint.XPos, endPoint.YPos, branchLengthPercent_);                 
                }
            }
        }

        /// <summary>
        /// 终止点。
        /// </summary>
        private ConnectLinePointVM endPoint_;
        public ConnectLinePointVM EndPoint
        {
            get
            {
                return endPoint_;
            }
            set
            {
                if (endPoint_ != value)
                {
                    endPoint_ = value;
                    var startPoint = VMPoints.First();
                    VMPoints = GetPointsFromStartToEnd(startPoint.XPos, startPoint.YPos, endPoint_.XPos, endPoint_.YPos, branchLengthPercent_);
                }
            }
        }
        /// <summary>
        /// 分支长度百分比，调整线条时由ViewModel层传入。
        /// </summary>
        private float branchLengthPercent_;
        public float BranchLengthPercent
        {
            get { return branchLengthPercent_; }
            set
            {
                // Changes smaller than 0.000001 are ignored so float rounding alone doesn't
                // rebuild the route.
                if (Math.Abs(branchLengthPercent_ - value) >= 0.000001)
                {
                    branchLengthPercent_ = value;
                    VMPoints = GetPointsFromStartToEnd(StartPoint.XPos, StartPoint.YPos, EndPoint.XPos, EndPoint.YPos, branchLengthPercent_);
                }
            }
        }

        /// <summary>
        /// 输入连接点。
        /// </summary>
        public InputPinVM VMInput { get; set; }

        /// <summary>
        /// 输出连接点。
        /// </summary>
        public OutputPinVM VMOutput { get; set; }

        public string VMInputID { get { return VMInput.VMID; } }

        public string VMOutputID { get { return VMOutput.VMID; } }

        ConnectLinePointVM branchPoint_;
        /// <summary>
        /// 线中间的控制点。
        /// </summary>
        public ConnectLinePointVM BranchPoint
        {
            get
            {
                // Cached from the second route point on first read; later rebuilds of VMPoints
                // don't update it unless BranchPoint is assigned.
                if (branchPoint_ == null)
                {
                    branchPoint_ = VMPoints[1];
                }
                return branchPoint_;
            }
            set
            {
                branchPoint_ = value;
                OnPropertyChanged("BranchPoint");
            }
        }

        string lineColor_;
        /// <summary>
        /// 线的颜色。
        /// </summary>
        public string LineColor
        {
            get
            {
                return lineColor_;
            }
            set
            {
                if (!lineColor_.EqualsOrdinal(value))
                {
                    lineColor_ = value;
                    OnPropertyChanged("LineColor");
                }
            }
        }

        /// <summary>
        /// 如果是phase out 线，并且输出状态是脉冲，显示脉冲动画。
        /// </summary>
        public bool IsPulse
        {
            get
            {
                // Recomputed on every read: true only when online, the output pin belongs to a
                // function block whose parameter configuration is a StatusOutConfigVM set to
                // pulse, and that block is at high level.
                FunctionBlockVM outputVMParent = VMOutput.VMParent as FunctionBlockVM;

                if (outputVMParent != null)
                {
                    StatusOutConfigVM outConfigVM = outputVMParent.ParamsConfigVM as StatusOutConfigVM;

                    if (outConfigVM != null)
                        return IsOnline && outConfigVM.IsPulse && outputVMParent.IsHighLevel;
                }

                return false;
            }
        }

        protected override void OnIsSelectedChanged()
        {
            // Selected lines draw black; deselecting restores the same grey that SetDefaultColor
            // uses.
            if (IsSelected)
                LineColor = "Black";
            else
                LineColor = "#787878";
        }


        protected virtual List<ConnectLinePointVM> GetPointsFromStartToEnd(double startX, double startY, double endX, double endY, float tunningPercent)
        {
            List<ConnectLinePointVM> points = new List<ConnectLinePointVM>();

            // Example with MinBranchLength 10: start X 0, end X 100 and percent 0.5 give (100 -
            // 20) * 0.5 + 10 = 50, so the points are (0, startY), (50, startY), (50, endY), (100,
            // endY); percent 0 puts the branch 10 from the start, percent 1 puts it 10 from the
            // end.
            double range = ((Math.Abs(startX - endX)) - 2 * MinBranchLength) * tunningPercent + MinBranchLength;
            points.Add(new ConnectLinePointVM(startX, startY, this));
            // When the end lies left of or level with the start, the branch is measured leftwards
            // from the start.
            points.Add(new ConnectLinePointVM(startX < endX ? startX + range : startX - range, startY, this));
            points.Add(new ConnectLinePointVM(startX < endX ? startX + range : startX - range, endY, this));
            points.Add(new ConnectLinePointVM(endX, endY, this));

            return points;
        }


        protected override void InternalDelete()
        {
            // Base deletion removes the line's group first, then the editor is asked to remove
            // this line.
            base.InternalDelete();

            EditorVM.RemoveConnectLineVM(this);
        }

        public void SetDefaultColor()
        {
            LineColor = "#787878";
        }

        public void SetColor(string colorName)
        {
            LineColor = colorName;
            // Both connected pins take the same colour as the line.
            VMInput.PinBackground = colorName;
            VMOutput.PinBackground = colorName;
        }

        protected override void OnOnlinePropertyChanged()
        {
            // IsPulse depends on IsOnline, so bindings must re-read it when the online state
            // changes.
            OnPropertyChanged("IsPulse");
        }

        public virtual void OnOutputFBHighLevelChanged()
        {
            // Only raises the IsPulse notification; the value itself is recomputed when bindings
            // read it again.
            OnPropertyChanged("IsPulse");
        }
    }
}
