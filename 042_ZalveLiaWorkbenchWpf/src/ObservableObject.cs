/*
 * Base class that raises PropertyChanged either from a name string or from a lambda naming the
 * property, e.g. () => Element raises "Element".
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace ZalveLia.Workbench.Wpf {
   [Serializable()]
   public class ObservableObject : INotifyPropertyChanged {
      /// <summary>
      /// Targets the event's backing field, so subscribers are left out when the object is
      /// serialized.
      /// </summary>
      [field: NonSerialized]
      public event PropertyChangedEventHandler PropertyChanged;

      public void NotifyPropertyChanged(string info) {
         if (PropertyChanged != null) {
            PropertyChanged(this, new PropertyChangedEventArgs(info));
         }
      }

      public void NotifyPropertyChanged<T>(Expression<Func<T>> expr) {
         if (PropertyChanged != null) {
            var memberExpr = expr.Body as MemberExpression;
            // A lambda whose body is not a member access, such as () => 5, raises nothing.
            if (memberExpr != null) {
               PropertyChanged(this, new PropertyChangedEventArgs(memberExpr.Member.Name));
            }
         }
      }
   }
}
