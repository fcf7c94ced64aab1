/*
 * Keeps the variables of one owning element, filling in defaults when a variable is inserted and
 * removing its links when it is removed. An insert refuses a variable that is already owned by the
 * aggregator and already in the list. It then gives the variable a generated unique name if its
 * name is empty, and a standard data type from the aggregator's finder service if it has none.
 * Removing or clearing first detaches each variable's IO channel where allowed, purges binding
 * errors and import/export binding entries that point at it, and empties its nested binding lists;
 * only then does the base drop it. A serializable persist id that resolves an operator function by
 * name also lives here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.Acf.Control.Iec61131;
using System.Collections;
using ZalveLia.Acf.Control.Iec61499;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Control.Iec61499;

namespace ZalveLia.ObviFen.Control
{
    public class Isa5VariableCollection : Isa5Collection<IAcfVariable>, IAcfVariableCollection
    {
        public Isa5VariableCollection() : this(null)
        {
        }

        /// <summary>
        /// A null collection, as passed by the parameterless constructor, is handed to the base
        /// unchanged.
        /// </summary>
        public Isa5VariableCollection(IEnumerable<IAcfVariable> collection) : base(
            AcfControlFeatures.AddVariable,
            AcfControlFeatures.RemoveVariable, 
            collection)
        {
        }

        protected override Type GetItemsTypeCore()
        {
            return typeof (Isa5VariableProxy);
        }

        /// <summary>
        /// Duplicates are refused only when the variable's parent is already this collection's
        /// aggregator and the variable is in the list; a variable from another owner skips that
        /// check.
        /// </summary>
        protected override void InsertItemCore(int index, IAcfVariable item)
        {
            if ((IsOwnedItem(item)) && (Contains(item)) )
            {
                throw new ArgumentException("Duplicate Element", "item");
            }
            base.InsertItemCore(index, item);
            // Defaults are set after the base insert, so the generated name is made unique against
            // a list that already holds the new item.
            SetDefaultsIfRequired(item);

        }

        private void SetDefaultsIfRequired(IAcfVariable variable)
        {
            // Only an exactly empty name triggers a generated one; a null name is left as it is.
            if (variable.Name == string.Empty)
            {
                this.SetDefaultVariableName(variable);
            }

            // An Isa5UndefinedDataType is treated the same as having no type at all.
            if ((null == variable.DataType) || (variable.DataType is Isa5UndefinedDataType))
            {
                this.SetDefaultDataType(variable);
            }
        }

        /// <summary>
        /// Ownership is reference identity between the element's parent and the aggregator; a null
        /// element throws ArgumentNullException.
        /// </summary>
        protected bool IsOwnedItem(IAcfElement item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            return ReferenceEquals(item.Parent, GetAggregator());
        }
        private void SetDefaultVariableName(IAcfVariable item)
        {
            string prefix = Globalization.Control.NewVariableIdentifier;
            // The pattern captures the run of digits after the prefix as the group named number,
            // and it is passed with the prefix and every item of this collection to
            // MakeUniqueName.
            string pattern = prefix + @"(?<number>\d+)";
            item.Name = Isa5SymbolicElement.MakeUniqueName(this.Cast<IAcfSymbolicElement>(), prefix, pattern);
        }
        private void SetDefaultDataType(IAcfVariable item)
        {
            // Without a service-providing aggregator or a registered IIsa5StandardDataTypeFinder,
            // the variable keeps its missing or undefined type.
            IAcfServiceProviderElement sp = Aggregator as IAcfServiceProviderElement;
            if (sp == null)
            {
                return;
            }
            IIsa5StandardDataTypeFinder dataTypeFinder = sp.GetService(typeof(IIsa5StandardDataTypeFinder)) as IIsa5StandardDataTypeFinder;
            if (dataTypeFinder == null)
            {
                return;
            }
            // A variable with no channel defaults to Bool; otherwise the channel is cast to
            // IAcfDirectVariable and its size is mapped to a standard type, so any other channel
            // kind throws here.
            AcfStandardDataType dataTypeKind = !(item.Channel != null) ?
                AcfStandardDataType.Bool :
                Isa5DirectVariable.DirectVariableSizeToStandardDataType(((IAcfDirectVariable)item.Channel).Size);
            IAcfDataType type = dataTypeFinder.FindStandardDataType(dataTypeKind);
            // If the finder has no matching type, the variable's data type is left unchanged.
            if (type == null)
            {
                return; 
            }
            item.DataType = type;
        }

        protected override void RemoveItemCore(int index)
        {
            // Dependencies are removed while the item is still at index, because this[index] must
            // still resolve to it.
            this.RemoveDependencies(this[index]);
            base.RemoveItemCore(index);
        }
        protected override void ClearItemsCore()
        {
            // ToList copies the items first, so the loop walks a fixed list while dependency
            // removal changes related collections.
            foreach (IAcfVariable item in this.ToList())
            {
                this.RemoveDependencies(item);
            }
            base.ClearItemsCore();
        }
        protected void RemoveDependencies(IAcfElement element)
        {
            // The element must be an IAcfVariable, and a non-null channel must be an
            // IIsa5IOSymbol; otherwise these casts throw.
            IAcfVariable variable = (IAcfVariable)element;
            if (variable.Channel != null)
            {
                IIsa5IOSymbol ioSymbol = (IIsa5IOSymbol)variable.Channel;
                // The channel is cleared only when the IO symbol has no symbolic variable or is
                // wired; in every other case the link is kept.
                if(ioSymbol.SymbolicVariable == null || ioSymbol.IsWired)
                {
                    variable.Channel = null;
                }
            }

            // Binding cleanup needs the proxy to reach the underlying variable, so an element that
            // is not a proxy skips it.
            Isa5VariableProxy variableProxy = element as Isa5VariableProxy;
            if (variableProxy != null)
            {
                RemoveBindingVariable(variableProxy);
            }
            // Every nested collection of the element has its binding list emptied.
            foreach(IAcfCollection collection in element.GetCollections())
            {
                collection.BindingList.Clear();
            }
        }
        private static void RemoveDirectVariable(IAcfPartialDirectVariable directVariable)
        {
            IAcfDirectVariableCollectionProvider directVariableProvider = ((IAcfElement)directVariable.Channel).GetThreadElements<IAcfDirectVariableCollectionProvider>().FirstOrDefault();
            if (directVariableProvider == null)
            {
                return;
            }
            lock (directVariableProvider.DirectVariables.SyncRoot)
            {
                int directVariableIndex = directVariableProvider.DirectVariables.IndexOf(directVariable);
                if (directVariableIndex != -1)
                {
                    directVariableProvider.DirectVariables.RemoveAt(directVariableIndex);
                }
            }
        }
        /// <summary>
        /// Each check below matches entries by reference against the variable behind the proxy. The
        /// checks run independently, so an aggregator that implements several of these interfaces
        /// is cleaned in each of them.
        /// </summary>
        protected virtual void RemoveBindingVariable(Isa5VariableProxy variableProxy)
        {
            IIsa5Variable v = variableProxy.GetVariable();
            if (Aggregator is IIsa5BindingVariableErrorCollector)
            {
                IAcfCollection<IIsa5BindingVariableError> errors = ((IIsa5BindingVariableErrorCollector)Aggregator).BindingVariableErrors;
                // The Where query is lazy, so each Any and First re-runs it on the current errors.
                // With two matching errors, the loop removes one, queries again, removes the other
                // and stops.
                IEnumerable<IIsa5BindingVariableError> bindingErrors = errors.Where(@var => ReferenceEquals(@var.Variable, v));
                while (bindingErrors.Any())
                {
                    errors.Remove(bindingErrors.First());
                }
            }

            if (Aggregator is IIsa5ImportedBindingGroupCollector)
            {
                IIsa5ImportedBindingGroupCollector importCollector = Aggregator as IIsa5ImportedBindingGroupCollector;
                foreach (IIsa5ImportedBindingGroup group in importCollector.ImportedBindingGroups)
                {
                    // Only groups whose BindingVariables is an Isa5BindingVariableCollection are
                    // purged; other groups are skipped.
                    Isa5BindingVariableCollection bindingCollection = group.BindingVariables as Isa5BindingVariableCollection;
                    if (bindingCollection != null)
                    {
                        IEnumerable<IIsa5VariableView> bindingVariableViews = bindingCollection.Where(@var => ReferenceEquals(@var.Variable, v));
                        while (bindingVariableViews.Any())
                        {
                            bindingCollection.Remove(bindingVariableViews.First());
                        }
                    }
                }
            }

            if (Aggregator is IIsa5ExportedBindingGroupCollector)
            {
                IIsa5ExportedBindingGroupCollector exportCollector = Aggregator as IIsa5ExportedBindingGroupCollector;
                foreach (IIsa5ExportedBindingGroup group in exportCollector.ExportedBindingGroups)
                {
                    Isa5BindingVariableCollection bindingCollection = group.BindingVariables as Isa5BindingVariableCollection;
                    if (bindingCollection != null)
                    {
                        IEnumerable<IIsa5VariableView> bindingVariableViews = bindingCollection.Where(@var => ReferenceEquals(@var.Variable, v));
                        while (bindingVariableViews.Any())
                        {
                            bindingCollection.Remove(bindingVariableViews.First());
                        }
                    }
                }
            }

            // For a program, the collectors are looked up among its thread elements instead; First
            // throws if no such collector is found.
            if (Aggregator is Isa5Program)
            {
                IIsa5ImportedBindingGroupCollector importCollector = ((IIsa5Program)Aggregator).GetThreadElements<IIsa5ImportedBindingGroupCollector>().First();

                foreach (IIsa5ImportedBindingGroup group in importCollector.ImportedBindingGroups)
                {
                    Isa5BindingVariableCollection bindingCollection = group.BindingVariables as Isa5BindingVariableCollection;
                    if (bindingCollection != null)
                    {
                        IEnumerable<IIsa5VariableView> bindingVariableViews = bindingCollection.Where(@var => ReferenceEquals(@var.Variable, v));
                        while (bindingVariableViews.Any())
                        {
                            bindingCollection.Remove(bindingVariableViews.First());
                        }
                    }
                }

                IIsa5ExportedBindingGroupCollector exportCollector = ((IIsa5Program)Aggregator).GetThreadElements<IIsa5ExportedBindingGroupCollector>().First();
                foreach (IIsa5ExportedBindingGroup group in exportCollector.ExportedBindingGroups)
                {
                    Isa5BindingVariableCollection bindingCollection = group.BindingVariables as Isa5BindingVariableCollection;
                    if (bindingCollection != null)
                    {
                        IEnumerable<IIsa5VariableView> bindingVariableViews = bindingCollection.Where(@var => ReferenceEquals(@var.Variable, v));
                        while (bindingVariableViews.Any())
                        {
                            bindingCollection.Remove(bindingVariableViews.First());
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// A persist id that resolves to an operator function by its name; the name must not be null.
    /// </summary>
    [Serializable]
    public class Isa5OperatorPersistId : AcfPersistId
    {   
        private readonly string _name;
        public Isa5OperatorPersistId(string name)
        {
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }
            _name = name;
        }

        /// <summary>
        /// Only an IAcf61131Library can resolve the id; any other library yields null, while a null
        /// root throws.
        /// </summary>
        public override IAcfElement BindCore(Acf.Core.Authoring.IAcfLibrary root)
        {
            if (root == null)
            {
                throw new ArgumentNullException("root");
            }
            IAcf61131Library lib = root as IAcf61131Library;
            if (lib == null)
            {
                return null;
            }
            // search the operator pou
            IAcfPou result = lib.Pous.Where(pou => (pou.Kind == AcfPouKind.Function) &&
                                                   (pou.Name == _name) &&
                                                   !(pou is IAcfCorner))
                                                   .SingleOrDefault();
            // SingleOrDefault returns null when no function matches, and throws
            // InvalidOperationException when more than one non-corner function has the name.
            return result;
        }

        public override string ToString()
        {
            // For a name of ADD this gives Operator[REF:ADD].
            return string.Format("Operator[REF:{0}]", _name);
        }
    }
}
