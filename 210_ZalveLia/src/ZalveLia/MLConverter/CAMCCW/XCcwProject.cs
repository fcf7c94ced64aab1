using System;
using System.Globalization;
using System.Linq;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.ObviFen.Control.Iec61131;

namespace ZalveLia.MLConverter.CAMCCW
{
    /// <summary>
    /// This nested class implements the xml node NodeType.
    /// Based on CDATA implementation, it is a hack for XSD serializer that simply fails to serialize CDATA nodes.
    /// You need to call Content property to get or set its value for reliable behavior.
    /// </summary>
    [Serializable()]
    public class NodeType
    {
        [System.Xml.Serialization.XmlIgnore]
        public string Content { get; set; }

        /// <summary>
        /// XmlSerializer writes this array as the element text, so Content goes out as a single
        /// CDATA section; when reading, only one CDATA or text node is accepted.
        /// </summary>
        [System.Xml.Serialization.XmlText]
        public System.Xml.XmlNode[] CDataContent
        {
            get
            {
                var dummy = new System.Xml.XmlDocument();
                return new System.Xml.XmlNode[] { dummy.CreateCDataSection(Content) };
            }
            set
            {
                // A null array clears Content, and any count other than one throws.
                if (value == null)
                {
                    Content = null;
                    return;
                }
                if (value.Length != 1)
                {
                    throw new InvalidOperationException(string.Format("Invalid array length {0}", value.Length));
                }
                System.Xml.XmlNode node = value[0];
                if (node is System.Xml.XmlCDataSection castedCDataSection)
                {
                    Content = castedCDataSection.Data;
                }
                else if (node is System.Xml.XmlText castedXmlText)
                {
                    Content = node.InnerText;
                }
                else
                {
                    throw new InvalidOperationException(string.Format("Invalid node type {0}", node.NodeType));
                }
            }
        }
    }

    /// <summary>
    /// POU factory to map domain type to serializable one
    /// </summary>
    public class XCcwProjectFactory
    {
        private const string DefaultName = "Controller";
        
        /// <summary>
        /// Create a present-able object for serialization from a domain object
        /// </summary>
        /// <param name="isa5Library"></param>
        /// <returns></returns>
        public Project CreateNewXProject(IIsa5Library isa5Library)
        {
            if (isa5Library == null)
                throw new ArgumentNullException(nameof(isa5Library));
            
            // CCW needs a resource to fire-up its conversion, so we need to ensure there is at least 1 configuration / resource
            EnsureAtLeastOneConfigOneResource(isa5Library);

            // We only serialize the first configuration / resource of the library (POU ML Converter considers only one resource per configuration anyway)
            var isa5Configuration = System.Linq.Enumerable.FirstOrDefault(isa5Library.Configurations) as IIsa5Configuration;
            // The null branches fall back to "Micro800" names; after the step above, they apply
            // only if the first item is not an IIsa5Configuration or IIsa5Resource.
            IIsa5Resource isa5Resource = null;
            if (isa5Configuration is not null)
            {
                isa5Resource = System.Linq.Enumerable.FirstOrDefault(isa5Configuration.Resources) as IIsa5Resource;
            }

            // If project is empty, we define fake resource for CCW 
            var xProject = new Project
            {
                Name = isa5Library.Name
            };
            var xResource = new Resource
            {
                Name = isa5Resource is null ? "Micro800" : isa5Resource.Name,
                ResourceNb = isa5Resource is null ? "1" : isa5Resource.Number.ToString(CultureInfo.InvariantCulture),
            };
            // The configuration refers to its resource by name only, so the two names must match;
            // the resource itself goes in XResources and is saved to its own file.
            var xResourceConfig = new ConfigurationResource { Name = xResource.Name };
            var xConfiguration = new Configuration
            {
                Name = isa5Configuration is null ? "Micro800" : isa5Configuration.Name,
                Resource = new ConfigurationResource[]
                    {
                        xResourceConfig,
                    },
            };
            xConfiguration.XResources.Add(xResource);
            xProject.XConfigurations.Add(xConfiguration);
            xProject.Configurations = new ProjectConfigurationsConfiguration[]
            {
                new ProjectConfigurationsConfiguration { Name = xConfiguration.Name },
            };

            // We need a header so ensure FileVersion compatibility (or Log is filled with attributes errors)
            xProject.FileHeader = new ProjectFileHeader[1]
            {
                new ProjectFileHeader
                {
                    // Version is formatted with the invariant culture so the header does not
                    // depend on the machine's locale.
                    CompanyName = isa5Library.Company,
                    ProductName = isa5Library.Product,
                    ProductVersion = isa5Library.Version.ToString(CultureInfo.InvariantCulture),
                    CompanyUrl = "http://www.vendor.example"
                }
            };
            
            return xProject;
        }

        /// <summary>
        /// CCW needs a resource to fire-up its conversion, so we need to ensure there is at least 1 configuration / resource and translate these objects in case of error.
        /// </summary>
        /// <param name="isa5Library"></param>
        private void EnsureAtLeastOneConfigOneResource(IIsa5Library isa5Library)
        {
            // Adds a configuration only when none exist, so calling this again adds nothing.
            if (!isa5Library.Configurations.Any())
            {
                IAcfConfiguration configuration = isa5Library.CreateConfiguration();
                configuration.Name = DefaultName;
                isa5Library.Configurations.Add(configuration);
            }

            var isa5Configuration = isa5Library.Configurations.FirstOrDefault();
            if (isa5Configuration is null)
            {
                throw new InvalidOperationException("Could not add a new IEC61131 Configuration.");
            }
            if (!isa5Configuration.Resources.Any())
            {
                var isa5Resource = isa5Configuration.CreateResource();
                isa5Resource.Name = DefaultName;
                isa5Configuration.Resources.Add(isa5Resource);
            }
            if (isa5Configuration.Resources.FirstOrDefault() is null)
            {
                throw new InvalidOperationException("Could not add a new IEC61131 Resource.");
            }
        }
    }

    /// <summary>
    /// This class defines the options used to load an instance of domain type to its serializable representation
    /// </summary>
    public class XOptions
    {
        /// <summary>
        /// Used as the file extension when loading and saving each resource file, so it must be set
        /// before Configuration.Load or Save runs.
        /// </summary>
        public string FileDefaultExtension { get; set; }

        public string FileVersion
        {
            get { return "200.00.002"; }
        }
    }
}
