namespace JALROTIX.PVcSettingsPackage.Communication.CommXmlParser
{
    /// <summary>
    /// One driver entry read from a drivers.xml element; fields left unset in the XML stay null.
    /// </summary>
    public class DriverPropDesc
    {
        /// <summary>
        /// 驱动Key
        /// </summary>
        public string Key { get; set; }
        
        /// <summary>
        /// 值：驱动Value
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// 连接类型：Serial or Ethernet
        /// </summary>
        public string Connection { get; set; }

        /// <summary>
        /// 驱动dll文件
        /// </summary>
        public string Dll { get; set; }

        /// <summary>
        /// 显示文本
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// 描述
        /// </summary>
        public string Description { get; set; }

        public DriverPropDesc()
        {
        }
    }
}
