using TORLELIX.ModelInterface.Common;
using Xunit;

namespace SafetyLogic.Tests
{
    public class CipPathRegressionTests
    {
        // A padded path with a 32-bit class segment (segment, pad, four value bytes) then an
        // 8-bit instance segment gives both codes.
        [Fact]
        public void PaddedPathWith32BitClassGivesClassAndInstance()
        {
            byte[] path = { 0x22, 0x00, 0xF5, 0x00, 0x00, 0x00, 0x24, 0x01 };

            CIPTypeInfo info = CIPUtil.GetCIPTypeInfoByEPathDataBlock(path, EPathType.Padded);

            Assert.Equal(0xF5, info.ClassCode);
            Assert.Equal(1, info.InstanceId);
        }
    }
}
