/*
 * Holds the state of one download to an Isa5 resource. The internal constructor fixes the owning
 * manager, the download type and the resource, and they are read-only after that. The OPC DA
 * subscription and the four items that report project and resource progress are assigned by other
 * code and stay null until then. The comment is kept in a field and returned unchanged.
 */
namespace ZalveLia.ObviFen.DeviceManagement
{
    using ZalveLia.Acf.Control.Iec61131;
    using ZalveLia.Acf.DeviceManagement;
    using ZalveLia.ObviFen.Control.Iec61131;
    using Softing.OPCToolbox.Client;
    using System;

    public class Isa5DownloadSession : AcfDownloadSession, IAcfDownloadSession, IAcfSession, ZalveLia.Acf.IAcfPart, System.IServiceProvider
    {
        /// <summary>
        /// Backs the base class comment through GetCommentCore and SetCommentCore; it is null until
        /// set.
        /// </summary>
        private string comment;

        private Isa5OnlineSessionManager _manager;
        private Isa5OnlineSessionManager.EnumDownloadTypes type;

        private Isa5Resource resource;
        private DaSubscription daSubscription;
        
        /// <summary>
        /// Percentage and file items for the project and the resource. They are settable from
        /// outside, and nothing in this class reads or assigns them.
        /// </summary>
        private DaItem downloadingProjectPercentage;
        private DaItem downloadingProjectFile;

        private DaItem downloadingResourcePercentage;
        private DaItem downloadingResourceFile;

        public Isa5OnlineSessionManager.EnumDownloadTypes Type
        {
            get
            {
                return this.type;
            }
        }

        public Isa5OnlineSessionManager Manager
        {
            get { return this._manager; }
        }

        public Isa5Resource Resource
        {
            get { return this.resource; }
        }
        
        public DaSubscription DaSubscription
        {
            get { return this.daSubscription; }
            set { this.daSubscription = value; }
        }

        public DaItem DownloadingProjectPercentage
        {
            get { return this.downloadingProjectPercentage; }
            set { this.downloadingProjectPercentage = value; }
        }

        public DaItem DownloadingProjectFile
        {
            get { return this.downloadingProjectFile; }
            set { this.downloadingProjectFile = value; }
        }

        public DaItem DownloadingResourcePercentage
        {
            get { return this.downloadingResourcePercentage; }
            set { this.downloadingResourcePercentage = value; }
        }

        public DaItem DownloadingResourceFile
        {
            get { return this.downloadingResourceFile; }
            set { this.downloadingResourceFile = value; }
        }

        /// <summary>
        /// Internal, so only code in this assembly can create a session. None of the three
        /// arguments is checked for null.
        /// </summary>
        internal Isa5DownloadSession(Isa5OnlineSessionManager manager, Isa5OnlineSessionManager.EnumDownloadTypes type, Isa5Resource resource)
        {
            this._manager = manager;
            this.type = type;
            this.resource = resource;
        }

        protected override string GetCommentCore()
        {
            return comment;
        }

        protected override void SetCommentCore(string comment)
        {
            this.comment = comment;
        }
    }
}
