namespace TorvaZa.UI.Models
{
    /// <summary>
    /// What a host hands to DataItemBrowser.Initialize besides its client manager; made through
    /// CreateBuilder. The hosts in this product start every browser from the default context.
    /// </summary>
    public sealed class DataItemBrowserContext
    {
        private DataItemBrowserContext()
        {
        }

        public sealed class CreateBuilder
        {
            public DataItemBrowserContext Build()
            {
                return new DataItemBrowserContext();
            }
        }
    }
}
