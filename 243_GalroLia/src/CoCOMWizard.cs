/*
 * A COM-visible base class that hosts a wizard. A host first calls one of the Initialize methods,
 * which builds or accepts a device access object and keeps it in m_DA. It then calls LaunchWizard
 * to show the wizard modally, or LaunchWizardModeless to run it on its own STA thread. Derived
 * classes supply CreateWizard and DestroyWizard. Each launch gets a fresh wizard and a separate
 * device access object, which this class disposes once the wizard closes; the stored m_DA lives
 * until Dispose. The public methods report failure through negative return codes and catch
 * exceptions from their work.
 */
using System;
using System.Runtime.InteropServices;

using System.Windows.Forms;
using System.Diagnostics;

using System.Globalization;
using System.Threading;

using ZenmeTro;
using ZalmeNex;
using PelreVo;


namespace GalroLia
{
	[ClassInterface( ClassInterfaceType.None)]
	[Guid("60BA0D55-B8AF-11D3-9495-0060B0F8E92E")]
	[ProgId("GalroLia.ICOMWizard")]
	[ComVisible(true)]
    public abstract class CoCOMWizard : ICOMWizard
	{
        public CoCOMWizard()
		{
		}

		// our beloved device access
		private ZenmeTro.DeviceAccess m_DA;
		/// <summary>
		/// Derived classes read the stored device access through this. It is null until an
		/// Initialize method succeeds, and null again after Dispose.
		/// </summary>
		protected ZenmeTro.DeviceAccess DeviceAccessObj { get{return m_DA;} }

		#region Implement ICOMWizard interface
		public int Initialize_DT_1(int nSchemaInstanceNumber, bool bDeviceIsReadOnly)
		{
			Trace.WriteLine("Entered CoCOMWizard::Initialize_DT_1(" 
								+ "nSchemaInstanceNumber = " + nSchemaInstanceNumber 
								+ ", bDeviceIsReadOnly = " + bDeviceIsReadOnly.ToString() 
								+ ");");

			// Passing -1 as the display schema makes Initialize_DT_AOP take its single-schema
			// constructor.
			return Initialize_DT_AOP( nSchemaInstanceNumber, -1, bDeviceIsReadOnly, eClientApp.DriveTools );
		}

		public int Initialize_AOP_1(int nSchemaInstanceNumber, bool bDeviceIsReadOnly)
		{

			return Initialize_DT_AOP( nSchemaInstanceNumber, -1, bDeviceIsReadOnly, eClientApp.AddOnProfile );
		}


		public int Initialize_DT_2(int nSchemaInstanceNumber, int nDisplaySchemaInstanceNumber, bool bDeviceIsReadOnly)
		{
			Trace.WriteLine("Entered CoCOMWizard::Initialize_DT_2(" 
								+ "nSchemaInstanceNumber = " + nSchemaInstanceNumber 
								+ ", nDisplaySchemaInstanceNumber = " + nDisplaySchemaInstanceNumber
								+ ", bDeviceIsReadOnly = " + bDeviceIsReadOnly.ToString() 
								+ ");");

			return Initialize_DT_AOP( nSchemaInstanceNumber, nDisplaySchemaInstanceNumber, bDeviceIsReadOnly, eClientApp.DriveTools );		
		}

		public int Initialize_AOP_2(int nSchemaInstanceNumber, int nDisplaySchemaInstanceNumber, bool bDeviceIsReadOnly)
		{
			Trace.WriteLine("Entered CoCOMWizard::Initialize_AOP_2(" 
								+ "nSchemaInstanceNumber = " + nSchemaInstanceNumber 
								+ ", nDisplaySchemaInstanceNumber = " + nDisplaySchemaInstanceNumber 
								+ ", bDeviceIsReadOnly = " + bDeviceIsReadOnly.ToString() 
								+ ");");

			return Initialize_DT_AOP( nSchemaInstanceNumber, nDisplaySchemaInstanceNumber, bDeviceIsReadOnly, eClientApp.AddOnProfile );
		}


