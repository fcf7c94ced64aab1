/*
 * Design-time text box object that holds a text of at most 255 characters and offers a
 * variable-text dialog for editing it. The Text setter turns null into an empty string and
 * truncates longer input with a warning box. ShowEditor fills the dialog with tag names from the
 * global data service, then writes the result back through that same setter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

using JALROTIX.PVcCommonLibrary.Designtime;
using JALROTIX.CommonLibrary.Designtime.ComponentModel;

namespace JALROTIX.PanelDeviceLibrary.MetaObjects
{
    public class TextBox : TextDisplay
    {
        #region Local Variables

        /// <summary>
        /// Upper limit on text length, applied by the Text setter.
        /// </summary>
        private const int TEXT_MAXLENGTH = 255;
        private String m_Text;
        
        #endregion

        #region Constructor

        public TextBox(UserControl device)
            : base(device)
        {

        }

        #endregion

        #region Properties

        #region Appearance

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "Text")]
        [Editor(typeof(Designtime.VariableTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
       [RuntimeProperty(Name = "TextVE.TextElement.Text")]
        public String Text
        {
            get { return m_Text; }
            set 
            { 
                // Null becomes an empty string, so the stored text is never null after an
                // assignment.
                string type = value == null ? string.Empty : value;
                // Longer input is cut to its first 255 characters and the user is warned: an input
                // of 300 characters stores only the first 255.
                if (type.Length > TEXT_MAXLENGTH)
                {
                    var msg = String.Format(PVcPanelDeviceLibStrRes.TextLengthExceedAndTruncate,PVcPanelDeviceLibStrRes.Text,TEXT_MAXLENGTH);
                    type = type.Substring(0, TEXT_MAXLENGTH);
                    var type2 = MessageBox.Show(msg,
                        PVcPanelDeviceLibStrRes.Warning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                
                if (SetValue(ref m_Text, type, "Text") == false)
                {
                    throw new Exception((System.String)PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }


        #endregion


        #endregion

        #region Overridden Methods

        public override void ShowEditor()
        {
            List<String> tagNamesList;

            // m_GlobalDataSvc comes from the base class; without it, the dialog gets an empty tag
            // list.
            if (m_GlobalDataSvc != null)
            {
                m_GlobalDataSvc.GetTagList(out tagNamesList);
            }
            else
            {
                tagNamesList = new List<String>();
            }

            VariableTextDialog VariableTextDialog = new VariableTextDialog(Text, tagNamesList);
            if (VariableTextDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Exceptions from the setter, including the SetValueError one, are swallowed so
                // the editor closes quietly.
                try
                {
                    Text = VariableTextDialog.Result;
                }
                catch (Exception)
                {
                }

            }

            VariableTextDialog.Dispose();
        }

        #endregion


    }
}
