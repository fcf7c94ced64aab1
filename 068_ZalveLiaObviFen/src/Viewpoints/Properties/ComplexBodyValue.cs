using System;
using System.Collections.Generic;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Globalization;
using ZalveLia.Acf;
using System.Linq;
namespace ZalveLia.ObviFen.Viewpoints.Properties
{
    /// <summary>
    /// This proxy shows the fields of a structured value as read-only grid properties, with nested
    /// structures kept as objects so they can be expanded.
    /// </summary>
    internal class ComplexBodyValue : ITypeProxyProperties
    {
        /// <summary>
        /// Element courant.
        /// </summary>
        protected Isa5ComplexBodyValue? _element;

        /// <summary>
        /// Initialise le type proxy.
        /// </summary>
        /// <param name="component">
        /// Instance de l'objet avec lequel initialiser le type proxy.
        /// </param>
        public void Init(object component)
        {
            _element = component as Isa5ComplexBodyValue;
        }

        /// <summary>
        /// Récupère le nom de la classe.
        /// </summary>
        /// <returns>
        /// Le nom de la classe.
        /// </returns>
        public string GetClassName()
        {
            return string.Format(Globalization.Viewpoints.ClassNameComplexBodyValue);
        }

        /// <summary>
        /// Récupère la liste des propriétés du type proxy.
        /// </summary>
        /// <returns>
        /// Les informations de propriété du  type proxy.
        /// </returns>
        public IList<TypeProxyProperty> GetProperties()
        {
            var properties = new List<TypeProxyProperty> ();
            // _element is null when Init received something other than an Isa5ComplexBodyValue,
            // and enumerating it then throws.
            foreach (var item in _element.FieldsAndValues)
            {
                Type valueType;
                // A nested structure keeps its own type so the grid can expand it, while every
                // other field value is presented as text.
                if (item.Value is Isa5ComplexBodyValue)
                {
                    valueType = typeof(Isa5ComplexBodyValue);
                }
                else
                {
                    valueType = typeof(string);
                }
                var prop = new TypeProxyProperty(item.Key.Name, valueType)
                {
                    DisplayName = item.Key.Name,
                    Description = item.Key.Name,
                    Category = Globalization.Viewpoints.CategoryParameters,
                    IsReadOnly = true
                };
                properties.Add(prop);
            }
            return properties;
        }

        /// <summary>
        /// Récupère la valeur d'une propriété.
        /// </summary>
        /// <param name="index">
        /// Index de la propriété.
        /// </param>
        /// <returns>
        /// La valeur de la propriété.
        /// </returns>
        public object GetValue(string index)
        {
            // The lookup is by field name, and the first field with that name wins. If no field
            // matches, FirstOrDefault gives null and the ToString call below throws.
            var values =
                (from entry in _element.FieldsAndValues
                 where entry.Key.Name == index
                 select entry.Value).FirstOrDefault()
                 ;

            object? result = values as Isa5ComplexBodyValue;
            // Values that are not structures are returned as their ToString text, matching the
            // string type declared in GetProperties.
            if (values is not Isa5ComplexBodyValue)
                result = values.ToString();

            return result;
        }

        /// <summary>
        /// Modifie la valeur d'une propriété.
        /// </summary>
        /// <param name="index">
        /// Index de la propriété.
        /// </param>
        /// <param name="value">
       /// La valeur à modifier.
        /// </param>
        public void SetValue(string index, object value)
        {
            // Every field is declared read-only in GetProperties, so no write is accepted.
            throw new NotSupportedException("Cannot set " + index);
        }
    }
}
