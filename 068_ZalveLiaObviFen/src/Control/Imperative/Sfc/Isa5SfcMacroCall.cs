using System;
using System.ComponentModel.Composition;

using ZalveLia.Acf;
using ZalveLia.ObviFen.Aam;
using ZalveLia.Acf.Control.Imperative.Sfc;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Graphical;
using ZalveLia.Acf.Control.Imperative;

namespace ZalveLia.ObviFen.Control.Imperative.Sfc
{
    /// <summary>
    /// The ZalveLia 5 SFC Call macro
    /// </summary>
    public class Isa5SfcMacroCall : Isa5SfcElement, IAcfSfcMacroCall
    {
        /// <summary>
        /// The resolved macro and its name are kept separately; setting the name does not resolve
        /// or clear the macro reference.
        /// </summary>
        private IAcfSfcMacro _calledSfcMacro;
        private string _calledSfcMacroName;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Isa5SfcMacroCall"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public Isa5SfcMacroCall(IAcfElement context)
            : base(context)
        {
		}
		#endregion
        
        #region IAcfSfcMacroCall

        /// <summary>
        /// Gets or sets the name of the called SFC macro.
        /// </summary>
        /// <value>The name of the called SFC macro.</value>
        public string CalledSfcMacroName
        {
            get { return _calledSfcMacroName; }
            set { this.SetCalledSfcMacroName(value);  }
        }
            
            


        /// <summary>
        /// Sets the name of the called sfc macro.
        /// </summary>
        /// <param name="sfcMacroName">Name of the sfc macro.</param>
        private void SetCalledSfcMacroName(string sfcMacroName)
        {
            // object.Equals treats two nulls as equal and compares strings by value and case, so
            // only a real change raises a notification.
            if (object.Equals(_calledSfcMacroName, sfcMacroName))
            {
                return;
            }

            _calledSfcMacroName = sfcMacroName;
            // The change notification is deferred through DeferPropertyChanged rather than raised
            // on the spot.
            this.DeferPropertyChanged("CalledSfcMacroName");          
        }

        /// <summary>
        /// Gets the called SFC macro.
        /// </summary>
        /// <value>The called SFC macro.</value>
        public IAcfSfcMacro CalledSfcMacro
        {
            get { return _calledSfcMacro; }
        }

        /// <summary>
        /// Sets the called sfc macro.
        /// </summary>
        /// <param name="sfcMacro">The sfc macro.</param>
        protected virtual void SetCalledSfcMacro(IAcfSfcMacro sfcMacro)
        {
            // Assigning the macro already held raises no notification.
            if (object.Equals(sfcMacro, _calledSfcMacro))
            {
                return;
            }

            _calledSfcMacro = sfcMacro;
            this.DeferPropertyChanged("CalledSfcMacro");
        }
        #endregion

    }
}
