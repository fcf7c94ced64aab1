/*
 * Finds an F1 help keyword for a type and registers it with a design-time help service.
 * SetHelpContext wraps the type's GUID in a private part; reading its HelpLink uppercases the
 * GUID, looks it up in WbGuidStringProvider's keyword dictionary, and reads the mapped setting
 * through ParsingUtilities.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Workbench.PluginUtilities;

namespace ZalveLia.Workbench
{
    /// <summary>
    /// WbHelpLinkProvider class.
    /// Provides help links to Workbench objects
    /// </summary>
    public static class WbHelpLinkProvider
    {
        /// <summary>
        /// Sets the help context.
        /// </summary>
        /// <param name="wbObjectType">The objct type.</param>
        /// <param name="helpService">The help service.</param>
        /// <returns>Help keyword if the context was set; otherwise an empty string.</returns>
        public static string SetHelpContext(Type wbObjectType, IHelpService helpService)
        {
            // If helpService is null, the empty string is returned and no context is touched.
            string helpLink = string.Empty;
            if (helpService != null)
            {
                // Clearing comes before the lookup, so a type without a keyword leaves no keyword
                // from an earlier selection behind.
                helpService.ClearContextAttributes();
                // A null type skips the lookup, which leaves helpLink empty.
                var helpLinkInfo = wbObjectType != null ? GetHelpLink(wbObjectType) : null;
                helpLink = helpLinkInfo != null ? helpLinkInfo.HelpLink : string.Empty;
                if (!String.IsNullOrEmpty(helpLink))
                {
                    helpService.AddContextAttribute("keyword", helpLink, HelpKeywordType.F1Keyword);
                }
            }
            // HelpLink may be null when no keyword is found, so null becomes the empty string
            // here.
            return String.IsNullOrEmpty(helpLink) ? string.Empty : helpLink;
        }

        private static IAcfHelpLinkedPart GetHelpLink(Type wbObjectType)
        {
            // The part only stores the GUID; the dictionary and setting are read each time
            // HelpLink is read.
            return new WbHelpLinkedPart(wbObjectType.GUID);
        }

        private static string GetF1KeyWord(string guidString)
        {
            if (string.IsNullOrEmpty(guidString))
            {
                // Calls from HelpLink never reach this, since a formatted Guid is never empty.
                throw new ArgumentNullException();
            }
            // A GUID with no dictionary entry gives null, as does a listed GUID whose setting
            // is absent.
            if (!WbGuidStringProvider.WbF1KeyWordDictionary.ContainsKey(guidString))
            {
                return null;
            }
            // The dictionary value is a setting name, not the keyword; the setting's value becomes
            // the keyword.
            object helpKeyword = ParsingUtilities.GetConfigParameter(WbGuidStringProvider.WbF1KeyWordDictionary[guidString], null);
            return helpKeyword == null ? null : helpKeyword.ToString();
        }

        private class WbHelpLinkedPart : IAcfHelpLinkedPart
        {
            /// <summary>The part itself is the object to lock on (IAcfPart).</summary>
            public object SyncRoot { get { return this; } }

            private Guid _wbGuidHelpLinkIdentifier;

            public WbHelpLinkedPart(Guid wbGuidHelpLinkIdentifier)
            {
                _wbGuidHelpLinkIdentifier = wbGuidHelpLinkIdentifier;
            }

            public string HelpLink
            {
                get
                {
                    // Guid.ToString() gives lowercase hex in the 36-character hyphenated form;
                    // uppercasing makes it match keys such as WbDictionaryQuickDecleration.
                    var guidString = _wbGuidHelpLinkIdentifier.ToString().ToUpper();
                    return WbHelpLinkProvider.GetF1KeyWord(guidString);
                }
            }

            public AcfHelpLinkFormat HelpLinkFormat
            {
                get { throw new NotSupportedException(); }
            }

            public event ListChangedEventHandler ListChanged;

            public void PostInitialize(IAcfElement owner, PropertyChangingEventHandler onPropertyChanging, PropertyChangedEventHandler onPropertyChanged, ListChangedEventHandler onListChanged)
            {
                throw new NotSupportedException();
            }

            public event PropertyChangingEventHandler PropertyChanging;

            public event PropertyChangedEventHandler PropertyChanged;
        }
    }
}
