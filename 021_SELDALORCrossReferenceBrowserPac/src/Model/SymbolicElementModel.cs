/*
 * Base of the models for the element a cross-reference points to. The constructor records the
 * element and resolves its category. The display columns for name, scope, defined-by, data type
 * and comment stay null until Initialize fills them from the abstract and virtual getters that
 * each subclass overrides.
 */
using ZalveLia.Acf;
using ZalveLia.ObviFen.Control;
using SELDALOR.CrossReferenceBrowserPackage.ViewModel;

namespace SELDALOR.CrossReferenceBrowserPackage.Model
{
    public abstract class SymbolicElementModel
    {        
        private string _name;
        private string _scope;
        private string _definedby;
        private string _datatype;
        private string _comment;
        /// <summary>
        /// Set once in the constructor from the element, so it is available before Initialize runs.
        /// </summary>
        private CrossReferenceType _elementType;
        private IAcfSymbolicElement _referredElement;

        protected abstract string GetName();        
        protected abstract string GetDefinedBy();


        /// <summary>
        /// Derived fields are not set here: subclass constructors assign their own fields only
        /// after this base constructor returns, so calling the getters here would make them read
        /// unset fields.
        /// </summary>
        protected SymbolicElementModel(IAcfSymbolicElement referredElement)
        {
            _referredElement = referredElement;
            _elementType = CrossReferenceTypeExtractor.Resolve(referredElement);
        }

        public string Name
        {
            get
            {
                return _name;
            }
        }

        public string Scope
        {
            get
            {
                return _scope;
            }
        }

        /// <summary>
        /// Returns the defined-by caption produced by GetDefinedBy.
        /// </summary>
        public string Native
        {
            get
            {
                return _definedby;
            }
        }

        public string Datatype
        {
            get
            {
                return _datatype;
            }
        }

        public string Comment
        {
            get
            {
                return _comment;
            }
        }

        public IAcfSymbolicElement SymbolicElement
        {
            get
            {
                return _referredElement;
            }
        }

        public CrossReferenceType ElementType
        {
            get
            {
                return _elementType;
            }
        }

        /// <summary>
        /// Must be called once after construction, as the factory does; until then every text
        /// column is null. Overrides should call this first.
        /// </summary>
        public virtual void Initialize()
        {
            _name = GetName();
            _scope = GetScope();
            _definedby = GetDefinedBy();
            _datatype = GetDataType();
            _comment = GetComment();
        }

        /// <summary>
        /// Defaults used by subclasses that have no scope, data type or comment; they give empty
        /// strings rather than null.
        /// </summary>
        protected virtual string GetScope()
        {
            return string.Empty;
        }

        protected virtual string GetDataType()
        {
            return string.Empty;
        }

        protected virtual string GetComment()
        {
            return string.Empty;
        }
    }
}
