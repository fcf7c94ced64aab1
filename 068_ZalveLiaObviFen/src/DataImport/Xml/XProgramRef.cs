using System.Linq;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.Acf;
using ZalveLia.ObviFen.Control.Iec61499;
using ZalveLia.ObviFen.DataImport.IXml;
using ZalveLia.ObviFen.DeviceManagement;

namespace ZalveLia.ObviFen.DataImport.Xml
{
    /// <summary>
    /// Represents a program that is used in a configuration or composite application.
    /// </summary>
    /// <viewpoints-derivation>SourceDocumentation</viewpoints-derivation>
    /// <solution-templates>None</solution-templates>
    public class XProgramRef : XPouRef
    {

        /// <summary>  
        /// Gets the name of the element.  
        /// </summary>  
        /// <value></value>
        /// <viewpoints-derivation>SourceDocumentation</viewpoints-derivation>
        /// <solution-templates>None</solution-templates>
        /// <errors>
        /// The following exception types will not be raised, even though they derive from TypeLoadException:
        /// FieldAccessException
        /// MethodAccessException
        /// MissingFieldException
        /// MissingMethodException
        /// </errors>
        public override string ElementName
        {
            get
            {
                return "Program";
            }
        }

        /// <summary>  
        /// Gets or sets the interrupt name.  
        /// </summary>  
        /// <value>The interrupt name.</value>  
        public string Interrupt
        {
            get { return ReadAttribute(() => Interrupt, string.Empty); }
            set { WriteAttribute(() => Interrupt, value); }
        }

        /// <summary>  
        /// Gets or sets the interrupt value.  
        /// </summary>  
        /// <value>The interrupt value.</value>  
        public string InterruptValue
        {
            get { return ReadAttribute(() => InterruptValue, string.Empty); }
            set { WriteAttribute(() => InterruptValue, value); }
        }

        /// <summary>  
        /// Creates the program refered to by this instance and adds it to the specified resource.  
        /// </summary>  
        /// <param name="resource">The resource.</param>
        /// <returns></returns>  
        /// <viewpoints-derivation>SourceDocumentation</viewpoints-derivation>
        /// <solution-templates>None</solution-templates>
        public override IAcfPou CreateAndAddPou(Isa5Resource resource)
        {
            // The Is1499 attribute written on export decides which program type is created on
            // import.
            if (this.Is1499)
                return XPous.CreatePou<IIsa5Iec61499Program>(this, resource);
            return XPous.CreatePou<IAcfProgram>(this, resource);
        }

        /// <summary>  
        /// Exports the specified pou to the specified file.  
        /// </summary>  
        /// <param name="resource">The resource.</param>  
        /// <param name="pou">The pou.</param>  
        /// <param name="options">The export options.</param> 
        /// <viewpoints-derivation>SourceDocumentation</viewpoints-derivation>
        /// <solution-templates>None</solution-templates>  
        public override void Export(Isa5Resource resource, Isa5Pou pou, ExportOptions options)
        {
            base.Export(resource, pou, options);
            // Only the first interrupt bound to this pou is exported; a program without one leaves
            // both attributes unset.
            IIsa5ResourceInterrupt resInterrupt = resource.GetInterrupts().FirstOrDefault(i => i.Program == pou);
            if (resInterrupt != null)
            {
                this.Interrupt = resInterrupt.Interrupt.Name;
                // The initial value is stored as text and parsed back by SetInitialValue using the
                // interrupt's data type.
                this.InterruptValue = resInterrupt.InitialValue.ToString();
            }
        }

        /// <summary>  
        /// Imports the pou from the specified file into the specified pou instance.  
        /// </summary>  
        /// <param name="resource">The resource.</param>  
        /// <param name="pou">The older pou instance.</param>  
        /// <param name="options">The import options.</param> 
        /// <viewpoints-derivation>SourceDocumentation</viewpoints-derivation>
        /// <solution-templates>None</solution-templates>  
        public override void Import(Isa5Resource resource, Isa5Pou pou, ImportOptions options)
        {
            base.Import(resource, pou, options);
            // These casts throw when the resource is not inside an Isa5Configuration or its Info
            // is not an Isa5Target.
            var config = (Isa5Configuration)resource.Parent;
            var trg = (Isa5Target)config.Info;

            // Any path that cannot tie the program to a named target interrupt removes an existing
            // binding, so the resource ends up matching the XML.
            bool removeResource = false;
            //We must have the same interrupt  
            IIsa5ResourceInterrupt resInterrupt = resource.GetInterrupts().FirstOrDefault(i => i.Program == pou);
            if (!string.IsNullOrEmpty(this.Interrupt))
            {
                // The interrupt is matched by exact name on the target; a name the target lacks
                // falls through to removal.
                IIsa5TargetInterrupt trgInterrupt = trg.Interrupts.FirstOrDefault(i => i.Name == this.Interrupt);
                if (resInterrupt != null && trgInterrupt != null)
                {
                    resInterrupt.Interrupt = trgInterrupt;
                    this.SetInitialValue(resInterrupt);
                }
                else if (trgInterrupt != null)
                {
                    // The binding is fully set up before it is added to the resource.
                    resInterrupt = resource.CreateInterrupt();
                    // This cast throws if the pou being imported is not an IIsa5Program.
                    resInterrupt.Program = (IIsa5Program)pou;
                    resInterrupt.Interrupt = trgInterrupt;
                    this.SetInitialValue(resInterrupt);
                    resource.AddInterrupt(resInterrupt);
                }
                else
                    removeResource = true;
            }
            else
                removeResource = true;

            // Removal happens only when a binding existed; nothing else is changed for a program
            // with no interrupt.
            if (removeResource && resInterrupt != null)
                resource.RemoveInterrupt(resInterrupt);
        }

        /// <summary>
        /// The interrupt must already be assigned before this runs, because the value is parsed
        /// with the data type that binding exposes.
        /// </summary>
        private void SetInitialValue(IIsa5ResourceInterrupt resInterrupt)
        {
            // Complex types are parsed field by field, so the stored text must follow their field
            // layout.
            if (resInterrupt.DataType is IAcfFieldCollectionProvider && resInterrupt.DataType.IsComplexType)
            {
                IAcfFieldCollectionProvider fieldsToRead = (IAcfFieldCollectionProvider)resInterrupt.DataType;
                resInterrupt.InitialValue = new Isa5ComplexBodyValue(this.InterruptValue, fieldsToRead.Fields);
            }
            else if (resInterrupt.DataType is IIsa5DataType)
            {
                resInterrupt.InitialValue = new Isa5SimpleBodyValue(this.InterruptValue, resInterrupt.DataType);
            }
            else
            {
                // An unrecognized data type gets an empty value and the stored text is discarded.
                resInterrupt.InitialValue = new AcfValue(string.Empty);
            }
        }
    }
}
