/*
 * Identifies a language container by its name inside whatever element an outer persistent id binds
 * to, and finds expressions inside that container by an integer pair. Binding runs in a chain: the
 * outer id is bound to a collection provider, the provider yields the container whose name
 * matches, and the container's tracer service yields the expression. If any link is missing, the
 * result is null. Changes to the outer id are raised again as changes of this id.
 */
using System;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Control.Imperative;

namespace ZalveLia.ObviFen.Control
{
    [Serializable]
    public class Isa5LanguageContainerPersistId : AcfPersistId, IAcfLanguageContainerPersistId
	{
	    /// <summary>
	    /// May be null; then BindCore returns null and ToString leaves out the outer prefix.
	    /// </summary>
	    private readonly AcfPersistId _outerPersistId;
	    private readonly string _name;

        public Isa5LanguageContainerPersistId(AcfPersistId outerPersistId, string name)
		{
            _outerPersistId = outerPersistId;
            if (outerPersistId != null)
            {
                // This id's target depends on the outer id, so its changes are forwarded through
                // SafeNotifyChanged.
                _outerPersistId.Changed +=
                    new Action<AcfPersistId>(OnPouPersistIdChanged);
            }

            _name = name;
		}

	    private void OnPouPersistIdChanged(AcfPersistId obj)
	    {
	        this.SafeNotifyChanged();
	    }

	    public override IAcfElement BindCore(IAcfLibrary root)
        {
            if (_outerPersistId == null)
            { return null; }
            // This is a direct cast, so an element of another type throws InvalidCastException
            // instead of giving null.
            var collectionProvider =
                ((IAcfLanguageContainerCollectionProvider)
                    _outerPersistId.Bind(root));

            if (collectionProvider == null)
            { return null; }

            // Names are compared with ==, which is ordinal and case-sensitive; if several
            // containers share a name, the first wins.
            return
                collectionProvider.
                LangageContainers.
                FirstOrDefault(container => container.Name == _name);
        }
        
		public IAcfExpression BindExpression(
			IAcfLibrary root, int leftIdentifier, int rightIdentifier)
		{
		    var languageContainer = (IAcfLanguageContainer)Bind(root);
            if (languageContainer == null)
            { return null; }

            var tracer =
                languageContainer.GetService(typeof(IIsa5StatementTracer)) as
                IIsa5StatementTracer;
            if (tracer == null)
            { return null; }

            // Find expression elements corresponding to a given element.
		    var expression =
		        tracer.Trace(languageContainer).OfType<IAcfExpression>().
		        Where(
		            delegate(IAcfExpression e)
		            {
		                // Each traced expression's id is cast directly to IAcfExpressionPersistId.
		                // A match needs both halves equal: for arguments (3, 7), only an id that
		                // splits into left 3 and right 7 matches.
		                int left, right;
		                ((IAcfExpressionPersistId)e.Id).ToInt32Pair(out left, out right);
		                return
		                    (left == leftIdentifier) && (right == rightIdentifier);
		            }).FirstOrDefault();
			return expression;
		}

	    public override string ToString()
	    {
	        // An outer id printing "P" with name "Main" gives "P + Language container[REF:Main]";
	        // with no outer id it gives "Language container[REF:Main]".
	        return
	            string.Format(
	                "{0}Language container[REF:{1}]",
	                _outerPersistId == null ? 
                    string.Empty : string.Format("{0} + ", _outerPersistId),
	                _name);
	    }
        
		/// <summary>
		/// Always 0, so the numeric form never tells two instances apart.
		/// </summary>
		public override long ToInt64()
		{
			return 0;
		}
	}
}
