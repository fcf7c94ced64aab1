using System;
using System.Drawing;
using System.Reflection;
using Microsoft.VisualStudio.Shell.Interop;
using Softing.OPCToolbox;
using Xunit;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Acf.DebugEngine;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.VsxBase.Utility;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.ObviFen.CrossReference;
using ZalveLia.ObviFen.DeviceManagement;

namespace ObviFen.Tests
{
    public class ObviFenAuthoringRegressionTests
    {
        // A reference position written as "line,column" puts the line on Y and the column on X.
        [Fact]
        public void ReferencePositionIsReadAsLineThenColumn()
        {
            var info = new Isa5CrossReferenceInfo(null, null);
            typeof(Isa5CrossReferenceInfo).GetProperty("ReferenceText", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(info, "<FBD>,(Cfg,Res,Prog):(12,5)");

            Assert.Null(info.ReferencePou);
            Assert.Equal(new Point(5, 12), info.LocationCoordinate);
        }

        // A WORD value above 255 is written as a 16-bit value.
        [Fact]
        public void WordValueAboveByteRangeIsConverted()
        {
            var convert = typeof(Isa5MonitoringSubscription).GetMethod("Convert", BindingFlags.NonPublic | BindingFlags.Static);

            var value = (ValueQT)convert.Invoke(null, new object[] { "1000", AcfStandardDataType.Word });

            Assert.Equal((ushort)1000, value.Data);
        }

        // A body document made while the debugger runs marks edits made after the debugger returns to design mode.
        [Fact]
        public void BodyOpenedWhileDebuggingMarksLaterEditsDirty()
        {
            new DebuggingShell();
            DebuggerListener.Instance.OnModeChange(DBGMODE.DBGMODE_Run);
            var document = new Isa5PouBodyDocument();
            try
            {
                DebuggerListener.Instance.OnModeChange(DBGMODE.DBGMODE_Design);
                document.Moniker = "Prog1.stf";

                Assert.True((bool)typeof(Isa5PouBodyDocument).GetField("_isPouBodyContentChanged", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(document));
            }
            finally
            {
                DebuggerListener.Instance.OnModeChange(DBGMODE.DBGMODE_Design);
                DebuggerListener.Instance.OnDebugModeChanged -= (Action<AcfDBGMODE>)Delegate.CreateDelegate(typeof(Action<AcfDBGMODE>), document,
                    typeof(Isa5PouBodyDocument).GetMethod("OnDebugModeChanged", BindingFlags.NonPublic | BindingFlags.Instance));
                typeof(AcfShell).GetField("_shell", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            }
        }

        private sealed class DebuggingShell : AcfShell
        {
            public DebuggingShell() : base(null) { }

            protected override bool IsDesignModeCore() => false;
        }
    }
}
