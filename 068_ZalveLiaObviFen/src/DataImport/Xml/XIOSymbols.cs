/*
 * Carries the direct variables of a device instance in an IOSymbols element, one XIOSymbol per
 * direct variable, matched by PhysicalOrder. Export writes every direct variable and sets
 * AllIOSymbols. Import runs in two passes. The first clears channels. The second rebinds each
 * direct variable that has an XML entry, and when that changes its symbolic variable's full name,
 * it removes the variable under the old name from the resource.
 */
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
namespace ZalveLia.ObviFen.DataImport.Xml
{
    public class XIOSymbols : XmlBase
    {
        XmlCollection<XIOSymbol> _collection;

        public override string ElementName
        {
            get { return "IOSymbols"; }
        }

        public bool AllIOSymbols
        {
            get { return ReadAttribute(() => AllIOSymbols, false); }
            set { WriteAttribute(() => AllIOSymbols, value); }
        }

        /// <summary>
        /// The io and digital global symbols of a particular device
        /// </summary>
        public virtual IEnumerable<XIOSymbol> Collection
        {
            get
            {
                if (_collection == null)
                {
                    _collection = new XmlCollection<XIOSymbol>(Element);
                }
                return _collection;
            }
        }

        public void Export(IIsa5IODeviceInstance deviceInstance, ExportOptions options)
        {
            // Always true on export because every direct variable is written. Import in this class
            // never reads it.
            AllIOSymbols = true;
            foreach (Isa5DirectVariable directVariable in deviceInstance.DirectVariables)
            {
                var xIO = new XIOSymbol();
                xIO.Export(directVariable, options);
                ((XmlCollection<XIOSymbol>)Collection).Add(xIO);
            }
        }
        public void Import(Isa5Resource resource, IAcfSymbolicElementTable symbolTable, IIsa5IODeviceInstance deviceInstance, ImportOptions options)
        {
            // Overwrite all direct variables channels
            foreach (Isa5DirectVariable directVariable in deviceInstance.DirectVariables)
            {
                // PTrig variables keep their channel. Every other direct variable starts with a
                // null channel, so one that has no matching XML entry in the next pass ends up
                // with no channel.
                if(directVariable.SymbolicVariable.Kind != AcfVariableKind.PTrig)
                {
                    directVariable.SymbolicVariable.Channel = null;
                }
            }
            foreach (Isa5DirectVariable directVariable in deviceInstance.DirectVariables)
            {
                // Matched on PhysicalOrder, and the first entry with that order wins.
                var xIo = Collection.FirstOrDefault(s => s.PhysicalOrder == directVariable.PhysicalOrder);
                if (xIo != null)
                {
                    // Captured before Import because Import may change which symbolic variable is
                    // attached.
                    var oldSymbolName = directVariable.SymbolicVariable.FullName;

                    // Resets and update the direct variable
                    xIo.Import(resource, symbolTable, directVariable, options);

                    // Removes sondorous variables
                    if (oldSymbolName != directVariable.SymbolicVariable.FullName)
                    {
                        // Looks up the old name in the resource's variables. For example, if the
                        // name goes from "A" to "B", the first resource variable named "A" is
                        // removed. If none is found, nothing is removed.
                        var oldVariable = resource.Variables.FirstOrDefault(v => v.FullName == oldSymbolName);
                        if (oldVariable != null)
                        {
                            resource.Variables.Remove(oldVariable);
                        }
                    }
                }
            }
        }
    }
}
