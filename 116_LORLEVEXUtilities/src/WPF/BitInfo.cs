/*
 * Represents one bit of an owning HexBitEdit's numeric value so it can be bound in a view. It
 * reads its state from the owner's Value, Mask, BitCount, filter and read-only flag, and raises
 * PropertyChanged so bindings refresh. The owner calls the internal Update methods when its own
 * state changes, and writing Value writes back into the owner's value.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace LORLEVEX.Utilities.WPF
{
[EditorBrowsable( EditorBrowsableState.Never )]
public class BitInfo : INotifyPropertyChanged
   {
   public HexBitEdit Owner
      {
      get;
      private set;
      }
   public String Name
      {
      get;
      private set;
      }
   public String NameWithoutBit
      {
      get;
      private set;
      }
   public Int32 Index
      {
      get;
      private set;
      }
   public Boolean Editable
      {
      get;
      private set;
      }
   public Boolean MaskedOut
      {
      get;
      private set;
      }
   public String ToolTip
      {
      get;
      private set;
      }

   public Boolean KeyboardFocused
      {
      [DebuggerStepThrough]
      get { return m_keyboardFocused; }
      internal set
         {
         m_keyboardFocused = value;
         OnPropertyChanged( "KeyboardFocused" );
         }
      }

   internal void UpdateValue()
      {
      // Index picks the bit: for Index 3 the mask is 1UL << 3 = 8, so an owner Value of 12 gives
      // 12 & 8 = 8, which is true. A shift on a ulong uses only the low six bits of the count, so
      // Index must stay within 0 to 63.
      m_value = ( Owner.Value & ( 1UL << Index ) ) != 0;
      OnPropertyChanged( "Value" );
      }

   internal void UpdateEditable()
      {
      // Editable depends on MaskedOut, so UpdateMask calls this only after it has refreshed
      // MaskedOut.
      Editable = !Owner.IsReadOnly && !MaskedOut;
      OnPropertyChanged( "Editable" );
      }

   internal void UpdateMask()
      {
      // A bit is masked out when its mask bit is clear, or when Index is at or past BitCount, or
      // when the owner's filter rejects it. For example, BitCount 8 hides Index 8 and above.
      MaskedOut = ( ( Owner.Mask & ( 1UL << Index ) ) == 0 )
               || ( ( (int)Owner.BitCount ) <= Index )
               || ( !Owner.FilterTest( this ) );
      OnPropertyChanged( "MaskedOut" );
      UpdateEditable();
      }

   internal void UpdateName()
      {
      String name;
      String nameWithoutBit;
      Owner.GetBitName( (byte)Index,
                        out name,
                        out nameWithoutBit );
      Name = name;
      NameWithoutBit = nameWithoutBit;
      OnPropertyChanged( "Name" );
      OnPropertyChanged( "NameWithoutBit" );
      }

   internal void UpdateToolTip()
      {
      ToolTip = Owner.GetBitToolTip((byte)Index);
      OnPropertyChanged("ToolTip");
      }

   public Boolean Value
      {
      [DebuggerStepThrough]
      get { return m_value; }
      set
         {
         // Writes to a non-editable bit are dropped and no event is raised, so the bound view
         // keeps the old value.
         if (!Editable)
            return;

         if (value)
            {
            // Only the owner's value changes here. m_value is refreshed later by UpdateValue, not
            // by this setter.
            Owner.Value |= (1UL << Index);
            }
         else
            {
            Owner.Value &= ~(1UL << Index);
            }

         Owner.SelectedBit = (byte)Index;
         }
      }

   internal BitInfo(HexBitEdit owner, Int32 index)
      {
      Owner = owner;
      Index = index;

      // UpdateMask also sets Editable. ToolTip stays unset until the owner calls UpdateToolTip.
      UpdateName();
      UpdateMask();
      UpdateValue();
      }

   private void OnPropertyChanged( String property )
      {
      if ( PropertyChanged.IsNotNull() )
         PropertyChanged( this,
                          new PropertyChangedEventArgs( property ) );
      }

   public event PropertyChangedEventHandler PropertyChanged;

   private Boolean m_keyboardFocused;
   private Boolean m_value;
   }
}
