using System;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;

namespace ZalveLia.ObviFen.DataImport.Xml
{
    /// <summary>
    /// Represents a function that is used in a custom library.
    /// </summary>
    /// <viewpoints-derivation>SourceDocumentation</viewpoints-derivation>
    /// <solution-templates>None</solution-templates>
    public class XFunctionRef:XPouRef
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
                // This element name tells function references apart from program and function
                // block entries in the exchange file, so it must stay stable.
                return "Function";
            }
        }

        /// <summary>  
        /// Creates the pou refered to by the instance and adds it to the specified resource.  
        /// </summary>  
        /// <param name="resource">The resource.</param>
        /// <returns></returns>  
        /// <viewpoints-derivation>SourceDocumentation</viewpoints-derivation>
        /// <solution-templates>None</solution-templates>
        public override IAcfPou CreateAndAddPou(ObviFen.Control.Iec61131.Isa5Resource resource)
        {
            // The pou is built from this reference as an IAcfFunction and added to the given
            // resource by XPous.CreatePou.
            return XPous.CreatePou<IAcfFunction>(this, resource);
        }
    }
}
