using System;
using System.Collections.Generic;
using Xunit;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.Control;

namespace ObviFen.Tests
{
    /// <summary>
    /// 068's values and paths on plain input: complex value text, relative project paths,
    /// negative durations and null operator references.
    /// </summary>
    public class ObviFenElementRegressionTests
    {
        // A space after a comma before a parenthesized element is no repeat count: the element is
        // one nested value.
        [Fact]
        public void ComplexValueTextWithSpaceBeforeParenthesisDecodes()
        {
            var units = new List<string>();

            Isa5ComplexBodyValue.DecodeComplexString(units, "1, (2,3)");

            Assert.Equal(new[] { "1", "2,3" }, units);
        }

        // A source folder above the library folder is reached by parent steps alone.
        [Fact]
        public void RelativePathToAnAncestorFolderIsOnlyParentSteps()
        {
            Assert.Equal(@"..\..\", Isa5ImportedBindingGroup.RelativePath(@"C:\W\P\Q", @"C:\W"));
            Assert.Equal(@"..\L", Isa5ImportedBindingGroup.RelativePath(@"C:\W\P", @"C:\W\L"));
        }

        // A negative duration keeps its sign and magnitude in its text.
        [Fact]
        public void NegativeDurationIsWrittenWithItsSign()
        {
            Assert.Equal("T#-1m5s", new Isa5ElementaryValue(TimeSpan.FromSeconds(-65), null).StringValue);

            var value = new AcfElementaryValue(null) { TimeValue = TimeSpan.FromSeconds(-65) };
            Assert.Equal("T#-1m5s", value.IEC61131TimeValue);
        }

        // Two null operator references are equal.
        [Fact]
        public void NullOperatorsCompareEqual()
        {
            Isa5Operator first = null;
            Isa5Operator second = null;

            Assert.True(first == second);
            Assert.False(first != second);
        }
    }
}
