/*
 * COM-visible entry points that let a host browse and launch wizards for a device on a given port.
 * The three device-facing methods share one sequence. They open a port-based DeviceAccessDE, wrap
 * it in a BrowserForm, apply the read-only and related settings, and ask the form to list, launch
 * or encode wizards. A finally block then disconnects and disposes the device access object.
 * Failures show a message box and return -1 to -4, depending on the stage that failed. The
 * parameterless variants forward the current foreground window's handle.
 */
using System;
using System.Runtime.InteropServices;

using System.Diagnostics;
using System.Windows.Forms;

using System.Globalization;
using System.Threading;

using ZenmeTro;
using ZalmeNex;

namespace GalroLia
{
	[ClassInterface( ClassInterfaceType.None)]
	[Guid("60BA0D50-B8AF-11D3-9495-0060B0F8E92E")]
	[ProgId("GalroLia.IWizardBrowseDriveExplorer")]
	[ComVisible(true)]
	public class CoWizardBrowseDriveExplorer : IWizardBrowseDriveExplorer
	{
		public CoWizardBrowseDriveExplorer()
		{
			Trace.WriteLine("entered CoWizardBrowseDriveExplorer()");
			Trace.WriteLine("culture = " + Thread.CurrentThread.CurrentCulture.LCID);
		}

        public int ListWizards(int nPortNumber, bool bLaunchIfSelected, int nClientLevel, bool bDeviceIsReadOnly,
                                out string strSelectedAssembly, out string strSelectedClass,
                                out string strSelectedDescription, out int nWizardReturn)
        {
            IWin32Window myWin32Window = ForegroundWindow.Instance;
            // The foreground handle is narrowed with ToInt32 before being forwarded as the owner.
            return ListWizardsHWND(myWin32Window.Handle.ToInt32(), nPortNumber, bLaunchIfSelected, nClientLevel, bDeviceIsReadOnly, out strSelectedAssembly, out strSelectedClass, out strSelectedDescription, out nWizardReturn);
        }
        public int ListWizardsHWND(int hwnd, int nPortNumber, bool bLaunchIfSelected, int nClientLevel, bool bDeviceIsReadOnly,
                                out string strSelectedAssembly, out string strSelectedClass,
                                out string strSelectedDescription, out int nWizardReturn)
		{
			Trace.WriteLine("entered CoWizardBrowseDriveExplorer::ListWizardsHWND( "
							+ ", hwnd = " + hwnd
							+ ", int nPortNumber,"
							+ "bool bLaunchIfSelected,"
							+ "int nClientLevel,"
                            + "bool bDeviceIsReadOnly,"
                            + "out string strSelectedAssembly,"
							+ "out string strSelectedClass,"
							+ "out string strSelectedDescription,"
							+ "out int nWizardReturn): "
							+ nPortNumber.ToString() + ", "
							+ bLaunchIfSelected.ToString() + ", "
                            + nClientLevel.ToString() + ", "
                            + bDeviceIsReadOnly.ToString());
			
			// The outputs start empty, so every early return leaves them defined. On success they
			// come from the form's selected wizard.
			strSelectedAssembly		= "";
			strSelectedClass		= "";
			strSelectedDescription	= "";
			nWizardReturn			= 0;

            ZenmeTro.DeviceAccess de = null;
			DeviceAccessDE de1  = null;
            BrowserForm bf = null;

			try
			{
				try
				{
					Trace.WriteLine("trying DeviceAccessDE()");
					
					de1 = new DeviceAccessDE(nPortNumber, eClientApp.DriveExplorer, true);

				}
				catch( Exception ex )
				{                    
					// A failure to open the port shows a message owned by hwnd and returns -1. de1
					// stays null, so the finally block does nothing.
					MessageBox.Show(new WindowWrapper(hwnd), string.Format(My.Resources.GalroLiaResource.DA_exception_unkwn, ex.Message));
					
					return -1;
				}
			
				try
				{                    
					if ( de1 == null)
						Trace.WriteLine("m_DeviceAccessDE is null");

					Trace.WriteLine("trying (DeviceAccess)m_DeviceAccessDE");

					de = de1 as ZenmeTro.DeviceAccess;
                    
					// de is passed by ref, so the form may change the variable. The finally block
					// still disposes de1, the object created here.
					bf = new BrowserForm( ref de );
				}
				catch ( Exception ex )
				{
					MessageBox.Show(new WindowWrapper(hwnd), string.Format(My.Resources.GalroLiaResource.exception_create_BF, ex.Message));

					return -2;
				}

				// Both settings are applied before the form lists anything.
				bf.SetDeviceAsReadOnly(bDeviceIsReadOnly);

                bf.SetClientLevel(nClientLevel);

                // A negative result returns -3 and leaves the string outputs empty. nWizardReturn
                // is filled by the form either way.
                if (0 > bf.ListWizardsHWND(hwnd, (int)eClientApp.DriveExplorer, true, out nWizardReturn))
					return -3;

				// An exception here, for example from a missing selection, falls to the outer
				// catch and returns -4.
				strSelectedAssembly		= bf.SelectedWizard.Assembly;
				strSelectedClass		= bf.SelectedWizard.Class;
				strSelectedDescription	= bf.SelectedWizard.Description;
				
			}
			catch( Exception ex )
			{
				MessageBox.Show(new WindowWrapper(hwnd), string.Format(My.Resources.GalroLiaResource.exception_in_generic, 
						"ListWizards()", 
						ex.Message));

				return -4;
			}
            finally
            {
                // This runs on every return after de1 exists, including success, -2, -3 and -4.
                // The device is disconnected before it is disposed.
                if (de1 != null)
                {
                    de1.DriveExplorerDisconnected();
                    de1.Dispose();
                }                
            }			

			return 0;
		}

