/*
 * User control used as an in-cell editor for an image name: it draws the current name as text and
 * docks a "..." button on the right. Clicking the button opens ImageNameDialog with the current
 * name; on OK the name is read from that dialog's textBoxText control and the control repaints.
 * Drawing happens on every background paint and size change.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace JALROTIX.PanelDeviceLibrary.Designtime
{
    public class ImageNameCellEditor : UserControl
    {

        /// <summary>
        /// Name drawn by the control and passed to the dialog; it starts empty.
        /// </summary>
        public string m_ImageName { get; set; }

        private const int m_DistanceFromEdge = 2;

        private IContainer components;

        private Button modalButton;

        public ImageNameCellEditor()
        {
            InitializeComponent();
            m_ImageName = string.Empty;
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            // The text is redrawn on every background paint, so invalidating the control is enough
            // to show a new name.
            InitialCellEditorLayout();
        }

        private void InitialCellEditorLayout()
        {

            System.Drawing.RectangleF _nameRectangle;

            _nameRectangle = new RectangleF();

            System.Drawing.Font _Font = new Font("Arial", 8);

            //assign a starting X co-ordinate a set distance from the left edge
            int _nameX = m_DistanceFromEdge;

            //assign a starting Y co-ordinate a set distance from the top
            int _nameY = 1;

            //the length of the string
            int _nameSize = this.Height - 4 - m_DistanceFromEdge;

            // With the default 124 by 27 size, the height part is 27 - 4 - 2 = 21, giving a text
            // box from (2, 1) to (122, 22).
            _nameRectangle = RectangleF.FromLTRB(_nameX, _nameY,
                                      this.Width - m_DistanceFromEdge,
                                      _nameY + _nameSize);

            using (System.Drawing.Graphics g = this.CreateGraphics())
            {
                //how should the text be drawn?
                g.DrawString(m_ImageName, _Font, Brushes.Black, _nameRectangle);
            }

            // The button is also docked right, so the dock layout positions it whenever layout
            // runs.
            modalButton.Location = new Point(this.Location.X + this.Width - modalButton.Width - 3, this.Location.Y);
        }

        private void TextCellEditor_SizeChanged(object sender, System.EventArgs e)
        {
            InitialCellEditorLayout();
        }

        private void modalButton_Click(object sender, EventArgs e)
        {
            var _imageNameform = new ImageNameDialog(m_ImageName);

            if (_imageNameform.ShowDialog() == DialogResult.OK)
            {
                // Searches the dialog's child controls recursively by name.
                var c = _imageNameform.Controls.Find("textBoxText", true)[0] as TextBox;

                m_ImageName = c.Text;
            }

            // Forces a repaint, which redraws the name through OnPaintBackground whether or not it
            // changed.
            this.Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.modalButton = new Button();
            this.SuspendLayout();
            // 
            // modalButton
            // 
            this.modalButton.Dock = DockStyle.Right;
            this.modalButton.Location = new Point(99, 0);
            this.modalButton.Name = "modalButton";
            this.modalButton.Size = new Size(25, 27);
            this.modalButton.TabIndex = 0;
            this.modalButton.Text = "...";
            this.modalButton.UseVisualStyleBackColor = true;
            this.modalButton.Click += new EventHandler(this.modalButton_Click);
            // 
            // ImageNameCellEditor
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.modalButton);
            this.Name = "ImageNameCellEditor";
            this.Size = new Size(124, 27);
            this.SizeChanged += new EventHandler(this.TextCellEditor_SizeChanged);
            this.ResumeLayout(false);
        }
    }
}
