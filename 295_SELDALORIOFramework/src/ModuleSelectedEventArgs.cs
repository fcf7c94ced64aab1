/*
 * Event data for a selected module that can also describe a pending revision change. When
 * RevisionChange is true, the I/O counts, offsets and Revision come from values passed to the
 * constructor; otherwise they are read from the module. Unlike the identity fields the base class
 * copies once, these fallbacks read the module on each property read, so they follow later changes
 * to it. With a null module nothing is set: RevisionChange stays false, Description and
 * ModuleImage stay null, and each count returns 0.
 */
namespace SELDALOR.IOFramework
{
    using System;
    using System.Drawing;
    using SELDALOR.DataAccessor;
    using log4net;

    public class ModuleSelectedEventArgs : IOFrameworkEventArgs
    {
        /// <summary>
        /// Picks the source of every count, offset and Revision; only the second constructor can
        /// set it true.
        /// </summary>
        public Boolean RevisionChange { get; private set; }
        public String Description { get; private set; }
        /// <summary>
        /// Values for the revision being changed to; they are used only while RevisionChange is
        /// true and are zero otherwise.
        /// </summary>
        private UInt16 changedRevision;
        private UInt16 changedInputDataCount;
        private UInt16 changedOutputDataCount;
        private UInt16 changedNumOfInputs;
        private UInt16 changedNumOfOutputs;
        private UInt16 changedNumOfStatus;
        private UInt16 changedNumOfControls;
        private UInt16 changedStatusOffset;
        private UInt16 changedControlOffset;


        /// <summary>
        /// Three-way choice shared by every count and offset below: the changed value when
        /// RevisionChange is true, else the module's current value, else 0 for a null module. For
        /// example, with RevisionChange true and newInputDataCount 8, this returns 8 whatever the
        /// module reports.
        /// </summary>
        public UInt16 InputDataCount
        {
            get
            {
                if (this.RevisionChange)
                {
                    return (this.changedInputDataCount);
                }
                else if (this.module_ != null)
                {
                    return (this.module_.InputDataCount);
                }
                // Reached only when RevisionChange is false and there is no module.
                return 0;
            }
        }

        public UInt16 OutputDataCount
        {
            get
            {
                if (this.RevisionChange)
                {
                    return (this.changedOutputDataCount);
                }
                else if (this.module_ != null)
                {
                    return (this.module_.OutputDataCount);
                }
                return 0;
            }
        }

        public UInt16 NumOfInputs
        {
            get
            {
                if (this.RevisionChange)
                {
                    return (this.changedNumOfInputs);
                }
                else if (this.module_ != null)
                {
                    return (this.module_.NumOfInputs);
                }
                return 0;
            }
        }

        public UInt16 NumOfOutputs
        {
            get
            {
                if (this.RevisionChange)
                {
                    return (this.changedNumOfOutputs);
                }
                else if (this.module_ != null)
                {
                    return (this.module_.NumOfOutputs);
                }
                return 0;
            }
        }

        public UInt16 NumOfStatus
        {
            get
            {
                if (this.RevisionChange)
                {
                    return (this.changedNumOfStatus);
                }
                else if (this.module_ != null)
                {
                    return (this.module_.NumOfStatus);
                }
                return 0;
            }
        }

        public UInt16 NumOfControls
        {
            get
            {
                if (this.RevisionChange)
                {
                    return (this.changedNumOfControls);
                }
                else if (this.module_ != null)
                {
                    return (this.module_.NumOfControls);
                }
                return 0;
            }
        }

        public UInt16 StatusOffset
        {
            get
            {
                if (this.RevisionChange)
                {
                    return (this.changedStatusOffset);
                }
                else if (this.module_ != null)
                {
                    return (this.module_.StatusOffset);
                }
                return 0;
            }
        }

        public UInt16 ControlOffset
        {
            get
            {
                if (this.RevisionChange)
                {
                    return (this.changedControlOffset);
                }
                else if (this.module_ != null)
                {
                    return (this.module_.ControlOffset);
                }
                return 0;
            }
        }

        /// <summary>
        /// Set from the module in both constructors; null when the module is null.
        /// </summary>
        public Image ModuleImage { get; private set; }
        /// <summary>
        /// Plain selection: RevisionChange is false, so every property reads the module, and the
        /// changed values are zeroed.
        /// </summary>
        public ModuleSelectedEventArgs(IIOModule module)
            : base(module)
        {
            if (module != null)
            {
                this.RevisionChange = false;
                // Description is copied once here, unlike the counts, which are read on access.
                this.Description = module.Description;
                this.changedRevision = module.ModuleRevision;
                this.changedInputDataCount = 0;
                this.changedOutputDataCount = 0;
                this.changedRevision = 0;
                this.changedNumOfInputs = 0;
                this.changedNumOfOutputs = 0;
                this.changedNumOfStatus = 0;
                this.changedNumOfControls = 0;
                this.changedStatusOffset = 0;
                this.changedControlOffset = 0;
                ModuleImage = module.ModuleImage;
            }
        }

        /// <summary>
        /// When revisionChange is true, the new values replace the module's values in every count,
        /// offset and Revision. When it is false, they are discarded and this acts like the
        /// one-argument constructor.
        /// </summary>
        public ModuleSelectedEventArgs(Boolean revisionChange, IIOModule module,
            UInt16 newRev, UInt16 newInputDataCount, UInt16 newOutputDataCount,
            UInt16 newNumOfInputs, UInt16 newNumOfOutputs, UInt16 newNumOfStatus, UInt16 newNumOfControls, 
            UInt16 newStatusOffset, UInt16 newControlOffset,
           IConfigDataAccessor newDataAccessor)
            : base(module)
        {
            if (module != null)
            {
                this.RevisionChange = revisionChange;
                this.Description = module.Description;
                if (revisionChange)
                {
                    this.changedRevision = newRev;
                    this.changedInputDataCount = newInputDataCount;
                    this.changedOutputDataCount = newOutputDataCount;
                    this.changedNumOfInputs = newNumOfInputs;
                    this.changedNumOfOutputs = newNumOfOutputs;
                    this.changedNumOfStatus = newNumOfStatus;
                    this.changedNumOfControls = newNumOfControls;
                    this.changedStatusOffset = newStatusOffset;
                    this.changedControlOffset = newControlOffset;
                }
                else
                {
                    this.changedInputDataCount = 0;
                    this.changedOutputDataCount = 0;
                    this.changedRevision = 0;
                    this.changedNumOfInputs = 0;
                    this.changedNumOfOutputs = 0;
                    this.changedNumOfStatus = 0;
                    this.changedNumOfControls = 0;
                    this.changedStatusOffset = 0;
                    this.changedControlOffset = 0;
                    this.changedRevision = 0;
                }
                ModuleImage = module.ModuleImage;
            }
        }

        /// <summary>
        /// Replaces the base snapshot only during a revision change; otherwise it returns the
        /// revision copied at construction, not the module's current one. Example: a module at
        /// 0x0101 changed to 0x0200 with RevisionChange true gives 0x0200.
        /// </summary>
        public override ushort Revision
        {
            get
            {
                if (RevisionChange)
                {
                    return changedRevision;
                }
                else
                {
                    return base.Revision; 
                }
            }
        }
    }
}
