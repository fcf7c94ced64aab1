/*
 * Pairs a text string with its location type and a numeric id. The text and location type are each
 * published under a RuntimeProperty name. Id starts at 0 and the text at an empty string.
 */
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;
using JALROTIX.CommonLibrary.Designtime.ComponentModel;

namespace JALROTIX.CommonLibrary.Runtime.LocaleManager
{
    public class TextRecord
    {
        public TextRecord()
        {
            Id = 0;
        }

        #region ID
        public int Id
        {
            get;
            set;
        }
        #endregion

        #region Text
        private EnumTextLocationType m_TextLocType;
        private string               m_Text = string.Empty;

        /// <summary>
        /// The runtime names differ from the property names: Text is published as "TextString", and
        /// TextLocType as "TextLocationType".
        /// </summary>
        [RuntimeProperty(Name="TextString")]
        public string Text
        {
            get {return m_Text;}
            set {m_Text = value;}
            
        }

        [RuntimeProperty(Name="TextLocationType")]
        public EnumTextLocationType TextLocType 
        {
            get {return m_TextLocType;}
            set {m_TextLocType = value;}
        }
        #endregion
    }
}
