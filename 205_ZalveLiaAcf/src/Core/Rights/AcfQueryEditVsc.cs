using System;
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf.Core.Authoring.Vsc;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core;
using ZalveLia.Acf.VsxBase.Vsc;
using ZalveLia.Acf.VsxBase.Utility;
using ZalveLia.Acf;

namespace ZalveLia.Acf.Core.Rights
{
    /// <summary>
    /// Represents an IAcfQueryEdit service that hands out QueryVscInfo using 
    /// its composed IAcfQueryVscInfoProviders.
    /// </summary>
    public class AcfQueryEditVsc : AcfQueryEdit
    {
        /// <summary>
        /// Constructs an object of type AcfQueryEditVsc.
        /// </summary>
        /// <param name="parentProvider">The parent service provider.</param>
        /// <param name="queryVscInfoProviders">An object presenting
        /// the QueryVscInfoProviders collection property.</param>
        public AcfQueryEditVsc(
            IServiceProvider parentProvider,
            IAcfQueryVscInfoProviders queryVscInfoProviders)
            : base(parentProvider)
        {
            if (queryVscInfoProviders == null)
                throw new ArgumentNullException("queryVscInfoProviders");

            QueryVscInfoProviders = queryVscInfoProviders;
        }

        /// <summary>
        /// Gets a collection of IAcfQueryVscInfoProvider objects.
        /// </summary>
        public IAcfQueryVscInfoProviders QueryVscInfoProviders
        {
            get;
            private set;
        }

        /// <summary>
        /// Selects the file paths from the VscInfo's enumerated project item
        /// file infos.
        /// </summary>
        /// <param name="subject">The VscInfo object from which to select
        /// their file paths.</param>
        /// <returns>The file paths.</returns>
        protected virtual string[] SelectFilesPaths(IAcfVscInfo subject)
        {
            var result = AcfUtility.SelectVscFiles(subject).Select(file => file.FullName).ToArray();
            return result;
        }

        /// <summary>
        /// Performs the actual query edit with the specified subjects.
        /// </summary>
        /// <param name="subjects">The subjects to be query edited.</param>
        /// <param name="isQueryingDescendants">A value indicating if
        /// descendant project items are to be query edited.</param>
        /// <returns>A value indicating if query edit succeeded.</returns>
        protected override bool QueryEditCore(
            IEnumerable<IAcfQueryEditPart> subjects, bool isQueryingDescendants)
        {

            var vscInfoProviders = new List<IAcfVscInfoProvider>();
            IAcfElement subjectElement;
            foreach (IAcfQueryEditPart subject in subjects)
            {
                subjectElement = subject as IAcfElement;

                // Non-element parts are always queried, because whether they are under source
                // control cannot be checked here.
                if (subjectElement == null || AcfVscOptions.IsUnderSourceControl(subjectElement))
                {
                    vscInfoProviders.AddRange(
                        QueryVscInfoProviders.QueryVscInfoProviders((IAcfPart)subject, isQueryingDescendants));
                }
            }

            string[] files = GetFilePathsIgnoringSuspendedParts(vscInfoProviders);

            // When no files are affected the edit is allowed without asking source control.
            if (!files.Any())
                return true;

            return AcfVscUtility.QueryEditVscFiles(files, 42u, null);
        }

        /// <summary>
        /// Ignores the file paths of vsc info provider whose vsc info which exists
        /// because their subject is a suspendable query edit part, and query edit
        /// is suspended on them.
        /// </summary>
        /// <param name="vscInfoProviders">The vsc info providers to select
        /// their files.</param>
        /// <returns>The files not suspended.</returns>
        private string[] GetFilePathsIgnoringSuspendedParts(IEnumerable<IAcfVscInfoProvider> vscInfoProviders)
        {
            // Null VscInfo entries are dropped after flattening; a null collection from a provider
            // would throw here.
            var providersVscInfo = vscInfoProviders.Select(provider => provider.VscInfo).SelectMany(info => info).ToList();

            var includedVscInfo = new List<IAcfVscInfo>();
            foreach (var info in providersVscInfo.Where(info => info != null))
            {
                var suspendableSubject = info as IAcfSuspendableQueryEditPart;
                // IsQueryEditSuspended is called with false; only parts whose query edit is not
                // suspended are kept.
                if (suspendableSubject == null || suspendableSubject.IsQueryEditSuspended(false) == false)
                    includedVscInfo.Add(info);
            }

            // Duplicate paths are merged ignoring case, so a file shared by several parts is
            // queried once.
            var result = includedVscInfo.SelectMany(SelectFilesPaths).Distinct(StringComparer.InvariantCultureIgnoreCase).ToArray();
            return result;
        }
    }
}
