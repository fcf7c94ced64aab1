using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using ZalveLia.ObviFen.Control.Iec61131;
namespace ZalveLia.ObviFen.Viewpoints.Properties.Converters
{
    /// <summary>
    /// Convertisseur de type pour les zones de variable.
    /// </summary>
    internal class Isa5ScopeConverter : TypeConverter
    {
        /// <summary>
        /// Indique s'il est possible de convertir un type de
        /// donnée quelconque en un objet <c>IAcfSymbolicElement</c>.
        /// </summary>
        /// <param name="context">
        /// Le context de l'instance à convertir.
        /// </param>
        /// <param name="sourceType">
        /// Le type de l'objet origine.
        /// </param>
        /// <returns>
        /// <c>true</c> si la conversion est possible,
        /// sinon <c>false</c>.
        /// </returns>
        public override bool CanConvertFrom(ITypeDescriptorContext? context, Type sourceType)
        {
            // Only strings are accepted as input, because the property grid sends back the text
            // the user typed or picked from the list.
            if (sourceType == typeof(string))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Indique s'il est possible de convertir un 
        /// <c>IAcfSymbolicElement</c> en toutes sortes
        /// de données.
        /// </summary>
        /// <param name="context">
        /// Le context de l'instance à convertir.
        /// </param>
        /// <param name="destinationType">
        /// Le type de l'objet destinataire.
        /// </param>
        /// <returns>
        /// <c>true</c> si la conversion est possible,
        /// sinon <c>false</c>.
        /// </returns>
        public override bool CanConvertTo(ITypeDescriptorContext? context, Type destinationType)
        {
            // Returning false here doesn't block display. The grid still calls ConvertTo below
            // through the base TypeConverter, which always accepts string as a destination.
            return false;
        }

        /// <summary>
        /// Convertit un type donné en <c>IAcfSymbolicElement</c>.
        /// </summary>
        /// <param name="context">
        /// Le context de l'instance à convertir.
        /// </param>
        /// <param name="culture">
        /// L'information relative à la culture courante.
        /// </param>
        /// <param name="value">
        /// La valeur de l'objet à convertir.
        /// </param>
        /// <returns>
        /// Une instance de <c>IAcfSymbolicElement</c>
        /// autorisée par l'éditeur.
        /// </returns>
        public override object ConvertFrom(ITypeDescriptorContext? context, 
			System.Globalization.CultureInfo culture, object value)
        {
            // The lookup rebuilds the scope list from the context on every call, so a name only
            // resolves if it is present in the list offered right now.
            if (value is string)
            {
                var scopes = GetScopes(context);
                foreach (var scope in scopes)
                {
                    // Names are compared exactly with ordinal, case-sensitive equality, and the
                    // first match in name order wins when several scopes share a name.
                    if (scope.Name == (string)value)
                    {
                        return scope;
                    }
                }
            }
            // Text that is not a string, or that names no current scope, is rejected. The grid
            // shows this exception as an invalid property value.
            throw new ArgumentException();
        }

        /// <summary>
        /// Convertit un <c>IAcfSymbolicElement</c> en n'importe
        /// quelle donnée.
        /// </summary>
        /// <param name="context">
        /// Le context de l'instance à convertir.
        /// </param>
        /// <param name="culture">
        /// L'information relative à la culture courante.
        /// </param>
        /// <param name="value">
        /// L'objet à convertir.
        /// </param>
        /// <param name="destinationType">
        /// Le type destinataire de la conversion.
        /// </param>
        /// <returns>
        /// La forme convertie de la variable.
        /// </returns>
        public override object? ConvertTo(ITypeDescriptorContext? context,
			System.Globalization.CultureInfo? culture, 
			object? value, Type? destinationType)
        {
            // A symbolic element is shown by its Name, and a raw string passes through unchanged.
            if (destinationType == typeof(string)
                && value is Acf.IAcfSymbolicElement)
            {
                return ((Acf.IAcfSymbolicElement)value).Name;
            }
            else if (destinationType == typeof(string)
                && value is string)
            {
                return value;
            }
            // Any other value, including null, shows as empty text rather than throwing.
            return string.Empty;
        }

        /// <summary>
        /// Indique si l'éditeur est capable de créer une forme
        /// logique de la variable lorsqu'on veut la convertir.
        /// </summary>
        /// <param name="context">
        /// Le context de l'instance à convertir.
        /// </param>
        /// <returns>
        /// <c>true</c> si la création est possible,
        /// sinon <c>false</c>.
        /// </returns>
        public override bool GetCreateInstanceSupported(ITypeDescriptorContext? context)
        {
            return false;
        }

        /// <summary>
        /// Récupère les propriétés de l'objet lorsqu'on 
        /// veut le transformer en une autre forme.
        /// </summary>
        /// <param name="context">
        /// Le context de l'instance à convertir.
        /// </param>
        /// <param name="value">
        /// La valeur de l'instance à convertir.
        /// </param>
        /// <param name="attributes">
        /// L'ensemble des attributs à appliquer.
        /// </param>
        /// <returns>
        /// Une collection de descripteur de
        /// propriétés ou <c>null</c>.
        /// </returns>
        public override PropertyDescriptorCollection? GetProperties(ITypeDescriptorContext? context,
			object? value, Attribute[]? attributes)
        {
            return base.GetProperties(context, value, attributes);
        }

        /// <summary>
        /// Indique si l'éditeur est capable de récupérer les propriétés
        /// de l'objet lorsqu'on veut le transformer en une autre forme.
        /// </summary>
        /// <param name="context">
        /// Le context de l'instance à convertir.
        /// </param>
        /// <returns>
        /// <c>true</c> si l'instance peut être convertie en
        /// objet <c>PropertyDescriptorCollection</c>,
        /// sinon <c>false</c>.
        /// </returns>
        public override bool GetPropertiesSupported(ITypeDescriptorContext? context)
        {
            return false;
        }

        /// <summary>
        /// Indique la validité d'une conversion.
        /// </summary>
        /// <param name="context">
        /// Le context de l'instance à convertir.
        /// </param>
        /// <param name="value">
        /// La valeur de l'objet à tester.
        /// </param>
        /// <returns>
        /// <c>true</c> si la conversion est possible,
        /// sinon <c>false</c>.
        /// </returns>
        public override bool IsValid(ITypeDescriptorContext? context, object? value)
        {
            return base.IsValid(context, value);
        }

        /// <summary>
        /// Récupère les valeurs standards de zones
        /// déclarées dans le contexte.
        /// </summary>
        /// <param name="context">
        /// Le context de l'instance à convertir.
        /// </param>
        /// <returns>
        /// Une collection de zones.
        /// </returns>
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext? context)
        {
            // The returned values are element objects, not strings, so the drop-down shows them
            // through ConvertTo.
            var scopes = GetScopes(context);
            return new StandardValuesCollection(scopes);
        }

