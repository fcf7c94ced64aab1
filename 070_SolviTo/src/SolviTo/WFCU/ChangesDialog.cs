using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Xml;
using System.Resources;

namespace SolviTo.WFCU
{
	/// <summary>
	/// This dialog is used when changes are suggested to the firewall. It
	/// allows the user to view the proposed changes and either accept or
	/// decline them.
	/// </summary>
	public class ChangesDialog : System.Windows.Forms.Form
	{
		// Controls
		private System.Windows.Forms.Button		btnAccept;
		private System.Windows.Forms.Button		btnDecline;
		private System.Windows.Forms.Button     btnSave;
		private AxSHDocVw.AxWebBrowser			axBrowser;
		/// <summary>
		/// Holds every temp file created for the browser; Dispose deletes them.
		/// </summary>
		private ArrayList						tempFileArray;
		private System.Windows.Forms.Button		btnExit;
		/// <summary>
		/// Set by the Accept, Decline and Exit handlers so the Closing handler can tell a button
		/// from the title-bar close.
		/// </summary>
		private bool							bUserButtonPressed;

		// Required designer variable
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Initializes a new instance of the <see cref="ChangesDialog"/> class.
		/// </summary>
		public ChangesDialog()
		{
			// Must run first, because it loads the base title from resources and the version is
			// appended to that title below.
			InitializeComponent();

			// Create temp file array
			tempFileArray = new ArrayList();

			// Get our assembly version for display
			String vStr = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
			// The four-part version string is appended with no separator added here.
			this.Text = this.Text + vStr;

			// Register app closure callback
			this.Closed += new EventHandler( WFCUApp.GlobalInstance.CloseForm );
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// Temp files are deleted after base.Dispose, which disposes the child controls,
			// including the browser showing them. File.Delete does not throw for a path that does
			// not exist.
			base.Dispose( disposing );

			// Cleanup temp files
			for ( int i = 0; i < tempFileArray.Count; ++i )
				File.Delete( (String)tempFileArray[i] );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
		    System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ChangesDialog));
		    this.axBrowser = new AxSHDocVw.AxWebBrowser();
		    this.btnAccept = new System.Windows.Forms.Button();
		    this.btnDecline = new System.Windows.Forms.Button();
		    this.btnSave = new System.Windows.Forms.Button();
		    this.btnExit = new System.Windows.Forms.Button();
		    ((System.ComponentModel.ISupportInitialize)(this.axBrowser)).BeginInit();
		    this.SuspendLayout();
		    // 
		    // axBrowser
		    // 
		    this.axBrowser.AccessibleDescription = resources.GetString("axBrowser.AccessibleDescription");
		    this.axBrowser.AccessibleName = resources.GetString("axBrowser.AccessibleName");
		    this.axBrowser.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("axBrowser.Anchor")));
		    this.axBrowser.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("axBrowser.BackgroundImage")));
		    this.axBrowser.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("axBrowser.Dock")));
		    this.axBrowser.Enabled = ((bool)(resources.GetObject("axBrowser.Enabled")));
		    this.axBrowser.Font = ((System.Drawing.Font)(resources.GetObject("axBrowser.Font")));
		    this.axBrowser.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("axBrowser.ImeMode")));
		    this.axBrowser.Location = ((System.Drawing.Point)(resources.GetObject("axBrowser.Location")));
		    this.axBrowser.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axBrowser.OcxState")));
		    this.axBrowser.RightToLeft = ((bool)(resources.GetObject("axBrowser.RightToLeft")));
		    this.axBrowser.Size = ((System.Drawing.Size)(resources.GetObject("axBrowser.Size")));
		    this.axBrowser.TabIndex = ((int)(resources.GetObject("axBrowser.TabIndex")));
		    this.axBrowser.Text = resources.GetString("axBrowser.Text");
		    this.axBrowser.Visible = ((bool)(resources.GetObject("axBrowser.Visible")));
		    // 
		    // btnAccept
		    // 
		    this.btnAccept.AccessibleDescription = resources.GetString("btnAccept.AccessibleDescription");
		    this.btnAccept.AccessibleName = resources.GetString("btnAccept.AccessibleName");
		    this.btnAccept.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnAccept.Anchor")));
		    this.btnAccept.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnAccept.BackgroundImage")));
		    this.btnAccept.DialogResult = System.Windows.Forms.DialogResult.OK;
		    this.btnAccept.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnAccept.Dock")));
		    this.btnAccept.Enabled = ((bool)(resources.GetObject("btnAccept.Enabled")));
		    this.btnAccept.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnAccept.FlatStyle")));
		    this.btnAccept.Font = ((System.Drawing.Font)(resources.GetObject("btnAccept.Font")));
		    this.btnAccept.Image = ((System.Drawing.Image)(resources.GetObject("btnAccept.Image")));
		    this.btnAccept.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnAccept.ImageAlign")));
		    this.btnAccept.ImageIndex = ((int)(resources.GetObject("btnAccept.ImageIndex")));
		    this.btnAccept.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnAccept.ImeMode")));
		    this.btnAccept.Location = ((System.Drawing.Point)(resources.GetObject("btnAccept.Location")));
		    this.btnAccept.Name = "btnAccept";
		    this.btnAccept.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnAccept.RightToLeft")));
		    this.btnAccept.Size = ((System.Drawing.Size)(resources.GetObject("btnAccept.Size")));
		    this.btnAccept.TabIndex = ((int)(resources.GetObject("btnAccept.TabIndex")));
		    this.btnAccept.Text = resources.GetString("btnAccept.Text");
		    this.btnAccept.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnAccept.TextAlign")));
		    this.btnAccept.Visible = ((bool)(resources.GetObject("btnAccept.Visible")));
		    this.btnAccept.Click += new System.EventHandler(this.btnAccept_Click);
		    // 
		    // btnDecline
		    // 
		    this.btnDecline.AccessibleDescription = resources.GetString("btnDecline.AccessibleDescription");
		    this.btnDecline.AccessibleName = resources.GetString("btnDecline.AccessibleName");
		    this.btnDecline.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnDecline.Anchor")));
		    this.btnDecline.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnDecline.BackgroundImage")));
		    this.btnDecline.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		    this.btnDecline.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnDecline.Dock")));
		    this.btnDecline.Enabled = ((bool)(resources.GetObject("btnDecline.Enabled")));
		    this.btnDecline.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnDecline.FlatStyle")));
		    this.btnDecline.Font = ((System.Drawing.Font)(resources.GetObject("btnDecline.Font")));
		    this.btnDecline.Image = ((System.Drawing.Image)(resources.GetObject("btnDecline.Image")));
		    this.btnDecline.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnDecline.ImageAlign")));
		    this.btnDecline.ImageIndex = ((int)(resources.GetObject("btnDecline.ImageIndex")));
		    this.btnDecline.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnDecline.ImeMode")));
		    this.btnDecline.Location = ((System.Drawing.Point)(resources.GetObject("btnDecline.Location")));
		    this.btnDecline.Name = "btnDecline";
		    this.btnDecline.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnDecline.RightToLeft")));
		    this.btnDecline.Size = ((System.Drawing.Size)(resources.GetObject("btnDecline.Size")));
		    this.btnDecline.TabIndex = ((int)(resources.GetObject("btnDecline.TabIndex")));
		    this.btnDecline.Text = resources.GetString("btnDecline.Text");
		    this.btnDecline.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnDecline.TextAlign")));
		    this.btnDecline.Visible = ((bool)(resources.GetObject("btnDecline.Visible")));
		    this.btnDecline.Click += new System.EventHandler(this.btnDecline_Click);
		    // 
		    // btnSave
		    // 
		    this.btnSave.AccessibleDescription = resources.GetString("btnSave.AccessibleDescription");
		    this.btnSave.AccessibleName = resources.GetString("btnSave.AccessibleName");
		    this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnSave.Anchor")));
		    this.btnSave.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSave.BackgroundImage")));
		    this.btnSave.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnSave.Dock")));
		    this.btnSave.Enabled = ((bool)(resources.GetObject("btnSave.Enabled")));
		    this.btnSave.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnSave.FlatStyle")));
		    this.btnSave.Font = ((System.Drawing.Font)(resources.GetObject("btnSave.Font")));
		    this.btnSave.Image = ((System.Drawing.Image)(resources.GetObject("btnSave.Image")));
		    this.btnSave.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnSave.ImageAlign")));
		    this.btnSave.ImageIndex = ((int)(resources.GetObject("btnSave.ImageIndex")));
		    this.btnSave.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnSave.ImeMode")));
		    this.btnSave.Location = ((System.Drawing.Point)(resources.GetObject("btnSave.Location")));
		    this.btnSave.Name = "btnSave";
		    this.btnSave.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnSave.RightToLeft")));
		    this.btnSave.Size = ((System.Drawing.Size)(resources.GetObject("btnSave.Size")));
		    this.btnSave.TabIndex = ((int)(resources.GetObject("btnSave.TabIndex")));
		    this.btnSave.Text = resources.GetString("btnSave.Text");
		    this.btnSave.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnSave.TextAlign")));
		    this.btnSave.Visible = ((bool)(resources.GetObject("btnSave.Visible")));
		    this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
		    // 
		    // btnExit
		    // 
		    this.btnExit.AccessibleDescription = resources.GetString("btnExit.AccessibleDescription");
		    this.btnExit.AccessibleName = resources.GetString("btnExit.AccessibleName");
		    this.btnExit.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnExit.Anchor")));
		    this.btnExit.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnExit.BackgroundImage")));
		    this.btnExit.DialogResult = System.Windows.Forms.DialogResult.OK;
		    this.btnExit.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnExit.Dock")));
		    this.btnExit.Enabled = ((bool)(resources.GetObject("btnExit.Enabled")));
		    this.btnExit.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnExit.FlatStyle")));
		    this.btnExit.Font = ((System.Drawing.Font)(resources.GetObject("btnExit.Font")));
		    this.btnExit.Image = ((System.Drawing.Image)(resources.GetObject("btnExit.Image")));
		    this.btnExit.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnExit.ImageAlign")));
		    this.btnExit.ImageIndex = ((int)(resources.GetObject("btnExit.ImageIndex")));
		    this.btnExit.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnExit.ImeMode")));
		    this.btnExit.Location = ((System.Drawing.Point)(resources.GetObject("btnExit.Location")));
		    this.btnExit.Name = "btnExit";
		    this.btnExit.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnExit.RightToLeft")));
		    this.btnExit.Size = ((System.Drawing.Size)(resources.GetObject("btnExit.Size")));
		    this.btnExit.TabIndex = ((int)(resources.GetObject("btnExit.TabIndex")));
		    this.btnExit.Text = resources.GetString("btnExit.Text");
		    this.btnExit.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnExit.TextAlign")));
		    this.btnExit.Visible = ((bool)(resources.GetObject("btnExit.Visible")));
		    this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
		    // 
		    // ChangesDialog
		    // 
		    this.AcceptButton = this.btnAccept;
		    this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
		    this.AccessibleName = resources.GetString("$this.AccessibleName");
		    this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
		    this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
		    this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
		    this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
		    this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
		    this.CancelButton = this.btnDecline;
		    this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
		    this.Controls.Add(this.btnExit);
		    this.Controls.Add(this.btnSave);
		    this.Controls.Add(this.btnDecline);
		    this.Controls.Add(this.btnAccept);
		    this.Controls.Add(this.axBrowser);
		    this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
		    this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
		    this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
		    this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
		    this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
		    this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
		    this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
		    this.Name = "ChangesDialog";
		    this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
		    this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
		    this.Text = resources.GetString("$this.Text");
		    this.Closing += new System.ComponentModel.CancelEventHandler(this.ChangesDialog_Closing);
		    ((System.ComponentModel.ISupportInitialize)(this.axBrowser)).EndInit();
		    this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Provides backwards compatibiliy for callers that expect a non-GUI thread
		/// call to just show this form.
		/// </summary>
		public new void Show()
		{
			// If we're being hit from a non-GUI thread, spoof
			// a GUI thread
			if ( base.InvokeRequired )
			{
				// Don't block, queue for processing in the next GUI cycle
				base.BeginInvoke( new DelegateShow( ShowInternal ) );
				// From another thread this returns before the form is shown; ShowInternal runs
				// later on the GUI thread.
				return;
			}
			else
				ShowInternal();
		}

		/// <summary>
		/// A true Show method that should only be called on a GUI
		/// thread context.
		/// </summary>
		private void ShowInternal()
		{
			// The help switch wins over errors, and errors win over the change list.
			if ( EventMgr.GlobalInstance.HasErrors && !Director.GlobalInstance.bSwitch_QuestionMark )
			{
				DisplayErrors();
			}
			else if ( Director.GlobalInstance.bSwitch_QuestionMark )
			{
				DisplaySwitchHelp();
			}
			else
			{
				// Populate the form with data
				DisplayChanges();
			}
			// Needed to REALLY show the form
			base.Show();
		}

		/// <summary>
		/// Defines the callback function for GUI thread processing.
		/// </summary>
		public delegate void DelegateShow();

		/// <summary>
		/// Handles the decline event.
		/// </summary>
		private void btnDecline_Click(object sender, System.EventArgs e)
		{
			// No firewall change is made on decline.
			EventMgr.GlobalInstance.ShowMsgBox( "ERR_DECLINE", WFCUEventType.WARNING, false );

			// Indicate to applications that do Show + Close sequences
			// that they can tell the decline came through the UI
			bUserButtonPressed = true;

			Close();
		}

		/// <summary>
		/// Handles the acceptance event.
		/// </summary>
		private void btnAccept_Click(object sender, System.EventArgs e)
		{
			// Bring up warning/confirmation
			FormConfirmDialog dlg = new FormConfirmDialog();
			// Nothing is applied unless the confirmation dialog returns OK.
			if ( dlg.ShowDialog( this ) == DialogResult.OK )
			{
				Director director = Director.GlobalInstance;
				// DCOM permissions are updated before the firewall changes are applied.
				if( director.bDCOMConfig )
					director.UpdateDCOMAnonPermissions();
				director.ApplyChangesToFW();

				// Indicate to applications that do Show + Close sequences
				// that they can tell the accept came through the UI
				bUserButtonPressed = true;

				Close();
			}
			else
			{
				// The dialog stays open and bUserButtonPressed stays false, so closing it later by
				// the title bar still shows the decline message.
				EventMgr.GlobalInstance.ShowMsgBox( "ERR_CONFIRMCANCELLED", WFCUEventType.WARNING, false );
				// Don't close the dialog box
			}
		}

		/// <summary>
		/// Handles the save event.
		/// </summary>
		private void btnSave_Click(object sender, System.EventArgs e)
		{
			SaveFileDialog saveFileDialog1 = new SaveFileDialog();

			saveFileDialog1.Filter="HTML (*.html)|*.html|ASCII Text (*.txt)|*.txt";
			// FilterIndex is 1-based and is passed on as the file type: 1 writes HTML, 2 writes
			// text.
			saveFileDialog1.FilterIndex=1;
			saveFileDialog1.Title = WFCUHelpers.GetStringFromResourceID( "SAVE_DIALOG_TITLE", "GeneralStrings" );
			saveFileDialog1.FileName = WFCUHelpers.GetStringFromResourceID( "DEFAULT_FILE_NAME", "GeneralStrings" );
			saveFileDialog1.OverwritePrompt=true;
			if(saveFileDialog1.ShowDialog()==DialogResult.OK)
				WriteChangesToFile(saveFileDialog1.FileName, saveFileDialog1.FilterIndex);
		}

		/// <summary>
		/// Saves the change file to disk.
		/// </summary>
		/// <param name="sPathAndFileName">Name of the S path and file.</param>
		/// <param name="nFileType">Type of the file.</param>
		private void WriteChangesToFile(string sPathAndFileName, int nFileType)
		{
			// Get the command line string
			String strCommandLine = Environment.CommandLine;

			// Create the writer at where the user wants
			StreamWriter writer = File.CreateText(sPathAndFileName);
			XmlDocument xmldoc = Director.GlobalInstance.ChangesFile;

			MemoryStream msHTML = new MemoryStream(1280);
			// Any other type writes nothing here, and the copy loop then finds an empty stream.
			switch (nFileType)
			{
				case 1:
					// Write a html header that enables an external content
					String headingHtml = WFCUHelpers.GetStringFromResourceID( "ACTIVE_CONTENT_INFORMATION", "GeneralStrings" );
					// Write the command line args (if there are any)
					String argsHtml = WFCUHelpers.GetStringFromResourceID( "COMMAND_LINE_HTML", "GeneralStrings", strCommandLine );

					// The header goes to the file first; the copy loop appends the formatted
					// changes after it.
					writer.Write( headingHtml + argsHtml );
					// The copy loop reads msHTML from its current position, so the formatter must
					// leave it at the start for any content to be written.
					WFCUHelpers.FormatWFCUasHTML( xmldoc, msHTML );
					break;
				case 2:
					// Write the command line args (if there are any)
					writer.Write ( WFCUHelpers.GetStringFromResourceID( "COMMAND_LINE", "GeneralStrings", strCommandLine ) );
					WFCUHelpers.FormatWFCUasText( xmldoc, msHTML );
					break;
			}

			//Write the HTML on to the file
			StreamReader reader = new StreamReader(msHTML);
			char[] charBuff  = new char [1024];
			while (reader.Peek() >= 0)
			{
				int read = reader.Read( charBuff,0,1024 );
				writer.Write(charBuff,0,read);
			}
			// Closing flushes the writer; text still buffered would otherwise be lost.
			writer.Close();
		}

		/// <summary>
		/// Gets the switch help HTML as a stream.
		/// </summary>
		/// <returns>A stream containing the help HTML.</returns>
		private Stream GetSwitchHelpHtmlAsStream()
		{
			// Assemble the right name and path
			// The .NET compiler embeds a weird file name/path combo for us
			// It's setup like so: namespace.directory,directory.help.htm

			// Get the executing assembly file name
			Assembly assembly = Assembly.GetExecutingAssembly();
			// The resource name is "SolviTo." + assembly name + ".SwitchHelp.htm", e.g. assembly
			// WFCU gives SolviTo.WFCU.SwitchHelp.htm. A name that does not match makes
			// GetManifestResourceStream return null.
			String strFileName = assembly.GetName( true ).Name;
            
			// Add the assembly's namespace onto the file name
			strFileName = "SolviTo." + strFileName;

			// Add the path
			strFileName = strFileName + ".SwitchHelp.htm";

			// Pull up our stream from the assembly
			return assembly.GetManifestResourceStream( strFileName );
		}

		/// <summary>
		/// Displays the switch help.
		/// </summary>
		private void DisplaySwitchHelp()
		{
			// Make the user opt in or out of all changes since
			// they can't see the proposed changes and confirm.
			ShowExitButton();

			// Show our HTML
			SetBrowserContent( GetSwitchHelpHtmlAsStream() );
		}

		/// <summary>
		/// Displays the errors.
		/// </summary>
		private void DisplayErrors()
		{
			// Make the user opt in or out of all changes since
			// they can't see the proposed changes and confirm.
			ShowExitButton();

			// Get the list of errors
			XmlDocument docErrors = WFCUHelpers.CreateMarkupFromErrors(
				"Errors", EventMgr.GlobalInstance.GetAllEventsOfTypeError );

			// Format the errors
			MemoryStream msHTML = new MemoryStream(20480);
			WFCUHelpers.FormatErrorsAsHTML( docErrors, msHTML );

			// Are we also showing the switches after this error?
			if ( Director.GlobalInstance.bSwitchCommandLine )
			{
				// Not going to show switch help below error,
				// display just the HTML error dialog's contents
				SetBrowserContent( msHTML );
			}
			else
			{
				// Glue the help stream directly after the error stream
				StreamReader srHelp = new StreamReader(
					GetSwitchHelpHtmlAsStream() );
				// Writes land at msHTML's position, so it is moved to the end first, or the help
				// would overwrite the error HTML. The writer is flushed, not closed, because
				// closing it would also close msHTML.
				StreamWriter swErrors = new StreamWriter( msHTML );

				// Move file pointer to the end so we can write the help
				msHTML.Seek( 0, SeekOrigin.End );

				// Read 1k blocks until the end of the help file
				char[] charBuff  = new char [1024];
				while (srHelp.Peek() >= 0)
				{
					// Read into the MemoryStream (at the end)
					int read = srHelp.Read( charBuff,0,1024 );
					swErrors.Write( charBuff,0,read );
				}
				// Get the data committed to the stream
				swErrors.Flush();

				// Move file pointer to beginning for the write below
				msHTML.Seek( 0, SeekOrigin.Begin );

				// Show the combined error and help stream
				SetBrowserContent( msHTML );
			}
		}

		/// <summary>
		/// Displays the changes.
		/// </summary>
		private void DisplayChanges()
		{
			// Make sure the user knows what they are doing
			Director dir = Director.GlobalInstance;
			// With no changes and questionable input, Accept and Decline are hidden and only Save
			// and Exit remain.
			if ( !dir.bChangesExist && dir.bQuestionableInput )
			{
				btnAccept.Hide();
				btnDecline.Hide();
				btnSave.Location = new System.Drawing.Point(697, 104);				
				btnSave.Show();
				btnExit.Show();
			}
			// The V switch replaces the change list with the verify info, whose Exit-only layout
			// also hides Save.
			if( !Director.GlobalInstance.bSwitch_V )
			{
				// Format the changes
				XmlDocument xmldoc = Director.GlobalInstance.ChangesFile;
				MemoryStream msHTML = new MemoryStream(1280);
				WFCUHelpers.FormatWFCUasHTML( xmldoc, msHTML );

				// Load the file:// URL
				this.SetBrowserContent( msHTML );

				// Cleanup
				msHTML.Close();
				// Closing here is fine because SetBrowserContent has already copied the stream
				// into the temp file.
				msHTML = null;
			}
			else
				this.DisplayVerifyInfo();
		}

		/// <summary>
		/// Displays the verify info.
		/// </summary>
		private void DisplayVerifyInfo()
		{
			ShowExitButton();
			// Render the list of app info
			SortedList authAppRemovedList = Director.GlobalInstance.AuthorizedAppsRemovedList;
			String sHtml = WFCUHelpers.GetStringFromResourceID( "VERIFY_NOAPPS", "GeneralStrings" );
			
			// SortedList keeps keys ordered, so apps are listed by name, each line like "svc.exe
			// at C:\Tools\svc.exe". With no entries, the VERIFY_NOAPPS string is shown as the page
			// itself.
			if ( authAppRemovedList.Count > 0 )
			{
				sHtml = WFCUHelpers.GetStringFromResourceID( "VERIFY_APPS", "GeneralStrings" );
				ArrayList alAppInfoStrs = new ArrayList();
				for( int i = 0; i < authAppRemovedList.Count; ++i )
				{
					// Print app name and path to the user
					String sAppName = authAppRemovedList.GetKey( i ).ToString();
					String sAppPath = authAppRemovedList.GetByIndex( i ).ToString();
					alAppInfoStrs.Add( String.Format( "{0} at {1}", sAppName, sAppPath ) );
				}

				XmlDocument xmldoc = WFCUHelpers.CreateMarkupFromStrings( sHtml,alAppInfoStrs);

				MemoryStream msHTML = new MemoryStream(500);
				WFCUHelpers.FormatErrorsAsHTML( xmldoc, msHTML );
				this.SetBrowserContent( msHTML );
			}
			else
				this.SetBrowserContent( sHtml );
		}

		/// <summary>
		/// Makes the Exit button visible, hides the rest.
		/// </summary>
		private void ShowExitButton()
		{
			btnAccept.Hide();
			btnDecline.Hide();
			btnSave.Hide();

			btnExit.Show();
		}

		/// <summary>
		/// Changes the web browser's URL.
		/// </summary>
		/// <param name="sURL">The URL to load.</param>
		private void LoadURL( String sURL )
		{
			// Set some unnecessary arguments
			Object o1 = 0;
			// Flags are 0, and the same empty string is passed for the target frame, post data and
			// headers.
			Object o2 = "";

			// Load the browser window with our URL
			this.axBrowser.Navigate( sURL, ref o1, ref o2, ref o2, ref o2 );
		}

		/// <summary>
		/// Writes string content to the web browser control.
		/// </summary>
		/// <param name="sContent">The string to show in the browser.</param>
		private void SetBrowserContent( String sContent )
		{
			// Create a temporary file and update the list of files for later deletion
			// This does pollute where we put temp files, but until we find a way
			// to stream HTML into the browser, this is the fastest solution
			String filePath = Path.GetTempFileName();

			// Add the open filename
			tempFileArray.Add( filePath );

			// Make file type .htm
			filePath = Path.ChangeExtension( filePath, ".htm" );

			// Add the renamed filename to be deleted when this closes
			tempFileArray.Add( filePath );

			// Create writer for the above
			StreamWriter html = File.CreateText( filePath );

			//Write either the error or the change list to the default Temp directory
			html.WriteLine( sContent );

			//Clean up
			html.Close();

			//Launch the updates list
			LoadURL( filePath );
		}

		/// <summary>
		/// Handles the dialog's close command by setting a flag
		/// that indicates whether the user chose a button or the
		/// 'X' close bar button.
		/// </summary>
		private void ChangesDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// With Exit visible (errors, help, verify) there is no choice to decline, so no
			// message is shown. Otherwise, leaving without a button counts as a decline.
			if ( !bUserButtonPressed && !btnExit.Visible )
				// Show the decline message box if user didn't make a choice
				EventMgr.GlobalInstance.ShowMsgBox( "ERR_DECLINE", WFCUEventType.WARNING, false );
		}

		/// <summary>
		/// Handles link navigation.
		/// </summary>
		private void linkLabel1_LinkClicked(object sender,
			 System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Read the URL out of the resource
			String sURL = WFCUHelpers.GetStringFromResourceID( "FIREWALL_INFO_LINK",
				"GeneralStrings" );

			// Browse to it
			System.Diagnostics.Process.Start("IExplore.exe", sURL);

		}

		/// <summary>
		/// Handles the dialog's exit button event.
		/// </summary>
		private void btnExit_Click(object sender, System.EventArgs e)
		{
			// Indicate to applications that do Show + Close sequences
			// that they can tell the exit was from the UI
			bUserButtonPressed = true;

			this.Close();
		}

		/// <summary>
		/// Writes stream content to the web browser control.
		/// </summary>
		/// <param name="stream">The stream to copy to the browser.</param>
		private void SetBrowserContent(Stream stream)
		{
			// Create a temporary file and update list of files we open
			String filePath = Path.GetTempFileName();

			// Add the open filename
			tempFileArray.Add( filePath );

			// Make file type .htm
			filePath = Path.ChangeExtension( filePath, ".htm" );

			// Add .htm filename to be deleted when this closes
			tempFileArray.Add( filePath );

			// Reads from the stream's current position, so callers must rewind first. A null
			// stream, as returned for a missing resource, throws here. The reader is not closed,
			// so the stream stays with the caller.
			StreamReader MemReader = new StreamReader(stream);

			// Create the writer at temporary place
			StreamWriter MemWriter = File.CreateText( filePath );

			// 1k buffer
			char[] charBuff  = new char [1024];

			// Write the html into temporary file
			while (MemReader.Peek() >= 0)
			{
				// Read into the block
				int read = MemReader.Read( charBuff, 0, 1024 );

				// Write this block
				MemWriter.Write( charBuff, 0, read );
			}

			//Clean up
			MemWriter.Close();

			//Launch the updates list
			LoadURL( filePath );
		}
    }
}