		public int Initialize_DE_1(int nPortNumber, bool bDeviceIsReadOnly)
		{
			try
			{
				Trace.WriteLine("Entered CoCOMWizard::Initialize_DE_1(" 
									+ "nPortNumber = " + nPortNumber 
									+ ", bDeviceIsReadOnly = " + bDeviceIsReadOnly.ToString() 
									+ ");");

				// Any construction or SetAccessMode failure returns -1 with no message box. m_DA
				// is replaced only after both steps succeed.
				DeviceAccessDE de = new DeviceAccessDE( nPortNumber, eClientApp.DriveExplorer );
                de.SetAccessMode(bDeviceIsReadOnly ? AccessModes.ReadOnly : AccessModes.ReadWrite);
				m_DA = de;
			}
			catch
			{
				return -1;
			}

			return 0;
		}

		/// <summary>
		/// Stores the caller's object as it is, with no access mode applied. A later Dispose on
		/// this wizard disposes this object as well.
		/// </summary>
		public int Initialize_IDF(ZenmeTro.DeviceAccess de)
		{
			try
			{
				m_DA = de;
			}
			catch
			{
				return -1;
			}

			return 0;
		}

		public int LaunchWizard( out int nWizardReturn, out bool bWizardCanLaunchAgain )
		{
			// The outputs get values first, so the -1 path still hands back false and 0.
			bWizardCanLaunchAgain = false;
			nWizardReturn = 0;

			ZenmeTro.DeviceAccess daToUse = null;

			try
			{
				ICOMCompatibleWizard wiz;

				CreateWizard( out wiz, out daToUse);

				// The owner is whichever window is in the foreground at this moment, and the
				// DialogResult goes back to the caller as an int.
				nWizardReturn = (int)wiz.ShowDialog(ForegroundWindow.Instance);
				
				bWizardCanLaunchAgain = wiz.WizardCanLaunch;

				// DestroyWizard is skipped if ShowDialog throws.
				DestroyWizard( wiz );
			}
			catch
			{
				return -1;
			}
			finally
			{
				try
				{
					// This runs on success and on failure. If CreateWizard threw before assigning
					// daToUse, the variable is still null and the empty catch absorbs the
					// resulting exception.
					daToUse.Dispose();
				}
				catch{}
			}

			return 0;
		}

		#endregion

		#region IWizard interface
		public int SetWizardLCID(int nLCID)
		{
			try 
			{ 
				Trace.WriteLine("Entered CoCOMWizard::SetWizardLCID(" 
									+ "nLCID = " + nLCID 
									+ ");");

				CultureInfo ci = new CultureInfo(nLCID);

				// A neutral culture from the LCID becomes a specific one, for example de becomes
				// de-DE. Only the calling thread's UI culture changes. An unknown LCID throws and
				// yields -1.
				ci = CultureInfo.CreateSpecificCulture( ci.Name );

				Thread.CurrentThread.CurrentUICulture = ci;
			}
			catch
			{
				return -1;
			}
			return 0;
		}

        public int LaunchWizardModeless( int nParentHwnd )
		{
			try
			{
				// Windows Forms needs an STA thread. The method returns 0 as soon as the thread
				// starts, so failures inside the thread never reach the caller.
				Thread newControlThread = new Thread( new ParameterizedThreadStart(DoLaunchWindowModeless));
				newControlThread.Name = "modeless Diagram";
				newControlThread.SetApartmentState(ApartmentState.STA);

				ModelessData md = new ModelessData();
				md.nParentHwnd = nParentHwnd; 

				newControlThread.Start(md);
				
			}
			catch
			{
				return -1;
			}

			return 0;
		}

		void DoLaunchWindowModeless(object o)
		{
			ModelessData md = (ModelessData)o;

			ZenmeTro.DeviceAccess da = null;

			try
			{
				ICOMCompatibleWizard wiz;

				CreateWizard( out wiz, out da );

				// The int handle binds to WindowWrapper's Int64 constructor through implicit
				// widening.
				wiz.Show( new WindowWrapper( md.nParentHwnd ) );

				// This blocks the thread in a message loop until the form closes; DestroyWizard
				// runs only after that. Any exception here is swallowed.
				Application.Run(wiz as Form);

				DestroyWizard(wiz);	
			}
			catch
			{
			}	
			finally
			{
				try
				{
					da.Dispose();
				}
				catch{}
			}	
		}

