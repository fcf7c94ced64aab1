using System;
using System.ComponentModel;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.MLConverter.CAMCCW
{
    internal partial class SymbolicElement : IAcfSymbolicElement
    {
        #region IAcfConnectablePart Members

        public string Description { get; private set; }

        #endregion

        #region IAcfVerifiablePart Members

        /// <summary>
        /// Gets the document.
        /// </summary>
        /// <value>The document.</value>
        public IAcfDocument Document { get; private set; }

        #endregion

        #region IAcfElement Members

        /// <summary>
        /// Gets the id.
        /// </summary>
        /// <value>The id.</value>
        public IAcfId Id { get; private set; }

        /// <summary>
        /// Gets the parent.
        /// </summary>
        /// <value>The parent.</value>
        public IAcfElement Parent { get; set; }

        /// <summary>
        /// Gets or sets the parent symbolic element.
        /// </summary>
        /// <value>The parent symbolic element.</value>
        public IAcfSymbolicElement ParentSymbolicElement { get; private set; }

        /// <summary>
        /// Gets the root.
        /// </summary>
        /// <value>The root.</value>
        public IAcfElement Root { get; private set; }

        /// <summary>
        /// Gets the status.
        /// </summary>
        /// <value>The status.</value>
        public AcfElementStatus Status { get; private set; }

        /// <summary>
        /// Gets the validator.
        /// </summary>
        /// <value>The validator.</value>
        public IAcfValidator Validator { get; private set; }

        /// <summary>
        /// Marked obsolete with error set to true, so any compile-time use fails. The getter always
        /// returns null.
        /// </summary>
        [Obsolete("Not implemented. Please remove all usages of this property.", true)]
        [Browsable(false)]
        public object SyncRoot
        {
            get { return null; }
        }

        #endregion

        #region IAcfCommentedPart Members

        /// <summary>
        /// Gets or sets the comment.
        /// </summary>
        /// <value>The comment.</value>
        public string Comment { get; set; }

        #endregion

        #region IAcfNotifyChange Members
#pragma warning disable 67
        /// <summary>
        /// The events are declared only to satisfy the interfaces and are never raised, which is
        /// why warning 67 is suppressed.
        /// </summary>
        public event ListChangedEventHandler ListChanged;
#pragma warning restore 67

        /// <summary>
        /// This method keeps none of the handlers it is given, so subscribing through it has no
        /// effect, and the null checks do nothing.
        /// </summary>
        public void PostInitialize(IAcfElement owner, PropertyChangingEventHandler onPropertyChanging, PropertyChangedEventHandler onPropertyChanged, ListChangedEventHandler onListChanged)
        {
            if (ListChanged == null)
            { 
                /* nothing */
            }
            if (PropertyChanging == null)
            {
                /* nothing */
            }
            if (PropertyChanged == null)
            {
                /* nothing */
            }
        }

#pragma warning disable 67
            public event PropertyChangingEventHandler PropertyChanging;
            public event PropertyChangedEventHandler PropertyChanged;
#pragma warning restore 67
        #endregion

        #region IAcfNamedPart Members

        /// <summary>
        /// FullName has no assignment here, so it stays null and does not follow Name.
        /// </summary>
        public string FullName { get; private set; }

        public string Name { get; set; }

        #endregion
    }
}