        /// <summary>
        /// Récupère la liste des zones compatibles avec l'instance
        /// du contexte, triée par nom.
        /// </summary>
        /// <param name="context">
        /// Le context de l'instance à convertir.
        /// </param>
        /// <returns>
        /// Une liste d'instance de <c>IAcfSymbolicElement</c>.
        /// </returns>
        private static List<Acf.IAcfSymbolicElement> GetScopes(ITypeDescriptorContext? context)
        {
            var scopes = new List<Acf.IAcfSymbolicElement>();

            // The context is dereferenced without a check, so a null context throws here. A
            // resource lists every POU it holds, including nested ones, while any other instance
            // lists only its enclosing POU containers.
            if (context!.Instance is Isa5Resource)
            {
                FillPous((Isa5Resource)context.Instance, scopes);
            }
            else
            {
                Acf.IAcfSymbolicElement? newParent
                    = context.Instance as Acf.IAcfSymbolicElement;

                // The walk stops at the first resource or at the first parent that is not
                // symbolic. The starting instance itself is never added, only its ancestors.
                while (newParent is not null
                    && newParent is not Acf.Control.IAcfResource)
                {
                    newParent = ((Acf.IAcfElement)newParent).Parent
                        as Acf.IAcfSymbolicElement;

                    // Only ancestors that hold POUs become scopes. For a variable inside a
                    // function block inside a program, both the block and the program would be
                    // listed, if both provide POU collections.
                    if (newParent is Acf.Control.IAcfPouCollectionProvider)
                    {
                        scopes.Add(newParent);
                    }
                }
            }

            // Sorting by ordinal name keeps the drop-down order stable and independent of culture.
            scopes.Sort((a, b) => string.CompareOrdinal(a.Name, b.Name));
            return scopes;
        }

