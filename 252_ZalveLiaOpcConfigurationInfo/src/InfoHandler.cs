namespace ZalveLia.Opc.ConfigurationInfo
{
    using ZalveLia.Opc.ProductInfo.Api;

    /// <summary>
    /// Classe pour traiter la configuration des fichiers de configuration
    /// </summary>
    public class InfoHandler
    {
        #region Private fields

        /// <summary>
        /// Classe pour traiter les fichiers de configuration
        /// </summary>
        private readonly IDocument _document = Creator.CreateDocument();

        /// <summary>
        /// Renseignement sur le produit
        /// </summary>
        private readonly IProductInfo _productInfo = ZalveLia.Opc.ProductInfo.ProductInfoInstance.ProductInfo;

        #endregion

        #region Constructor

        /// <summary>
        /// Loads the product's XML file straight away; a missing or invalid file makes the
        /// constructor throw.
        /// </summary>
        public InfoHandler()
        {
            this.Configuration = this._document.Load(this._productInfo.OpcXmlPath);
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Renseignement sur le produit
        /// </summary>
        public IProductInfo ProductInfo
        {
            get { return this._productInfo; }
        }

        /// <summary>
        /// Configurations de la carte
        /// </summary>
        public IConfiguration Configuration { get; private set; }

        #endregion


        /// <summary>
        /// Overwrites the same file it was loaded from.
        /// </summary>
        public void Save()
        {
            this._document.Save(this.Configuration, this._productInfo.OpcXmlPath);
        }
    }
}
