using System.Collections.Generic;
using System.Xml.Linq;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.JALRITO.ControllerInfoProvider.Info;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Workbench.ImportExport.GUI.Model;

namespace ZalveLia.JALRITO.ControllerInfoProvider.Validation
{
    /// <summary>
    /// Checks, before an imported configuration replaces one of the project, that both are made
    /// for the same controller: a configuration of another controller is refused.
    /// </summary>
    public class ImportValidator : IIsa5XmlImportValidator
    {
        private const string ControllerMismatch =
            "The configuration to import is made for the controller {0}; the destination configuration {1} is made for the controller {2}.";

        private readonly LocalControllerInfoProvider _localProvider = new LocalControllerInfoProvider();
        private readonly ImportControllerInfoProvider _importProvider = new ImportControllerInfoProvider();

        /// <summary>
        /// One result: valid when the controllers are the same, invalid with the reason when they
        /// differ. No result when either side names no controller, so nothing is refused.
        /// </summary>
        public IEnumerable<IAcfValidationResult> Validate(XElement targetElement, Isa5Configuration destination)
        {
            var results = new List<IAcfValidationResult>();
            string imported = _importProvider.ReadControllerName(targetElement);
            string local = _localProvider.GetControllerName(destination);
            if (imported == null || local == null)
            {
                return results;
            }

            if (imported == local)
            {
                results.Add(new AcfValidationResult(destination, string.Empty, true));
            }
            else
            {
                results.Add(new AcfValidationResult(destination, string.Format(ControllerMismatch, imported, destination.Name, local), false));
            }

            return results;
        }
    }
}