        /// <summary>
        /// Méthode récursive pour
        /// rajouter les pous dans la liste de type de données.
        /// </summary>
        /// <param name="parent">
        /// Instance de pou container
        /// </param>
        /// <param name="datas">
        /// Liste de type de données
        /// </param>
        private static void FillPous(ZalveLia.Acf.Control.IAcfPouCollectionProvider parent,
                List<ZalveLia.Acf.IAcfSymbolicElement> datas)
        {
            if (parent != null)
            {
                // The list is filled depth first, with each POU added before its own nested POUs.
                // The result is sorted afterwards anyway.
                foreach (ZalveLia.Acf.Control.IAcfPou p in parent.Pous)
                {
                    datas.Add((ZalveLia.Acf.IAcfSymbolicElement)p);

                    var acfPouCont = p as ZalveLia.Acf.Control.IAcfPouCollectionProvider;
                    if (acfPouCont != null)
                        FillPous(acfPouCont, datas);
                }
            }
        }

        /// <summary>
        /// Indique si la collection de valeurs renvoyée par la
        /// méthode <c>GetStandardValues</c> est exhaustive.
        /// </summary>
        /// <param name="context">
        /// Le context de l'instance à convertir.
        /// </param>
        /// <returns>
        /// <c>true</c>: La liste de valeurs standards est fermée.
        /// <c>false</c>: La liste des valeurs standards
        /// peut contenir des valeurs non listées dans la collection.
        /// </returns>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext? context)
        {
            // Returning false lets the grid accept typed text that is not in the list. ConvertFrom
            // still throws for any name not found.
            return false;
        }

        /// <summary>
        /// Indique si la liste des valeurs standard est renvoyée
        /// par la méthode <c>GetStandardValues</c>.
        /// </summary>
        /// <param name="context">
        /// Le context de l'instance à convertir.
        /// </param>
        /// <returns>
        /// <c>true</c> si <c>GetStandardValues</c> renvoi une
        /// liste de valeurs standard
        /// </returns>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext? context)
        {
            return true;
        }
    }

