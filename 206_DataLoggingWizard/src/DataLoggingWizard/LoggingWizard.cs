/*
 * Holds a deserialization binder that maps a fixed set of type names to local types and rejects
 * every other name, and a scope object that switches the application-wide wait cursor on when
 * built and off when disposed.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Xml.Serialization;

using ZenmeTro;

namespace DataLoggingWizard
{
	/// <summary>
	/// Binder class used for deserialization to the least restricted version it can.
	/// </summary>
	public class MyBinder : SerializationBinder
	{
		/// <summary>
		/// Matching uses typeName only and ignores assemblyName; any generic List name becomes
		/// List&lt;SavingInstanceData&gt;, and unrecognised names throw, which stops
		/// deserialization.
		/// </summary>
		public override Type BindToType(string assemblyName, string typeName)
		{
			if (typeName == "DataLoggingWizard.SavingData")
			{
				return typeof(SavingData);
			}
			if (typeName == "DataLoggingWizard.SavingInstanceData")
			{
				return typeof(SavingInstanceData);
			}
			if (typeName == "ParameterType")
			{
				return typeof(ParameterType);
			}
			if (typeName.StartsWith("System.Collections.Generic.List"))
			{
				return typeof(List<SavingInstanceData>);
			}
			throw new InvalidOperationException();
		}
	}

	public class WaitCursor : IDisposable
	{
		/// <summary>
		/// Public constructor can only Enable.
		/// </summary>
		public WaitCursor()
		{
			Enabled = true;
		}

		#region IDisposable Members

		/// <summary>
		/// Dispose always switches the cursor off, even if it was already on before this object was
		/// created.
		/// </summary>
		public void Dispose()
		{
			Enabled = false;
		}

		#endregion

		public static bool Enabled
		{
			get { return Application.UseWaitCursor; }
			set
			{
				if (value == Application.UseWaitCursor) return;

				Application.UseWaitCursor = value;
				Form activeForm = Form.ActiveForm;
				// With no active form, or one without a created handle, only
				// Application.UseWaitCursor changes.
				if (activeForm != null && activeForm.IsHandleCreated)
				{
					activeForm.Handle.ToString();
					SendMessage(activeForm.Handle, 0x20, activeForm.Handle, new IntPtr(1));
				}
			}
		}

		[DllImport("user32.dll")]
		private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wp, IntPtr lp);
	}
}
