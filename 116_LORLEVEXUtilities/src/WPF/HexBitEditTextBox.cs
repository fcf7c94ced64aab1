/*
 * A TextBox that, once InitForBitEdit has linked it to a HexBitEdit, hands all typed text to that
 * owner instead of inserting it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace LORLEVEX.Utilities.WPF
{
   public class HexBitEditTextBox : TextBox
      {
      protected override void OnTextInput( TextCompositionEventArgs e )
         {
         if ( m_owner.IsNotNull() )
            {
            // Marking the event handled keeps the text out of this box even though
            // base.OnTextInput still runs.
            m_owner.InputText(e.Text);
            e.Handled = true;
            }

         base.OnTextInput( e );
         }

      internal void InitForBitEdit( HexBitEdit hexBitEdit )
         {
         m_owner = hexBitEdit;
         }

      private HexBitEdit m_owner;
      }
}
