namespace ZalveLia.Acf.Core.Rights
{
    /// <summary>
    /// A set of feature permissions that tells when the access of one of them changes.
    /// </summary>
    public interface IAcfFeaturePermissionCollection : INotifyFeaturePermissionAccessChanged
    {
    }
}
