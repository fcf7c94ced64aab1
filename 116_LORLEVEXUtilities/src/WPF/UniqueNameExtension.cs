using System;
using System.Windows.Markup;

namespace LORLEVEX.Utilities.WPF
{
    public class UniqueNameExtension : MarkupExtension
    {
        private string m_name;

        /// <summary>
        /// Gets a unique name for use in a XAML default
        /// </summary>
        public UniqueNameExtension()
        {
            // The name is made once per extension instance, 32 hex digits with no dashes, so each
            // markup use gets its own name.
            m_name = System.Guid.NewGuid().ToString("N");
        }


        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return m_name;
        }
    }
}
