#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;

#endregion


namespace ZalveLia.Acf
{
  using ZalveLia.Acf.Control;
  using ZalveLia.Acf.Control.Imperative;
  using ZalveLia.Acf.Control.Imperative.Ld;

  /// <summary>
  /// Provide the position of an expression inside a POU (in case, the original 
  /// expression is validated by a Checker). 
  /// In case the original expression is cloned and because a clone is validated 
  /// by Validation process on allocated fields, it is necessary to take this 
  /// position for saving the validation result.
  /// This position may be used too for an expression to be validated (checked different). 
  /// In this case, original expression is cloned (because validated on allocated field) 
  /// and clone expression is checked.
  /// After validation process, the Original expression is saved with clone validation result.
  /// </summary>
  [Serializable]
  public class AcfExpressionPosition : IComparable<AcfExpressionPosition>
  {
    /// <summary>
    /// Walks upward from the expression once, so the path reflects the tree at construction time
    /// and is not refreshed if the tree later changes.
    /// </summary>
    public AcfExpressionPosition(IAcfElement expression)
    {
      CalculateLocation(expression);
    }

    /// <summary>
    /// Represent the Top-Down position of an expression inside a POU : List of element index
    /// </summary>
    protected List<Key> _locations = new List<Key>();

    /// <summary>
    /// Determine the position of the poyssible sub-expression into a POU.
    /// An expression may be an ILanguage container. For a top elements of an expression, 
    /// we save the elements position. If the container Language is a sub Pou, iterate into
    /// Pou body elements, till expression is found.
    /// </summary>
    /// <param name="expression">Container language element or container language of this element</param>
    protected virtual void CalculateLocation(IAcfElement expression)
    {
      // The walk stops at the first language container or at an element with no parent; the path
      // therefore never includes the container itself.
      IAcfElement child = expression;
      IAcfElement parent = expression.Parent;
      while (child != null && parent != null)
      {
        // A language container is a Language unit : Pou, transition, algo
        if (child is IAcfLanguageContainer)
        {
          break;
        }

        // Index counts only siblings with the same Key type name, so inserting an element of
        // another kind before this one leaves the recorded index unchanged.
        int index = this.FindIndex(parent, child);
        _locations.Add(new Key(index, child));

        child = parent;

        if (child != null)
        {
          // For a Pou Call Parent.Parent = Statement; in this case Parent must be Statement!
          if (child is IAcfPouCall && child.Parent is IAcfPouCall)
          {
            parent = child.Parent;          // We have get a call expression
            child = parent;                 // a call expression can't have a lvalue ; so, path is from last call to first !
            while (parent is IAcfPouCall)
            {
              parent = parent.Parent;
            }
          }
          else
          {
            parent = child.Parent;
          }
        }
        else
        {
          parent = null;
        }
      }

      // Collected bottom-up, reversed so FindExpression can replay the path top-down from the
      // container.
      _locations.Reverse();
    }

    /// <summary>
    /// Find the expression given by locations inside given environnment LD element.
    /// </summary>
    /// <param name="languageContainer">LE Element container</param>
    /// <returns>Expression found or null</returns>
    public virtual IAcfElement FindExpression(IAcfLanguageContainer languageContainer)
    {
      IAcfElement parent = languageContainer;
      for (int i = 0; i < _locations.Count; ++i)
      {
        // A null from any step is passed into the next lookup, which then matches no provider and
        // returns null, so a broken path yields null.
        parent = this.FindSubExpression(parent, _locations[i]);
      }

      return parent;
    }

    /// <summary>
    /// Determine the child index of its parent. 
    /// </summary>
    /// <param name="parent">element parent</param>
    /// <param name="child">element child</param>
    /// <returns>Index (0-based); -1 if not found (Shouldn't occur).</returns>
    private int FindIndex(IAcfElement parent, IAcfElement child)
    {
      // Provider checks run in this order; an element implementing several provider interfaces is
      // indexed by the first match, and FindSubExpression must test in the same order.
      IAcfLanguageContainerCollectionProvider pouProvider = parent as IAcfLanguageContainerCollectionProvider;
      if (pouProvider != null)
      {
        return this.IndexOf(pouProvider.LangageContainers, child as IAcfLanguageContainer);
      }

      IAcfExpressionCollectionProvider expressionCollectionProvider = parent as IAcfExpressionCollectionProvider;
      if (expressionCollectionProvider != null)
      {
        return this.IndexOf(expressionCollectionProvider.Statements, child as IAcfExpression);
      }

      IAcfSubBranchCollectionProvider subBranchProvider = parent as IAcfSubBranchCollectionProvider;
      if (subBranchProvider != null)
      {
        return this.IndexOf(subBranchProvider.SubBranches, child as IAcfSubBranch);
      }

      IAcfPouCall pouCall = parent as IAcfPouCall;

      if (pouCall != null)
      {
        // Index under a call is read from IAcfPouCall here, but lookup uses
        // IAcfArgumentCollectionProvider.
        return this.IndexOf(pouCall.Arguments, child as IAcfArgument);
      }

      return -1;
    }