    /// <summary>
    /// Convertisseur de type pour les types de données.
    /// </summary>
    internal class Isa5DataTypeConverter : TypeConverter
    {
        /// <summary>
        /// Indique s'il est possible de convertir un type de
        /// donnée quelconque en un objet <c>IAcfDataType</c>.
        /// </summary>
        /// <param name="context">
        /// Le context de l'instance à convertir.
        /// </param>
        /// <param name="sourceType">
        /// Le type de l'objet origine.
        /// </param>
        /// <returns>
        /// <c>true</c> si la conversion est possible,
        /// sinon <c>false</c>.
        /// </returns>
        public override bool CanConvertFrom(ITypeDescriptorContext? context, Type sourceType)
        {
            if (sourceType == typeof(string))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Indique s'il est possible de convertir un 
        /// <c>IAcfDataType</c> en toutes sortes
        /// de données.
        /// </summary>
        /// <param name="context">
        /// Le context de l'instance à convertir.
        /// </param>
        /// <param name="destinationType">
        /// Le type de l'objet destinataire.
        /// </param>
        /// <returns>
        /// <c>true</c> si la conversion est possible,
        /// sinon <c>false</c>.
        /// </returns>
        public override bool CanConvertTo(ITypeDescriptorContext? context, Type destinationType)
        {
            return false;
        }

        /// <summary>
        /// Convertit un type donné en <c>IAcfDataType</c>.
        /// </summary>
        /// <param name="context">
        /// Le context de l'instance à convertir.
        /// </param>
        /// <param name="culture">
        /// L'information relative à la culture courante.
        /// </param>
        /// <param name="value">
        /// La valeur de l'objet à convertir.
        /// </param>
        /// <returns>
        /// Une instance de <c>IAcfDataType</c>
        /// autorisée par l'éditeur.
        /// </returns>
        public override object? ConvertFrom(ITypeDescriptorContext? context, 
			System.Globalization.CultureInfo? culture, object? value)
        {
            if (value is string)
            {
                var dataTypes = GetDataTypes(context);
                foreach (var item in dataTypes)
                {
                    // The match is exact and ordinal, and the first data type with the name is
                    // returned. An unknown name or a non-string value falls through to the
                    // exception.
                    if (item.Name == (string)value)
                    {
                        return item;
                    }
                }
            }
            throw new ArgumentException();
        }

        /// <summary>
        /// Convertit un <c>IAcfDataType</c> en n'importe
        /// quelle donnée.
        /// </summary>
        /// <param name="context">
        /// Le context de l'instance à convertir.
        /// </param>
        /// <param name="culture">
        /// L'information relative à la culture courante.
        /// </param>
        /// <param name="value">
        /// L'objet à convertir.
        /// </param>
        /// <param name="destinationType">
        /// Le type destinataire de la conversion.
        /// </param>
        /// <returns>
        /// La forme convertie de la variable.
        /// </returns>
        public override object? ConvertTo(ITypeDescriptorContext? context, 
			System.Globalization.CultureInfo? culture, 
			object? value, Type? destinationType)
        {
            if (destinationType == typeof(string)
                && value is Acf.Control.IAcfDataType)
            {
                // A data type is shown by its Name, a string passes through, and anything else
                // becomes empty text.
                return ((Acf.Control.IAcfDataType)value).Name;
            }
            else if (destinationType == typeof(string)
                && value is string)
            {
                return value;
            }
            return string.Empty;
        }

        /// <summary>
        /// Indique si l'éditeur est capable de créer une forme
        /// logique de la variable lorsqu'on veut la convertir.
        /// </summary>
        /// <param name="context">
        /// Le context de l'instance à convertir.
        /// </param>
        /// <returns>
        /// <c>true</c> si la création est possible,
        /// sinon <c>false</c>.
        /// </returns>
        public override bool GetCreateInstanceSupported(ITypeDescriptorContext? context)
        {
            return false;
        }

        /// <summary>
        /// Récupère les propriétés de l'objet lorsqu'on 
        /// veut le transformer en une autre forme.
        /// </summary>
        /// <param name="context">
        /// Le context de l'instance à convertir.
        /// </param>
        /// <param name="value">
        /// La valeur de l'instance à convertir.
        /// </param>
        /// <param name="attributes">
        /// L'ensemble des attributs à appliquer.
        /// </param>
        /// <returns>
        /// Une collection de descripteur de
        /// propriétés ou <c>null</c>.
        /// </returns>
        public override PropertyDescriptorCollection? GetProperties(ITypeDescriptorContext? context,
			object? value, Attribute[]? attributes)
        {
            return base.GetProperties(context, value, attributes);
        }

        /// <summary>
        /// Indique si l'éditeur est capable de récupérer les propriétés
        /// de l'objet lorsqu'on veut le transformer en une autre forme.
        /// </summary>
        /// <param name="context">
        /// Le context de l'instance à convertir.
        /// </param>
        /// <returns>
        /// <c>true</c> si l'instance peut être convertie en
        /// objet <c>PropertyDescriptorCollection</c>,
        /// sinon <c>false</c>.
        /// </returns>
        public override bool GetPropertiesSupported(ITypeDescriptorContext? context)
        {
            return false;
        }

        /// <summary>
        /// Indique la validité d'une conversion.
        /// </summary>
        /// <param name="context">
        /// Le context de l'instance à convertir.
        /// </param>
        /// <param name="value">
        /// La valeur de l'objet à tester.
        /// </param>
        /// <returns>
        /// <c>true</c> si la conversion est possible,
        /// sinon <c>false</c>.
        /// </returns>
        public override bool IsValid(ITypeDescriptorContext? context, object? value)
        {
            return base.IsValid(context, value);
        }

        /// <summary>
        /// Récupère les valeurs standards de type de données
        /// déclarées dans le contexte.
        /// </summary>
        /// <param name="context">
        /// Le context de l'instance à convertir.
        /// </param>
        /// <returns>
        /// Une collection de types de données.
        /// </returns>
        public override StandardValuesCollection GetStandardValues(
		ITypeDescriptorContext? context)
        {
            var values = new List<object>();
            // The ConvertFrom lookup needs a context to find the element, so without one the list
            // holds only the literal text BOOLEAN.
            if (context != null)
            {
                // On récupère la liste des types de données
                var dataTypes = GetDataTypes(context);
                foreach (var dataType in dataTypes)
                {
                    values.Add(dataType);
                }
            }
            else
            // Si context = null on ajoute le BOOLEAN.
            {
                values.Add("BOOLEAN");
            }
            return new StandardValuesCollection(values);
        }

        /// <summary>
        /// Récupère la liste des types de données compatibles avec
        /// l'élément du contexte.
        /// </summary>
        /// <param name="context">
        /// Le context de l'instance à convertir.
        /// </param>
        /// <returns>
        /// Une liste d'instance de <c>IAcfDataType</c>.
        /// </returns>
        private static IEnumerable<ZalveLia.Acf.Control.IAcfDataType> GetDataTypes(ITypeDescriptorContext context)
        {
            var instance = context.Instance;
            // The element is taken either directly from the instance or from the Instance wrapped
            // by a ViewPointVariable. Anything else yields no element, and so no data types.
            var element = (instance as ZalveLia.Acf.IAcfElement)
                ?? (instance is ViewPointVariable
                    ? ((ViewPointVariable)instance).Instance
                    : null);

            bool isOutput = false;

            // On teste si c'est une sortie de fonction
            var v = element as ZalveLia.Acf.Control.IAcfVariable;
            // Only an output whose parent is a function is handled specially. Outputs of programs
            // or function blocks take the general list.
            if (v != null && v.Kind == ZalveLia.Acf.Control.AcfVariableKind.Output
                && v.Parent is ZalveLia.Acf.Control.Iec61131.IAcfFunction)
            {
                isOutput = true;
            }

            // Si l'élément est une sortie de fonction
            if (isOutput)
            {
                if (element is null)
                {
                    return Enumerable.Empty<ZalveLia.Acf.Control.IAcfDataType>();
                }
                // For a function output the lookup asks for Isa5DefinitionType symbols and casts
                // the result to the data type sequence. This cast only succeeds if the returned
                // sequence is itself one of IAcfDataType.
                return (IEnumerable<ZalveLia.Acf.Control.IAcfDataType>)ZalveLia.Acf.AcfUtility.GetAcfSymbol<Control.Isa5DefinitionType>(element);
            }
            else
            {
                if (element is null)
                {
                    return Enumerable.Empty<ZalveLia.Acf.Control.IAcfDataType>();
                }
                return ZalveLia.Acf.AcfUtility.GetAcfSymbol<ZalveLia.Acf.Control.IAcfDataType>(element);
            }
        }

        /// <summary>
        /// Indique si la collection de valeurs renvoyée par la
        /// méthode <c>GetStandardValues</c> est exhaustive.
        /// </summary>
        /// <param name="context">
        /// Le context de l'instance à convertir.
        /// </param>
        /// <returns>
        /// <c>true</c>: La liste de valeurs standards est fermée.
        /// <c>false</c>: La liste des valeurs standards
        /// peut contenir des valeurs non listées dans la collection.
        /// </returns>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext? context)
        {
            return false;
        }

        /// <summary>
        /// Indique si la liste des valeurs standard est renvoyée
        /// par la méthode <c>GetStandardValues</c>.
        /// </summary>
        /// <param name="context">
        /// Le context de l'instance à convertir.
        /// </param>
        /// <returns>
        /// <c>true</c> si <c>GetStandardValues</c> renvoi une
        /// liste de valeurs standard
        /// </returns>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext? context)
        {
            return true;
        }
    }

