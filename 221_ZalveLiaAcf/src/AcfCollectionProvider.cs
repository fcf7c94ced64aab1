namespace ZalveLia.Acf
{
    using System;
    using System.Windows;

    /// <summary> Base service class for AAM elements that are also serving as collection providers for services.
    /// </summary>
    public class AcfCollectionProvider : AcfElement, IAcfCollectionProvider
    {
        #region Public methods.
        /// <summary>
        /// Checks to see if a collection is of a type.
        /// </summary>
        /// <param name="collection">The collection to check.</param>
        /// <param name="elementType">The element type.</param>
        /// <returns><c>true</c> if a collection is of a type.<br />
        /// Otherwise <c>false</c>.</returns>
        public static bool IsCollectionOfType(IAcfCollection collection, Type elementType)
        {
            // allow easy use of the static method by checking for null collection.
            if (collection == null || elementType == null)
            {
                // A null collection or a null type yields false instead of throwing.
                return false;
            }

            // The runtime type is used, so subclasses of generic collections are matched too.
            var runtimeType = collection.GetType();

            // The walk goes up the base-class chain until it passes object, whose BaseType is
            // null.
            while (runtimeType != null)
            {
                // Interfaces are not inspected, only generic class types.
                if (runtimeType.IsGenericType)
                {
                    foreach (var genericArgumentType in runtimeType.GetGenericArguments())
                    {
                        // Any generic argument assignable to elementType counts, including
                        // arguments that are not the element type, such as a key type.
                        if (elementType.IsAssignableFrom(genericArgumentType))
                        {
                            return true;
                        }
                    }
                }
                // The check moves on to the base class, so a generic base of a non-generic
                // collection is found.
                runtimeType = runtimeType.BaseType;
            }
            // No generic argument in the class chain matched.
            return false;
        }
        #endregion Public methods.
    }
}
