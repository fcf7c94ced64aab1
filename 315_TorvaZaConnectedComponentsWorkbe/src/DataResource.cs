/*
 * Freezable that holds one object in its BindingTarget dependency property, which can be set
 * through a binding and read back elsewhere.
 */
namespace TorvaZa.ConnectedComponentsWorkbench.ControllerChange
{
    using System;
    using System.Windows;

    /// <summary>
    /// Using Source Target
    /// </summary>
    public class DataResource : Freezable
    {
        public static readonly DependencyProperty BindingTargetProperty =DependencyProperty.Register("BindingTarget", typeof(object), typeof(DataResource), new UIPropertyMetadata(null));

        public DataResource()
            : base()
        {
        }

        public Object BindingTarget
        {
            get { return (object)GetValue(BindingTargetProperty); }
            set { SetValue(BindingTargetProperty, value); }
        }


        protected override Freezable CreateInstanceCore()
        {
            // Creates an instance of the runtime type, so cloning a subclass yields that subclass
            // and not a plain DataResource.
            return (Freezable)Activator.CreateInstance(this.GetType());
        }

        protected sealed override void CloneCore(Freezable sourceFreezable)
        {
            base.CloneCore(sourceFreezable);
        }

    }
}