		/// <summary>
		/// The struct is boxed when passed to Thread.Start and unboxed by the cast in
		/// DoLaunchWindowModeless.
		/// </summary>
		private struct ModelessData
		{
			public int nParentHwnd;
		};

		#endregion

		
		// tell derived classes how to create wizards
		protected abstract void CreateWizard( out ICOMCompatibleWizard wizard, out ZenmeTro.DeviceAccess deviceAccessClone );

		// tell derived class how to destroy wizards
		protected abstract void DestroyWizard( ICOMCompatibleWizard wizard );

		/// <summary>
		/// A second call finds m_DA null and returns 0. If Dispose throws, the method returns -1
		/// and m_DA keeps its reference.
		/// </summary>
		public virtual int Dispose()
		{
			try
			{
				if ( DeviceAccessObj != null )
				{
					DeviceAccessObj.Dispose();
					m_DA = null;
				}

				return 0;
			}
			catch
			{
				return -1;
			}		
		}


		int Initialize_DT_AOP(int nSchemaInstanceNumber, int nDisplaySchemaInstanceNumber, bool bDeviceIsReadOnly, eClientApp ClientApp )
		{
			try
			{
				DeviceAccessDT da;

				try
				{
					// The two-schema constructor is used only when the display schema is positive
					// and differs from the schema. For example, (3, 5) takes the two-schema form,
					// while (3, -1) and (3, 3) take the single-schema form.
					if ( nDisplaySchemaInstanceNumber > 0 && nDisplaySchemaInstanceNumber != nSchemaInstanceNumber )
						da = new DeviceAccessDT( nSchemaInstanceNumber, nDisplaySchemaInstanceNumber, ClientApp );
					else
						da = new DeviceAccessDT( nSchemaInstanceNumber, ClientApp );
				}
				catch( Exception ex )
				{

					// The message shows the schema number and the exception text; the method then
					// returns -1.
					MessageBox.Show(string.Format(My.Resources.GalroLiaResource.exception_DT_schema_create,
							nSchemaInstanceNumber,
							ex.Message));

					return -1;
				}

				if ( da == null )
				{
					MessageBox.Show( My.Resources.GalroLiaResource.fail_make_DA,
						My.Resources.GalroLiaResource.aborting_wizard, MessageBoxButtons.OK, MessageBoxIcon.Error );

					return -6;
				}
				
				// The cast result is checked separately and returns -7 if it fails. A null
				// construction result returns -6.
				ZenmeTro.DeviceAccess da2 = da as ZenmeTro.DeviceAccess;

				if ( da2 == null )
				{
					MessageBox.Show( My.Resources.GalroLiaResource.fail_cast_DT_DA,
						My.Resources.GalroLiaResource.aborting_wizard, MessageBoxButtons.OK, MessageBoxIcon.Error );
					return -7;
				}

                // The access mode is set before m_DA is assigned, so a throw here leaves the
                // previous m_DA in place and returns -1.
                da.SetAccessMode(bDeviceIsReadOnly ? AccessModes.ReadOnly : AccessModes.ReadWrite);

				m_DA = da2;
				
			}
			catch
			{
				return -1;
			}

			return 0;
		}

    }

    /// <summary>
    /// Adapts a raw window handle to IWin32Window so it can serve as the owner for Show and
    /// MessageBox. The parameterless constructor leaves the handle as IntPtr.Zero.
    /// </summary>
    internal class WindowWrapper : IWin32Window
    {
        private IntPtr m_handle = IntPtr.Zero;
        public WindowWrapper(IntPtr handle)
        {
            m_handle = handle;
        }

        public WindowWrapper()
        {
        }

        public WindowWrapper(Int64 handle)
        {
            m_handle = new IntPtr(handle);
        }

        public IntPtr Handle
        {
            get { return m_handle; }
        }
    }
}
