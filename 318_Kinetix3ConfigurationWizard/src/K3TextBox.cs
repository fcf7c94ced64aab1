using System;
using System.ComponentModel;
using System.Windows.Forms;
using RADrvWizardControls;

namespace Kinetix3_Configuration_Wizard
{
	/// <summary>
	/// K3TextBox
	/// </summary>
	public class K3TextBox : System.Windows.Forms.TextBox
	{
        private K3TextBoxType m_textBoxType;
        public K3TextBoxType TextBoxType
        {
            set{ m_textBoxType = value; }
        }

        /// <summary>
        /// Windows message sent for each typed character; WParam holds the character code.
        /// </summary>
        private int WM_CHAR = 0x0102;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public K3TextBox()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        /// <summary>
        /// Windows Message Overrided for implmenetation.
        /// </summary>
        [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand,Flags= System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
		protected override void WndProc(ref Message m)
		{
            // Rejected characters return before base.WndProc, so the control never receives them;
            // other messages, including paste, are not filtered here.
            if( m.Msg == WM_CHAR )
            {
                if ( K3TextBoxType.IntType == m_textBoxType )
                {
                    // IntType accepts digits, backspace, '.', '-' and '+', so the text may still
                    // not be a valid number.
                    if ((m.WParam.ToInt32() < (int)('0')) || (m.WParam.ToInt32() > (int)('9'))) // Not 0 to 9
                    {
                        if (m.WParam.ToInt32() != (int)(8))      // Not backspace
                            if(m.WParam.ToInt32() != (int)('.')) // Not decimal point
                                if(m.WParam.ToInt32() != (int)('-')) // Not negative sign
                                    if(m.WParam.ToInt32() != (int)('+')) // Not positive sign
                                        if(m.Msg == WM_CHAR)
                                                return;
                    }
                }
                else if( K3TextBoxType.StringType == m_textBoxType )
                {
                    // StringType blocks only characters above 0x7F; ASCII control characters pass
                    // through.
                    if( m.WParam.ToInt32() > (int)(0x7F) ) // if not ascii char
						return;
                }
                else
                {
                    // Every other type accepts only digits, ':' and backspace.
                    if ((m.WParam.ToInt32() < (int)('0')) || (m.WParam.ToInt32() > (int)('9'))) // Not 0 to 9
                    {
                        if ( (m.WParam.ToInt32() != (int)( ':')) && (m.WParam.ToInt32() != (int)(8)) ) // Not colon, not backspace
							return;
                    }
                }
		    }
		    base.WndProc (ref m);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if ( null != components )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region designer generated code

		private void InitializeComponent()
		{
		}

		#endregion
	}
}
