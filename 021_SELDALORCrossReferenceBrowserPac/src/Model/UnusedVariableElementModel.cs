/*
 * Extends the variable model for variables that have no referring entry, deriving device,
 * container and language kind from the variable's own ancestors instead of from a referring
 * expression. These extra values are filled after the base columns during Initialize.
 */
using ZalveLia.ObviFen;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using CCWUtilities = TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;

namespace SELDALOR.CrossReferenceBrowserPackage.Model
{
    public class UnusedVariableElementModel : VariableElementModel
    {
        /// <summary>
        /// Null until Initialize runs. They mirror the device, container and container kind cells
        /// that ReferringElementModel provides for used variables.
        /// </summary>
        private string _device;
        private string _container;
        private ContainerKind _containerKind;

        public UnusedVariableElementModel(IIsa5Variable variable)
            : base(variable)
        {
        }

        public string Device
        {
            get { return _device; }
        }

        public string Container
        {
            get { return _container; }
        }

        public ContainerKind ContainerKind
        {
            get { return _containerKind; }
        }

        /// <summary>
        /// Base columns are filled first, then the location columns; all of them are computed only
        /// once.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            _device = GetDevice();
            _container = GetContainer();
            _containerKind = GetContainerKind();
        }        

        private string GetDevice()
        {
            // The device is the nearest ancestor resource of the variable, or empty if it has
            // none.
            var device = CCWUtilities.AcfUtil.GetParentOfType<ZalveLia.Acf.Control.IAcfResource>(_variable);
            if (device != null)
                return device.Name;
            return string.Empty;
        }

        private string GetContainer()
        {
            // The same search order as the referring model: program, function block POU name, then
            // function.
            var program = CCWUtilities.AcfUtil.GetParentOfType<IIsa5Program>(_variable);
            if (program != null)
                return program.Name;

            var functionBlock = CCWUtilities.AcfUtil.GetParentOfType<IIsa5FunctionBlock>(_variable);
            if (functionBlock != null)
                return functionBlock.Pou.Name;

            var function = CCWUtilities.AcfUtil.GetParentOfType<IIsa5Function>(_variable);
            if (function != null)
                return function.Name;

            return string.Empty;
        }

        private ContainerKind GetContainerKind()
        {
            // With no referring expression available, the kind comes from the enclosing POU's
            // language; a missing POU or an unlisted language gives Others.
            var container = CCWUtilities.AcfUtil.GetParentOfType<IIsa5Pou>(SymbolicElement);
            if (container == null)
                return ContainerKind.Others;

            if (container.Language == Isa5Language.LD)
                return ContainerKind.LD;
            else  if (container.Language == Isa5Language.FBD)
                return ContainerKind.FBD;
            else if (container.Language == Isa5Language.ST)
                return ContainerKind.ST;

            return ContainerKind.Others;
        }
    }
}
