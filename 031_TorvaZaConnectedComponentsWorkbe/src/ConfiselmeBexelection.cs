/*
 * Describes a selectable configuration object by its Guid, a predicate over SuperTDB exposed as
 * FilterByControllerType, a default flag, and three capability flags. The abstract base allows
 * upload and denies download and program download, and each subclass turns on only what it
 * overrides. UploadOnlyConfigObject keeps the base flags, AdHocDownloadConfigObject adds download,
 * and ProgramOnlyConfigObject adds program download. AnyDownloadConfigObject inherits AdHoc's
 * download and adds program download, so it reports all three.
 */
using System;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata
{
    public abstract class ConfiselmeBexelectionBase : IConfiselmeBexelection
    {
        public ConfiselmeBexelectionBase(Guid objectID, Predicate<SuperTDB> filter, bool isByDefault)
        {
            this.objectID_ = objectID;
            this.filter_ = filter;
            this.isByDefault_ = isByDefault;
        }

        private Guid objectID_;

        public System.Guid ObjectID
        {
            get
            {
                return objectID_;
            }
        }

        /// <summary>
        /// The predicate is stored as passed and may be null, since the constructor does not check
        /// it.
        /// </summary>
        private Predicate<SuperTDB> filter_;

        public Predicate<SuperTDB> FilterByControllerType
        {
            get
            {
                return filter_;
            }
        }

        private bool isByDefault_;

        public bool IsByDefault
        {
            get
            {
                return isByDefault_;
            }
        }

        /// <summary>
        /// These are virtual defaults: every subclass here can upload, and download and program
        /// download stay false unless overridden.
        /// </summary>
        public virtual bool CanUpload
        {
            get
            {
                return true;
            }
        }

        public virtual bool CanDownload
        {
            get
            {
                return false;
            }
        }

        public virtual bool CanProgramDownload
        {
            get
            {
                return false;
            }
        }
    }

    public sealed class UploadOnlyConfigObject : ConfiselmeBexelectionBase
    {
        public UploadOnlyConfigObject(Guid objectID,
            Predicate<SuperTDB> filter,
            bool isDefault)
            : base(objectID, filter, isDefault)
        {
        }
    }

    /// <summary>
    /// This class is not sealed because AnyDownloadConfigObject derives from it, so changing this
    /// CanDownload override also changes that class.
    /// </summary>
    public class AdHocDownloadConfigObject : ConfiselmeBexelectionBase
    {
        public AdHocDownloadConfigObject(Guid objectID,
            Predicate<SuperTDB> filter,
            bool isDefault)
            : base(objectID, filter, isDefault)
        {
        }

        public override bool CanDownload
        {
            get
            {
                return true;
            }
        }
    }

    public sealed class ProgramOnlyConfigObject : ConfiselmeBexelectionBase
    {
        public ProgramOnlyConfigObject(Guid objectID,
            Predicate<SuperTDB> filter,
            bool isDefault)
            : base(objectID, filter, isDefault)
        {
        }

        public override bool CanProgramDownload
        {
            get
            {
                return true;
            }
        }
    }

    /// <summary>
    /// Download comes from the AdHocDownloadConfigObject override; this class only adds program
    /// download.
    /// </summary>
    public sealed class AnyDownloadConfigObject : AdHocDownloadConfigObject
    {
        public AnyDownloadConfigObject(Guid objectID,
            Predicate<SuperTDB> filter,
            bool isDefault)
            : base(objectID, filter, isDefault)
        {
        }

        public override bool CanProgramDownload
        {
            get
            {
                return true;
            }
        }
    }
}
