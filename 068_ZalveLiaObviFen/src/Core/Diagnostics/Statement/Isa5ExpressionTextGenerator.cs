/*
 * Writes an indented text dump of an expression tree. It starts with a header holding the runtime
 * type name, then each single-expression property and each expression-collection property found by
 * reflection. After those come the data type, the value, a nonzero text location and the
 * broken-line points. Nested expressions go back through Isa5TextGenerator.Generate with this
 * generator and a margin one tab deeper. Before recursing, HasExpressionInTree follows the
 * LastGenerator chain so that cycles are marked [Recursive] instead of descended into again.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;

using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Graphical;
using ZalveLia.ObviFen.Core.Diagnostics;

namespace ZalveLia.ObviFen.Core.Diagnostics.Statement
{
	public class Isa5ExpressionTextGenerator : Isa5TextGenerator
	{
		protected IAcfExpression Expression { get { return (IAcfExpression)Element; } }
		
		protected override Isa5TextGeneratorFactory GetGeneratorFactory()
		{
			return new Isa5StatementLanguageContainerTextGeneratorFactory();
		}

		protected override void Generate()
		{
			Writer.WriteLine(string.Format("{0}Expression : {1}", Margin, Element.GetType().Name));

			GenerateInnerExpressions(Margin + "\t");
			GenerateAggregateExpressions(Margin + "\t");

			if (Expression.DataType != null)
				Writer.WriteLine("{0}DataType : {1}", Margin + "\t", Expression.DataType.Name);
			
			if (!AcfValue.IsNullOrNoValue(Expression.Value))
				Writer.WriteLine("{0}Value : {1}", Margin + "\t", Expression.Value);
			
			var location = Expression.TextBufferLocation;
			// A location whose char index, column and line are all zero is omitted.
			if (location.TextBufferCharIndex != 0 || location.TextBufferColumn != 0 || location.TextBufferLine != 0)
				Writer.WriteLine("{0}TextBufferLocation : Char index : {1}, Column : {2}, Line : {3}",
				                 Margin + "\t", location.TextBufferCharIndex, location.TextBufferColumn, location.TextBufferLine);
						
			
			if (Expression is IAcfBrokenLineProvider)
			{
				var provider = (IAcfBrokenLineProvider) Expression;
				if (provider.BrokenLine != null)
					Writer.WriteLine(string.Format("{0}Broken line points : {1}", Margin + "\t", MakeTextPoints(provider.BrokenLine.Points)));
			}
		}

		private void GenerateInnerExpressions(string margin)
		{
			IAcfExpression innerExpression;
			foreach (var field in GetInnerExpressionProperties())
			{
				innerExpression = (IAcfExpression)field.GetValue(Expression, null);
				// Null property values print nothing, not even the property name.
				if (innerExpression == null) continue;
				Writer.WriteLine(string.Format("{0}({1})", margin, field.Name));
				// The cycle check comes first; the [Duplicate] check applies only to single
				// properties, not to collection items.
				if (HasExpressionInTree(innerExpression))
					Writer.WriteLine(string.Format("{0}Expression : {1}[Recursive]", margin, innerExpression.GetType().Name));
				else if (IsElementGenerated(innerExpression))
					Writer.WriteLine(string.Format("{0}Expression : {1}[Duplicate]", margin, innerExpression.GetType().Name));
				else
					Isa5TextGenerator.Generate(this, innerExpression, Writer, margin);
			}
		}
		private void GenerateAggregateExpressions(string margin)
		{
			IEnumerable innerExpressions;
			int i;
			foreach (var field in GetInnerExpressionCollectionProperties())
			{
				innerExpressions = (IEnumerable)field.GetValue(Expression, null);
				i = 0;
				foreach (IAcfExpression innerExpression in innerExpressions)
				{
					// Items are labeled by property name and zero-based position, such as P[0] and
					// then P[1] for a property P.
					Writer.WriteLine(string.Format("{0}({1}[{2}])", margin, field.Name, i++));
					if (HasExpressionInTree(innerExpression))
						Writer.WriteLine(string.Format("{0}Expression : {1}[Recursive]", margin, innerExpression.GetType().Name));
					else
					    Isa5TextGenerator.Generate(this, innerExpression, Writer, margin);
				}
			}
		}
		
		private static string MakeTextPoints(IEnumerable<IAcfPoint> points)
		{
			// Example: points (10, 20) and (30, 40) give "10, 20; 30, 40"; no points give an empty
			// string.
			var text = string.Empty;
			foreach (var point in points)
			{
				if (text != string.Empty)
					text += "; ";
				text += string.Format("{0}, {1}", point.Pt.X, point.Pt.Y);
			}
			return text;
		}
		
		protected IEnumerable<PropertyInfo> GetInnerExpressionProperties()
		{
			var properties = GetExpressionPropertiesAssignableFrom(typeof(IAcfExpression));
			return properties;
		}

		protected IEnumerable<PropertyInfo> GetInnerExpressionCollectionProperties()
		{
			var enumerableProperties = GetExpressionPropertiesAssignableFrom(typeof(IEnumerable));
			foreach (var property in enumerableProperties)
			{
				// Only generic types whose first type argument is an expression type qualify. A
				// string is IEnumerable but has no generic arguments, and List<int> fails the
				// assignability test.
				var genericArguments = property.PropertyType.GetGenericArguments();
				if (genericArguments.Length == 0) continue;
			    
				if (typeof (IAcfExpression).IsAssignableFrom(genericArguments.First()))
					yield return property;
			}
		}
		
		protected bool HasExpressionInTree(IAcfExpression expression)
		{
			// Returns true when the expression is this generator's own element or, recursively,
			// the element of any ancestor Isa5ExpressionTextGenerator. The walk stops at the first
			// generator of another type.
			if (Element == expression) return true;

			var castedGenerator = LastGenerator as Isa5ExpressionTextGenerator;

			return castedGenerator != null && castedGenerator.HasExpressionInTree(expression);
		}
		
		private IEnumerable<PropertyInfo> GetExpressionPropertiesAssignableFrom(Type type)
		{
			// Reads the public properties of the element's runtime type, and ToList evaluates the
			// filter once per call.
			var properties = Element.GetType().GetProperties();
			return properties.Where(propertyInfo => type.IsAssignableFrom(propertyInfo.PropertyType)).ToList();
		}
	}
}
