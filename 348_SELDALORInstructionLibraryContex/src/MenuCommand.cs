namespace SELDALOR.InstructionLibrary.Context
{
    using System;
    using System.Windows.Input;

    /// <summary>
    /// Menu command object
    /// </summary>
    public class MenuCommand : ObservableObject
    {
        /// <summary>
        /// Gets or sets the name of the command.
        /// </summary>
        /// <value>The name of the command.</value>
        /// <remarks>This would typically be used to add a command to a menu</remarks>
        public string Name
        {
            get
            {
                return this.name;
            }

            set
            {
                // Ordinal comparison skips the notification when the name has not changed,
                // avoiding redundant binding updates.
                if (String.Equals(this.name, value, StringComparison.Ordinal))
                    return;

                this.name = value;
                // The expression form takes the property name from the member access, so renaming
                // the property keeps the event name in step.
                this.NotifyPropertyChanged(() => this.Name);
            }
        }

        /// <summary>
        /// Backing field for Name; write through the property so listeners are notified.
        /// </summary>
        private string name;

        /// <summary>
        /// Gets or sets the command.
        /// </summary>
        /// <value>A reference to <see cref="ICommand"/>.</value>
        /// <remarks>This would typically be used to add a command to a menu or toolbar</remarks>
        public ICommand Command { get; set; }
    }
}
