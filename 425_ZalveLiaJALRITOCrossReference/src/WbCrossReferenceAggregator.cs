using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Workbench.Internal.CrossReference;

namespace ZalveLia.JALRITO.CrossReference
{
    /// <summary>
    /// Collects the cross references of every project of the solution from all the producers
    /// found beside it (the MEF parts of the extensions folder).
    /// </summary>
    [Export(typeof(IWbCrossReferenceAggregator))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class WbCrossReferenceAggregator : IWbCrossReferenceAggregator
    {
        private readonly object _syncRoot = new object();
        private readonly IAcfSolution _solution;
        private readonly IEnumerable<IWbCrossReferenceProducer> _producers;

        [ImportingConstructor]
        public WbCrossReferenceAggregator(IAcfSolution solution, [ImportMany] IEnumerable<IWbCrossReferenceProducer> producers)
        {
            _solution = solution;
            _producers = producers.ToList();
            foreach (IWbCrossReferenceProducer producer in _producers)
            {
                producer.PropertyChanged += (sender, e) => OnPropertyChanged("Version");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public object SyncRoot
        {
            get { return _syncRoot; }
        }

        /// <summary>
        /// Changes whenever a producer's version does.
        /// </summary>
        public int Version
        {
            get { return _producers.Sum(p => p.Version); }
        }

        public IEnumerable<IWbCrossReference> CollectCrossReferences()
        {
            List<IWbCrossReference> references = new List<IWbCrossReference>();
            foreach (IAcfProject project in _solution.Projects)
            {
                foreach (IWbCrossReferenceProducer producer in _producers)
                {
                    references.AddRange(producer.CollectCrossReferences(project));
                }
            }
            return references;
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
