/*
 * Maps an element type to the class that writes its diagnostic text, and creates that writer by
 * reflection. Subclasses supply the mapping through GetGenerators, and the base mapping is empty.
 */
using System;
using System.Collections.Generic;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Imperative;
using ZalveLia.ObviFen.Control.Imperative.Sfc;

namespace ZalveLia.ObviFen.Core.Diagnostics
{
    public class Isa5TextGeneratorFactory
    {
        public T CreateGenerator<T>(Type elementType) where T : class, IAcfTextGenerator
        {
            // When no key matches, the method returns null instead of throwing. The created type
            // needs a constructor without parameters, and the cast fails if the result is not a T.
            var type = GetGeneratorType(elementType);
            if (type == null)
            {
                return null;
            }
            var generator = (T)Activator.CreateInstance(type);
            return generator;
        }

        protected virtual IEnumerable<KeyValuePair<Type, Type>> GetGenerators() { return new Dictionary<Type, Type>(); }

        private Type GetGeneratorType(Type expressionType)
        {
            // The first pair whose key is assignable from the element type wins, so order in
            // GetGenerators decides between a class and its bases or interfaces.
            foreach (var generator in GetGenerators())
            {
                var expressionTypeToAssign = generator.Key;
                if (expressionTypeToAssign.IsAssignableFrom(expressionType))
                {
                    return generator.Value;
                }
            }
            return null;
        }
    }
}
