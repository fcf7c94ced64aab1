/*
 * Interop helpers for command text and window messages. OLECMDTEXT reads the flags of an
 * OLECMDTEXT structure, reads its text and writes new text into it, given only the structure's
 * native pointer. The class also carries Win32 message constants and a SendMessage import whose
 * lParam comes back as a COM object.
 */
using System;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.VisualStudio.Shell.Interop;

namespace ZalveLia.Acf.ProjectType
{
	internal class NativeMethods
	{
		private NativeMethods()
		{
		}

		public static class OLECMDTEXT
		{
			public enum OLECMDTEXTF
			{
				OLECMDTEXTF_NONE = 0,
				OLECMDTEXTF_NAME = 1,
				OLECMDTEXTF_STATUS = 2
			}

			/// <summary>
			/// If both the name and status bits are set, NAME is returned because it is tested
			/// first; neither bit gives NONE.
			/// </summary>
			public static OLECMDTEXTF GetFlags(IntPtr pCmdTextInt)
			{
				Microsoft.VisualStudio.OLE.Interop.OLECMDTEXT pCmdText = (Microsoft.VisualStudio.OLE.Interop.OLECMDTEXT)Marshal.PtrToStructure(pCmdTextInt, typeof(Microsoft.VisualStudio.OLE.Interop.OLECMDTEXT));
				if ((pCmdText.cmdtextf & (uint)Microsoft.VisualStudio.OLE.Interop.OLECMDTEXTF.OLECMDTEXTF_NAME) != 0)
				{
					return OLECMDTEXTF.OLECMDTEXTF_NAME;
				}
				else if ((pCmdText.cmdtextf & (uint)Microsoft.VisualStudio.OLE.Interop.OLECMDTEXTF.OLECMDTEXTF_STATUS) != 0)
				{
					return OLECMDTEXTF.OLECMDTEXTF_STATUS;
				}
				return OLECMDTEXTF.OLECMDTEXTF_NONE;
			}

			public static string GetText(IntPtr pCmdTextInt)
			{
				Microsoft.VisualStudio.OLE.Interop.OLECMDTEXT pCmdText = (Microsoft.VisualStudio.OLE.Interop.OLECMDTEXT)Marshal.PtrToStructure(pCmdTextInt, typeof(Microsoft.VisualStudio.OLE.Interop.OLECMDTEXT));
				IntPtr rgwzOffset = Marshal.OffsetOf(typeof(Microsoft.VisualStudio.OLE.Interop.OLECMDTEXT), "rgwz");

				// cwActual counts the terminating null, so a value of 6 copies 5 characters from
				// the rgwz offset of the native block; 0 returns an empty string.
				if (0 == pCmdText.cwActual) return string.Empty;            
				char[] data = new char[pCmdText.cwActual - 1]; // -1 to remove the trailing \0 char  
				Marshal.Copy((IntPtr)((Int64)pCmdTextInt + (Int64)rgwzOffset), data, 0, data.Length);
				StringBuilder result = new StringBuilder(data.Length); 
				result.Append(data);                          
				return result.ToString();
			}

			public static void SetText(IntPtr pCmdTextInt, string text)
			{
				Microsoft.VisualStudio.OLE.Interop.OLECMDTEXT pCmdText = (Microsoft.VisualStudio.OLE.Interop.OLECMDTEXT)Marshal.PtrToStructure(pCmdTextInt, typeof(Microsoft.VisualStudio.OLE.Interop.OLECMDTEXT));
				char[] data = text.ToCharArray();
				IntPtr rgwzOffset = Marshal.OffsetOf(typeof(Microsoft.VisualStudio.OLE.Interop.OLECMDTEXT), "rgwz");
				IntPtr actualOffset = Marshal.OffsetOf(typeof(Microsoft.VisualStudio.OLE.Interop.OLECMDTEXT), "cwActual");
				// One slot is kept for the terminator: with cwBuf 10 and a 20-character text, 9
				// characters are copied, a 16-bit zero goes at byte 18 after rgwz, and cwActual
				// becomes 10.
				int effectiveLength = Math.Min((int)pCmdText.cwBuf - 1, data.Length);
				Marshal.Copy(data, 0, (IntPtr)((Int64)pCmdTextInt + (Int64)rgwzOffset), effectiveLength);
				Marshal.WriteInt16((IntPtr)((Int64)pCmdTextInt + (Int64)rgwzOffset + (Int64)effectiveLength * 2), (Int16)0); 
				Marshal.WriteInt32((IntPtr)((Int64)pCmdTextInt + (Int64)actualOffset), effectiveLength + 1);
			}
		}

		public const int WM_LBUTTONDOWN = 0x0201;
		public const int WM_LBUTTONDBLCLK = 0x0203;
		public const int WM_RBUTTONDOWN = 0x0204;
		public const int WM_MBUTTONDOWN = 0x0207;

		public const int MAX_PATH = 0x0104;

		/// <summary>
		/// lParam is marshalled as an out IUnknown, so an interface pointer returned through it
		/// comes back as a managed object.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "SendMessage")]
		public extern static IntPtr SendMessage(IntPtr hwnd, int Msg, IntPtr wParam, [Out, MarshalAs(UnmanagedType.IUnknown)] out object lParam);
	}
}
