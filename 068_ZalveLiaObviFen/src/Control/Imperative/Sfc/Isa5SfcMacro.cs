using System.ComponentModel.Composition;

using ZalveLia.Acf;
using ZalveLia.ObviFen.Aam;
using ZalveLia.Acf.Control.Imperative.Sfc;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core;
using ZalveLia.Acf.Core.Graphical;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.Acf.Core.Rights;

namespace ZalveLia.ObviFen.Control.Imperative.Sfc
{
    /// <summary>
    /// The ZalveLia 5 SFC macro
    /// </summary>
    public class Isa5SfcMacro : Isa5SfcElement, IAcfSfcMacro, IAcfLanguageContainer
    {
        /// <summary>
        /// The statement collection is created on first access to SfcStatements and disposed
        /// together with the macro.
        /// </summary>
        private IAcfCollection<IAcfSfcElement> _statements;
        /// <summary>
        /// Initializes a new instance of the <see cref="Isa5SfcMacro"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public Isa5SfcMacro(IAcfElement context)
            : base(context)
        {
        }

        #region IAcfSfcMacro  
        
        /// <summary>
        /// Gets the sfc statements.
        /// </summary>
        /// <value>The sfc statements.</value>
        public IAcfCollection<IAcfSfcElement> SfcStatements
        {
            get
            {
                lock(this.SyncRoot)
                {
                    return GetSfcStatements();                    
                }
            }
        }

        /// <summary>
        /// Gets the sfc statements.
        /// </summary>
        /// <returns></returns>
        private IAcfCollection<IAcfSfcElement> GetSfcStatements()
        {
            // This is called only under SyncRoot from SfcStatements, so the lazy creation cannot
            // run twice at once.
            return _statements ?? InitializeStatements();            
        }

        /// <summary>
        /// Initializes the statements.
        /// </summary>
        /// <returns></returns>
        private IAcfCollection<IAcfSfcElement> InitializeStatements()
        {
            _statements = new Isa5SfcElementCollection();
            PostInitializeChild(_statements);
            return _statements;
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The field is cleared even when disposing is false, so a disposed macro never
                // hands out the old collection and would build a new one instead.
                Isa5Element.DisposePart(_statements);   
            }
            _statements = null;
            base.Dispose(disposing);
        }
        #endregion   

        #region Implements IAcfSfcLanguageContainer

        /// <summary>
        /// Gets the kind.
        /// </summary>
        /// <value>The kind.</value>
        public AcfLanguageContainerKind Kind
        {
            get
            { 
                // A macro always presents itself as an SFC language container, whatever its
                // content.
                return AcfLanguageContainerKind.Sfc;
            }
        }



        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        string IAcfLanguageContainer.Name
        {
            get
            { 
                // The explicit IAcfLanguageContainer.Name returns null, so the element name read
                // through the container interface is always null; the macro's own name is reached
                // through the element.
                return null;
            }
        }
        #endregion
    }
}
