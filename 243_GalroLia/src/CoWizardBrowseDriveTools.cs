/*
 * Exposes a wizard browser to COM clients. Each public entry point builds a DeviceAccessDT for the
 * requested schema instance and wraps it in a BrowserForm. It then sets read-only mode and, for
 * list calls, the client install level, and either shows the wizard list, launches a named wizard
 * modally, or encodes the list into a string. The methods without an HWND parameter take the owner
 * window from ForegroundWindow.Instance and forward to their HWND twins, which do the work.
 * Results come back through out parameters, while the int return is a status code: 0 for success
 * or a user cancel, and a negative value that names the failed step. The class has no fields, and
 * each call creates its own device access and disposes it in a finally block.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using ZenmeTro;
using ZalmeNex;
using PelreVo;
using System.Windows.Forms;

namespace GalroLia
{
	using My.Resources;

	/// <summary>
	/// With ClassInterfaceType.None, no class interface is generated, so COM clients reach these
	/// methods only through IWizardBrowseDriveTools. The fixed Guid and ProgId let clients create
	/// the object by identifier or by name.
	/// </summary>
	[Guid("60BA0D4C-B8AF-11d3-9495-0060B0F8E92E")]
    [ComVisible(true)]
	[ClassInterfaceAttribute(ClassInterfaceType.None)]
	[ProgId("GalroLia.IWizardBrowseDriveTools")]
	public class CoWizardBrowseDriveTools : IWizardBrowseDriveTools
	{
        #region CONSTRUCT
		/// <summary>
		/// The constructor does no setup beyond tracing, so an instance is ready for any entry
		/// point in any order.
		/// </summary>
		public CoWizardBrowseDriveTools()
		{
			Trace.WriteLine( "Entered CoWizardBrowseDriveTools()" );
            // The culture lookup is guarded so that a failure while reading it during COM
            // activation only logs a warning and never stops the object from being created.
            try
            {
                Trace.WriteLine(@"culture = " + System.Threading.Thread.CurrentThread.CurrentCulture.LCID);
            }
            catch (Exception)
            {
                Trace.WriteLine("\tWarning - unable to access System.Threading.Thread.CurrentThread.CurrentCulture.LCID"); 
            }
		}
        #endregion CONSTRUCT



        #region DRIVETOOLS_MEMBERS
        /// <summary>
        /// Forwards to ListWizardsHWND, using the current foreground window as the owner for the
        /// browser and any error boxes, so the return codes and out values are the same.
        /// </summary>
        public int ListWizards( int nSchemaInstanceNumber,
								int nClientInstallLevel,
								bool bDeviceIsReadOnly,
								bool bLaunchIfSelected,
								out string strSelectedAssembly,
								out string strSelectedClass,
								out string strSelectedDescription,
								out int nWizardReturn )
		{
            // The handle is narrowed to an int because the HWND variants take the window as an int
            // for COM callers.
            return ListWizardsHWND( ForegroundWindow.Instance.Handle.ToInt32(),
                            nSchemaInstanceNumber,
                            nClientInstallLevel,
                            bDeviceIsReadOnly,
                            bLaunchIfSelected,
                            out strSelectedAssembly,
                            out strSelectedClass,
                            out strSelectedDescription,
                            out nWizardReturn  );
		}
		/// <summary>
		/// Shows the wizard list and returns the chosen wizard. It returns -1 if the device access
		/// cannot be built, -2 if the browser form cannot be built, -3 if the browser's list call
		/// returns a negative value, -4 for any other exception, and 0 otherwise. A 0 result with
		/// empty strings means the user did not confirm with OK.
		/// </summary>
		public int ListWizardsHWND( int hwnd,
									int nSchemaInstanceNumber,
									int nClientInstallLevel,
									bool bDeviceIsReadOnly,
									bool bLaunchIfSelected,
									out string strSelectedAssembly,
									out string strSelectedClass,
									out string strSelectedDescription,
									out int nWizardReturn )
		{
			// The trace line records the owner handle and the four input values in the order they
			// appear in the signature.
			string strLog = @"entered ListWizardsHWND( , hwnd = " + hwnd;
			strLog += ", int nSchemaInstanceNumber,int nClientInstallLevel,bool bDeviceIsReadOnly,bool bLaunchIfSelected,out string strSelectedAssembly,out string strSelectedClass,out string strSelectedDescription,out int nWizardReturn): ";
			strLog += nSchemaInstanceNumber.ToString() + ", " + nClientInstallLevel.ToString() + ", " + bDeviceIsReadOnly.ToString() + ", " + bLaunchIfSelected.ToString();
			Trace.WriteLine( strLog );

			//Note: Drivetools uses only CLIENT SIDE lists of wizards. That means all wizards are listed regardless of param SIDE.
            strSelectedAssembly = "";
			// Together with the line above, every out value is preset to empty or zero before any
			// step runs, so each early return leaves defined values for the COM caller.
			strSelectedClass = "";
			strSelectedDescription = "";
			nWizardReturn = 0;

			// Both locals start as null so that the finally block can tell whether the device
			// access was ever created before disposing it.
			DeviceAccessDT m_DeviceAccessDT = null;
			BrowserForm m_BrowserForm = null;
			try
			{
				// Building the device access is wrapped separately so that its failure maps to its
				// own code, -1, and a message naming the schema instance number, rather than to
				// the generic -4.
				try
				{
					m_DeviceAccessDT = new DeviceAccessDT( nSchemaInstanceNumber, eClientApp.DriveTools );
					Console.WriteLine( "after m_DeviceAccessDT = new DeviceAccessDT( nSchemaInstanceNumber , eClientApp.DriveTools );" );
				}
				catch ( System.Exception dtSchemaCreateException )
				{
                    // The caller's window is passed through WindowWrapper as the owner, so the
                    // message box stays above the host that made the call.
                    MessageBox.Show(new WindowWrapper(hwnd), String.Format(GalroLiaResource.exception_DT_schema_create, nSchemaInstanceNumber, dtSchemaCreateException.Message));
					return -1;
				}
				try
				{
					// The device access is copied into a DeviceAccess variable because a ref
					// argument must be a variable of the exact parameter type. m_DeviceAccessDT
					// still refers to the object built above, and that is the one disposed in
					// finally.
					ZenmeTro.DeviceAccess da = m_DeviceAccessDT;
					m_BrowserForm = new BrowserForm( ref  da );
					Trace.WriteLine( "after m_BrowserForm = new BrowserForm( ref da );" );
					Trace.WriteLine( "m_BrowserForm = " + m_BrowserForm.ToString() );
				}
				catch ( System.Exception createFormException )
				{
                    MessageBox.Show(new WindowWrapper(hwnd), String.Format(GalroLiaResource.exception_create_BF, createFormException.Message));
					return -2;
				}
				// Read-only mode and client install level are set on the form before the list is
				// shown, so the browser can use them when it fills and filters its list.
				m_BrowserForm.SetDeviceAsReadOnly( bDeviceIsReadOnly );
				m_BrowserForm.SetClientLevel( nClientInstallLevel );
				Trace.WriteLine( "after m_BrowserForm.SetClientLevel( nClientInstallLevel );" );
				// The client app is passed to the browser as its int value. Any negative result
				// from the browser is reduced to -3; for example, a browser result of -1 gives -3.
				if ( m_BrowserForm.ListWizardsHWND( hwnd, ( int )eClientApp.DriveTools, bLaunchIfSelected, out nWizardReturn ) < 0 )
					return -3;

				// A cancel stops here with a 0 return. If the dialog result is Cancel (2) rather
				// than OK (1), the method returns 0, the strings stay empty and nWizardReturn
				// holds 2, so callers must check nWizardReturn and not just the return code.
				if ( nWizardReturn != ( int )DialogResult.OK ) return 0;

				// SelectedWizard is read only after an OK result, so these three values always
				// come from the entry the user confirmed.
				strSelectedAssembly = m_BrowserForm.SelectedWizard.Assembly;
				strSelectedClass = m_BrowserForm.SelectedWizard.Class;
				strSelectedDescription = m_BrowserForm.SelectedWizard.Description;
			}
			catch ( System.Exception e )
			{
                // Any exception not caught by the inner blocks, including from the read-only and
                // client-level setters, is shown here and mapped to -4.
                MessageBox.Show(new WindowWrapper(hwnd), String.Format(GalroLiaResource.exception_in_generic, "ListWizards()", e.Message));
				return -4;
			}
			finally
			{
				// This runs on every exit, including the early returns inside try, so the device
				// access built by this call is disposed whether the call succeeds, fails or is
				// cancelled.
				if ( m_DeviceAccessDT != null )
					m_DeviceAccessDT.Dispose();
			}
			// Reached only after an OK selection, with the three out strings filled.
			return 0;

		}

		/// <summary>
		/// Forwards to LaunchWizardHWND with the foreground window as the owner, so its return
		/// codes are the same.
		/// </summary>
		public int LaunchWizard( int nSchemaInstanceNumber, string strAssembly, string strClass, bool bDeviceIsReadOnly, out int nWizardReturn )
		{
            return this.LaunchWizardHWND( ForegroundWindow.Instance.Handle.ToInt32(),
                                            nSchemaInstanceNumber,
                                            strAssembly,
                                            strClass,
                                            bDeviceIsReadOnly,
                                            out nWizardReturn );
		}
        /// <summary>
        /// Launches one wizard, named by assembly and class, as a modal form, and returns its
        /// dialog result through nWizardReturn. Return codes: -1 device access creation threw; -6
        /// to -9 a null device access, cast or form; -2 an exception while building the form; -10
        /// the read-only setter threw; -3 the launch returned a positive value; -4 the launch
        /// threw; -5 any other exception; 0 success.
        /// </summary>
        public int LaunchWizardHWND( int hwnd,
                                    int nSchemaInstanceNumber,
                                    string strAssembly,
                                    string strClass,
                                    bool bDeviceIsReadOnly,
                                    out int nWizardReturn )
        {
            // The log records assembly and class names as passed, so a launch that fails to find
            // the wizard can be matched against what the caller asked for.
            string strLog = @"LaunchWizardHWND(";
            strLog += @"int nSchemaInstanceNumber= " + nSchemaInstanceNumber.ToString();
            strLog += @",string strAssembly = " + strAssembly;
            strLog += @",string strClass = " + strClass;
            strLog += @",bool bDeviceIsReadOnly = " + bDeviceIsReadOnly.ToString();
            strLog += @", hwnd = " + hwnd;
            strLog += @",out int nWizardReturn): ";
            Trace.WriteLine( strLog );


            // Preset so the out value is zero on every failure path that returns before the launch
            // call fills it.
            nWizardReturn = 0;

            DeviceAccessDT m_DeviceAccessDT = null;
            BrowserForm m_BrowserForm = null;
            try
            {

                // A failure to build the device access is reported with the schema instance number
                // and returns -1 before any form exists.
                try
                {
                    m_DeviceAccessDT = new DeviceAccessDT( nSchemaInstanceNumber, eClientApp.DriveTools );
                }
                catch ( System.Exception dtSchemaCreateException )
                {
                    MessageBox.Show(new WindowWrapper(hwnd), String.Format(GalroLiaResource.exception_DT_schema_create, nSchemaInstanceNumber, dtSchemaCreateException.Message));
                    return -1;
                }



                try
                {
                    // A null device access is reported as its own code, -6, with an error icon and
                    // the shared launch-error caption, and the launch is abandoned.
                    if ( m_DeviceAccessDT == null )
                    {
                        string strReason = GalroLiaResource.fail_make_DA + Environment.NewLine;
                        strReason += Environment.NewLine + GalroLiaResource.aborting_wizard;
                        MessageBox.Show( new WindowWrapper( hwnd ), strReason, GalroLiaResource.launch_wizard_error, MessageBoxButtons.OK, MessageBoxIcon.Error );
                        return -6;
                    }

                    // The device access is converted to the DeviceAccess type that BrowserForm's
                    // ref parameter requires. A null result is reported as -7.
                    ZenmeTro.DeviceAccess da = ( ZenmeTro.DeviceAccess )m_DeviceAccessDT;
                    if ( da == null )
                    {
                        string strReason = GalroLiaResource.fail_cast_DT_DA + Environment.NewLine;
                        strReason += Environment.NewLine + GalroLiaResource.aborting_wizard;
                        MessageBox.Show( new WindowWrapper( hwnd ), strReason, GalroLiaResource.launch_wizard_error, MessageBoxButtons.OK, MessageBoxIcon.Error );
                        return -7;
                    }

                    if ( m_DeviceAccessDT == null )
                    {
                        string strReason = GalroLiaResource.fail_cast_object + Environment.NewLine;
                        strReason += Environment.NewLine + GalroLiaResource.aborting_wizard;
                        MessageBox.Show( new WindowWrapper( hwnd ), strReason, GalroLiaResource.launch_wizard_error, MessageBoxButtons.OK, MessageBoxIcon.Error );
                        return -8;
                    }


                    // A null form is reported as -9. An exception from the constructor is not a
                    // null result: it goes to the catch below and returns -2.
                    m_BrowserForm = new BrowserForm( ref  da );
                    if ( m_BrowserForm == null )
                    {
                        string strReason = GalroLiaResource.fail_create_browser + Environment.NewLine;
                        strReason += Environment.NewLine + GalroLiaResource.aborting_wizard;
                        MessageBox.Show( new WindowWrapper( hwnd ), strReason, GalroLiaResource.launch_wizard_error, MessageBoxButtons.OK, MessageBoxIcon.Error );
                        return -9;
                    }
                }
                catch ( System.Exception createFormException )
                {
                    // The format string is the form-creation message with the abort notice
                    // appended after a blank line, and {0} receives the exception message.
                    MessageBox.Show( new WindowWrapper( hwnd ), String.Format( GalroLiaResource.exception_create_BF + Environment.NewLine + Environment.NewLine + GalroLiaResource.aborting_wizard, createFormException.Message ), GalroLiaResource.launch_wizard_error, MessageBoxButtons.OK, MessageBoxIcon.Error );
                    return -2;
                }

                // Setting read-only mode has its own try block so that a failure here is told
                // apart from form creation and returns -10.
                try
                {
                    m_BrowserForm.SetDeviceAsReadOnly( bDeviceIsReadOnly );
                }
                catch ( System.Exception createFormException )
                {
                    // This message receives the requested read-only flag and the full exception
                    // text, including the stack trace, rather than just the message.
                    MessageBox.Show( new WindowWrapper( hwnd ), String.Format( GalroLiaResource.fail_pass_read_only + Environment.NewLine + Environment.NewLine + GalroLiaResource.aborting_wizard, bDeviceIsReadOnly, createFormException.ToString() ), GalroLiaResource.launch_wizard_error, MessageBoxButtons.OK, MessageBoxIcon.Error );
                    return -10;
                }

                // LaunchModalFormHWND fills nWizardReturn with the wizard's result. A positive
                // return maps to -3, and an exception maps to -4 with a message naming the
                // assembly and class.
                try
                {
                    Trace.WriteLine( @"--> Calling LaunchModalFormHWND()" );
                    if ( 0 < m_BrowserForm.LaunchModalFormHWND( hwnd, strAssembly, strClass, out nWizardReturn ) )
                        return -3;
                    Trace.WriteLine( @"<-- Returned From LaunchModalFormHWND()" );
                }
                catch ( System.Exception exLMFHWND )
                {
                    MessageBox.Show( new WindowWrapper( hwnd ), String.Format( GalroLiaResource.exception_LaunchModalForm + Environment.NewLine + Environment.NewLine + GalroLiaResource.aborting_wizard, strAssembly, strClass, exLMFHWND.Message ), GalroLiaResource.launch_wizard_error, MessageBoxButtons.OK, MessageBoxIcon.Error );
                    return -4;
                }

            }
            catch ( System.Exception e )
            {
                // Catches whatever the inner blocks let through and returns -5, a code used only
                // by the launch methods.
                MessageBox.Show( new WindowWrapper( hwnd ), String.Format( GalroLiaResource.exception_in_generic, "ListWizards()", e.Message ) );
                return -5;
            }
            finally
            {
                // Disposes this call's device access on every path, including the early returns
                // from the inner blocks above.
                if ( m_DeviceAccessDT != null )
                    m_DeviceAccessDT.Dispose();
            }

            Trace.WriteLine( @"Finished LaunchWizardsHWND(..)" );
            // A 0 return means only that the launch ran. Whether the user finished the wizard is
            // reported in nWizardReturn.
            return 0;
        }
		/// <summary>
		/// Builds no visible list. Instead it asks the browser to encode the wizard list into one
		/// string for the caller. It returns -1 or -2 for construction failures, -3 if encoding
		/// returns a negative value, -4 for other exceptions, and 0 with the encoded string
		/// otherwise.
		/// </summary>
		public int GetListOfWizards( int nSchemaInstanceNumber,
									int nClientInstallLevel,
									bool bDeviceIsReadOnly,
									out string strEncodedListOfWizards )
		{
			Trace.WriteLine( @"Entered GetListOfWizards(int nSchemaInstanceNumber,int nClientInstallLevel,bool bDeviceIsReadOnly,out string strEncodedListOfWizards )" );
			Trace.WriteLine( "\t nSchemaInstanceNumber= " + nSchemaInstanceNumber.ToString() + ",ClientInstallLevel = " + nClientInstallLevel.ToString() + ",bDeviceIsReadOnly = " + bDeviceIsReadOnly.ToString() );

			//Note: Drivetools uses only CLIENT SIDE lists of wizards. That means all wizards are listed regardless of param SIDE.
            strEncodedListOfWizards = "";

			// As in the other entry points, both locals start as null so that finally disposes
			// only a device access that was actually built.
			DeviceAccessDT m_DeviceAccessDT = null;
			BrowserForm m_BrowserForm = null;
			try
			{
				try
				{
					// The device access is built for DriveTools, the same host used by
					// ListWizardsHWND.
					m_DeviceAccessDT = new DeviceAccessDT( nSchemaInstanceNumber, eClientApp.DriveTools );
					Trace.WriteLine( "1 afterm_DeviceAccessDT = new DeviceAccessDT( nSchemaInstanceNumber , eClientApp.DriveTools );" );
				}
				catch ( System.Exception dtSchemaCreateException )
				{
                    // This path has no owner handle, so its message boxes are shown without an
                    // owner window, unlike the HWND methods.
                    MessageBox.Show(String.Format(GalroLiaResource.exception_DT_schema_create, nSchemaInstanceNumber, dtSchemaCreateException.Message));
					return -1;
				}
				try
				{
					ZenmeTro.DeviceAccess da = m_DeviceAccessDT;
					m_BrowserForm = new BrowserForm( ref  da );
					Trace.WriteLine( "2 m_BrowserForm = new BrowserForm( ref da );" );
				}
				catch ( System.Exception createFormException )
				{
                    MessageBox.Show(String.Format(GalroLiaResource.exception_create_BF, createFormException.Message));
					return -2;
				}
				// The same read-only and client-level settings as the list path are applied before
				// encoding, so the encoded string is built after both are set.
				m_BrowserForm.SetDeviceAsReadOnly( bDeviceIsReadOnly );
				m_BrowserForm.SetClientLevel( nClientInstallLevel );
				Trace.WriteLine( "3 m_BrowserForm.SetClientLevel( nClientInstallLevel );" );

				// A negative encoding result maps to -3. On that path the out string holds
				// whatever the browser wrote to it.
				if ( m_BrowserForm.EncodeListOfWizardsToString( ( int )eClientApp.DriveTools, out strEncodedListOfWizards ) < 0 )
					return -3;

			}
			catch ( System.Exception e )
			{
                // Any other exception is reported under this method's name and returns -4.
                MessageBox.Show(String.Format(GalroLiaResource.exception_in_generic, "GetListOfWizards()", e.Message));
				return -4;
			}
			finally
			{
				// The device access is disposed on every exit, as in the list and launch paths.
				if ( m_DeviceAccessDT != null )
					m_DeviceAccessDT.Dispose();
			}

			// Reached only when encoding succeeded, with the encoded list in the out string.
			Trace.WriteLine( @"Finished GetListOfWizards(..)" );
			return 0;
		}
        /// <summary>
        /// Loads the wizard assemblies through BrowserForm's static loader without building any
        /// device access or form. There is no try block here, so an exception from the loader
        /// propagates to the COM caller, and the method returns 0 only if no exception is thrown.
        /// </summary>
        public int LoadWizardDLLs()
        {
            Trace.WriteLine(@"Entered CoWizardBrowseDriveTools::LoadWizardDLLs()");
            // The call is static, so it needs no instance of BrowserForm and no schema instance.
            BrowserForm.LoadWizardDlls();
            Trace.WriteLine(@"Finsihed CoWizardBrowseDriveTools::LoadWizardDLLs()");
            return 0;
        }
        #endregion DRIVETOOLS_MEMBERS


        #region CS_MEMBERS
        /// <summary>
        /// Lgx variant. Same flow as ListWizards, but under the Logix host (e_RSLogix5000).
        /// </summary>
        public int LgxListWizards( int nSchemaInstanceNumber,
			int nClientInstallLevel,
								bool bDeviceIsReadOnly,
								bool bLaunchIfSelected,
								out string strSelectedAssembly,
								out string strSelectedClass,
								out string strSelectedDescription,
								out int nWizardReturn )
        {
            // Forwards to LgxListWizardsHWND with the foreground window as the owner.
            return this.LgxListWizardsHWND( ForegroundWindow.Instance.Handle.ToInt32(),
                                            nSchemaInstanceNumber,
                                            nClientInstallLevel,
                                            bDeviceIsReadOnly,
                                            bLaunchIfSelected,
                                            out strSelectedAssembly,
                                            out strSelectedClass,
                                            out strSelectedDescription,
                                            out nWizardReturn );
        }
        /// <summary>
        /// Return codes match ListWizardsHWND: -1 and -2 for construction failures, -3 for a
        /// negative browser result, -4 for other exceptions, and 0 for success or a user cancel.
        /// </summary>
        public int LgxListWizardsHWND( int hwnd,
                                int nSchemaInstanceNumber,
			int nClientInstallLevel,
								bool bDeviceIsReadOnly,
								bool bLaunchIfSelected,
								out string strSelectedAssembly,
								out string strSelectedClass,
								out string strSelectedDescription,
								out int nWizardReturn )
        {
            string strLog = @"Entered LgxListWizardsHWND(  , hwnd = " + hwnd;
            strLog += @", int nSchemaInstanceNumber,int nClientInstallLevel,bool bDeviceIsReadOnly,bool bLaunchIfSelected,out string strSelectedAssembly,out string strSelectedClass,out string strSelectedDescription,out int nWizardReturn);";
            Trace.WriteLine( strLog );
            // Input values are logged on a second trace line, each with its name, after the
            // signature line.
            Trace.WriteLine( "nSchemaInstanceNumber = " + nSchemaInstanceNumber.ToString() + ",nClientInstallLevel =" + nClientInstallLevel.ToString() + ",bDeviceIsReadOnly =" + bDeviceIsReadOnly.ToString() + ",bLaunchIfSelected =" + bLaunchIfSelected.ToString() );
            //Note: Drivetools uses only CLIENT SIDE lists of wizards. That means all wizards are listed regardless of param SIDE.

            strSelectedAssembly = "";
            // Together with the line above, every out value is preset before any step, so each
            // early return leaves defined values.
            strSelectedClass = "";
            strSelectedDescription = "";
            nWizardReturn = 0;

            DeviceAccessDT m_DeviceAccessDT = null;
            BrowserForm m_BrowserForm = null;
            try
            {
                try
                {
                    // The Lgx paths always create the device access with eClientApp.e_RSLogix5000.
                    m_DeviceAccessDT = new DeviceAccessDT( nSchemaInstanceNumber, eClientApp.e_RSLogix5000 );
                }
                catch ( System.Exception dtSchemaCreateException )
                {
                    // A device access failure returns -1 and its message is owned by the caller's
                    // window.
                    MessageBox.Show( new WindowWrapper( hwnd ), String.Format( GalroLiaResource.exception_DT_schema_create, nSchemaInstanceNumber, dtSchemaCreateException.Message ) );
                    return -1;
                }

                try
                {
                    ZenmeTro.DeviceAccess da = m_DeviceAccessDT;
                    m_BrowserForm = new BrowserForm( ref  da );
                }
                catch ( System.Exception createFormException )
                {
                    MessageBox.Show( new WindowWrapper( hwnd ), String.Format( GalroLiaResource.exception_create_BF, createFormException.Message ) );
                    return -2;
                }
                // Read-only mode and client level are set before the list is shown, in the same
                // order as the DriveTools path.
                m_BrowserForm.SetDeviceAsReadOnly( bDeviceIsReadOnly );
                m_BrowserForm.SetClientLevel( nClientInstallLevel );

                // Although the device access was built for the Logix host, the browser's list call
                // is passed the DriveTools client value, as in ListWizardsHWND.
                if ( m_BrowserForm.ListWizardsHWND( hwnd, ( int )eClientApp.DriveTools, bLaunchIfSelected, out nWizardReturn ) < 0 )
                    return -3;

                // A cancel returns 0 with empty strings, and nWizardReturn keeps the dialog result
                // for the caller to inspect.
                if ( nWizardReturn != ( int )DialogResult.OK ) return 0;

                strSelectedAssembly = m_BrowserForm.SelectedWizard.Assembly;
                strSelectedClass = m_BrowserForm.SelectedWizard.Class;
                strSelectedDescription = m_BrowserForm.SelectedWizard.Description;

            }
            catch ( System.Exception e )
            {
                // This catch shows its message with no owner window, unlike the earlier messages
                // in this method.
                MessageBox.Show( String.Format( GalroLiaResource.exception_in_generic, "ListWizards()", e.Message ) );
                return -4;
            }
            finally
            {
                // Disposes the device access on every exit, including the cancel return above.
                if ( m_DeviceAccessDT != null )
                    m_DeviceAccessDT.Dispose();
            }

            Trace.WriteLine( @"Finished LgxListWizardsHWND(..)" );
            // Reached only after an OK selection, with the out strings filled from the selected
            // wizard.
            return 0;

        }

        /// <summary>
        /// Forwards to LgxLaunchWizardHWND with the foreground window as the owner.
        /// </summary>
        public int LgxLaunchWizard( int nSchemaInstanceNumber, string strAssembly, string strClass, bool bDeviceIsReadOnly, out int nWizardReturn )
        {
            return this.LgxLaunchWizardHWND( ForegroundWindow.Instance.Handle.ToInt32(),
                                            nSchemaInstanceNumber,
                                            strAssembly,
                                            strClass,
                                            bDeviceIsReadOnly,
                                            out nWizardReturn );
        }
        /// <summary>
        /// Lgx launch. Same return codes as LaunchWizardHWND, under the Logix host.
        /// </summary>
        public int LgxLaunchWizardHWND( int hwnd,
                                    int nSchemaInstanceNumber,
                                    string strAssembly,
                                    string strClass,
                                    bool bDeviceIsReadOnly,
                                    out int nWizardReturn )
        {
            // The log names the owner handle first, then the schema instance and the wizard's
            // assembly and class.
            string strLog = @"Entered LgxLaunchWizardHWND( , hwnd = " + hwnd;
            strLog += @", int nSchemaInstanceNumber= " + nSchemaInstanceNumber.ToString();
            strLog += @",string strAssembly = " + strAssembly;
            strLog += @",string strClass = " + strClass;
            strLog += @",bool bDeviceIsReadOnly = " + bDeviceIsReadOnly.ToString();
            strLog += @",out int nWizardReturn): ";
            Trace.WriteLine( strLog );

            nWizardReturn = 0;

            DeviceAccessDT m_DeviceAccessDT = null;
            BrowserForm m_BrowserForm = null;
            try
            {



                try
                {
                    // This launch path builds the device access for the Logix host.
                    m_DeviceAccessDT = new DeviceAccessDT( nSchemaInstanceNumber, eClientApp.e_RSLogix5000 );
                }
                catch ( System.Exception dtSchemaCreateException )
                {
                    MessageBox.Show( new WindowWrapper( hwnd ), String.Format( GalroLiaResource.exception_DT_schema_create, nSchemaInstanceNumber, dtSchemaCreateException.Message ) );
                    return -1;
                }



                try
                {
                    // A null device access returns -6 with an error-icon message, as in the
                    // DriveTools launch path.
                    if ( m_DeviceAccessDT == null )
                    {
                        string strReason = GalroLiaResource.fail_make_DA + Environment.NewLine;
                        strReason += Environment.NewLine + GalroLiaResource.aborting_wizard;
                        MessageBox.Show( new WindowWrapper( hwnd ), strReason, GalroLiaResource.launch_wizard_error, MessageBoxButtons.OK, MessageBoxIcon.Error );
                        return -6;
                    }

                    // The cast result is tested for null and reported as -7 before the form is
                    // built.
                    ZenmeTro.DeviceAccess da = ( ZenmeTro.DeviceAccess )m_DeviceAccessDT;
                    if ( da == null )
                    {
                        string strReason = GalroLiaResource.fail_cast_DT_DA + Environment.NewLine;
                        strReason += Environment.NewLine + GalroLiaResource.aborting_wizard;
                        MessageBox.Show( new WindowWrapper( hwnd ), strReason, GalroLiaResource.launch_wizard_error, MessageBoxButtons.OK, MessageBoxIcon.Error );
                        return -7;
                    }

                    if ( m_DeviceAccessDT == null )
                    {
                        string strReason = GalroLiaResource.fail_cast_object + Environment.NewLine;
                        strReason += Environment.NewLine + GalroLiaResource.aborting_wizard;
                        MessageBox.Show( new WindowWrapper( hwnd ), strReason, GalroLiaResource.launch_wizard_error, MessageBoxButtons.OK, MessageBoxIcon.Error );
                        return -8;
                    }


                    // A null form returns -9, and a constructor exception is caught below as -2.
                    m_BrowserForm = new BrowserForm( ref  da );
                    if ( m_BrowserForm == null )
                    {
                        string strReason = GalroLiaResource.fail_create_browser + Environment.NewLine;
                        strReason += Environment.NewLine + GalroLiaResource.aborting_wizard;
                        MessageBox.Show( new WindowWrapper( hwnd ), strReason, GalroLiaResource.launch_wizard_error, MessageBoxButtons.OK, MessageBoxIcon.Error );
                        return -9;
                    }
                }
                catch ( System.Exception createFormException )
                {
                    MessageBox.Show( new WindowWrapper( hwnd ), String.Format( GalroLiaResource.exception_create_BF + Environment.NewLine + Environment.NewLine + GalroLiaResource.aborting_wizard, createFormException.Message ), GalroLiaResource.launch_wizard_error, MessageBoxButtons.OK, MessageBoxIcon.Error );
                    return -2;
                }

                try
                {
                    // The read-only setter is isolated so that its failure returns -10 with the
                    // full exception text.
                    m_BrowserForm.SetDeviceAsReadOnly( bDeviceIsReadOnly );
                }
                catch ( System.Exception createFormException )
                {
                    MessageBox.Show( new WindowWrapper( hwnd ), String.Format( GalroLiaResource.fail_pass_read_only + Environment.NewLine + Environment.NewLine + GalroLiaResource.aborting_wizard, bDeviceIsReadOnly, createFormException.ToString() ), GalroLiaResource.launch_wizard_error, MessageBoxButtons.OK, MessageBoxIcon.Error );
                    return -10;
                }

                try
                {
                    Trace.WriteLine( @"--> Calling LaunchModalFormHWND()" );
                    // Flushing writes the entry line out to the trace listeners before the modal
                    // wizard takes control, so the log records that the launch began even if the
                    // wizard never returns normally.
                    Trace.Flush();
                    // A positive launch result returns -3 before the second trace line and flush,
                    // so only the entry line is logged on that path.
                    if ( 0 < m_BrowserForm.LaunchModalFormHWND( hwnd, strAssembly, strClass, out nWizardReturn ) )
                        return -3;
                    Trace.WriteLine( @"<-- Returned From LaunchModalFormHWND()" );
                    // The second flush records the return from the modal form as soon as it
                    // happens.
                    Trace.Flush();
                }
                catch ( System.Exception exLMFHWND )
                {
                    MessageBox.Show( new WindowWrapper( hwnd ), String.Format( GalroLiaResource.exception_LaunchModalForm + Environment.NewLine + Environment.NewLine + GalroLiaResource.aborting_wizard, strAssembly, strClass, exLMFHWND.Message ), GalroLiaResource.launch_wizard_error, MessageBoxButtons.OK, MessageBoxIcon.Error );
                    return -4;
                }

            }
            catch ( System.Exception e )
            {
                // Exceptions not handled by the inner blocks return -5, matching the DriveTools
                // launch path.
                MessageBox.Show( new WindowWrapper( hwnd ), String.Format( GalroLiaResource.exception_in_generic, "ListWizards()", e.Message ) );
                return -5;
            }
            finally
            {
                // The device access is disposed on every path out of the method.
                if ( m_DeviceAccessDT != null )
                    m_DeviceAccessDT.Dispose();
            }

            Trace.WriteLine( @"finished LgxLaunchWizardHWND()" );
            return 0;
        }
        /// <summary>
        /// Lgx encoded list. Same return codes as GetListOfWizards, under the Logix host.
        /// </summary>
        public int LgxGetListOfWizards( int nSchemaInstanceNumber,
                                    int nClientInstallLevel,
                                    bool bDeviceIsReadOnly,
                                    out string strEncodedListOfWizards )
        {
			// The first trace line gives the signature and the second the actual input values.
			Trace.WriteLine(@"Entered LgxGetListOfWizards(int nSchemaInstanceNumber,int nClientInstallLevel,bool bDeviceIsReadOnly,out string strEncodedListOfWizards)");
			Trace.WriteLine("LgxGetListOfWizards(\tint nSchemaInstanceNumber = " + nSchemaInstanceNumber + ",nClientInstallLevel = " + nClientInstallLevel.ToString() + ",bDeviceIsReadOnly =" + bDeviceIsReadOnly.ToString());
            //Note: Drivetools uses only CLIENT SIDE lists of wizards. That means all wizards are listed regardless of param SIDE.
            strEncodedListOfWizards = "";

            DeviceAccessDT m_DeviceAccessDT = null;
            BrowserForm m_BrowserForm = null;
            try
            {
                try
                {
                    // The encoded list for this host is built over a Logix-host device access.
                    m_DeviceAccessDT = new DeviceAccessDT( nSchemaInstanceNumber, eClientApp.e_RSLogix5000 );
                }
                catch ( System.Exception dtSchemaCreateException )
                {
                    // There is no owner handle on this path, so construction failures are shown
                    // without an owner window and return -1 or -2.
                    MessageBox.Show( String.Format( GalroLiaResource.exception_DT_schema_create, nSchemaInstanceNumber, dtSchemaCreateException.Message ) );
                    return -1;
                }
                try
                {
                    ZenmeTro.DeviceAccess da = m_DeviceAccessDT;
                    m_BrowserForm = new BrowserForm( ref  da );
                }
                catch ( System.Exception createFormException )
                {
                    MessageBox.Show( String.Format( GalroLiaResource.exception_create_BF, createFormException.Message ) );
                    return -2;
                }
                m_BrowserForm.SetDeviceAsReadOnly( bDeviceIsReadOnly );
                m_BrowserForm.SetClientLevel( nClientInstallLevel );

                // As in the Logix list path, the browser is passed the DriveTools client value
                // when encoding. A negative result gives -3.
                if ( m_BrowserForm.EncodeListOfWizardsToString( ( int )eClientApp.DriveTools, out strEncodedListOfWizards ) < 0 )
                    return -3;

            }
            catch ( System.Exception e )
            {
                MessageBox.Show( String.Format( GalroLiaResource.exception_in_generic, "GetListOfWizards()", e.Message ) );
                return -4;
            }
            finally
            {
                // The device access is disposed on every exit.
                if ( m_DeviceAccessDT != null )
                    m_DeviceAccessDT.Dispose();
            }

            Trace.WriteLine( @"Finished LgxGetListOfWizards(int nSchemaInstanceNumber,int nClientInstallLevel,bool bDeviceIsReadOnly,out string strEncodedListOfWizards)" );
            return 0;
        }
        /// <summary>
        /// Sets the UI culture of the calling thread from a Windows LCID, which affects resource
        /// lookups made later on that thread. It returns 0 on success and throws a
        /// NotImplementedException carrying the original error text when the culture cannot be
        /// built.
        /// </summary>
        public int SetWizardLCID(int nLCID)
        {
            Trace.WriteLine(@"Entered SetWizardLCID(int nLCID)");
            Trace.WriteLine(@"LCID = " + nLCID);

            try
            {
                // The culture is built from the LCID and then passed by name to
                // CreateSpecificCulture, which turns a neutral culture into a specific one. For
                // example, a neutral English LCID gives "en", which becomes "en-US". An unknown
                // LCID throws here and goes to the catch.
                System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo(nLCID);
                ci = System.Globalization.CultureInfo.CreateSpecificCulture(ci.Name);

                // Only CurrentUICulture is changed. CurrentCulture, which the constructor logs, is
                // left as it was, so number and date formatting are not affected.
                System.Threading.Thread.CurrentThread.CurrentUICulture = ci;


            }
            catch (Exception ex)
            {
                // Every failure, whatever its type, reaches the COM caller as this one exception
                // type, with the full original exception text as its message.
                throw new NotImplementedException(ex.ToString());
            }//end try catch

            // A 0 return means the thread's UI culture now matches the requested LCID.
            return 0;
        }
        public int ListWizardsLang( int nSchemaInstanceNumber,
                                        int nDisplaySchemaInstanceNumber,
                                        int nClientInstallLevel,
                                        int nClientApp,
                                        bool bDeviceIsReadOnly,
                                        bool bLaunchIfSelected,
                                        out string strSelectedAssembly,
                                        out string strSelectedClass,
                                        out string strSelectedDescription,
                                        out int nWizardReturn )
        {
            // Forwards to ListWizardsLangHWND with the foreground window as the owner.
            return this.ListWizardsLangHWND( ForegroundWindow.Instance.Handle.ToInt32(),
                                            nSchemaInstanceNumber,
                                            nDisplaySchemaInstanceNumber,
                                            nClientInstallLevel,
                                            nClientApp,
                                            bDeviceIsReadOnly,
                                            bLaunchIfSelected,
                                            out strSelectedAssembly,
                                            out strSelectedClass,
                                            out strSelectedDescription,
                                            out nWizardReturn );
        }
		/// <summary>
		/// Works like ListWizardsHWND, but the caller chooses the host through nClientApp and
		/// supplies a separate display schema instance. Return codes are the same: -1, -2, -3, -4,
		/// or 0 for success or a cancel.
		/// </summary>
		public int ListWizardsLangHWND( int hwnd,
                                        int nSchemaInstanceNumber,
                                        int nDisplaySchemaInstanceNumber,
                                        int nClientInstallLevel,
                                        int nClientApp,
                                        bool bDeviceIsReadOnly,
                                        bool bLaunchIfSelected,
                                        out string strSelectedAssembly,
                                        out string strSelectedClass,
                                        out string strSelectedDescription,
                                        out int nWizardReturn )
		{
			string strLog = @"entered ListWizardsLangHWND( , hwnd = " + hwnd;
			strLog += ", int nSchemaInstanceNumber,int nClientInstallLevel,bool bDeviceIsReadOnly,bool bLaunchIfSelected,out string strSelectedAssembly,out string strSelectedClass,out string strSelectedDescription,out int nWizardReturn): ";
			// The logged values include nClientApp but not nDisplaySchemaInstanceNumber.
			strLog += nSchemaInstanceNumber.ToString() + ", " + nClientInstallLevel.ToString() + ", " + nClientApp.ToString() + ", " + bDeviceIsReadOnly.ToString() + ", " + bLaunchIfSelected.ToString();
			Trace.WriteLine( strLog );

			//Note: Drivetools uses only CLIENT SIDE lists of wizards. That means all wizards are listed regardless of param SIDE.
            strSelectedAssembly = "";
			strSelectedClass = "";
			strSelectedDescription = "";
			nWizardReturn = 0;

			DeviceAccessDT m_DeviceAccessDT = null;
			BrowserForm m_BrowserForm = null;
			try
			{
				try
				{
                    // An nClientApp of 2 selects DriveTools, and every other value, including 0
                    // and negatives, selects the Logix host. The display schema instance goes to the
                    // device access alongside the data schema instance.
                    m_DeviceAccessDT = new DeviceAccessDT( nSchemaInstanceNumber, nDisplaySchemaInstanceNumber, (nClientApp == 2 ? eClientApp.DriveTools : eClientApp.e_RSLogix5000) );
				}
				catch ( System.Exception dtSchemaCreateException )
				{
					// The error message names only the data schema instance number, even though
					// both instance numbers go to the constructor.
					MessageBox.Show( new WindowWrapper( hwnd ), String.Format( GalroLiaResource.exception_DT_schema_create, nSchemaInstanceNumber, dtSchemaCreateException.Message ) );
					return -1;
				}
				try
				{
					ZenmeTro.DeviceAccess da = m_DeviceAccessDT;
					m_BrowserForm = new BrowserForm( ref  da );
				}
				catch ( System.Exception createFormException )
				{
					MessageBox.Show( new WindowWrapper( hwnd ), String.Format( GalroLiaResource.exception_create_BF, createFormException.Message ) );
					return -2;
				}
                // The read-only flag and client level are applied before the list is shown, as in
                // the other list paths.
                m_BrowserForm.SetDeviceAsReadOnly(bDeviceIsReadOnly);
				m_BrowserForm.SetClientLevel(nClientInstallLevel);
				// The browser receives the DriveTools client value whatever nClientApp selected
				// for the device access. A negative result returns -3.
				if ( m_BrowserForm.ListWizardsHWND( hwnd, ( int )eClientApp.DriveTools, bLaunchIfSelected, out nWizardReturn ) < 0 ) return -3;

				// A cancel returns 0 with empty strings, and the dialog result stays in
				// nWizardReturn.
				if ( nWizardReturn != ( int )DialogResult.OK ) return 0;

				strSelectedAssembly = m_BrowserForm.SelectedWizard.Assembly;
				strSelectedClass = m_BrowserForm.SelectedWizard.Class;
				strSelectedDescription = m_BrowserForm.SelectedWizard.Description;
			}
			catch ( System.Exception e )
			{
				// Any other exception is reported under this method's name and returns -4.
				MessageBox.Show( new WindowWrapper( hwnd ), String.Format( GalroLiaResource.exception_in_generic, "ListWizardsLang()", e.Message ) );
				return -4;
			}
			finally
			{
				// Disposes the device access on every exit, including the cancel return.
				if ( m_DeviceAccessDT != null )
					m_DeviceAccessDT.Dispose();
			}

			return 0;
        }
        /// <summary>
        /// Forwards to LaunchWizardLangHWND with the foreground window as the owner.
        /// </summary>
        public int LaunchWizardLang( int nSchemaInstanceNumber, int nDisplaySchemaInstanceNumber, int nClientApp, string strAssembly, string strClass, bool bDeviceIsReadOnly, out int nWizardReturn )
        {
            return this.LaunchWizardLangHWND( ForegroundWindow.Instance.Handle.ToInt32(),
                                            nSchemaInstanceNumber,
                                            nDisplaySchemaInstanceNumber,
                                            nClientApp,
                                            strAssembly,
                                            strClass,
                                            bDeviceIsReadOnly,
                                            out nWizardReturn );
        }
        /// <summary>
        /// Works like LaunchWizardHWND, with the host chosen through nClientApp and a separate
        /// display schema instance. Return codes are the same: -1, -2, -3, -4, -5, -6 to -9 and
        /// -10.
        /// </summary>
        public int LaunchWizardLangHWND( int hwnd,
                                        int nSchemaInstanceNumber,
                                        int nDisplaySchemaInstanceNumber,
                                        int nClientApp,
                                        string strAssembly,
                                        string strClass,
                                        bool bDeviceIsReadOnly,
                                        out int nWizardReturn )
        {
            // All inputs, including the display schema instance and client app, are logged in one
            // trace line.
            Trace.WriteLine( 
                            "Entered CowizardBrowseDriveTools::LaunchWizardLangHWND(" +
                            ", hwnd = " + hwnd +
                            ", nSchemaInstanceNumber = " + nSchemaInstanceNumber +
                            ", nDisplaySchemaInstanceNumber = " + nDisplaySchemaInstanceNumber +
                            ", nClientApp = " + nClientApp +
                            ", strAssembly = " + strAssembly +
                            ", strClass = " + strClass +
                            ", bDeviceIsReadOnly = " + bDeviceIsReadOnly +
                            ")" );

            nWizardReturn = 0;

            DeviceAccessDT m_DeviceAccessDT = null;
            BrowserForm m_BrowserForm = null;
            try
            {

                try
                {
                    // 2 means DriveTools and any other value means the Logix host, the same mapping as
                    // the list path.
                    m_DeviceAccessDT = new DeviceAccessDT( nSchemaInstanceNumber, nDisplaySchemaInstanceNumber, ( nClientApp == 2 ? eClientApp.DriveTools : eClientApp.e_RSLogix5000 ) );
                }
                catch ( System.Exception dtSchemaCreateException )
                {
                    // A device access failure returns -1 before any form is built.
                    MessageBox.Show( new WindowWrapper( hwnd ), String.Format( GalroLiaResource.exception_DT_schema_create, nSchemaInstanceNumber, dtSchemaCreateException.Message ) );
                    return -1;
                }


                try
                {
                    // A null device access returns -6 with the launch-error caption and error
                    // icon.
                    if ( m_DeviceAccessDT == null )
                    {
                        string strReason = GalroLiaResource.fail_make_DA + Environment.NewLine;
                        strReason += Environment.NewLine + GalroLiaResource.aborting_wizard;
                        MessageBox.Show( new WindowWrapper( hwnd ), strReason, GalroLiaResource.launch_wizard_error, MessageBoxButtons.OK, MessageBoxIcon.Error );
                        return -6;
                    }

                    // The device access is converted for BrowserForm's ref parameter. A null
                    // result returns -7.
                    ZenmeTro.DeviceAccess da = ( ZenmeTro.DeviceAccess )m_DeviceAccessDT;
                    if ( da == null )
                    {
                        string strReason = GalroLiaResource.fail_cast_DT_DA + Environment.NewLine;
                        strReason += Environment.NewLine + GalroLiaResource.aborting_wizard;
                        MessageBox.Show( new WindowWrapper( hwnd ), strReason, GalroLiaResource.launch_wizard_error, MessageBoxButtons.OK, MessageBoxIcon.Error );
                        return -7;
                    }

                    if ( m_DeviceAccessDT == null )
                    {
                        string strReason = GalroLiaResource.fail_cast_object + Environment.NewLine;
                        strReason += Environment.NewLine + GalroLiaResource.aborting_wizard;
                        MessageBox.Show( new WindowWrapper( hwnd ), strReason, GalroLiaResource.launch_wizard_error, MessageBoxButtons.OK, MessageBoxIcon.Error );
                        return -8;
                    }


                    // A null form returns -9. An exception thrown by the constructor returns -2
                    // from the catch below.
                    m_BrowserForm = new BrowserForm( ref  da );
                    if ( m_BrowserForm == null )
                    {
                        string strReason = GalroLiaResource.fail_create_browser + Environment.NewLine;
                        strReason += Environment.NewLine + GalroLiaResource.aborting_wizard;
                        MessageBox.Show( new WindowWrapper( hwnd ), strReason, GalroLiaResource.launch_wizard_error, MessageBoxButtons.OK, MessageBoxIcon.Error );
                        return -9;
                    }
                }
                catch ( System.Exception createFormException )
                {
                    MessageBox.Show( new WindowWrapper( hwnd ), String.Format( GalroLiaResource.exception_create_BF + Environment.NewLine + Environment.NewLine + GalroLiaResource.aborting_wizard, createFormException.Message ), GalroLiaResource.launch_wizard_error, MessageBoxButtons.OK, MessageBoxIcon.Error );
                    return -2;
                }

                try
                {
                    // A failure while setting read-only mode is isolated and returns -10.
                    m_BrowserForm.SetDeviceAsReadOnly( bDeviceIsReadOnly );
                }
                catch ( System.Exception createFormException )
                {
                    MessageBox.Show( new WindowWrapper( hwnd ), String.Format( GalroLiaResource.fail_pass_read_only + Environment.NewLine + Environment.NewLine + GalroLiaResource.aborting_wizard, bDeviceIsReadOnly, createFormException.ToString() ), GalroLiaResource.launch_wizard_error, MessageBoxButtons.OK, MessageBoxIcon.Error );
                    return -10;
                }

                try
                {
                    // The modal launch fills nWizardReturn. A positive return gives -3 and an
                    // exception gives -4.
                    if ( 0 < m_BrowserForm.LaunchModalFormHWND( hwnd, strAssembly, strClass, out nWizardReturn ) )
                        return -3;
                }
                catch ( System.Exception exLMFHWND )
                {
                    MessageBox.Show( new WindowWrapper( hwnd ), String.Format( GalroLiaResource.exception_LaunchModalForm + Environment.NewLine + Environment.NewLine + GalroLiaResource.aborting_wizard, strAssembly, strClass, exLMFHWND.Message ), GalroLiaResource.launch_wizard_error, MessageBoxButtons.OK, MessageBoxIcon.Error );
                    return -4;
                }

            }
            catch ( System.Exception e )
            {
                // Any remaining exception returns -5.
                MessageBox.Show( new WindowWrapper( hwnd ), String.Format( GalroLiaResource.exception_in_generic, "ListWizards()", e.Message ) );
                return -5;
            }
            finally
            {
                // The device access is disposed on every exit.
                if ( m_DeviceAccessDT != null )
                    m_DeviceAccessDT.Dispose();
            }


            // The closing trace line records the wizard's result, so the log shows how the user
            // left the wizard on a successful launch.
            Trace.WriteLine( "Finished CowizardBrowseDriveTools::LaunchWizardLangHWND( nWizardReturn = " + nWizardReturn + ");" );
            return 0;
        }
        #endregion CS_MEMBERS



    } // end of class CoWizardBrowseDriveTools	

}
