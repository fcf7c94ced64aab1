/*
 * Immutable record of a variable's name, alias, comment and user address, set once by one of two
 * constructors.
 */
using System;

namespace TorvaZa.ConnectedComponentsWorkbench.InfoModelBase
{
    /// <summary>
    /// Contains information about a variable
    /// </summary>
    public class VariableInfo
    {
        /// <summary>
        /// The variable name
        /// </summary>
        public readonly string Name;

        /// <summary>
        /// The variable alias (may be empty)
        /// </summary>
        public readonly string Alias;

        /// <summary>
        /// The variable comment (may be empty)
        /// </summary>
        public readonly string Comment;

        /// <summary>
        /// User Address in mapping (i.e. R5 interface or shortcut mapping)
        /// </summary>
        public readonly string UserAddress;

        /// <summary>
        /// Standard constructor
        /// </summary>
        /// <param name="name">The name of the variable</param>
        /// <param name="alias">The alias of the variable</param>
        /// <param name="comment">The comment of the variable</param>
        public VariableInfo(string name, string alias, string comment)
        {
            // Stored without checks, null included.
            this.Name = name;
            this.Alias = alias;
            this.Comment = comment;
            // The three-argument form sets UserAddress to empty, never null, so its callers can
            // use the address without a null check.
            this.UserAddress = String.Empty;
        }

        /// <summary>
        /// Standard constructor
        /// </summary>
        /// <param name="name">The name of the variable</param>
        /// <param name="alias">The alias of the variable</param>
        /// <param name="comment">The comment of the variable</param>
        /// <param name="userAddress">The user address of the variable</param>
        public VariableInfo(string name, string alias, string comment, string userAddress)
        {
            this.Name = name;
            this.Alias = alias;
            this.Comment = comment;
            // Nothing is checked here; every argument, null included, is stored as given.
            this.UserAddress = userAddress;
        }
    }
}