    private int IndexOf<T>(IAcfCollection<T> collection, T child) where T : IAcfElement
    {
      // Example: for siblings Contact, Coil, Contact, the second Contact gets index 1, not 2.
      string childType = Key.GetTypeName(child);
      var subElements = new List<T>();
      for (int i = 0; i < collection.Count; ++i)
      {
        var subElement = collection[i];
        string subElementType = Key.GetTypeName(subElement);
        if (subElementType == childType)
        {
          subElements.Add(subElement);
        }
      }

      // Returns -1 when the child is absent or is null after the cast in FindIndex.
      return subElements.IndexOf(child);
    }

    private IAcfElement FindSubExpression(IAcfElement parent, Key key)
    {
      // In case key type is AcfRightExpression (used for sorting only)
      IAcfRightExpressionProvider rightExpressionProvider = parent as IAcfRightExpressionProvider;
      // An index of -1 under a right-expression provider resolves to its Right element instead of
      // a collection item.
      if (rightExpressionProvider != null && key.Index == -1)
      {
        return rightExpressionProvider.Right;
      }

      IAcfLanguageContainerCollectionProvider pouProvider = parent as IAcfLanguageContainerCollectionProvider;
      if (pouProvider != null)
      {
        return this.GetElement(pouProvider.LangageContainers, key);
      }

      IAcfExpressionCollectionProvider expressionCollectionProvider = parent as IAcfExpressionCollectionProvider;
      if (expressionCollectionProvider != null)
      {
        return this.GetElement(expressionCollectionProvider.Statements, key);
      }

      IAcfSubBranchCollectionProvider subBranchProvider = parent as IAcfSubBranchCollectionProvider;
      if (subBranchProvider != null)
      {
        return this.GetElement(subBranchProvider.SubBranches, key);
      }

      IAcfArgumentCollectionProvider pouCall = parent as IAcfArgumentCollectionProvider;

      if (pouCall != null)
      {
        return this.GetElement(pouCall.Arguments, key);
      }

      return null;
    }

    private T GetElement<T>(IAcfCollection<T> collection, Key key) where T : IAcfElement
    {
      string elementType = key.Type;

      // In order to be linq safe for Seialization purpose
      var subElements = new List<T>();
      for (int i = 0; i < collection.Count; ++i)
      {
        var subElement = collection[i];
        string subElementType = Key.GetTypeName(subElement);
        if (subElementType == elementType)
        {
          subElements.Add(subElement);
        }
      }

      // Only the upper bound is checked; a stored index of -1 reaching here throws instead of
      // returning null.
      if (key.Index < subElements.Count)
      {
        return subElements[key.Index];
      }

      return default(T);
    }

    public virtual int CompareTo(AcfExpressionPosition other)
    {
      // Sort by location
      int compare;

      // Shorter paths sort first, so a shallower expression always precedes a deeper one
      // regardless of indices.
      int count = _locations.Count;
      compare = count.CompareTo(other._locations.Count);
      if (compare != 0)
      {
        return compare;
      }

      for (int l = 0; l < _locations.Count; ++l)
      {
        compare = _locations[l].Index.CompareTo(other._locations[l].Index);
        if (compare != 0)
        {
          return compare;
        }

        // Type name breaks ties between same-index entries of different kinds, using
        // culture-sensitive string comparison.
        compare = _locations[l].Type.CompareTo(other._locations[l].Type);
        if (compare != 0)
        {
          return compare;
        }
      }

      return 0;
    }

    public override string ToString()
    {
      var values = from i in _locations select i.ToString();
      return string.Join(",", values.ToArray());
    }

    /// <summary>
    /// One step of the path: the index among siblings of the same kind plus that kind's name.
    /// </summary>
    [Serializable]
    protected struct Key
    {
      public readonly int Index;
      public readonly string Type;

      public Key(int index, IAcfElement element)
      {
        this.Index = index;
        this.Type = GetTypeName(element);
      }

      public Key(int index, string type)
      {
        this.Index = index;
        this.Type = type;
      }

      /// <summary>
      /// Known interfaces map to the interface name so that different implementing classes of the
      /// same kind count as one group; any other element falls back to its runtime class name.
      /// </summary>
      public static string GetTypeName(IAcfElement element)
      {
        if (element is IAcfRung)
        {
          return typeof(IAcfRung).Name;
        }

        if (element is IAcfContact)
        {
          return typeof(IAcfContact).Name;
        }

        if (element is IAcfCoil)
        {
          return typeof(IAcfCoil).Name;
        }

        if (element is IAcfJump)
        {
          return typeof(IAcfJump).Name;
        }

        if (element is IAcfReturn)
        {
          return typeof(IAcfReturn).Name;
        }

        if (element is IAcfArgument)
        {
          return typeof(IAcfArgument).Name;
        }

        if (element is IAcfVariableAccess)
        {
          return typeof(IAcfVariableAccess).Name;
        }

        if (element is IAcfPouCall)
        {
          return typeof(IAcfPouCall).Name;
        }

        if (element is IAcfAssign)
        {
          return typeof(IAcfAssign).Name;
        }


        // Throws on null, so FindIndex/IndexOf must not reach this with a child that failed its
        // cast.
        return element.GetType().Name;
      }

      public override string ToString()
      {
        return string.Format("({0},{1})", this.Index, this.Type);
      }
    }
  }
}
