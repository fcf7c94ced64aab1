namespace LORLEVEX.Model.StdDrive.DeviceInfo
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    using LORLEVEX.Utilities;

    /// <summary>
    /// Defines device info 
    /// </summary>
    public sealed class DeviceDetailsInfo
    {
        /// <summary>
        /// Gets the display text.
        /// </summary>
        /// <value>The display text.</value>
        public string Text { get; private set; }

        /// <summary>
        /// Gets the children.
        /// </summary>
        /// <value>The children.</value>
        public IReadOnlyList<DeviceDetailsInfo> Children { get; private set; }

        /// <summary>
        /// A detail line with no children.
        /// </summary>
        public DeviceDetailsInfo(string text)
            : this(text, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceDetailsInfo"/> class.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="children">The children.</param>
        public DeviceDetailsInfo(string text, IEnumerable<DeviceDetailsInfo> children)
        {
            this.Text = text;
            // A null sequence leaves Children null rather than empty.
            if (children.IsNull())
            {
                return;
            }
            // The sequence is copied once, so later changes to the caller's source do not show
            // through Children.
            List<DeviceDetailsInfo> local = new List<DeviceDetailsInfo>(children);
            // An empty sequence is stored as null, so "no children" has a single form and Equals
            // treats empty and null alike.
            if (local.Count == 0)
            {
                return;
            }
            this.Children = new ReadOnlyCollection<DeviceDetailsInfo>(local);
            return;
        }

        /// <summary>
        /// Determines whether the specified <see cref="object" />, is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="object" /> to compare with this instance.</param>
        /// <returns><see langword="true" /> if the specified <see cref="object" /> is equal to this instance; otherwise, <see langword="false" />.</returns>
        public override bool Equals(object obj)
        {
            DeviceDetailsInfo other = obj as DeviceDetailsInfo;
            if (other.RefEquals(null))
            {
                return false;
            }
            bool result = true;
            // Both child lists must be null or both present; one null and one set makes the
            // instances unequal.
            result &= (other.Children.IsNotNull() && this.Children.IsNotNull()) || (other.Children.IsNull() && this.Children.IsNull());
            if (other.Children.IsNotNull() && this.Children.IsNotNull())
            {
                if (other.Children.Count != this.Children.Count)
                {
                    return false;
                }
                // Children compare in order, so the same items in a different order are unequal.
                for (int index = 0; index < this.Children.Count; index++)
                {
                    result &= object.Equals(this.Children[index], other.Children[index]);
                }
            }
            result &= this.Text == other.Text;
            return result;
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. </returns>
        public override int GetHashCode()
        {
            // The hash combines Text with an order-sensitive hash of Children, matching the
            // ordered comparison in Equals.
            return IntHashAlgorithm.GetHashCode(new object[] { this.Text, IntHashAlgorithm.GetSequenceHash<DeviceDetailsInfo>(this.Children) });
        }
    }
}
