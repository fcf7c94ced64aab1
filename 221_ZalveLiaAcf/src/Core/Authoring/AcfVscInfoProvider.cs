using System;
using System.Collections.Generic;
using System.Linq;

using ZalveLia.Acf.Core.Authoring.Vsc;

namespace ZalveLia.Acf.Core.Authoring
{
    /// <summary>
    /// Provides access to <see cref="AcfVscInfo"/> objects.
    /// </summary>
    [Serializable]
    public class AcfVscInfoProvider : AcfPart, IAcfVscInfoProvider
    {
        #region Fields

        /// <summary>
        /// The list is read-only. Callers that try to add or remove items get
        /// NotSupportedException.
        /// </summary>
        private readonly IList<IAcfVscInfo> _vscInfo;

        #endregion

        #region Ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="AcfVscInfoProvider"/> class.
        /// </summary>
        public AcfVscInfoProvider()
            : this(null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AcfVscInfoProvider"/> class.
        /// </summary>
        /// <param name="vscInfo">VSC info.</param>
        public AcfVscInfoProvider(IEnumerable<IAcfVscInfo> vscInfo)
        {
            // A null sequence yields an empty list. The input is copied once here, so later
            // changes to the source do not show up in this provider.
            _vscInfo = (vscInfo ?? Enumerable.Empty<IAcfVscInfo>()).ToList().AsReadOnly();
        }

        #endregion

        #region IAcfVscInfoProvider Members

        public IList<IAcfVscInfo> VscInfo
        {
            get
            {
                return _vscInfo;
            }
        }

        #endregion
    }
}
