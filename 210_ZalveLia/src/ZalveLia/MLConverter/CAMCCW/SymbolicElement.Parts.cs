using System;
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.MLConverter.CAMCCW
{
    /// <summary>
    /// The members of the ACF contracts that the converter's light elements do not fill. These
    /// elements only name the configuration, resource and POU being converted (see
    /// <see cref="Selection"/>): they hold no children, create no parts and offer no services.
    /// </summary>
    internal partial class SymbolicElement
    {
        public IEnumerable<IAcfCollection> GetCollections()
        {
            return Enumerable.Empty<IAcfCollection>();
        }

        public IEnumerable<T> GetCollectionsItems<T>() where T : IAcfElement
        {
            return Enumerable.Empty<T>();
        }

        /// <summary>
        /// The parents of this element that are a <typeparamref name="T"/>, nearest first.
        /// </summary>
        public IEnumerable<T> GetThreadElements<T>() where T : IAcfElement
        {
            return ParentThread().OfType<T>();
        }

        private IEnumerable<IAcfElement> ParentThread()
        {
            for (var parent = Parent; parent != null; parent = parent.Parent)
            {
                yield return parent;
            }
        }

        public IAcfSymbolicElementTable CreateSymbolicElementTable()
        {
            throw new NotSupportedException("A converter element holds no symbolic element table.");
        }

        public object GetViewpoint(Guid viewpoint)
        {
            return null;
        }

        public bool HasViewpoint(Guid viewpoint)
        {
            return false;
        }

        public IAcfCollection<IAcfGroup> Groups { get; private set; }

        public bool IsAllowCreatePart(Type objectType)
        {
            return false;
        }

        public IAcfPart CreatePart(Type objectType)
        {
            throw new NotSupportedException("A converter element creates no parts.");
        }

        public IAcfVariable CreateVariable()
        {
            throw new NotSupportedException("A converter element creates no parts.");
        }

        public IAcfAccessPath CreateAccessPath()
        {
            throw new NotSupportedException("A converter element creates no parts.");
        }

        public object GetService(Type serviceType)
        {
            return null;
        }
    }

    internal partial class Acf61131Configuration
    {
        public bool IsResourcesInitialized()
        {
            return Resources != null;
        }

        public IAcfResource CreateResource()
        {
            throw new NotSupportedException("A converter element creates no parts.");
        }
    }

    internal partial class Acf61131Pou
    {
        public event EventHandler LanguageContainersInitialized;

        public event EventHandler LanguageContainersReset;

        public IAcfCollection<IAcfVariable> Variables { get; private set; }

        public bool IsLanguageContainersInitialized()
        {
            return LangageContainers != null;
        }

        public void ResetLanguageContainers()
        {
            LangageContainers = null;
            LanguageContainersReset?.Invoke(this, EventArgs.Empty);
        }

        public IAcfLanguageContainer CreatePart(AcfLanguageContainerKind kind)
        {
            throw new NotSupportedException("A converter element creates no parts.");
        }

        public IAcfLanguageContainer CreateLanguageContainer()
        {
            throw new NotSupportedException("A converter element creates no parts.");
        }

        public IAcfTextLanguageContainer CreateTextLanguageContainer()
        {
            throw new NotSupportedException("A converter element creates no parts.");
        }
    }
}
