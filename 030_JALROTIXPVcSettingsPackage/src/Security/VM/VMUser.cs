using System.Collections.Generic;
using System.ComponentModel;

namespace JALROTIX.PVcSettingsPackage.Security.VM
{
    /// <summary>
    /// One terminal user in the security grid: name, whether the password can be changed on the
    /// terminal, and a check per access right (keyed by the right's grid property, see
    /// UserRightsVM.Rights). Every change is written to the application's security manager.
    /// </summary>
    public class VMUser : INotifyPropertyChanged
    {
        private string m_Name;
        private bool m_PasswordModifiable;

        public VMUser(int id, string name, bool passwordModifiable)
        {
            Id = id;
            m_Name = name;
            m_PasswordModifiable = passwordModifiable;
            Rights = new Dictionary<string, bool>();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public int Id { get; private set; }

        public string Name
        {
            get { return m_Name; }
            set
            {
                if (value == m_Name || !UserRightsVM.SetUserProperty(Id, "Name", value))
                {
                    return;
                }
                m_Name = value;
                Changed("Name");
            }
        }

        public bool PasswordModifiable
        {
            get { return m_PasswordModifiable; }
            set
            {
                if (value == m_PasswordModifiable || !UserRightsVM.SetUserProperty(Id, "PasswordModifiable", value))
                {
                    return;
                }
                m_PasswordModifiable = value;
                Changed("PasswordModifiable");
            }
        }

        /// <summary>
        /// Granted or not, by the right's grid property; read it, change it through SetRight.
        /// </summary>
        public Dictionary<string, bool> Rights { get; private set; }

        /// <summary>
        /// Grants or withdraws a right and stores the user's granted rights.
        /// </summary>
        public void SetRight(string rightProperty, bool granted)
        {
            bool was;
            Rights.TryGetValue(rightProperty, out was);
            Rights[rightProperty] = granted;
            if (!UserRightsVM.StoreGrantedRights(this))
            {
                Rights[rightProperty] = was;
                return;
            }
            Changed(rightProperty);
        }

        private void Changed(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
