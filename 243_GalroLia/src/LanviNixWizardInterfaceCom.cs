/*
 * Declares the COM interfaces through which host applications list and launch wizards, plus the
 * interface each wizard exposes back to them. The two IDispatch interfaces are called late-bound
 * by DispId, while ICOMWizard is IUnknown-based and called by method order. Every method returns
 * an int status and hands its results back through out parameters. One such result is the selected
 * assembly and class name pair, which the LaunchWizard methods take back as input.
 */
using System;
using System.Runtime.InteropServices;

namespace GalroLia
{
	/// <summary>
	/// The fixed Guid and DispIds are what COM clients bind to, so changing or renumbering them
	/// breaks existing callers. Any added method needs a new, unused DispId.
	/// </summary>
	[Guid("60BA0D4D-B8AF-11D3-9495-0060B0F8E92E"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), ComVisible(true)]
	public interface IWizardBrowseDriveTools
	{
		[DispId(1)]
        int ListWizards(int nSchemaInstanceNumber, int nClientInstallLevel,
            bool bDeviceIsReadOnly, bool bLaunchIfSelected,
            out string strSelectedAssembly, out string strSelectedClass, out string strSelectedDescription,
            out int nWizardReturn);
		
		[DispId(2)]
        int LaunchWizard(int nSchemaInstanceNumber, string strSelectedAssembly, string strSelectedClass,
            bool bDeviceIsReadOnly, out int nWizardReturn);
		
		[DispId(3)]
        int GetListOfWizards(int nSchemaInstanceNumber, int nClientInstallLevel,
            bool bDeviceIsReadOnly, out string strEncodedListOfWizards);

		[DispId(4)]
        int LoadWizardDLLs();

        /// <summary>
        /// The Lgx methods repeat the signatures of DispIds 1 to 3 under their own DispIds 5 to 7.
        /// </summary>
        [DispId(5)]
        int LgxListWizards(int nSchemaInstanceNumber, int nClientInstallLevel,
            bool bDeviceIsReadOnly, bool bLaunchIfSelected,
            out string strSelectedAssembly, out string strSelectedClass, out string strSelectedDescription,
            out int nWizardReturn);

        [DispId(6)]
        int LgxLaunchWizard(int nSchemaInstanceNumber, string strSelectedAssembly, string strSelectedClass,
            bool bDeviceIsReadOnly, out int nWizardReturn);

        [DispId(7)]
        int LgxGetListOfWizards(int nSchemaInstanceNumber, int nClientInstallLevel,
            bool bDeviceIsReadOnly, out string strEncodedListOfWizards);


        [DispId(8)]
        int SetWizardLCID(int nLCID);

        /// <summary>
        /// The Lang variants add a display schema instance number and a client application number
        /// to the base parameters.
        /// </summary>
        [DispId(9)]
        int ListWizardsLang(int nSchemaInstanceNumber, int nDisplaySchemaInstanceNumber,
			int nClientInstallLevel, int nClientApp,
            bool bDeviceIsReadOnly, bool bLaunchIfSelected,
            out string strSelectedAssembly, out string strSelectedClass, out string strSelectedDescription,
            out int nWizardReturn);

        [DispId(10)]
        int LaunchWizardLang(int nSchemaInstanceNumber, int nDisplaySchemaInstanceNumber, int nClientApp,
			string strSelectedAssembly, string strSelectedClass,
            bool bDeviceIsReadOnly, out int nWizardReturn);

        /// <summary>
        /// The HWND variants, DispIds 11 to 16, put a window handle first, passed as a 32-bit int,
        /// ahead of the same parameters as their counterparts.
        /// </summary>
        [DispId(11)]
        int ListWizardsHWND(int hwnd, int nSchemaInstanceNumber, int nClientInstallLevel,
            bool bDeviceIsReadOnly, bool bLaunchIfSelected,
            out string strSelectedAssembly, out string strSelectedClass, out string strSelectedDescription,
            out int nWizardReturn);

        [DispId(12)]
        int LaunchWizardHWND(int hwnd, int nSchemaInstanceNumber, string strSelectedAssembly, string strSelectedClass,
            bool bDeviceIsReadOnly, out int nWizardReturn);

        [DispId(13)]
        int LgxListWizardsHWND(int hwnd, int nSchemaInstanceNumber, int nClientInstallLevel,
            bool bDeviceIsReadOnly, bool bLaunchIfSelected,
            out string strSelectedAssembly, out string strSelectedClass, out string strSelectedDescription,
            out int nWizardReturn);

