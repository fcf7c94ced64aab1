/*
 * Screen record holding an id, a screen number and a name, plus a "number - name" label. It
 * implements ICustomTypeDescriptor the same way as the other info classes, handing lookups back to
 * TypeDescriptor. A static comparison orders screens by number, and its signature fits
 * Comparison<ScreenInfo> as used by List.Sort.
 */
using System;
using System.ComponentModel;

using JALROTIX.CommonLibrary.Designtime.ComponentModel;
using JALROTIX.PVcPrjOrgPackage.Interfaces;

namespace JALROTIX.PVcPrjOrgPackage.Interfaces
{
    public class ScreenInfo :ICustomTypeDescriptor
    {
        public int Id { get; set; }

        public int ScreenNum { get; set; }

        public string Name { get; set; }

        public string DisplayName
        {
            get
            {
                // For ScreenNum 3 and Name "Main" this yields "3 - Main". A null Name gives "3 - "
                // because string concatenation treats null as empty.
                string displayName = this.ScreenNum.ToString() + " - " + this.Name;
                return displayName;
            }
        }

        #region ICustomTypeDescriptor Members

        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        public string GetClassName()
        {
            // Reports the screen name as the class name, which is null if Name was never set.
            return this.Name;
        }

        public string GetComponentName()
        {
            return PVcPrjOrgResources.Screen;
        }

        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return TypeDescriptor.GetProperties(this, attributes, true);
        }

        public PropertyDescriptorCollection GetProperties()
        {
            return TypeDescriptor.GetProperties(this, true);
        }

        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

        #endregion

        /// <summary>
        /// Places null entries before all non-null ones and treats two nulls as equal, so a list
        /// holding nulls can still be sorted. Screens with the same ScreenNum compare as 0, and
        /// List.Sort is not stable, so their relative order may change.
        /// </summary>
        public static int CompareScreenByScreenNum(ScreenInfo x, ScreenInfo y)
        {
            if(x == null)
            {
                if(y == null)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            else if(y == null)
            {
                return 1;
            }
            // Int32.CompareTo never overflows, unlike subtracting the two numbers: int.MinValue
            // minus 1 would wrap and give the wrong sign.
            return x.ScreenNum.CompareTo(y.ScreenNum);
        }
    }
}
