/*
 * Holds shared CIP constants; its only member, ANYINSTANCE, is 0xFFFF, the largest UInt16 value.
 */
using System;

namespace TorvaZa.ConnectedComponentsWorkbench.InfoModelBase
{
    public sealed class DeviceInfoConstants
    {
        public DeviceInfoConstants() { }

        #region Class and Attribute codes for CAM profile

        public const UInt16 ANYINSTANCE = 0xFFFF;

        #endregion

    }
}
