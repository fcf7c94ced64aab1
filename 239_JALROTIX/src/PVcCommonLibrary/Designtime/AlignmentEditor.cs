/*
 * Supplies a drop-down property editor for EnumAlignment values. EditValue opens a 3 by 3 grid of
 * buttons, one for each pairing of horizontal and vertical alignment, and returns whichever one
 * the user clicks. The editor passes the current value and the editor service into
 * AlignmentSelectionControl. It then blocks in DropDownControl until the control calls
 * CloseDropDown, and reads SelectedValue. The control lays its buttons out in row-major order, top
 * row first, and resizes them whenever it is resized.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;

using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;

namespace JALROTIX.PVcCommonLibrary.Designtime
{

    public class AlignmentEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Used when the property has no value yet, so the grid opens focused on the centre
            // button.
            EnumAlignment currentAlignment = EnumAlignment.HCENTER_VCENTER;

            if (value != null)
            {
                // verify the data type of the value
                if (value.GetType() != typeof(EnumAlignment))
                {
                    // A value of any other type is handed back unchanged, leaving the property as
                    // it was.
                    return value;
                }

                currentAlignment = (EnumAlignment)value;
            }

            IWindowsFormsEditorService editorSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

            // Without the editor service no drop-down can be shown, so the value is returned as
            // is.
            if (editorSvc != null)
            {
                AlignmentSelectionControl alignmentEditor = new AlignmentSelectionControl(currentAlignment, editorSvc);
                editorSvc.DropDownControl(alignmentEditor);
                // If the drop-down closes without a click, SelectedValue still holds the value
                // passed in, so the property is unchanged.
                return alignmentEditor.SelectedValue;
            }

            return value;
        }
    }

    public class AlignmentSelectionControl : UserControl
    {
        protected IWindowsFormsEditorService m_EditorService;
        protected EnumAlignment m_SelectedValue;
        protected Button[] m_Buttons;
        protected EnumAlignment[] m_AlignmentValues;

        public AlignmentSelectionControl(EnumAlignment alignment, IWindowsFormsEditorService editorService)
        {
            m_EditorService = editorService;
            m_SelectedValue = alignment;

            SuspendLayout();

            Size = new System.Drawing.Size(120, 120);

            Load += AlignmentSelectionControl_Load;
            Resize += AlignmentSelectionControl_Resize;

            // Index order maps to grid position: the rows are top, centre and bottom, and the
            // columns are left, centre and right.
            m_AlignmentValues = new EnumAlignment[9];

            m_AlignmentValues[0] = EnumAlignment.HLEFT_VTOP;
            m_AlignmentValues[1] = EnumAlignment.HCENTER_VTOP;
            m_AlignmentValues[2] = EnumAlignment.HRIGHT_VTOP;

            m_AlignmentValues[3] = EnumAlignment.HLEFT_VCENTER;
            m_AlignmentValues[4] = EnumAlignment.HCENTER_VCENTER;
            m_AlignmentValues[5] = EnumAlignment.HRIGHT_VCENTER;

            m_AlignmentValues[6] = EnumAlignment.HLEFT_VBOTTOM;
            m_AlignmentValues[7] = EnumAlignment.HCENTER_VBOTTOM; ;
            m_AlignmentValues[8] = EnumAlignment.HRIGHT_VBOTTOM;

            m_Buttons = new Button[9];

            for (int i = 0; i < 9; ++i)
            {
                // Each button stores its alignment in Tag, which the click handler casts back.
                m_Buttons[i] = new Button
                {
                    Tag = m_AlignmentValues[i]
                };
                m_Buttons[i].Click += SelectionButton_Click;

                Controls.Add(m_Buttons[i]);
            }

            RecalButtonLayout();

            ResumeLayout(false);
        }

        public EnumAlignment SelectedValue
        {
            get { return m_SelectedValue; }
        }

        protected void RecalButtonLayout()
        {
            // Set each button to 1/3 of our width and height
            var newSize = new System.Drawing.Size(Width / 3, Height / 3);

            for (int i = 0; i < 9; ++i)
            {
                // For example, a 120 by 120 control makes each button 40 by 40. Index 5 gives row
                // 1 and column 2, so the HRIGHT_VCENTER button sits at Left 80 and Top 40. Integer
                // division drops any remainder, which leaves a thin strip at the right or bottom.
                int rowIndex = i / 3;
                int colIndex = i % 3;

                m_Buttons[i].Size = newSize;
                m_Buttons[i].Left = colIndex * newSize.Width;
                m_Buttons[i].Top = rowIndex * newSize.Height;
            }
        }

        protected void AlignmentSelectionControl_Resize(object sender, EventArgs e)
        {
            SuspendLayout();
            RecalButtonLayout();
            ResumeLayout(false);
        }

        protected void SelectionButton_Click(object sender, EventArgs e)
        {
            // Remove button click event from all
            for (int i = 0; i < 9; ++i)
            {
                // Unhooking every button stops a second click from changing the value while the
                // drop-down is closing.
                m_Buttons[i].Click -= SelectionButton_Click;
            }

            // Set selected value
            var button = (Button)sender;

            m_SelectedValue = (EnumAlignment)button.Tag;

            // Close the drop down
            m_EditorService.CloseDropDown();
        }

        protected void AlignmentSelectionControl_Load(object sender, EventArgs e)
        {
            // Input focus to the button that corresponds with our initial value
            for (int i = 0; i < 9; ++i)
            {
                if (m_SelectedValue == m_AlignmentValues[i])
                {
                    // Selecting the matching button gives it focus, so the keyboard starts from
                    // the current alignment.
                    m_Buttons[i].Select();
                    break;
                }
            }
        }
    }


}
