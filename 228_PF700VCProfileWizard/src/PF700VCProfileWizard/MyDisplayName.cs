namespace PF700VCProfileWizard
{
    /// <summary>A property's display name, read from the wizard's resources under the given key
    /// (null where the key is missing).</summary>
    public class MyDisplayName : System.ComponentModel.DisplayNameAttribute
    {
        public MyDisplayName(string name) : base(name)
        {
        }

        public override string DisplayName
        {
            get { return (string)My.Resources.Resources.ResourceManager.GetObject(base.DisplayName); }
        }
    }
}
