/*
 * Process-wide queue of embedded source file definitions. Callers enqueue jobs, and
 * GenerateEmbeddedSourceFiles later runs them in first-in, first-out order. One lazily created
 * instance is shared; double-checked locking guards its creation, while the queue operations
 * themselves take no lock.
 */
namespace ZalveLia.ObviFen.Build
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;

    public class EmbeddedSourceFileGeneratorSingleton
    {
        private static readonly object SyncObj = new object();

        private static EmbeddedSourceFileGeneratorSingleton _instance;

        private readonly Queue<EmbeddedSourceFileDefinition> _generationQueue = new Queue<EmbeddedSourceFileDefinition>();

        private EmbeddedSourceFileGeneratorSingleton()
        {
        }

        public static EmbeddedSourceFileGeneratorSingleton Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (SyncObj)
                    {
                        if (_instance == null)
                        {
                            _instance = new EmbeddedSourceFileGeneratorSingleton();
                        }
                    }
                }

                return _instance;
            }
        }

        public void EnqueueEmbeddedSourceFile(EmbeddedSourceFileDefinition definition)
        {
            this._generationQueue.Enqueue(definition);
        }

        [SuppressMessage("Microsoft.Design", "CA1031")]
        public bool GenerateEmbeddedSourceFiles()
        {
            var generateSourceFilesSucceed = true;
            while (this._generationQueue.Count != 0)
            {
                var curr = this._generationQueue.Dequeue();
                try
                {
                    curr.GenerateFile();
                }
                catch (Exception)
                {
                    generateSourceFilesSucceed = false;
                }
            }

            return generateSourceFilesSucceed;
        }

        /// <summary>
        /// Drops pending jobs without running them.
        /// </summary>
        public void ClearGeneratorQueue()
        {
            this._generationQueue.Clear();
        }
    }
}
