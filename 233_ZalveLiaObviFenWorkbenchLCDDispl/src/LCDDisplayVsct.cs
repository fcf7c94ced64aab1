using System;
using System.CodeDom.Compiler;
using System.Diagnostics;

namespace ZalveLia.ObviFen.Workbench.LCDDisplay.Vsx {
  [GeneratedCode("ZalveLia.VSCTCodeGeneratorVS2010.VSCTCodeGenerator", "1.0.0.0")]
  [DebuggerNonUserCode]
  public class LCDDisplayVsct {
		public const string guidLCDDisplayPkgString = "aacd6ca9-1ee9-4874-b8b8-701b22faeb4f";
		public const string guidLCDDisplayCmdSetString = "095f6b5b-275f-4a91-9a07-c8a395045a38";
		public const string guidImagesString = "363797e1-ac7e-4674-8dd2-834854a10937";
		public const int MyMenuGroup = 4128;
		public const int CMD_LCDDisplayToolWindow = 257;
		public const int CMD_CommunicationAccessToolWindow = 258;
		public const int bmpPic1 = 1;
		public const int bmpPic2 = 2;
		public static readonly Guid guidLCDDisplayPkg = new Guid(guidLCDDisplayPkgString);
		public static readonly Guid guidLCDDisplayCmdSet = new Guid(guidLCDDisplayCmdSetString);
		public static readonly Guid guidImages = new Guid(guidImagesString);
	}
}
