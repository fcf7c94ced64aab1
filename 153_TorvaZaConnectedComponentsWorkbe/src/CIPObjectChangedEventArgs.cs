/*
 * Event data naming a CIP configuration object that changed and whether the change removed it;
 * both values are fixed at construction.
 */
using System;

namespace TorvaZa.ConnectedComponentsWorkbench.InfoModelBase
{
    public class CIPObjectChangedEventArgs : EventArgs
    {
        public CIPObjectChangedEventArgs(ICIPConfigObject cipObject, bool objectWasRemoved)
        {
            this.CIPObject = cipObject;
            this.ObjectWasRemoved = objectWasRemoved;
        }

        public ICIPConfigObject CIPObject { get; private set; }
        public bool ObjectWasRemoved { get; private set; }
    }
}
