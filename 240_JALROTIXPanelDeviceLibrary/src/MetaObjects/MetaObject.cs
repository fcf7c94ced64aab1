/*
 * Wraps a panel device control as a property-grid object that exposes its common settings: name,
 * description, position and size, and four animation tag bindings. Each setter checks its input,
 * then passes the new value to SetValue. SetValue runs the PreSetValue hook and skips unchanged
 * values. When UpdateRuntime is true, SetValue first sends the value through the device data
 * service, stores it only if the service accepts it, and then refreshes the control. Range and
 * screen checks only run while UpdateRuntime is true, so the data service should be set before
 * that flag is turned on. The ICustomTypeDescriptor members hand off to TypeDescriptor, and a
 * tooltip is built from every property in the Connections category.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using JALROTIX.CommonLibrary.Designtime.ComponentModel;
using JALROTIX.PanelDeviceLibrary.Designtime.TypeConverters;


namespace JALROTIX.PanelDeviceLibrary.MetaObjects
{
    /// <summary>
    /// Runtime type descriptor for one panel device, where derived classes add device-specific
    /// properties that go through the same SetValue path.
    /// </summary>
    public class MetaObject : ICustomTypeDescriptor
    {
        #region Fields
        /// <summary>
        /// Upper limits on text length; longer input is truncated, and a warning dialog is shown
        /// rather than an exception thrown.
        /// </summary>
        const int DESCRIPTION_MAXLENGTH = 500;
        const int NAME_MAXLENGTH        = 50;

        /// <summary>
        /// The hosted control: its Name is kept equal to the Name property, and it is redrawn after
        /// each accepted runtime change.
        /// </summary>
        protected UserControl m_Device = null;
        /// <summary>
        /// Identifies this device to the data service in SetRuntimePropertyValue calls.
        /// </summary>
        protected int m_DeviceId;
        protected string m_SnapshotPath;

        protected string m_ObjectData = string.Empty;

        protected IDeviceDataService m_DevDataSvc;
        protected JALROTIX.PVcGlobalDataService.Interfaces.IPVcGlobalDataService m_GlobalDataSvc;

        private string m_Name        = string.Empty;
        private string m_Description = string.Empty;

        /// <summary>
        /// Absolute position and size in pixels, checked against the screen size reported by the
        /// device data service.
        /// </summary>
        protected int m_AbsHeight;
        protected int m_AbsWidth;
        protected int m_AbsX;
        protected int m_AbsY;

        /// <summary>
        /// Tag bindings for animating size and position, held as strings and empty until assigned.
        /// </summary>
        private string m_AnimationAbsWidth = string.Empty;
        private string m_AnimationAbsHeight = string.Empty;
        private string m_AnimationAbsX = string.Empty;
        private string m_AnimationAbsY = string.Empty;
        #endregion

        public MetaObject(UserControl device)
        {
            m_Device = device;
        }

        #region Services
        /// <summary>
        /// The Name setter calls this service directly whenever UpdateRuntime is true.
        /// </summary>
        public virtual void SetDeviceDataService(IDeviceDataService svc)
        {
            m_DevDataSvc = svc;
        }

        public virtual IDeviceDataService GetDeviceDataService()
        {
            return m_DevDataSvc;
        }

        public virtual void SetGlobalDataService(JALROTIX.PVcGlobalDataService.Interfaces.IPVcGlobalDataService svc)
        {
            m_GlobalDataSvc = svc;
        }

        public virtual JALROTIX.PVcGlobalDataService.Interfaces.IPVcGlobalDataService GetGlobalDataService()
        {
            return m_GlobalDataSvc;
        }
        #endregion

        #region Properties
        /// <summary>
        /// When true, setters validate against runtime limits, forward values to the device data
        /// service and refresh the control; when false, values are just stored.
        /// </summary>
        [Browsable(false)]
        public bool UpdateRuntime { get; set; }

        [Browsable(false)]
        public UserControl PanelDevice
        {
            get { return m_Device; }
        }

        /// <summary>
        /// The device id sent with every runtime property update.
        /// </summary>
        [Browsable(false)]
        public int Id
        {
            get { return m_DeviceId; }
            set { m_DeviceId = value; }
        }

        [Browsable(false)]
        public string SnapshotPath
        {
            get { return m_SnapshotPath; }
            set { m_SnapshotPath = value; }
        }

        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "Name")]
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Common")]
        [MergableProperty(false)]
        [RuntimePropertyAttribute(Name = "Name")]
        [PropertyOrder(800)]
        public virtual string Name
        {
            get { return m_Name; }
            set 
            {
                // Truncation happens before the underscore check, so a 60-character name keeps its
                // first 50 characters and a warning appears before it is stored.
                string tempString = value;
                if (tempString.Length > NAME_MAXLENGTH)
                {
                    string msg = string.Format(PVcPanelDeviceLibStrRes.TextLengthExceedAndTruncate, PVcPanelDeviceLibStrRes.Name, NAME_MAXLENGTH);
                    tempString = tempString.Substring(0, NAME_MAXLENGTH);
                    MessageBox.Show(msg, PVcPanelDeviceLibStrRes.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                // The name is trimmed for this test only; the stored value keeps its surrounding
                // spaces.
                string noWhiteSpace = Regex.Replace(tempString.Trim(), "_", string.Empty);
                // An input made of only spaces and underscores, such as " __ ", reduces to an
                // empty string and is ignored without a message, leaving the old name in place.
                if (noWhiteSpace.Length == 0)
                {
                    return; //Name cannot be just underscores.
                }
                // SetValue returns false only when the runtime service rejects the value; an
                // unchanged name returns true.
                if (SetValue<string>(ref m_Name, tempString, "Name") == false)
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
                if (UpdateRuntime)
                {
                    m_DevDataSvc.RefreshPropertyBrowser();
                }
                // Runs even when the name did not change, so the control's Name always matches
                // m_Name after a successful set.
                m_Device.Name = m_Name;
            }
        }

        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "Description")]
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Common")]
        [Editor(typeof(Designtime.TextEditor), typeof(UITypeEditor))]
        [RuntimePropertyAttribute(Name = "Description")]
        [PropertyOrder(801)]
        public string Description
        {
            get { return m_Description; }
            set
            {
                string  str     = value;

                // Same truncate-and-warn rule as Name, with a 500-character limit, but with no
                // underscore check and no sync to the control.
                if (str.Length > DESCRIPTION_MAXLENGTH)
	            {
		            string msg = string.Format(PVcPanelDeviceLibStrRes.TextLengthExceedAndTruncate, PVcPanelDeviceLibStrRes.Description, DESCRIPTION_MAXLENGTH);
	                str = str.Substring(0, DESCRIPTION_MAXLENGTH);
		            MessageBox.Show(msg, PVcPanelDeviceLibStrRes.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
	            }

                if (SetValue<string>(ref m_Description, str, "Description") == false)
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "Height")]
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Common")]
        [RuntimePropertyAttribute(Name = "AbsHeight")]
        [PropertyOrder(804)]
        public int AbsHeight
        {
            get { return m_AbsHeight; }
            set 
            { 
                // The check uses the new height with the current position and width, and it runs
                // before storing, so a rejected height throws and leaves the field unchanged.
                ValidatePositionAndSize(m_AbsX, m_AbsY, m_AbsWidth, value);
                if (SetValue<int>(ref m_AbsHeight, value, "AbsHeight") == false)
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "Width")]
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Common")]
        [RuntimePropertyAttribute(Name = "AbsWidth")]
        [PropertyOrder(805)]
        public int AbsWidth
        {
            get { return m_AbsWidth; }
            set 
            { 
                // With an 800-pixel-wide screen and AbsX at 700, a width of 150 gives a right edge
                // of 850 and throws, while 100 reaches exactly 800 and passes.
                ValidatePositionAndSize(m_AbsX, m_AbsY, value, m_AbsHeight);
                if (SetValue<int>(ref m_AbsWidth, value, "AbsWidth") == false)
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "AnimationAbsWidth")]
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Animation")]
        [Editor(typeof(CommonLibrary.Designtime.TagListEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(Designtime.TypeConverters.TagConverter))]
        [RuntimePropertyAttribute(Name = "AbsWidth..snk")]
        [Browsable(true)]
        [PropertyOrder(806)]
        public string AnimationAbsWidth
        {
            get { return m_AnimationAbsWidth; }
            set
            {
                // The animation bindings skip position and size checks;
                // UpdateAttribuetDynamicByVersion controls whether they are shown in the grid.
                if (SetValue<string>(ref m_AnimationAbsWidth, value, "AnimationAbsWidth") == false)
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "AnimationAbsHeight")]
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Animation")]
        [Editor(typeof(CommonLibrary.Designtime.TagListEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(Designtime.TypeConverters.TagConverter))]
        [RuntimePropertyAttribute(Name = "AbsHeight..snk")]
        [Browsable(true)]
        [PropertyOrder(807)]
        public string AnimationAbsHeight
        {
            get { return m_AnimationAbsHeight; }
            set
            {
                if (SetValue<string>(ref m_AnimationAbsHeight, value, "AnimationAbsHeight") == false)
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "AnimationAbsX")]
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Animation")]
        [Editor(typeof(CommonLibrary.Designtime.TagListEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(Designtime.TypeConverters.TagConverter))]
        [RuntimePropertyAttribute(Name = "AbsX..snk")]
        [Browsable(true)]
        [PropertyOrder(808)]
        public string AnimationAbsX
        {
            get { return m_AnimationAbsX; }
            set
            {
                if (SetValue<string>(ref m_AnimationAbsX, value, "AnimationAbsX") == false)
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "AnimationAbsY")]
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Animation")]
        [Editor(typeof(CommonLibrary.Designtime.TagListEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(Designtime.TypeConverters.TagConverter))]
        [RuntimePropertyAttribute(Name = "AbsY..snk")]
        [Browsable(true)]
        [PropertyOrder(809)]
        public string AnimationAbsY
        {
            get { return m_AnimationAbsY; }
            set
            {
                if (SetValue<string>(ref m_AnimationAbsY, value, "AnimationAbsY") == false)
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "Left")]
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Common")]
        [RuntimePropertyAttribute(Name = "AbsX")]
        [PropertyOrder(802)]
        public int AbsX
        {
            get { return m_AbsX; }
            set 
            {
                // The new left edge is checked against the current top, width and height; a
                // negative value throws while runtime checks are active.
                ValidatePositionAndSize(value, m_AbsY, m_AbsWidth, m_AbsHeight);
                if (SetValue<int>(ref m_AbsX, value, "AbsX") == false)
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }

        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "Top")]
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Common")]
        [RuntimePropertyAttribute(Name = "AbsY")]
        [PropertyOrder(803)]
        public int AbsY
        {
            get { return m_AbsY; }
            set 
            {
                // The new top edge is checked against the current left, width and height, so
                // moving down is limited by the existing height.
                ValidatePositionAndSize(m_AbsX, value, m_AbsWidth, m_AbsHeight);
                if (SetValue<int>(ref m_AbsY, value, "AbsY") == false)
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
                }
            }
        }
        #endregion
        #region Helper Routines
        /// <summary>
        /// Hook that runs before every SetValue and may replace the incoming value through the ref
        /// parameter.
        /// </summary>
        protected bool PreSetValue<T>(ref T property, ref T value, String propName)
        {
            bool allow = true;

            // Selecting the import entry in a FontName list starts a font import instead of
            // storing that entry's text.
            if (propName.Equals("FontName") && ((object)value as string) == PVcPanelDeviceLibStrRes.ImportFont)
            {
                string strReturn = JALROTIX.CommonLibrary.Designtime.FileImport.FileImport.TryImportFont();
                if (string.IsNullOrEmpty(strReturn))
                {
                    // When the import returns nothing, the value is reset to the current one, so
                    // SetValue sees no change and returns true without a runtime call.
                    value = property;
                }
                else
                {
                    // The imported font name replaces the value; T is string here, because the
                    // value just matched a string entry.
                    value = (T)((object)strReturn);
                }
            }
            return allow;
        }

        // A common SetValue template that most type-safe accessors will use.
        protected bool SetValue<T>(ref T property, T value, string propName)
        {
            if (PreSetValue<T>(ref property, ref value, propName) == false)
            {
                return false;
            }

            // Unchanged values return success early, which avoids a runtime round trip and a
            // redraw.
            if (object.Equals(property, value) == true)
            {
                return true;
            }

            bool success = true;

            // With UpdateRuntime on but no service set, success stays true, so the value is stored
            // locally and the control is still refreshed.
            if (UpdateRuntime && (m_DevDataSvc != null))
            {
                // The service receives the value by reference and can change it before it is
                // stored.
                success = m_DevDataSvc.SetRuntimePropertyValue(m_DeviceId, GetType(), propName, ref value);
            }

            if (success == true)
            {
                // The backing field is written only after the runtime update succeeds, so a failed
                // update leaves the old value.
                property = value;
                if (UpdateRuntime)
                {
                    m_Device.Refresh();
                }
            }

            return success;
        }

        /// <summary>
        /// A platform of 0 hides the four animation tag properties in the grid, and any other value
        /// shows them.
        /// </summary>
        public virtual void UpdateAttribuetDynamicByVersion(int platform)
        {
            UpdateBrowsableAttribute("AnimationAbsWidth", (platform != 0));
            UpdateBrowsableAttribute("AnimationAbsHeight", (platform != 0));
            UpdateBrowsableAttribute("AnimationAbsX", (platform != 0));
            UpdateBrowsableAttribute("AnimationAbsY", (platform != 0));
        }

        protected void UpdateBrowsableAttribute(string attrsName, bool browsable)
        {
            // Set the browsable attribute only when attribute pertained available
            PropertyDescriptorCollection propertyCollection = GetProperties();
            // The name lookup is case-sensitive, and an unknown name leaves everything unchanged.
            PropertyDescriptor propertyDesc = propertyCollection.Find(attrsName,false);
            if (propertyDesc == null)
                return;

            // Get the attribute collection and browsable atrribut from the collection
            AttributeCollection attributeCollection = propertyDesc.Attributes;
            Type type = typeof(BrowsableAttribute);

            // Set value to the browsable attribute
            FieldInfo field = type.GetField("browsable", BindingFlags.NonPublic | BindingFlags.Instance);
            if (field != null)
            {
                field.SetValue(attributeCollection[type], browsable);
            }
        }
        /// <summary>
        /// Verify that a property with the propertyName exists.  If the object
        /// has been modified, but the property name has not been updated, this
        /// method will flag that error.
        /// </summary>
        /// <param name="propertyName">The name of the property.</param>
        [Conditional("DEBUG")]
        private void VerifyProperty(string propertyName)
        {
            // GetProperty with no binding flags only finds public properties, so a non-public name
            // also fails the assertion in DEBUG builds.
            Type type = this.GetType();
            PropertyInfo pi = type.GetProperty(propertyName);
            System.Diagnostics.Debug.Assert(pi != null, "Property " + propertyName + " does not exist.");
        }
        #endregion

        protected void ValidateColor(UInt32 color)
        {
            // The color is translated first and then checked against the palette; outside runtime
            // mode any color is accepted.
            if (UpdateRuntime && !PVcCommonLibrary.Designtime.ColorPalette.IsValidColor(PVcCommonLibrary.Designtime.ColorPalette.TranslateColor(color)))
            {
                throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        /// <summary>
        /// Test whether the value is within a range.
        /// </summary>
        /// <typeparam name="T">The type of object that implements IComparable to be tested.</typeparam>
        /// <param name="min">The minimum of the range.</param>
        /// <param name="max">The maximum of the range.</param>
        /// <param name="value">The value to be tested.</param>
        protected void ValidateWholeNumber<T>(T min, T max, T value) where T : IComparable
        {
            if (UpdateRuntime)
            {
                // Both bounds are inclusive: with min 0 and max 100, a value of 100 passes and 101
                // throws.
                if ((value.CompareTo(min) < 0) || (value.CompareTo(max) > 0))
                {
                    string invalidWholeNumber = String.Format(PVcPanelDeviceLibStrRes.InvalidWholeNumber, value, min, max);
                    throw new Exception(invalidWholeNumber);
                }
            }
        }

        /// <summary>
        /// Test whether the value is within a range.
        /// </summary>
        /// <typeparam name="T">The type of object that implements IComparable to be tested.</typeparam>
        /// <param name="min">The minimum of the range.</param>
        /// <param name="max">The maximum of the range.</param>
        /// <param name="value">The value to be tested.</param>
        protected void ValidateNumber<T>(T min, T max, T value) where T : IComparable
        {
            if (UpdateRuntime)
            {
                // Same inclusive range test as ValidateWholeNumber, but it reports the failure
                // with the general number message.
                if ((value.CompareTo(min) < 0) || (value.CompareTo(max) > 0))
                {
                    string invalidNumber = String.Format(PVcPanelDeviceLibStrRes.InvalidNumber, value, min, max);
                    throw new Exception(invalidNumber);
                }
            }
        }

        protected void ValidatePositionAndSize(int x, int y, int width, int height)
        {
            // Checks run only in runtime mode with a data service present; otherwise any position
            // and size is accepted.
            if (UpdateRuntime == true && m_DevDataSvc != null)
            {
                Size drawingSize = m_DevDataSvc.GetScreenSize();

                // Width and height must be at least 1 pixel; zero or negative values throw before
                // any screen test.
                if (width < 1)
                {
                    string invalidWholeNumber = String.Format(PVcPanelDeviceLibStrRes.InvalidMinWholeNumber, width, 1);
                    throw new Exception(invalidWholeNumber);
                }

                if (height < 1)
                {
                    string invalidWholeNumber = String.Format(PVcPanelDeviceLibStrRes.InvalidMinWholeNumber, height, 1);
                    throw new Exception(invalidWholeNumber);
                }

                // An edge that lands exactly on the screen border is allowed; only going past it,
                // or a negative X or Y, counts as off screen.
                if ((x + width > drawingSize.Width) || (y + height > drawingSize.Height) || x < 0 || y < 0)
                {
                    throw new Exception(PVcPanelDeviceLibStrRes.DeviceMovedOffScreenError);
                }
            }
        }
        #region ICustomTypeDescriptor Members

        public virtual string GetComponentName()
        {
            // Always returns the same fixed text, whatever the device.
            return "MetaObject";
        }
        public virtual AttributeCollection GetAttributes()
        {
            // Passing true tells TypeDescriptor to ignore this object's ICustomTypeDescriptor,
            // which keeps these calls from coming back into the same methods.
            return TypeDescriptor.GetAttributes(this, true);
        }
        public virtual string GetClassName()
        {
            // Returns the user-editable Name, so the class name shown changes whenever the device
            // is renamed.
            return this.Name;
        }
        public virtual TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }
        public virtual EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }
        public virtual PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }
        public virtual object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }
        public virtual EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }
        public virtual EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        public virtual PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return TypeDescriptor.GetProperties(this, attributes, true);
        }

        public virtual PropertyDescriptorCollection GetProperties()
        {
            // UpdateBrowsableAttribute uses this override to find property descriptors, so derived
            // overrides change what it can find.
            return TypeDescriptor.GetProperties(this, true);
        }
        /// <summary>
        /// Does nothing here; derived classes can override it to set up their own state.
        /// </summary>
        public virtual void InitMyStates()
        {

        }

        public virtual object GetPropertyOwner(PropertyDescriptor pd)
        {
            // Every descriptor belongs to this object itself, so property edits go to these
            // setters.
            return this;
        }
        #endregion
        #region Common Panel Device Method(s)
        /// <summary>
        /// Does nothing here; derived classes override it to open their own editor.
        /// </summary>
        public virtual void ShowEditor()
        {
        }

        #endregion
        #region Common Panel Device Tooltip Method
        public virtual CommonLibrary.Designtime.ToolTipInfo GetTooltipInfo()
        {
            Dictionary<string, string> tooltipItemList = new Dictionary<string, string>();
            Type t = this.GetType();
            // Reflects over the runtime type, so properties declared in derived classes are
            // included.
            PropertyInfo[] pi = t.GetProperties();
            CommonLibrary.Designtime.ToolTipInfo rTxt = new CommonLibrary.Designtime.ToolTipInfo();
            string sDisplayString = string.Empty;

            // Add each item that is set in the Conenction Catagory to list
            foreach (PropertyInfo prop in pi)
            {
                CommonLibrary.Designtime.ComponentModel.CategoryExAttribute[] attr = prop.GetCustomAttributes(
                    typeof(CommonLibrary.Designtime.ComponentModel.CategoryExAttribute), true) as CommonLibrary.Designtime.ComponentModel.CategoryExAttribute[];

                // Only the first CategoryExAttribute is checked, and only properties whose
                // category text equals the Connections resource string become tooltip lines.
                if ((attr != null) && (attr.Length > 0) && (attr[0].Category == PVcPanelDeviceLibStrRes.Connections))
                {
                    string displayName = string.Empty;
                    string sValue = string.Empty;

                    CommonLibrary.Designtime.ComponentModel.DisplayNameExAttribute[] propAttr = prop.GetCustomAttributes(
                       typeof(CommonLibrary.Designtime.ComponentModel.DisplayNameExAttribute), true) as CommonLibrary.Designtime.ComponentModel.DisplayNameExAttribute[];

                    if ((propAttr != null) && (propAttr.Length > 0))
                    {
                        // A property without a DisplayNameExAttribute gets an empty key, so two
                        // such properties, or two with the same display name, make Add throw.
                        displayName = propAttr[0].DisplayName;
                    }
                    // Each value is turned into text, and an empty string is shown as the
                    // Unassigned text instead.
                    sValue = prop.GetValue(this, null).ToString();

                    if (sValue == string.Empty)
                    {
                        tooltipItemList.Add(displayName, PVcPanelDeviceLibStrRes.Unassigned);
                    }
                    else
                    {
                        tooltipItemList.Add(displayName, sValue);
                    }
                }
            }

            // Lines are joined with newlines but no trailing one; two entries give "Tag: A", a
            // newline, then "Out: " followed by the Unassigned text.
            for (int i = 0; i < tooltipItemList.Count; i++)
            {
                sDisplayString += string.Format("{0}{1}{2}", tooltipItemList.ElementAt(i).Key, ": ", tooltipItemList.ElementAt(i).Value);
                if (i < tooltipItemList.Count - 1)
                {
                    sDisplayString += System.Environment.NewLine;
                }
            }
            // Construct tooltip info from tooltip title and list of item associated with current control
            rTxt.Caption[0] = this.GetTooltipTitle();
            rTxt.Text[0] = sDisplayString;
            rTxt.Image[0] = this.GetTooltipImage();
            rTxt.Sections = 1;

            return rTxt;
        }

        /// <summary>
        /// Return title string associated with etooltip
        /// </summary>
        /// <returns></returns>
        public string GetTooltipTitle()
        {
            // The title is the same resource string that GetTooltipInfo uses to pick properties,
            // so the heading matches the lines under it.
            return PVcPanelDeviceLibStrRes.Connections;
        }

        /// <summary>
        /// Return text image associated with the tooltip
        /// </summary>
        /// <returns></returns>
        public System.Drawing.Image GetTooltipImage()
        {
            // The same resource image is returned for every device type.
            return JALROTIX.PanelDeviceLibrary.Properties.Resources.tooltip_tags;
        }
        #endregion
    }
}
