/*
 * Builds a combined search path list by passing a PathList through an ordered chain of merge
 * steps. MergeSequence feeds each step the previous step's result. Execute starts the chain with
 * null, so the first registered step must ignore its input, as LoadPathsMerge does.
 * SearchPathsMerger registers the manager paths, then interleaves the FlexNet client paths, then
 * folds in the FlexNet server paths. Selected marks the entries that come from, or match, the
 * FlexNet sources.
 */
namespace TorvaZa.FactoryTalk.FTActivationBoost
{
    using System.Collections.Generic;
    using System.Linq;
    using TorvaZa.FactoryTalk.FTACommon;

    internal sealed class SearchPathsMerger : MergeSequence<PathList>
    {
        public SearchPathsMerger(
            PathList ftaManagerPaths,
            PathList flexnetClientPaths,
            PathList flexNetServicePaths)
        {
            this.Register(new LoadPathsMerge(ftaManagerPaths))
                .Register(new FlexNetClientMerge(flexnetClientPaths))
                .Register(new FlexNetServerMerge(flexNetServicePaths));
        }
    }

    internal class MergeSequence<T> : IMergable<T>
        where T : class
    {
        public T Merge(T input)
        {
            T result = input;
            foreach (var merge in this.merges)
            {
                result = merge.Merge(result);
            }

            return result;
        }

        /// <summary>
        /// Returns this so that registrations can be chained. Steps run in the order they were
        /// registered.
        /// </summary>
        public MergeSequence<T> Register(IMergable<T> merge)
        {
            this.merges.Add(merge);
            return this;
        }

        public T Execute()
        {
            return this.Merge(null);
        }

        private List<IMergable<T>> merges = new List<IMergable<T>>();
    }

    /// <summary>
    /// Trivial merge sequence component - Always contributes the same PathList
    /// </summary>
    internal sealed class LoadPathsMerge : IMergable<PathList>
    {
        private readonly PathList pathList;

        public LoadPathsMerge(PathList pathList)
        {
            this.pathList = pathList;
        }

        /// <summary>
        /// Ignores its input and returns the stored list, which lets it serve as the first step
        /// after Execute's null.
        /// </summary>
        public PathList Merge(PathList pathList)
        {
            return this.pathList;
        }
    }

    /// <summary>
    /// Stateless merge component to merge CodeMeter paths into a PathList
    /// </summary>
    internal sealed class CodeMeterMerge : IMergable<PathList>
    {
        private readonly PathList codeMeterPaths;

        public CodeMeterMerge(PathList codeMeterPaths)
        {
            this.codeMeterPaths = codeMeterPaths;
        }

        /// <summary>
        /// Appends an entry from codeMeterPaths only when no entry with the same Text is already
        /// present. Input order is kept, and the input must not be null.
        /// </summary>
        public PathList Merge(PathList pathList)
        {
            PathList merged = pathList.Clone();

            foreach (PathElement element in codeMeterPaths)
            {
                if (!merged.Any(e => e.Text == element.Text))
                {
                    merged.Add(element);
                }
            }

            return merged;
        }
    }

    /// <summary>
    /// Stateless merge component to merge FlexNet Client paths into a PathList
    /// </summary>
    internal sealed class FlexNetClientMerge : IMergable<PathList>
    {
        private readonly PathList flexNetClientPaths;

        public FlexNetClientMerge(PathList flexNetClientPaths)
        {
            this.flexNetClientPaths = flexNetClientPaths;
        }

        /// <summary>
        /// Keeps the manager order, but where a manager entry has an equivalent among the client
        /// paths, it emits client entries up to the one equivalent to a remaining manager entry,
        /// and that client entry replaces it. For manager [A, B, C] and client [b, D], with b
        /// equivalent to B: A goes in unselected and B ends the first pass. Then b goes in selected
        /// and B is dropped. C follows unselected and D selected, giving [A, b, C, D].
        /// </summary>
        public PathList Merge(PathList pathList)
        {
            PathList merged = new PathList();

            PathList adapterPaths = flexNetClientPaths.Clone();
            PathList managerPaths = pathList.Clone();

            while (adapterPaths.Count > 0 || managerPaths.Count > 0)
            {
                while(managerPaths.Count > 0)
                {
                    PathElement managerElement = managerPaths[0];
                    if (adapterPaths.Exists(element => element.EquivalentDestination(managerElement)))
                    {
                        break;
                    }

                    managerPaths.RemoveAt(0);
                    managerElement.Selected = false;
                    merged.Add(managerElement);
                }

                while(adapterPaths.Count > 0)
                {
                    PathElement adapterElement = adapterPaths[0];

                    adapterPaths.RemoveAt(0);
                    adapterElement.Selected = true;
                    merged.Add(adapterElement);

                    int index = managerPaths.FindIndex(element => element.EquivalentDestination(adapterElement));
                    if (index >= 0)
                    {
                        managerPaths.RemoveAt(index);
                        break;
                    }
                }
            }

            return merged;
        }
    }

    /// <summary>
    /// Stateless merge component to merge FlexNet Server paths into a PathList
    /// </summary>
    internal sealed class FlexNetServerMerge : IMergable<PathList>
    {
        private readonly PathList flexNetServerPaths;

        public FlexNetServerMerge(PathList flexNetServerPaths)
        {
            this.flexNetServerPaths = flexNetServerPaths;
        }

        public PathList Merge(PathList pathList)
        {
            PathList merged = pathList.Clone();

            foreach (PathElement element in flexNetServerPaths)
            {
                int index = merged.FindIndex(e => e.EquivalentDestination(element));

                if (index < 0)
                {
                    merged.Add(element);
                }
                else
                {
                    // An equivalent entry that is already present is kept and only marked
                    // selected. Server entries with no equivalent are appended at the end.
                    merged[index].Selected = true;
                }
            }

            return merged;
        }
    }
}
