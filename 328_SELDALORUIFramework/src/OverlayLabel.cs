/*
 * Shows a WinForms label positioned over its parent according to an OverlayRegion, whose ratios
 * are scaled by the height of the parent's background image, or by the parent's own height when
 * there is no image. The public Text, Image, BackColor and ImageIndex values are kept in private
 * fields, and the Update methods copy them to the base Label only while the label is not hidden,
 * so hiding and unhiding never loses them. OnParentChanged moves the size and background-image
 * subscriptions to the new parent, so the bounds are recomputed whenever that parent changes.
 * Painting adds either a custom border or a selection rectangle, and a right-click lets the region
 * fill a context menu.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;

namespace SELDALOR.UI.Framework
{
    public class OverlayLabel : Label
    {
        #region Private Members
        private OverlayRegion overlayRegion;
        private Int32? index;
        private Boolean isHidden;
        private Boolean isSelected;
        private Boolean isDrawBorder;
        private Color backColor;
        private String text;
        private Image image;
        private Int32 imageIndex = -1;
        private Pen selectionPen = new Pen(Color.Black, 2);
        private Pen borderPen    = new Pen(Color.Blue, 2);
        /// <summary>
        /// Remembers the parent whose events were hooked, so the handlers can still be removed from
        /// it after Parent already points to the new container.
        /// </summary>
        private Control currParent;
        #endregion

        public OverlayLabel(Control container, OverlayRegion overlayRegion)
        {
            Utility.VerifyParamNotNull(container, "container");

            // BackColor here is the shadowing property: the color is stored in backColor and
            // applied through UpdateBackColor. AutoSize and Dock are written on base because the
            // overrides below discard every set.
            this.BackColor   = Color.Transparent;
            base.AutoSize    = false;
            base.Dock        = DockStyle.None;
            this.Margin      = new Padding(0);
            this.ImageAlign  = ContentAlignment.MiddleCenter;
            this.TextAlign   = ContentAlignment.MiddleCenter;
            this.SelectWhenClicked = false;

            // A null region is skipped because the OverlayRegion setter calls value.Equals and
            // cannot take null.
            if (overlayRegion != null)
            {
                this.OverlayRegion = overlayRegion;
            }

            // Inset alignment keeps the selection stroke inside the rectangle drawn at the
            // control's own edges, whatever SelectionBorderThickness is set to.
            selectionPen.Alignment = PenAlignment.Inset;

            // Adding the label to the container raises OnParentChanged, which hooks the parent's
            // events and runs UpdateGeometry. The region is therefore assigned before this line so
            // that the first placement can use it.
            container.Controls.Add(this);
        }

        #region Public Interface

        public OverlayRegion OverlayRegion
        {
            get
            {
                return overlayRegion;
            }
            set
            {
                // Equality compares only the four ratios, so assigning a region that differs only
                // in Category, Index or delegates keeps the old instance and skips the geometry
                // update.
                if (!value.Equals(overlayRegion))
                {
                    overlayRegion = value;
                    UpdateGeometry();
                }
            }
        }

        [DefaultValue(null)]
        public new string Name
        {
            get
            {
                // Falls back to the region's Category when base.Name is null or empty.
                return String.IsNullOrEmpty(base.Name) ? this.OverlayRegion.Category : base.Name;
            }
            set
            {
                base.Name = value;
            }
        }

        public Int32 Index
        {
            get
            {
                return index ?? this.OverlayRegion.Index;
            }
            set
            {
                // Int32.MinValue clears the override. For example, after Index = 3 the getter
                // returns 3, and after Index = Int32.MinValue it falls back to OverlayRegion.Index
                // again.
                if (value != Int32.MinValue)
                {
                    index = value;
                }
                else
                {
                    index = null;
                }
            }
        }

        public string HelpTopic
        {
            get;
            set;
        }

        [Category("Behavior")]
        [DefaultValue(false)]
        public Boolean IsHidden
        {
            get
            {
                return isHidden;
            }
            set
            {
                // Every stored value is re-applied, so a hidden label shows a transparent
                // background, no text, no image and ImageIndex -1. The fields stay intact, so
                // unhiding restores them.
                isHidden = value;
                UpdateBackColor();
                UpdateText();
                UpdateImage();
                UpdateImageIndex();
            }
        }

        public Boolean IsSelected
        {
            get
            {
                return isSelected;
            }
            set
            {
                // The event and the repaint happen only on an actual change; assigning the same
                // value does nothing.
                if (value != isSelected)
                {
                    isSelected = value;

                    if (IsSelectedChanged != null)
                    {
                        IsSelectedChanged(this, EventArgs.Empty);
                    }

                    Refresh();
                }
            }
        }

        public event EventHandler IsSelectedChanged;

        public Boolean IsDrawBorder
        {
            get
            {
                return isDrawBorder;
            }

            set
            {
                // Refresh repaints at once so OnPaint switches between the custom border and the
                // selection rectangle.
                isDrawBorder = value;
                Refresh();
            }
        }

        public IList<Point[]> BorderPointsList
        {
            get;
            set;
        }

        [Category("Behavior"), Description("Indicates whether the control should be selected when the mouse is clicked on it."), DefaultValue(true)]
        public Boolean SelectWhenClicked
        {
            get;
            set;
        }

        public new Color BackColor
        {
            get
            {
                return backColor;
            }
            set
            {
                backColor = value;
                UpdateBackColor();
            }
        }

        public String Text
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
                UpdateText();
            }
        }

        public new Image Image
        {
            get
            {
                return image;
            }
            set
            {
                image = value;
                UpdateImage();
            }
        }

        public new Int32 ImageIndex
        {
            get
            {
                return imageIndex;
            }
            set
            {
                imageIndex = value;
                UpdateImageIndex();
            }
        }

        public Color SelectionBorderColor
        {
            get
            {
                return selectionPen.Color;
            }
            set
            {
                selectionPen.Color = value;
            }
        }

        public Single SelectionBorderThickness
        {
            get
            {
                return selectionPen.Width;
            }
            set
            {
                selectionPen.Width = value;
            }
        }

    	public Color BorderColor
        {
            get
            {
                return borderPen.Color;
            }
            set
            {
                borderPen.Color = value;
            }
        }

        public Single BorderThickness
        {
            get
            {
                return borderPen.Width;
            }
            set
            {
                borderPen.Width = value;
            }
        }

        public ContextMenuStrip OverLayLabelContextMenuStrip
        {
            get;
            set;
        }
        #endregion

        #region Update Methods

        /// <summary>
        /// Each update method picks a blank value while hidden and the stored value otherwise.
        /// Subclasses can override them to change how hiding looks.
        /// </summary>
        protected virtual void UpdateBackColor()
        {
            base.BackColor = isHidden ? Color.Transparent : backColor;
        }

        protected virtual void UpdateText()
        {
            base.Text = isHidden ? null : text;
        }

        protected virtual void UpdateImage()
        {
            base.Image = isHidden ? null : image;
        }

        protected virtual void UpdateImageIndex()
        {
            base.ImageIndex = isHidden ? -1 : imageIndex;
        }

        #endregion

        #region Overrides Members

        protected override void OnParentChanged(EventArgs e)
        {
            // The old parent is unhooked before the new one is hooked, so after a move the label
            // stops following the previous container's resizes.
            base.OnParentChanged(e);

            // if there is a current parent, disconnect from it
            if (currParent != null)
            {
                currParent.SizeChanged -= this.container_SizeChanged;
                currParent.BackgroundImageChanged -= this.container_BackgroundImageChanged;
            }

            if (this.Parent != null)
            {
                this.Parent.SizeChanged += this.container_SizeChanged;
                this.Parent.BackgroundImageChanged += this.container_BackgroundImageChanged;
            }

            currParent = this.Parent;

            // whenever the parent changes, force a re-position and size
            UpdateGeometry();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The custom border takes precedence: a selected label with IsDrawBorder set shows no
            // selection rectangle.
            if (IsDrawBorder)
            {
                DrawBorder(e.Graphics);
            }
            else if (IsSelected)
            {
                DrawSelectionBorder(e.Graphics);
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            // A left click selects only when SelectWhenClicked is true. A right click acts only
            // when the region supplies PopulateContextMenu.
            if (e.Button == MouseButtons.Left && this.SelectWhenClicked == true)
            {
                this.IsSelected = true;
            }
            else if (e.Button == MouseButtons.Right && this.OverlayRegion.PopulateContextMenu != null)
            {
                ContextMenuStrip menu;

                // Menu choice, in order: OverLayLabelContextMenuStrip, then the control's
                // ContextMenuStrip, else a new strip built for this click.
                if (OverLayLabelContextMenuStrip != null)
                {
                    menu = OverLayLabelContextMenuStrip;
                }
                else
                {
                    menu = this.ContextMenuStrip ?? new ContextMenuStrip();
                }
                

                this.OverlayRegion.PopulateContextMenu(this.OverlayRegion, menu);
                menu.Show(this, e.Location);
            }

            // The base handler runs last, so MouseClick subscribers already see the updated
            // IsSelected.
            base.OnMouseClick(e);
        }

        #endregion

        #region Implementation

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override DockStyle Dock
        {
            get
            {
                return base.Dock;
            }
            // The set is ignored so that neither callers nor the designer can dock the label away
            // from the bounds computed from its region.
            set
            {
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override Boolean AutoSize
        {
            get
            {
                return base.AutoSize;
            }
            // The set is ignored for the same reason: auto-sizing would override the size set by
            // UpdateGeometry.
            set
            {
            }
        }

        private void container_SizeChanged(Object sender, EventArgs e)
        {
            UpdateGeometry();
        }

        private void container_BackgroundImageChanged(object sender, EventArgs e)
        {
            UpdateGeometry();
        }

        /// <summary>
        /// Keyboard or tab selection marks the label as selected too, firing IsSelectedChanged.
        /// </summary>
        protected override void Select(Boolean directed, Boolean forward)
        {
            base.Select(directed, forward);
            IsSelected = true;
        }

        public void UpdateGeometry()
        {
            if (this.Parent != null && this.overlayRegion != null)
            {
                // Prevent SYSENG412401. In Parent Change event, sometimes, the Parent's BackgourndImage is not ready, need use Height to replace  Parent.BackgroundImage.Height
                int parentHeight = (this.Parent.BackgroundImage != null) ? this.Parent.BackgroundImage.Height : this.Parent.Height;
                // Example: with a parent image 400 high, RelativeHeight 0.25, AspectRatio 2,
                // RelativeVerticalOffset 0.1 and OffsetRectAspectRatio 1.5, height = 100 and
                // offset = 40, giving x 60, y 40, width 200, height 100. Only the height is used,
                // so the image width plays no part.
                Rectangle bounds = overlayRegion.ToPixels(parentHeight);
                this.Size = bounds.Size;
                this.Location = bounds.Location;
            }
        }

        private void DrawSelectionBorder(Graphics gr)
        {
            Rectangle bounds = new Rectangle(0, 0, this.Width, this.Height);
            gr.DrawRectangle(selectionPen, bounds);
        }
        private void DrawBorder(Graphics gr)
        {
            // With no point arrays, a plain rectangle is drawn around the whole control.
            if (BorderPointsList == null || BorderPointsList.Count == 0)
            {
                Rectangle bounds = new Rectangle(0, 0, this.Width, this.Height);
                gr.DrawRectangle(borderPen, bounds);
                return;
            }

            // Each array is drawn as its own open polyline in the label's client coordinates. To
            // get a closed shape, the array must repeat its first point at the end.
            foreach (Point[] borderPoints in BorderPointsList)
            {
                gr.DrawLines(borderPen, borderPoints);
            }
        }
        #endregion
    }
}
