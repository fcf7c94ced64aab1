/*
 * Presents a function block as a dictionary data type while delegating POU behaviour to an inner
 * Pou built from the same function block. The constructor makes this object the inner Pou's parent
 * and registers the Pou as a component. Category, kind, full name, variables, groups, and
 * language-container events and state are all forwarded to it. Documentation is empty and ignores
 * writes, and RTF is not accepted. Language-container creation throws NotSupportedException, and
 * LangageContainers returns a new empty collection on each read. GetTypeValues lists allowed
 * values for enum-typed properties, with variable kinds computed for this POU.
 */
namespace ZalveLia.ObviFen.Viewpoints.Dictionary
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using ZalveLia.Acf;
    using ZalveLia.Acf.ComponentModel;
    using ZalveLia.Acf.Control;
    using ZalveLia.ObviFen.Control.Iec61131;
    using ZalveLia.ObviFen.Viewpoints.Dictionary.Utilities;

    /// <summary>
    /// Class to represent a function block as a Data type.
    /// </summary>    
    public class FunctionBlockType : DataType, IAcfPou, IAcfTypeValueProvider
    {
        #region Fields

        private readonly Pou _innerPou;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="FunctionBlockType"/> class.
        /// </summary>
        /// <param name="functionBlock">Function block</param>
        public FunctionBlockType(IIsa5FunctionBlock functionBlock)
            : base(functionBlock)
        {
            // Parent is set to this function block before SubscribeToComponent registers the inner
            // Pou with the base class.
            _innerPou = new Pou(functionBlock)
            {
                Parent = this
            };
            base.SubscribeToComponent(_innerPou);
        }

        #endregion

        #region Properties

        #region IAcfPou 

        /// <inheritdoc />
        public AcfPouCategory Category
        {
            get
            {
                return _innerPou.Category;
            }
        }

        /// <inheritdoc />
        public AcfPouKind Kind
        {
            get
            {
                return _innerPou.Kind;
            }
        }

        /// <inheritdoc />
        public string FullName
        {
            get
            {
                return _innerPou.FullName;
            }
        }

        /// <inheritdoc />
        public string Documentation
        {
            get
            {
                return string.Empty;
            }

            set
            {
                return;
            }
        }

        /// <inheritdoc />
        public bool IsRtfAccepted
        {
            get
            {
                return false;
            }
        }

        /// <inheritdoc />
        public IAcfAccessPath CreateAccessPath()
        {
            return _innerPou.CreateAccessPath();
        }

        /// <inheritdoc />
        public IAcfVariable CreateVariable()
        {
            return _innerPou.CreateVariable();
        }

        /// <inheritdoc />
        public IAcfCollection<IAcfVariable> Variables
        {
            get
            {
                return _innerPou.Variables;
            }
        }

        /// <inheritdoc />
        public IAcfLanguageContainer CreateLanguageContainer()
        {
            // Language containers cannot be created through this type, consistent with the empty
            // LangageContainers collection.
            throw new NotSupportedException();
        }

        /// <inheritdoc />
        public IAcfTextLanguageContainer CreateTextLanguageContainer()
        {
            throw new NotSupportedException();
        }

        /// <inheritdoc />
        public IAcfCollection<IAcfLanguageContainer> LangageContainers
        {
            get
            {
                // A fresh empty collection on each read, so anything added to it is not kept.
                return new AcfCollection<IAcfLanguageContainer>();
            }
        }

        public event EventHandler LanguageContainersInitialized
        {
            // Handlers are added to and removed from the inner Pou's event, so only the inner Pou
            // raises them.
            add { _innerPou.LanguageContainersInitialized += value; }
            remove { _innerPou.LanguageContainersInitialized -= value; }
        }

        public event EventHandler LanguageContainersReset
        {
            add { _innerPou.LanguageContainersReset += value; }
            remove { _innerPou.LanguageContainersReset -= value; }
        }

        public void ResetLanguageContainers()
        {
            _innerPou.ResetLanguageContainers();
        }

        public bool IsLanguageContainersInitialized()
        {
            return _innerPou.IsLanguageContainersInitialized();
        }

        public IAcfCollection<ZalveLia.Acf.Core.Authoring.IAcfGroup> Groups
        {
            get { return _innerPou.Groups; }
        }

        /// <inheritdoc />
        public IAcfLanguageContainer CreatePart(AcfLanguageContainerKind param)
        {
            // Creating a part throws NotSupportedException regardless of the requested kind.
            throw new NotSupportedException();
        }

        #endregion

        #endregion

        #region Methods

        #region IAcfTypeValueProvider

        /// <inheritdoc/>
        public IEnumerable GetTypeValues(Type type)
        {
            // AcfVariableKind is checked before the general enum case so it gets the POU-specific
            // list instead of every enum value. Other enums return all their values, and non-enum
            // types return an empty sequence.
            if (type == typeof(AcfVariableKind))
            {
                return VariableKindProvider.GetAcfVariableKindValuesForPou(this);
            }

            if (type.IsEnum)
            {
                return Enum.GetValues(type);
            }

            return System.Linq.Enumerable.Empty<object>();
        }

        #endregion

        #endregion
    }
}
