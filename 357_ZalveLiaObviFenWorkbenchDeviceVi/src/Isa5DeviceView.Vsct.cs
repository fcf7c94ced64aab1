using System;
using System.Diagnostics;
using System.CodeDom.Compiler;

namespace ZalveLia.ObviFen.Workbench.DeviceView.Vsx
{
	//------------------------------------------------------------------------------
	// This file will contain all the Guids and indexes to the menu
	// resources and command IDs defined in the vsct file.
	//------------------------------------------------------------------------------

	/// <summary>
	/// This class is the holder of the struct that represents all the GUIDs defined in the VSCT file; we use it to
	/// reference this values when we need to refer to the project from inside our custom code.
	/// </summary>
	[GeneratedCode( "ZalveLia.VSCTCodeGeneratorVS2010.VSCTCodeGenerator", "1.0.0.0" )]
	[DebuggerNonUserCode]
	public class Isa5DeviceViewVsct
	{
		public const string guidISa5DeviceViewPkgString = "ee72fb7b-e853-4955-bb34-8c09276f7a7a";
		public const string guidISa5DeviceViewCmdSetString = "ea610642-9bad-4a7b-88e6-b53d3e6aa504";
		public const string guidFailoverImageString = "e3a086de-9ea2-476f-8c5c-917fc8261066";

		public const int IDG_FAILOVER_CONFIGURATION = 0x1000;

		public const int CMD_FailoverConfiguration = 0x2000;

        public const int bmpFailover = 1;

		public static readonly Guid guidISa5DeviceViewPkg = new Guid ( guidISa5DeviceViewPkgString );
		public static readonly Guid guidISa5DeviceViewCmdSet = new Guid( guidISa5DeviceViewCmdSetString );
        public static readonly Guid guidFailoverImage = new Guid( guidFailoverImageString );
	}
}
