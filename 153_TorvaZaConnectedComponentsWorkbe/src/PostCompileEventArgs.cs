/*
 * Event data carried as a string-keyed bag of objects: SetValue stores a value and GetValue reads
 * it back.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TorvaZa.ConnectedComponentsWorkbench.InfoModelBase
{
    /// <summary>
    /// This class is part of the below design:
    /// Implementing the event driven build model for Base Project to process CompilationOutputGenerated event after the compilation is done,
    /// for the project to compile the PIF and SupplementaryModification File separately after they are generated 
    /// </summary>
    public class PostCompileEventArgs : EventArgs
    {
        private Dictionary<string, object> dataDict_ = new Dictionary<string, object>();
        
        public PostCompileEventArgs()
        {
            
        }
        /// <summary>
        /// Set a value to the data input
        /// </summary>
        public void SetValue(string key, object obj)
        {
            // The last value set for a key wins; a null key throws ArgumentNullException from the
            // dictionary.
            if (dataDict_.ContainsKey(key))
            {
                dataDict_.Remove(key);
            }

            dataDict_[key] = obj;
        }
        /// <summary>
        /// Get the value from the returned data output by the given key
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public object GetValue(string key)
        {
            // A missing key and a key stored with null both give null, so the two cannot be told
            // apart.
            if (dataDict_.ContainsKey(key))
            {
                return dataDict_[key];
            }

            return null;
        }
    }
}
