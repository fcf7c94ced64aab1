/*
 * Holds an arbitrary element and a message string for a dialog. It raises PropertyChanged through
 * ObservableObject only when a value actually changes.
 */
using System;
using System.Windows.Controls;

namespace ZalveLia.Workbench.Wpf.Controls {
   public class DialogElement : ObservableObject {
      private String _elementMessage;
      private Object _element;

      public Object Element { get { return _element; }
         set
         {
            // With object operands this is a reference comparison, so an equal but distinct object
            // still raises a notification.
            if (_element != value)
            {
               _element = value;
               NotifyPropertyChanged(() => Element);
            }
         }
      }

      public String ElementMessage { get { return _elementMessage; }
         set
         {
            if (_elementMessage != value)
            {
               _elementMessage = value;
               NotifyPropertyChanged(() => ElementMessage);
            }
         }
      }
   }
}
