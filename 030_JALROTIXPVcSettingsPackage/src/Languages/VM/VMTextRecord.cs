using System.ComponentModel;
using JALROTIX.CommonLibrary.Runtime.LocaleManager;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;
using PVcBridgePackage.Interfaces;

namespace JALROTIX.PVcSettingsPackage.Languages.VM
{
    /// <summary>
    /// One row of the language grid: a text of the application in two languages. Text1 is shown
    /// only; an edit of Text2 is written to the locale service, whose language filter the parent
    /// keeps on Text2's language.
    /// </summary>
    public class VMTextRecord : INotifyPropertyChanged
    {
        private readonly IPVcLocaleManager m_LocaleSvc;
        private readonly LanguagesVM m_Parent;
        private string m_Text1;
        private string m_Text2;

        public VMTextRecord(IPVcLocaleManager localeSvc, LanguagesVM parent)
        {
            m_LocaleSvc = localeSvc;
            m_Parent = parent;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public int Id { get; set; }

        public EnumTextLocationType TextLocType { get; set; }

        public string Text1
        {
            get { return m_Text1; }
            set
            {
                m_Text1 = value;
                NotifyPropertyChanged("Text1");
            }
        }

        /// <summary>
        /// Setting it stores the text in the application; a text the service refuses is kept as it
        /// was.
        /// </summary>
        public string Text2
        {
            get { return m_Text2; }
            set
            {
                if (value == m_Text2 || m_LocaleSvc == null || !m_LocaleSvc.SetTextString(Id, value ?? string.Empty))
                {
                    return;
                }
                SetText2(value);
                // Both columns show the same language: the first follows the edit.
                if (m_Parent != null && m_Parent.Text1Lang == m_Parent.Text2Lang)
                {
                    Text1 = value;
                }
            }
        }

        /// <summary>
        /// Shows a text read from the application, without writing it back.
        /// </summary>
        public void SetText2(string text)
        {
            m_Text2 = text;
            NotifyPropertyChanged("Text2");
        }

        private void NotifyPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