    /// <summary>
    /// Convertisseur de type pour les genres de variable.
    /// </summary>
    internal class Isa5VariableKindConverter
        : ZalveLia.ObviFen.ComponentModel.TypeConverters.ContextualEnumConverter
    {
        public Isa5VariableKindConverter(Type type) : base(type)
        {
        }

        /// <summary>
        /// Récupère les valeurs standards de genre de variable
        /// déclarées dans le contexte.
        /// </summary>
        /// <param name="context">
        /// Le context de l'instance à convertir.
        /// </param>
        /// <returns>
        /// Une collection de genres de variable.
        /// </returns>
        public override StandardValuesCollection GetStandardValues(
		ITypeDescriptorContext? context)
        {
            // Only variable instances get a filtered list. Any other context falls back to the
            // contextual enum values of the base class.
            if (context is not null
                && context.Instance is ZalveLia.Acf.Control.IAcfVariable)
            {
                return new StandardValuesCollection(
		    GetStandardValuesForVariable(
			(ZalveLia.Acf.Control.IAcfVariable)context.Instance).ToArray()
		);
            }
            else
            {
                return base.GetStandardValues(context);
            }
        }

	/// <summary>
        /// Récupère la liste des genres de variable autorisés
        /// pour la variable donnée.
        /// </summary>
        /// <param name="variable">
        /// La variable concernée.
        /// </param>
        /// <returns>
        /// Une liste de valeurs <c>AcfVariableKind</c>.
        /// </returns>
        private static IEnumerable<object> GetStandardValuesForVariable(ZalveLia.Acf.Control.IAcfVariable variable)
        {
            // A parameter can only stay a parameter, so it never offers a switch to another kind.
            if (variable.Kind == ZalveLia.Acf.Control.AcfVariableKind.Parameter)
            {
                return new object[] { ZalveLia.Acf.Control.AcfVariableKind.Parameter };
            }

            // The owning POU is found through the variable's service provider. The cast throws if
            // the variable does not implement IServiceProvider.
            var pou = (ZalveLia.Acf.Control.IAcfPou?)((IServiceProvider)variable)
                .GetService(typeof(ZalveLia.Acf.Control.IAcfPou));

            if (pou != null)
            {
                // Programs and function blocks also allow InOut and External.
                if (pou.Kind == ZalveLia.Acf.Control.AcfPouKind.Program
                    || pou.Kind == ZalveLia.Acf.Control.AcfPouKind.FunctionBlock)
                {
                    return new object[]
                    {
                        ZalveLia.Acf.Control.AcfVariableKind.Local,
                        ZalveLia.Acf.Control.AcfVariableKind.Input,
                        ZalveLia.Acf.Control.AcfVariableKind.Output,
                        ZalveLia.Acf.Control.AcfVariableKind.InOut,
                        ZalveLia.Acf.Control.AcfVariableKind.External
                    };
                }
            }

            // Functions, and variables with no POU found, are limited to Local, Input and Output.
            return new object[]
            {
                ZalveLia.Acf.Control.AcfVariableKind.Local,
                ZalveLia.Acf.Control.AcfVariableKind.Input,
                ZalveLia.Acf.Control.AcfVariableKind.Output
            };

        }
    }
}
