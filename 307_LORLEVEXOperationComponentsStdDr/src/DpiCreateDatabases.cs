namespace LORLEVEX.OperationComponents.StdDrive
{
    using Model.StdDrive;
    using Model.DPI;
    using Utilities;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    /// <summary>
    /// Provides the language choices for building the parameter databases of the configured DPI
    /// node.
    /// </summary>
    public class DpiCreateDatabases : StdDriveCreateDatabases
    {
        private Model.DPI.Node.IDpiNode m_node;
        private IEnumerable<StdDriveLanguage> m_availableLanguages;
        private StdDriveLanguage m_currentLanguage;
        private IList<StdDriveLanguage> m_defaultLanguages;


        public override void Initialize(IWorkflowConfiguration workflowConfiguration)
        {
            base.Initialize(workflowConfiguration);
            m_node = (Model.DPI.Node.IDpiNode)workflowConfiguration.ConfiguredNode;
            // When there is no primary module, 255 is used as the current language, and the
            // available and default languages stay null.
            m_currentLanguage = m_node.PrimaryModule?.DeviceLanguage.Language.Data.Value ?? (StdDriveLanguage)255;
            m_availableLanguages = m_node.PrimaryModule?.DeviceLanguage.SupportedLanguages.Data.Value;
            if (m_node.PrimaryModule.IsNotNull())
                m_defaultLanguages = PopulateDefaultLanguages();
        }

        /// <summary>
        /// English always comes first, followed by the device language. The UI culture language is
        /// added only if the device supports it. Distinct removes duplicates while keeping that
        /// order.
        /// </summary>
        private IList<StdDriveLanguage> PopulateDefaultLanguages()
        {
            var defaultLanguages = new List<StdDriveLanguage>();
            defaultLanguages.Add(StdDriveLanguage.English);
            defaultLanguages.Add(m_node.PrimaryModule.DeviceLanguage.Language.Data.Value);
            StdDriveLanguage current = default(StdDriveLanguage);
            if (m_node.PrimaryModule.DisplayLanguage.TryGetLanguage(CultureInfo.CurrentUICulture.LCID, out current) &&
                m_node.PrimaryModule.DeviceLanguage.SupportedLanguages.Data.Value.Contains(current))
            {
                defaultLanguages.Add(current);
            }

            return defaultLanguages.Distinct().ToList();
        }

        public override IEnumerable<StdDriveLanguage> AvailableLanguages { get { return m_availableLanguages; } }
        public override StdDriveLanguage CurrentLanguage { get { return m_currentLanguage; } }
        public override IList<StdDriveLanguage> DefaultLanguages { get { return m_defaultLanguages; } }
    }
}
