/*
 * Shows named parts by their Name and offers, for a tag, the parts that could still be linked to
 * it. GetStandardValues falls back to the base list unless the context instance is an IAcfTag.
 * Otherwise it copies the sequence from GetContextualStandardValues into a
 * StandardValuesCollection. That method is virtual, so a subclass can change the candidates while
 * keeping the same wrapping.
 */
namespace ZalveLia.ObviFen.ComponentModel.TypeConverters
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using Acf;
    using Acf.Core.Authoring;
    using Acf.Aam.Util;
    using Acf.Control;

    public class GroupItemTypeConverter : TypeConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Only the IAcfNamedPart-to-string case is handled here; every other value and target
            // type goes to the base converter.
            if (!(value is IAcfNamedPart && destinationType == typeof(string)))
            {
                return base.ConvertTo(context, culture, value, destinationType);
            }

            return ((IAcfNamedPart)(value)).Name;
        }

        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            if (context.Instance == null || !(context.Instance is IAcfTag))
            {
                return base.GetStandardValues(context);
            }

            var resultCollection = new ArrayList();
            foreach (var value in this.GetContextualStandardValues(context))
            {
                resultCollection.Add(value);
            }

            var finalCollection = new StandardValuesCollection(resultCollection);
            return finalCollection;
        }

        public virtual IEnumerable GetContextualStandardValues(ITypeDescriptorContext context)
        {
            // A null context, an instance that is not a tag, or a tag without a parent all yield
            // an empty sequence.
            var tag = context != null && context.Instance is IAcfTag ? ((IAcfTag)context.Instance) : null;
            if (tag == null || tag.Parent == null)
            {
                return Enumerable.Empty<object>();
            }

            // Takes the parent's distinct descendant IAcfVariable items that are IIsa5Proxy
            // wrappers, unwraps each to its Remote, and keeps only IAcfTaggedPart objects whose
            // TagReferences do not already contain this tag.
            return tag.Parent.GetDistinctDescendentCollectionsItems<IAcfVariable>()
                .OfType<IIsa5Proxy>()
                .Select(proxy => proxy.Remote)
                .OfType<IAcfTaggedPart>()
                .Where(taggedPart => !taggedPart.TagReferences.Contains(tag));
        }
    }
}
