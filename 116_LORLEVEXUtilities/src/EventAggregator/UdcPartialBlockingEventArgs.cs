/*
 * Carries a workspace and one of four blocking modes, kept as mutually exclusive flags. Each
 * Enable method clears all four flags before setting its own, so exactly one is true at a time. A
 * new instance starts with no blocking.
 */
using System;

namespace LORLEVEX.Utilities.EventAggregator
{
    public class UdcPartialBlockingEventArgs : EventArgs
    {
        public object Workspace { get; private set; }
        public bool IsFullBlockingEnabled { get; private set; }
        public bool IsMixedBlockingEnabled { get; private set; }
        public bool IsMixedWithInputBlockingEnabled { get; private set; }
        public bool IsNoBlockingEnabled { get; private set; }

        public UdcPartialBlockingEventArgs(object workspace)
        {
            Workspace = workspace;
            EnableNoBlockingEnabled();
        }

        /// <summary>
        /// Every caller sets one flag right after this, since on its own it leaves every mode off.
        /// </summary>
        private void DisableAllBlockingTypes()
        {
            IsFullBlockingEnabled = false;
            IsMixedBlockingEnabled = false;
            IsMixedWithInputBlockingEnabled = false;
            IsNoBlockingEnabled = false;
        }

        public void EnableFullBlocking()
        {
            DisableAllBlockingTypes();
            IsFullBlockingEnabled = true;
        }

        public void EnableMixedBlocking()
        {
            DisableAllBlockingTypes();
            IsMixedBlockingEnabled = true;
        }

        public void EnableMixedWithInputBlocking()
        {
            DisableAllBlockingTypes();
            IsMixedWithInputBlockingEnabled = true;
        }

        public void EnableNoBlockingEnabled()
        {
            DisableAllBlockingTypes();
            IsNoBlockingEnabled = true;
        }
    }
}