		public int LaunchWizard( int nPortNumber, string strAssembly, string strClass, bool bDeviceIsReadOnly, out int nWizardReturn )
		{
			IWin32Window myWin32Window = ForegroundWindow.Instance;
			// Forwards the foreground window's handle, narrowed to int, as the owner.
			return LaunchWizardHWND( myWin32Window.Handle.ToInt32(), nPortNumber, strAssembly, strClass, bDeviceIsReadOnly, out nWizardReturn );
		}
		public int LaunchWizardHWND( int hwnd, int nPortNumber, string strAssembly, string strClass, bool bDeviceIsReadOnly, out int nWizardReturn )
		{
			nWizardReturn = 0;

            DeviceAccessDE de1 = null;
			BrowserForm bf = null;

			try
			{
				try
				{
					de1 = new DeviceAccessDE(nPortNumber, eClientApp.DriveExplorer, true);
				}
				catch( Exception ex )
				{                    
					MessageBox.Show(new WindowWrapper(hwnd), string.Format(My.Resources.GalroLiaResource.DA_exception_unkwn, ex.Message));

					return -1;
				}

				try
				{
                    ZenmeTro.DeviceAccess da = de1 as ZenmeTro.DeviceAccess;
					bf = new BrowserForm( ref da );
				}
				catch ( Exception ex )
				{
					MessageBox.Show(new WindowWrapper(hwnd), string.Format(My.Resources.GalroLiaResource.exception_create_BF, ex.Message));

					return -2;
				}

				try
				{
					bf.SetDeviceAsReadOnly(bDeviceIsReadOnly);

					// Here only a positive result from LaunchModalFormHWND returns -3. Zero or
					// negative falls through to 0, and nWizardReturn carries the wizard's result.
					if ( 0 < bf.LaunchModalFormHWND( hwnd, strAssembly, strClass, out nWizardReturn ) )
						return -3;
				}
				catch ( Exception ex )
				{
					// The message names the assembly and class that failed to launch; the method
					// returns -4.
					MessageBox.Show(new WindowWrapper(hwnd), string.Format(My.Resources.GalroLiaResource.exception_LaunchModalForm, 
						strAssembly, strClass, ex.Message ));

					return -4;
				}
			}
			catch( Exception ex )
			{
				// The outer catch also returns -4.
				MessageBox.Show(new WindowWrapper(hwnd), string.Format(My.Resources.GalroLiaResource.exception_listWizards, ex.Message));

				return -4;
			}
			finally
			{
                if (de1 != null)
                {
                    de1.DriveExplorerDisconnected();
                    de1.Dispose();
                }
			}

			return 0;
		}

		/// <summary>
		/// Unlike the HWND variants, its message boxes have no owner window. The port-failure
		/// message includes the port number.
		/// </summary>
		public int GetListOfWizards( int nPortNumber, int nClientInstallLevel, bool bDeviceIsReadOnly, out string strEncodedListOfWizards)
		{
			strEncodedListOfWizards = "";

            DeviceAccessDE de1 = null;
			BrowserForm bf = null;
			
			try
			{
				
				try
				{
					de1 = new DeviceAccessDE(nPortNumber, eClientApp.DriveExplorer, true);
				}
				catch( Exception ex )
				{
					MessageBox.Show(String.Format(My.Resources.GalroLiaResource.exception_port,
						nPortNumber ,ex.Message));
					
					return -1;
				}

				try
				{
                    ZenmeTro.DeviceAccess da = de1 as ZenmeTro.DeviceAccess;
					bf = new BrowserForm( ref da );
				}
				catch ( Exception ex )
				{
					MessageBox.Show(String.Format(My.Resources.GalroLiaResource.exception_create_BF, ex.Message));

					return -2;
				}

                bf.SetDeviceAsReadOnly(bDeviceIsReadOnly);

                bf.SetClientLevel(nClientInstallLevel);

				// A negative result returns -3. On any failure the encoded string stays empty.
				if ( 0 > bf.EncodeListOfWizardsToString( (int)eClientApp.DriveExplorer, out strEncodedListOfWizards ) )
					return -3;
			}
			catch( Exception ex )
			{
				MessageBox.Show(string.Format(My.Resources.GalroLiaResource.exception_in_generic, 
					"GetListOfWizards()", ex.Message ));

				return -4;
			}
			finally
			{
                if (de1 != null)
                {
                    de1.DriveExplorerDisconnected();
                    de1.Dispose();
                }
			}

			return 0;
		}

        public int LoadWizardDLLs()
        {
            // There is no catch, so exceptions from loading reach the caller. Otherwise the method
            // returns 0.
            BrowserForm.LoadWizardDlls();
            return 0;
                
        }

		public int SetWizardLCID(int nLCID)
		{
			try
			{
				CultureInfo ci = new CultureInfo(nLCID);

				ci = CultureInfo.CreateSpecificCulture(ci.Name);

				Thread.CurrentThread.CurrentUICulture = ci;
			}
			catch( Exception ex )
			{
                // Unlike the CoCOMWizard version, a bad LCID surfaces as a NotImplementedException
                // carrying the original exception's text, not as -1.
                throw new NotImplementedException(ex.ToString());
			}

            return 0;
		}
	}
}
