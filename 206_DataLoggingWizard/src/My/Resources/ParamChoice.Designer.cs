namespace My.Resources {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ParamChoice {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ParamChoice() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("DataLoggingWizard.ParamChoice", typeof(ParamChoice).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string BitNumber_HeaderText {
            get {
                return ResourceManager.GetString("BitNumber.HeaderText", resourceCulture);
            }
        }
        
        public static bool BitNumber_UserAddedColumn {
            get {
                return ((bool)(ResourceManager.GetObject("BitNumber.UserAddedColumn", resourceCulture)));
            }
        }
        
        public static int BitNumber_Width {
            get {
                return ((int)(ResourceManager.GetObject("BitNumber.Width", resourceCulture)));
            }
        }
        
        public static bool CopyToChoiceListButton_Enabled {
            get {
                return ((bool)(ResourceManager.GetObject("CopyToChoiceListButton.Enabled", resourceCulture)));
            }
        }
        
        public static global::System.Drawing.Bitmap CopyToChoiceListButton_Image {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("CopyToChoiceListButton.Image", resourceCulture)));
            }
        }
        
        public static global::System.Windows.Forms.ImeMode CopyToChoiceListButton_ImeMode {
            get {
                return ((global::System.Windows.Forms.ImeMode)(ResourceManager.GetObject("CopyToChoiceListButton.ImeMode", resourceCulture)));
            }
        }
        
        public static global::System.Drawing.Point CopyToChoiceListButton_Location {
            get {
                return ((global::System.Drawing.Point)(ResourceManager.GetObject("CopyToChoiceListButton.Location", resourceCulture)));
            }
        }
        
        public static global::System.Drawing.Size CopyToChoiceListButton_Size {
            get {
                return ((global::System.Drawing.Size)(ResourceManager.GetObject("CopyToChoiceListButton.Size", resourceCulture)));
            }
        }
        
        public static int CopyToChoiceListButton_TabIndex {
            get {
                return ((int)(ResourceManager.GetObject("CopyToChoiceListButton.TabIndex", resourceCulture)));
            }
        }
        
        public static global::System.Drawing.Size fileToolStripMenuItem_Size {
            get {
                return ((global::System.Drawing.Size)(ResourceManager.GetObject("fileToolStripMenuItem.Size", resourceCulture)));
            }
        }
        
        public static string fileToolStripMenuItem_Text {
            get {
                return ResourceManager.GetString("fileToolStripMenuItem.Text", resourceCulture);
            }
        }
        
        public static global::System.Drawing.Point groupBox1_Location {
            get {
                return ((global::System.Drawing.Point)(ResourceManager.GetObject("groupBox1.Location", resourceCulture)));
            }
        }
        
        public static global::System.Windows.Forms.Padding groupBox1_Margin {
            get {
                return ((global::System.Windows.Forms.Padding)(ResourceManager.GetObject("groupBox1.Margin", resourceCulture)));
            }
        }
        
        public static global::System.Windows.Forms.Padding groupBox1_Padding {
            get {
                return ((global::System.Windows.Forms.Padding)(ResourceManager.GetObject("groupBox1.Padding", resourceCulture)));
            }
        }
        
        public static global::System.Drawing.Size groupBox1_Size {
            get {
                return ((global::System.Drawing.Size)(ResourceManager.GetObject("groupBox1.Size", resourceCulture)));
            }
        }
        
        public static int groupBox1_TabIndex {
            get {
                return ((int)(ResourceManager.GetObject("groupBox1.TabIndex", resourceCulture)));
            }
        }
        
        public static bool label11_AutoSize {
            get {
                return ((bool)(ResourceManager.GetObject("label11.AutoSize", resourceCulture)));
            }
        }
        
        public static global::System.Windows.Forms.ImeMode label11_ImeMode {
            get {
                return ((global::System.Windows.Forms.ImeMode)(ResourceManager.GetObject("label11.ImeMode", resourceCulture)));
            }
        }
        
        public static global::System.Drawing.Point label11_Location {
            get {
                return ((global::System.Drawing.Point)(ResourceManager.GetObject("label11.Location", resourceCulture)));
            }
        }
        
        public static global::System.Windows.Forms.Padding label11_Margin {
            get {
                return ((global::System.Windows.Forms.Padding)(ResourceManager.GetObject("label11.Margin", resourceCulture)));
            }
        }
        
        public static global::System.Drawing.Size label11_Size {
            get {
                return ((global::System.Drawing.Size)(ResourceManager.GetObject("label11.Size", resourceCulture)));
            }
        }
        
        public static int label11_TabIndex {
            get {
                return ((int)(ResourceManager.GetObject("label11.TabIndex", resourceCulture)));
            }
        }
        
        public static string label11_Text {
            get {
                return ResourceManager.GetString("label11.Text", resourceCulture);
            }
        }
        
        public static bool label12_AutoSize {
            get {
                return ((bool)(ResourceManager.GetObject("label12.AutoSize", resourceCulture)));
            }
        }
        
        public static global::System.Windows.Forms.ImeMode label12_ImeMode {
            get {
                return ((global::System.Windows.Forms.ImeMode)(ResourceManager.GetObject("label12.ImeMode", resourceCulture)));
            }
        }
        
        public static global::System.Drawing.Point label12_Location {
            get {
                return ((global::System.Drawing.Point)(ResourceManager.GetObject("label12.Location", resourceCulture)));
            }
        }
        
        public static global::System.Windows.Forms.Padding label12_Margin {
            get {
                return ((global::System.Windows.Forms.Padding)(ResourceManager.GetObject("label12.Margin", resourceCulture)));
            }
        }
        
        public static global::System.Drawing.Size label12_Size {
            get {
                return ((global::System.Drawing.Size)(ResourceManager.GetObject("label12.Size", resourceCulture)));
            }
        }
        
        public static int label12_TabIndex {
            get {
                return ((int)(ResourceManager.GetObject("label12.TabIndex", resourceCulture)));
            }
        }
        
        public static string label12_Text {
            get {
                return ResourceManager.GetString("label12.Text", resourceCulture);
            }
        }
        
        public static bool label3_AutoSize {
            get {
                return ((bool)(ResourceManager.GetObject("label3.AutoSize", resourceCulture)));
            }
        }
        
        public static global::System.Windows.Forms.ImeMode label3_ImeMode {
            get {
                return ((global::System.Windows.Forms.ImeMode)(ResourceManager.GetObject("label3.ImeMode", resourceCulture)));
            }
        }
        
        public static global::System.Drawing.Point label3_Location {
            get {
                return ((global::System.Drawing.Point)(ResourceManager.GetObject("label3.Location", resourceCulture)));
            }
        }
        
        public static global::System.Windows.Forms.Padding label3_Margin {
            get {
                return ((global::System.Windows.Forms.Padding)(ResourceManager.GetObject("label3.Margin", resourceCulture)));
            }
        }
        
        public static global::System.Drawing.Size label3_Size {
            get {
                return ((global::System.Drawing.Size)(ResourceManager.GetObject("label3.Size", resourceCulture)));
            }
        }
        
        public static int label3_TabIndex {
            get {
                return ((int)(ResourceManager.GetObject("label3.TabIndex", resourceCulture)));
            }
        }
        
        public static string label3_Text {
            get {
                return ResourceManager.GetString("label3.Text", resourceCulture);
            }
        }
        
        public static bool label5_AutoSize {
            get {
                return ((bool)(ResourceManager.GetObject("label5.AutoSize", resourceCulture)));
            }
        }
        
        public static global::System.Windows.Forms.ImeMode label5_ImeMode {
            get {
                return ((global::System.Windows.Forms.ImeMode)(ResourceManager.GetObject("label5.ImeMode", resourceCulture)));
            }
        }
        
        public static global::System.Drawing.Point label5_Location {
            get {
                return ((global::System.Drawing.Point)(ResourceManager.GetObject("label5.Location", resourceCulture)));
            }
        }
        
        public static global::System.Windows.Forms.Padding label5_Margin {
            get {
                return ((global::System.Windows.Forms.Padding)(ResourceManager.GetObject("label5.Margin", resourceCulture)));
            }
        }
        
        public static global::System.Drawing.Size label5_Size {
            get {
                return ((global::System.Drawing.Size)(ResourceManager.GetObject("label5.Size", resourceCulture)));
            }
        }
        
        public static int label5_TabIndex {
            get {
                return ((int)(ResourceManager.GetObject("label5.TabIndex", resourceCulture)));
            }
        }
        
        public static string label5_Text {
            get {
                return ResourceManager.GetString("label5.Text", resourceCulture);
            }
        }
        
        public static bool label9_AutoSize {
            get {
                return ((bool)(ResourceManager.GetObject("label9.AutoSize", resourceCulture)));
            }
        }
        
        public static global::System.Windows.Forms.ImeMode label9_ImeMode {
            get {
                return ((global::System.Windows.Forms.ImeMode)(ResourceManager.GetObject("label9.ImeMode", resourceCulture)));
            }
        }
        
        public static global::System.Drawing.Point label9_Location {
            get {
                return ((global::System.Drawing.Point)(ResourceManager.GetObject("label9.Location", resourceCulture)));
            }
        }
        
        public static global::System.Windows.Forms.Padding label9_Margin {
            get {
                return ((global::System.Windows.Forms.Padding)(ResourceManager.GetObject("label9.Margin", resourceCulture)));
            }
        }
        
        public static global::System.Drawing.Size label9_Size {
            get {
                return ((global::System.Drawing.Size)(ResourceManager.GetObject("label9.Size", resourceCulture)));
            }
        }
        
        public static int label9_TabIndex {
            get {
                return ((int)(ResourceManager.GetObject("label9.TabIndex", resourceCulture)));
            }
        }
        
        public static string label9_Text {
            get {
                return ResourceManager.GetString("label9.Text", resourceCulture);
            }
        }
        
        public static global::System.Windows.Forms.AnchorStyles m_ChoiceGrid_Anchor {
            get {
                return ((global::System.Windows.Forms.AnchorStyles)(ResourceManager.GetObject("m_ChoiceGrid.Anchor", resourceCulture)));
            }
        }
        
        public static global::System.Drawing.Point m_ChoiceGrid_Location {
            get {
                return ((global::System.Drawing.Point)(ResourceManager.GetObject("m_ChoiceGrid.Location", resourceCulture)));
            }
        }
        
        public static global::System.Windows.Forms.Padding m_ChoiceGrid_Margin {
            get {
                return ((global::System.Windows.Forms.Padding)(ResourceManager.GetObject("m_ChoiceGrid.Margin", resourceCulture)));
            }
        }
        
        public static global::System.Drawing.Size m_ChoiceGrid_Size {
            get {
                return ((global::System.Drawing.Size)(ResourceManager.GetObject("m_ChoiceGrid.Size", resourceCulture)));
            }
        }
        
        public static int m_ChoiceGrid_TabIndex {
            get {
                return ((int)(ResourceManager.GetObject("m_ChoiceGrid.TabIndex", resourceCulture)));
            }
        }
        
        public static global::System.Drawing.Point m_ScanInterval_Location {
            get {
                return ((global::System.Drawing.Point)(ResourceManager.GetObject("m_ScanInterval.Location", resourceCulture)));
            }
        }
        
        public static global::System.Windows.Forms.Padding m_ScanInterval_Margin {
            get {
                return ((global::System.Windows.Forms.Padding)(ResourceManager.GetObject("m_ScanInterval.Margin", resourceCulture)));
            }
        }
        
        public static string m_ScanInterval_Mask {
            get {
                return ResourceManager.GetString("m_ScanInterval.Mask", resourceCulture);
            }
        }
        
        public static char m_ScanInterval_PromptChar {
            get {
                return ((char)(ResourceManager.GetObject("m_ScanInterval.PromptChar", resourceCulture)));
            }
        }
        
        public static global::System.Drawing.Size m_ScanInterval_Size {
            get {
                return ((global::System.Drawing.Size)(ResourceManager.GetObject("m_ScanInterval.Size", resourceCulture)));
            }
        }
        
        public static int m_ScanInterval_TabIndex {
            get {
                return ((int)(ResourceManager.GetObject("m_ScanInterval.TabIndex", resourceCulture)));
            }
        }
        
        public static bool m_ScanRadio_AutoSize {
            get {
                return ((bool)(ResourceManager.GetObject("m_ScanRadio.AutoSize", resourceCulture)));
            }
        }
        
        public static global::System.Windows.Forms.ImeMode m_ScanRadio_ImeMode {
            get {
                return ((global::System.Windows.Forms.ImeMode)(ResourceManager.GetObject("m_ScanRadio.ImeMode", resourceCulture)));
            }
        }
        
        public static global::System.Drawing.Point m_ScanRadio_Location {
            get {
                return ((global::System.Drawing.Point)(ResourceManager.GetObject("m_ScanRadio.Location", resourceCulture)));
            }
        }
        
        public static global::System.Windows.Forms.Padding m_ScanRadio_Margin {
            get {
                return ((global::System.Windows.Forms.Padding)(ResourceManager.GetObject("m_ScanRadio.Margin", resourceCulture)));
            }
        }
        
        public static global::System.Drawing.Size m_ScanRadio_Size {
            get {
                return ((global::System.Drawing.Size)(ResourceManager.GetObject("m_ScanRadio.Size", resourceCulture)));
            }
        }
        
        public static int m_ScanRadio_TabIndex {
            get {
                return ((int)(ResourceManager.GetObject("m_ScanRadio.TabIndex", resourceCulture)));
            }
        }
        
        public static string m_ScanRadio_Text {
            get {
                return ResourceManager.GetString("m_ScanRadio.Text", resourceCulture);
            }
        }
        
        public static bool m_ScanSamplesUpDown_Enabled {
            get {
                return ((bool)(ResourceManager.GetObject("m_ScanSamplesUpDown.Enabled", resourceCulture)));
            }
        }
        
        public static global::System.Drawing.Point m_ScanSamplesUpDown_Location {
            get {
                return ((global::System.Drawing.Point)(ResourceManager.GetObject("m_ScanSamplesUpDown.Location", resourceCulture)));
            }
        }
        
        public static global::System.Drawing.Size m_ScanSamplesUpDown_Size {
            get {
                return ((global::System.Drawing.Size)(ResourceManager.GetObject("m_ScanSamplesUpDown.Size", resourceCulture)));
            }
        }
        
        public static int m_ScanSamplesUpDown_TabIndex {
            get {
                return ((int)(ResourceManager.GetObject("m_ScanSamplesUpDown.TabIndex", resourceCulture)));
            }
        }
        
        public static global::System.Drawing.Point m_ScanTime_Location {
            get {
                return ((global::System.Drawing.Point)(ResourceManager.GetObject("m_ScanTime.Location", resourceCulture)));
            }
        }
        
        public static global::System.Windows.Forms.Padding m_ScanTime_Margin {
            get {
                return ((global::System.Windows.Forms.Padding)(ResourceManager.GetObject("m_ScanTime.Margin", resourceCulture)));
            }
        }
        
        public static string m_ScanTime_Mask {
            get {
                return ResourceManager.GetString("m_ScanTime.Mask", resourceCulture);
            }
        }
        
        public static char m_ScanTime_PromptChar {
            get {
                return ((char)(ResourceManager.GetObject("m_ScanTime.PromptChar", resourceCulture)));
            }
        }
        
        public static global::System.Drawing.Size m_ScanTime_Size {
            get {
                return ((global::System.Drawing.Size)(ResourceManager.GetObject("m_ScanTime.Size", resourceCulture)));
            }
        }
        
        public static int m_ScanTime_TabIndex {
            get {
                return ((int)(ResourceManager.GetObject("m_ScanTime.TabIndex", resourceCulture)));
            }
        }
        
        public static bool m_TimeRadio_AutoSize {
            get {
                return ((bool)(ResourceManager.GetObject("m_TimeRadio.AutoSize", resourceCulture)));
            }
        }
        
        public static global::System.Windows.Forms.ImeMode m_TimeRadio_ImeMode {
            get {
                return ((global::System.Windows.Forms.ImeMode)(ResourceManager.GetObject("m_TimeRadio.ImeMode", resourceCulture)));
            }
        }
        
        public static global::System.Drawing.Point m_TimeRadio_Location {
            get {
                return ((global::System.Drawing.Point)(ResourceManager.GetObject("m_TimeRadio.Location", resourceCulture)));
            }
        }
        
        public static global::System.Windows.Forms.Padding m_TimeRadio_Margin {
            get {
                return ((global::System.Windows.Forms.Padding)(ResourceManager.GetObject("m_TimeRadio.Margin", resourceCulture)));
            }
        }
        
        public static global::System.Drawing.Size m_TimeRadio_Size {
            get {
                return ((global::System.Drawing.Size)(ResourceManager.GetObject("m_TimeRadio.Size", resourceCulture)));
            }
        }
        
        public static int m_TimeRadio_TabIndex {
            get {
                return ((int)(ResourceManager.GetObject("m_TimeRadio.TabIndex", resourceCulture)));
            }
        }
        
        public static string m_TimeRadio_Text {
            get {
                return ResourceManager.GetString("m_TimeRadio.Text", resourceCulture);
            }
        }
        
        public static global::System.Drawing.Point menuStrip1_Location {
            get {
                return ((global::System.Drawing.Point)(ResourceManager.GetObject("menuStrip1.Location", resourceCulture)));
            }
        }
        
        public static global::System.Drawing.Size menuStrip1_Size {
            get {
                return ((global::System.Drawing.Size)(ResourceManager.GetObject("menuStrip1.Size", resourceCulture)));
            }
        }
        
        public static int menuStrip1_TabIndex {
            get {
                return ((int)(ResourceManager.GetObject("menuStrip1.TabIndex", resourceCulture)));
            }
        }
        
        public static string menuStrip1_Text {
            get {
                return ResourceManager.GetString("menuStrip1.Text", resourceCulture);
            }
        }
        
        public static global::System.Drawing.Point menuStrip1_TrayLocation {
            get {
                return ((global::System.Drawing.Point)(ResourceManager.GetObject("menuStrip1.TrayLocation", resourceCulture)));
            }
        }
        
        public static global::System.Windows.Forms.AnchorStyles onlineStatus1_Anchor {
            get {
                return ((global::System.Windows.Forms.AnchorStyles)(ResourceManager.GetObject("onlineStatus1.Anchor", resourceCulture)));
            }
        }
        
        public static global::System.Drawing.Point onlineStatus1_Location {
            get {
                return ((global::System.Drawing.Point)(ResourceManager.GetObject("onlineStatus1.Location", resourceCulture)));
            }
        }
        
        public static global::System.Drawing.Size onlineStatus1_Size {
            get {
                return ((global::System.Drawing.Size)(ResourceManager.GetObject("onlineStatus1.Size", resourceCulture)));
            }
        }
        
        public static int onlineStatus1_TabIndex {
            get {
                return ((int)(ResourceManager.GetObject("onlineStatus1.TabIndex", resourceCulture)));
            }
        }
        
        public static string openFileDialog1_Filter {
            get {
                return ResourceManager.GetString("openFileDialog1.Filter", resourceCulture);
            }
        }
        
        public static global::System.Drawing.Point openFileDialog1_TrayLocation {
            get {
                return ((global::System.Drawing.Point)(ResourceManager.GetObject("openFileDialog1.TrayLocation", resourceCulture)));
            }
        }
        
        public static global::System.Windows.Forms.Keys openToolStripMenuItem_ShortcutKeys {
            get {
                return ((global::System.Windows.Forms.Keys)(ResourceManager.GetObject("openToolStripMenuItem.ShortcutKeys", resourceCulture)));
            }
        }
        
        public static global::System.Drawing.Size openToolStripMenuItem_Size {
            get {
                return ((global::System.Drawing.Size)(ResourceManager.GetObject("openToolStripMenuItem.Size", resourceCulture)));
            }
        }
        
        public static string openToolStripMenuItem_Text {
            get {
                return ResourceManager.GetString("openToolStripMenuItem.Text", resourceCulture);
            }
        }
        
        public static string Parameter_HeaderText {
            get {
                return ResourceManager.GetString("Parameter.HeaderText", resourceCulture);
            }
        }
        
        public static bool Parameter_UserAddedColumn {
            get {
                return ((bool)(ResourceManager.GetObject("Parameter.UserAddedColumn", resourceCulture)));
            }
        }
        
        public static int Parameter_Width {
            get {
                return ((int)(ResourceManager.GetObject("Parameter.Width", resourceCulture)));
            }
        }
        
        public static global::System.Windows.Forms.AnchorStyles parameterSelector1_Anchor {
            get {
                return ((global::System.Windows.Forms.AnchorStyles)(ResourceManager.GetObject("parameterSelector1.Anchor", resourceCulture)));
            }
        }
        
        public static global::System.Drawing.Point parameterSelector1_Location {
            get {
                return ((global::System.Drawing.Point)(ResourceManager.GetObject("parameterSelector1.Location", resourceCulture)));
            }
        }
        
        public static global::System.Drawing.Size parameterSelector1_MinimumSize {
            get {
                return ((global::System.Drawing.Size)(ResourceManager.GetObject("parameterSelector1.MinimumSize", resourceCulture)));
            }
        }
        
        public static global::System.Drawing.Size parameterSelector1_Size {
            get {
                return ((global::System.Drawing.Size)(ResourceManager.GetObject("parameterSelector1.Size", resourceCulture)));
            }
        }
        
        public static int parameterSelector1_TabIndex {
            get {
                return ((int)(ResourceManager.GetObject("parameterSelector1.TabIndex", resourceCulture)));
            }
        }
        
        public static string Port_HeaderText {
            get {
                return ResourceManager.GetString("Port.HeaderText", resourceCulture);
            }
        }
        
        public static bool Port_UserAddedColumn {
            get {
                return ((bool)(ResourceManager.GetObject("Port.UserAddedColumn", resourceCulture)));
            }
        }
        
        public static int Port_Width {
            get {
                return ((int)(ResourceManager.GetObject("Port.Width", resourceCulture)));
            }
        }
        
        public static bool RemoveFromChoicesButton_Enabled {
            get {
                return ((bool)(ResourceManager.GetObject("RemoveFromChoicesButton.Enabled", resourceCulture)));
            }
        }
        
        public static global::System.Drawing.Bitmap RemoveFromChoicesButton_Image {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("RemoveFromChoicesButton.Image", resourceCulture)));
            }
        }
        
        public static global::System.Windows.Forms.ImeMode RemoveFromChoicesButton_ImeMode {
            get {
                return ((global::System.Windows.Forms.ImeMode)(ResourceManager.GetObject("RemoveFromChoicesButton.ImeMode", resourceCulture)));
            }
        }
        
        public static global::System.Drawing.Point RemoveFromChoicesButton_Location {
            get {
                return ((global::System.Drawing.Point)(ResourceManager.GetObject("RemoveFromChoicesButton.Location", resourceCulture)));
            }
        }
        
        public static global::System.Drawing.Size RemoveFromChoicesButton_Size {
            get {
                return ((global::System.Drawing.Size)(ResourceManager.GetObject("RemoveFromChoicesButton.Size", resourceCulture)));
            }
        }
        
        public static int RemoveFromChoicesButton_TabIndex {
            get {
                return ((int)(ResourceManager.GetObject("RemoveFromChoicesButton.TabIndex", resourceCulture)));
            }
        }
        
        public static string saveFileDialog1_Filter {
            get {
                return ResourceManager.GetString("saveFileDialog1.Filter", resourceCulture);
            }
        }
        
        public static global::System.Drawing.Point saveFileDialog1_TrayLocation {
            get {
                return ((global::System.Drawing.Point)(ResourceManager.GetObject("saveFileDialog1.TrayLocation", resourceCulture)));
            }
        }
        
        public static global::System.Windows.Forms.Keys saveToolStripMenuItem_ShortcutKeys {
            get {
                return ((global::System.Windows.Forms.Keys)(ResourceManager.GetObject("saveToolStripMenuItem.ShortcutKeys", resourceCulture)));
            }
        }
        
        public static global::System.Drawing.Size saveToolStripMenuItem_Size {
            get {
                return ((global::System.Drawing.Size)(ResourceManager.GetObject("saveToolStripMenuItem.Size", resourceCulture)));
            }
        }
        
        public static string saveToolStripMenuItem_Text {
            get {
                return ResourceManager.GetString("saveToolStripMenuItem.Text", resourceCulture);
            }
        }
    }
}
