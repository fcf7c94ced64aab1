/*
 * Declares FeaturePermissionAccessChanged, an event that carries FeaturePermissionAccessEventArgs.
 */
using System;

namespace ZalveLia.Acf.Core.Rights
{
    public interface INotifyFeaturePermissionAccessChanged
    {
        event EventHandler<FeaturePermissionAccessEventArgs> FeaturePermissionAccessChanged;
    }
}