        [DispId(14)]
        int LgxLaunchWizardHWND(int hwnd, int nSchemaInstanceNumber, string strSelectedAssembly, string strSelectedClass,
            bool bDeviceIsReadOnly, out int nWizardReturn);

        [DispId(15)]
        int ListWizardsLangHWND(int hwnd, int nSchemaInstanceNumber, int nDisplaySchemaInstanceNumber,
            int nClientInstallLevel, int nClientApp,
            bool bDeviceIsReadOnly, bool bLaunchIfSelected,
            out string strSelectedAssembly, out string strSelectedClass, out string strSelectedDescription,
            out int nWizardReturn);

        [DispId(16)]
        int LaunchWizardLangHWND(int hwnd, int nSchemaInstanceNumber, int nDisplaySchemaInstanceNumber, int nClientApp,
            string strSelectedAssembly, string strSelectedClass,
            bool bDeviceIsReadOnly, out int nWizardReturn);
	}

	/// <summary>
	/// Its own Guid and DispIds, numbered 1 to 7 independently of IWizardBrowseDriveTools, take a
	/// port number where that interface takes a schema instance number.
	/// </summary>
	[Guid("60BA0D51-B8AF-11D3-9495-0060B0F8E92E"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), ComVisible(true)]
	public interface IWizardBrowseDriveExplorer
	{
		[DispId(1)]
        int ListWizards(int nPortNumber, bool bLaunchIfSelected, int nClientLevel,
                bool bDeviceIsReadOnly,
                out string strSelectedAssembly, out string strSelectedClass, out string strSelectedDescription,
                out int nWizardReturn);
		
		[DispId(2)]
		int LaunchWizard(int nPortNumber, string strSelectedAssembly, string strSelectedClass,
            bool bDeviceIsReadOnly, out int nWizardReturn);
		
		[DispId(3)]
        int GetListOfWizards(int nPortNumber, int nClientInstallLevel,
                bool bDeviceIsReadOnly, out string strEncodedListOfWizards);
        
		[DispId(4)]
		int LoadWizardDLLs();

        [DispId(5)]
        int SetWizardLCID(int nLCID);

        [DispId(6)]
        int ListWizardsHWND(int hwnd, int nPortNumber, bool bLaunchIfSelected, int nClientLevel,
            bool bDeviceIsReadOnly,
            out string strSelectedAssembly, out string strSelectedClass, out string strSelectedDescription,
            out int nWizardReturn);

        [DispId(7)]
        int LaunchWizardHWND(int hwnd, int nPortNumber, string strSelectedAssembly, string strSelectedClass,
            bool bDeviceIsReadOnly, out int nWizardReturn);
	}

	/// <summary>
	/// As an IUnknown interface it is bound by vtable slot, so the declaration order of these
	/// methods is part of the contract and must not change.
	/// </summary>
	[Guid("60BA0D54-B8AF-11D3-9495-0060B0F8E92E"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComVisible(true)]
	public interface ICOMWizard
	{
		int LaunchWizard(out int nWizardReturn, out bool bWizardCanLaunchAgain);

        /// <summary>
        /// The Initialize variants take a schema instance number or a port number along with the
        /// read-only flag. The _2 forms add a display schema instance number.
        /// </summary>
        int Initialize_DT_1(
            int nSchemaInstanceNumber,
            bool bDeviceIsReadOnly);

        int Initialize_AOP_1(
            int nSchemaInstanceNumber,
            bool bDeviceIsReadOnly);

        int Initialize_DE_1(
            int nPortNumber,
            bool bDeviceIsReadOnly);

        int Initialize_DT_2(
            int nSchemaInstanceNumber,
            int nDisplaySchemaInstanceNumber,
            bool bDeviceIsReadOnly);

        int Initialize_AOP_2(
            int nSchemaInstanceNumber,
            int nDisplaySchemaInstanceNumber,
            bool bDeviceIsReadOnly);

		int SetWizardLCID(int nLCID);
        
        /// <summary>
        /// The parent window handle arrives as an int, matching the hwnd parameters of the browse
        /// interfaces.
        /// </summary>
        int LaunchWizardModeless(int nParentHwnd);
        
        /// <summary>
        /// This is a COM method returning an int status, separate from IDisposable.Dispose.
        /// </summary>
        int Dispose();

	}
}
