namespace SELDALOR.IOFramework
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    using SELDALOR.IOFramework.Globalization;

    /// <summary>
    /// Provides user-interface for an unknown module
    /// </summary>
    public class UnknownModuleUserControl : UserControl
    {
        #region private fields
        /// <summary>
        /// The container of UI controls
        /// </summary>
        private IContainer components;

        /// <summary>
        /// The label of field of vendor ID
        /// </summary>
        private Label VendorIDCaption;

        /// <summary>
        /// The value of vendor ID 
        /// </summary>
        private Label VendorIDValue;

        /// <summary>
        /// The label of filed of product type
        /// </summary>
        private Label ProductTypeCaption;

        /// <summary>
        /// The value of product type
        /// </summary>
        private Label ProductTypeValue;

        /// <summary>
        /// The label of filed of product code
        /// </summary>
        private Label ProductCodeCaption;

        /// <summary>
        /// The value of product code
        /// </summary>
        private Label ProductCodeValue;

        /// <summary>
        /// The label of field of module revision
        /// </summary>
        private Label ModuleRevisionCaption;

        /// <summary>
        /// The value of module revision
        /// </summary>
        private Label ModuleRevisionValue;

        /// <summary>
        /// The label of filed of module series
        /// </summary>
        private Label ModuleSeriesCaption;

        /// <summary>
        /// The value of module series
        /// </summary>
        private Label ModuleSeriesValue;
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="vendorID">VendorID</param>
        /// <param name="productType">Product Type</param>
        /// <param name="productCode">Product Code</param>
        /// <param name="revision">Revision</param>
        public UnknownModuleUserControl(ushort vendorID, ushort productType, ushort productCode, ushort revision)
        {
            // Labels must exist before UpdateContents writes their text.
            InitializeComponent();
            UpdateContents(vendorID, productType, productCode, revision);
        }

        /// <summary>
        /// Updates the content in the contrl with the given device properties
        /// </summary>
        /// <param name="vendorID">Vendor ID</param>
        /// <param name="productType">Product Type</param>
        /// <param name="productCode">Product Code</param>
        /// <param name="revision">
        /// Revision that contains both major and minor revision. <br/>
        /// Lower byte is major revision, higher byte is minor revision.
        /// </param>
        private void UpdateContents(ushort vendorID, ushort productType, ushort productCode, ushort revision)
        {
            // Captions come from resources at run time and replace the designer text, so
            // translations apply without editing the designer code.
            VendorIDCaption.Text = Resource.UnknownModuleVendorIDCaption;
            VendorIDValue.Text = vendorID.ToString();

            ProductTypeCaption.Text = Resource.UnknownModuleProductTypeCaption;
            ProductTypeValue.Text = productType.ToString();

            ProductCodeCaption.Text = Resource.UnknownModuleProductCodeCaption;
            ProductCodeValue.Text = productCode.ToString();

            // parse revision
            string series;
            // Only series, major and minor revision are shown; the fourth output value is parsed
            // but not displayed.
            byte majorRevision;
            byte minorRevision;
            byte isdefalut;
            Utilities.ParseSeriesRevisionWord(revision, out series, out majorRevision, out minorRevision, out isdefalut);
            ModuleRevisionCaption.Text = Resource.UnknownModuleModuleRevisionCaption;
            // Shown as major.minor in decimal, for example major 2 and minor 11 give "2.11".
            ModuleRevisionValue.Text = string.Format("{0}.{1}", majorRevision, minorRevision);

            ModuleSeriesCaption.Text = Resource.UnknownModuleModuleSeriesCaption;
            ModuleSeriesValue.Text = series;
        }

        #region auto generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is only disposed when it was created and Dispose is called explicitly,
            // not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.VendorIDCaption = new System.Windows.Forms.Label();
            this.VendorIDValue = new System.Windows.Forms.Label();
            this.ProductTypeCaption = new System.Windows.Forms.Label();
            this.ProductTypeValue = new System.Windows.Forms.Label();
            this.ProductCodeCaption = new System.Windows.Forms.Label();
            this.ProductCodeValue = new System.Windows.Forms.Label();
            this.ModuleRevisionCaption = new System.Windows.Forms.Label();
            this.ModuleRevisionValue = new System.Windows.Forms.Label();
            this.ModuleSeriesCaption = new System.Windows.Forms.Label();
            this.ModuleSeriesValue = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // VendorIDCaption
            // 
            this.VendorIDCaption.AutoSize = true;
            this.VendorIDCaption.Location = new System.Drawing.Point(41, 43);
            this.VendorIDCaption.Name = "VendorIDCaption";
            this.VendorIDCaption.Size = new System.Drawing.Size(58, 13);
            this.VendorIDCaption.TabIndex = 0;
            this.VendorIDCaption.Text = "Vendor ID:";
            // 
            // VendorIDValue
            // 
            this.VendorIDValue.AutoSize = true;
            this.VendorIDValue.Location = new System.Drawing.Point(153, 43);
            this.VendorIDValue.Name = "VendorIDValue";
            this.VendorIDValue.Size = new System.Drawing.Size(34, 13);
            this.VendorIDValue.TabIndex = 1;
            this.VendorIDValue.Text = "Value";
            // 
            // ProductTypeCaption
            // 
            this.ProductTypeCaption.AutoSize = true;
            this.ProductTypeCaption.Location = new System.Drawing.Point(41, 75);
            this.ProductTypeCaption.Name = "ProductTypeCaption";
            this.ProductTypeCaption.Size = new System.Drawing.Size(74, 13);
            this.ProductTypeCaption.TabIndex = 2;
            this.ProductTypeCaption.Text = "Product Type:";
            // 
            // ProductTypeValue
            // 
            this.ProductTypeValue.AutoSize = true;
            this.ProductTypeValue.Location = new System.Drawing.Point(153, 75);
            this.ProductTypeValue.Name = "ProductTypeValue";
            this.ProductTypeValue.Size = new System.Drawing.Size(34, 13);
            this.ProductTypeValue.TabIndex = 3;
            this.ProductTypeValue.Text = "Value";
            // 
            // ProductCodeCaption
            // 
            this.ProductCodeCaption.AutoSize = true;
            this.ProductCodeCaption.Location = new System.Drawing.Point(41, 107);
            this.ProductCodeCaption.Name = "ProductCodeCaption";
            this.ProductCodeCaption.Size = new System.Drawing.Size(75, 13);
            this.ProductCodeCaption.TabIndex = 4;
            this.ProductCodeCaption.Text = "Product Code:";
            // 
            // ProductCodeValue
            // 
            this.ProductCodeValue.AutoSize = true;
            this.ProductCodeValue.Location = new System.Drawing.Point(153, 107);
            this.ProductCodeValue.Name = "ProductCodeValue";
            this.ProductCodeValue.Size = new System.Drawing.Size(34, 13);
            this.ProductCodeValue.TabIndex = 5;
            this.ProductCodeValue.Text = "Value";
            // 
            // ModuleRevisionCaption
            // 
            this.ModuleRevisionCaption.AutoSize = true;
            this.ModuleRevisionCaption.Location = new System.Drawing.Point(41, 139);
            this.ModuleRevisionCaption.Name = "ModuleRevisionCaption";
            this.ModuleRevisionCaption.Size = new System.Drawing.Size(89, 13);
            this.ModuleRevisionCaption.TabIndex = 6;
            this.ModuleRevisionCaption.Text = "Module Revision:";
            // 
            // ModuleRevisionValue
            // 
            this.ModuleRevisionValue.AutoSize = true;
            this.ModuleRevisionValue.Location = new System.Drawing.Point(153, 139);
            this.ModuleRevisionValue.Name = "ModuleRevisionValue";
            this.ModuleRevisionValue.Size = new System.Drawing.Size(34, 13);
            this.ModuleRevisionValue.TabIndex = 7;
            this.ModuleRevisionValue.Text = "Value";
            // 
            // ModuleSeriesCaption
            // 
            this.ModuleSeriesCaption.AutoSize = true;
            this.ModuleSeriesCaption.Location = new System.Drawing.Point(41, 170);
            this.ModuleSeriesCaption.Name = "ModuleSeriesCaption";
            this.ModuleSeriesCaption.Size = new System.Drawing.Size(77, 13);
            this.ModuleSeriesCaption.TabIndex = 8;
            this.ModuleSeriesCaption.Text = "Module Series:";
            // 
            // ModuleSeriesValue
            // 
            this.ModuleSeriesValue.AutoSize = true;
            this.ModuleSeriesValue.Location = new System.Drawing.Point(153, 170);
            this.ModuleSeriesValue.Name = "ModuleSeriesValue";
            this.ModuleSeriesValue.Size = new System.Drawing.Size(34, 13);
            this.ModuleSeriesValue.TabIndex = 9;
            this.ModuleSeriesValue.Text = "Value";
            // 
            // UnknownModuleUserControl
            // 
            this.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(329, 217);
            this.Controls.Add(this.ModuleSeriesValue);
            this.Controls.Add(this.ModuleSeriesCaption);
            this.Controls.Add(this.ModuleRevisionValue);
            this.Controls.Add(this.ModuleRevisionCaption);
            this.Controls.Add(this.ProductCodeValue);
            this.Controls.Add(this.ProductCodeCaption);
            this.Controls.Add(this.ProductTypeValue);
            this.Controls.Add(this.ProductTypeCaption);
            this.Controls.Add(this.VendorIDValue);
            this.Controls.Add(this.VendorIDCaption);
            this.Name = "UnknownModuleUserControl";
            this.Size = new System.Drawing.Size(346, 234);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion
    }
}
