namespace ZalveLia.ObviFen.Core.Authoring
{
    using System;
    using System.ComponentModel;

    using ZalveLia.Acf;
    using ZalveLia.Acf.Core.Authoring;

    /// <summary>
    /// Fixed help keyword for a part; it never raises change events and does not support the
    /// change-notification members.
    /// </summary>
    public class Isa5HelpLink : IAcfHelpLinkedPart
    {
        private string _HelpLink;
        private AcfHelpLinkFormat _HelpLinkFormat;

        /// <summary>
        /// Initializes a new instance of the <see cref="Isa5HelpLink"/> class.
        /// </summary>
        /// <param name="HelpKeyword">The help keyword. It can be any title string corresponding to TOC, or it can be...</param>
        public Isa5HelpLink(string HelpKeyword)
        {
            _HelpLink = HelpKeyword;
            _HelpLinkFormat = AcfHelpLinkFormat.Plain;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Isa5HelpLink"/> class.
        /// </summary>
        /// <param name="HelpKeyword">The help keyword. it can be any title string corresponding to TOC, or it can be...</param>
        /// <param name="HelpKeywordFormat">The format of the keyword string.</param>
        public Isa5HelpLink(string HelpKeyword, AcfHelpLinkFormat HelpKeywordFormat)
        {
            _HelpLink = HelpKeyword;
            _HelpLinkFormat = HelpKeywordFormat;
        }

        #region IAcfHelpLinkedPart Members

        /// <summary>
        /// Gets the help link.
        /// </summary>
        public string HelpLink
        {
            get { return this._HelpLink; }
        }

        /// <summary>
        /// Gets the format of the string specified in <see cref="HelpLink"/>.
        /// </summary>
        public AcfHelpLinkFormat HelpLinkFormat
        {
            get { return this._HelpLinkFormat; }
        }

        #endregion

        #region IAcfNotifyChange Members

        /// <summary>
        /// A plain help link has no owner to synchronise with, so these members throw
        /// NotSupportedException.
        /// </summary>
        public System.Object SyncRoot
        {
            get
            {
                throw new NotSupportedException();
            }
        }
        public event System.ComponentModel.ListChangedEventHandler ListChanged;
        public void PostInitialize(IAcfElement owner, System.ComponentModel.PropertyChangingEventHandler onPropertyChanging, System.ComponentModel.PropertyChangedEventHandler onPropertyChanged, System.ComponentModel.ListChangedEventHandler onListChanged)
        {
            throw new NotSupportedException();
        }
        public event System.ComponentModel.PropertyChangingEventHandler PropertyChanging;
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
