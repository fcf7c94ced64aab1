using System.Collections;
using System.ComponentModel;
using ZalveLia.Acf.ComponentModel;

namespace ZalveLia.ObviFen.ComponentModel.TypeConverters {
    /// <summary>
    /// تبدیل کننده نوعی که در آن مقدار های فعال وابسته به شرایط (اواماندها) هستند
    /// </summary>
    public class ContextualTypeConverter : TypeConverter {
        /// <summary>
        /// حصول احموعه داده های نوعی
        /// </summary>
        /// <param name="context">شرایط گذر جاری</param>
        /// <returns>مجموعه داده های نوعی</returns>
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
            // Without an instance that supplies its own values, the base converter's list is
            // returned unchanged, so other editors keep their default behaviour.
            if (context.Instance == null || !(context.Instance is IAcfTypeValueProvider)) {
                return base.GetStandardValues(context);
            }

            // The values are copied into an ArrayList because StandardValuesCollection takes an
            // ICollection, while the override returns only an IEnumerable.
            ArrayList valuesArrayList = new ArrayList();

            foreach (var value in GetContextualStandardValues(context)) {
                valuesArrayList.Add(value);
            }

            return new StandardValuesCollection(valuesArrayList);
        }

        /// <summary>
        /// فراهم کردن راهی برای حصول مقدارهای نوعی بنا به شرایط 
        /// </summary>
        /// <param name="context">شرایط جاری گذر</param>
        /// <returns>داده های نئعی بنا به شرایط</returns>
        public virtual IEnumerable GetContextualStandardValues(ITypeDescriptorContext context) {
            // This is reached only through GetStandardValues after the instance check; a direct
            // call with any other instance throws an InvalidCastException.
            IAcfTypeValueProvider owner = (IAcfTypeValueProvider)context.Instance;
            return owner.GetTypeValues(context.PropertyDescriptor.PropertyType);
        }
    }
}
