// Startup_Wizard_Code/Kinetix3StartupWizard20110321/Operating_Param_Page/OperatingParamPage.Designer.cs
#pragma warning disable 1591

namespace Kinetix3_Setup_Wizard.Operating_Param_Page
{
    partial class OperatingParamPage
    {
        /// <summary>
        ///顯示必要的 Designer 變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置 Managed 資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器
        /// 修改這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OperatingParamPage));
            this.label = new System.Windows.Forms.Label();
            this.Unitlabel = new System.Windows.Forms.Label();
            this.ParamTextBox = new System.Windows.Forms.TextBox();
            this.PreVelLabel1 = new System.Windows.Forms.Label();
            this.PresetValue1 = new System.Windows.Forms.TextBox();
            this.PresetUnit1 = new System.Windows.Forms.Label();
            this.PresetUnit2 = new System.Windows.Forms.Label();
            this.PresetValue2 = new System.Windows.Forms.TextBox();
            this.PreVelLabel2 = new System.Windows.Forms.Label();
            this.PresetUnit3 = new System.Windows.Forms.Label();
            this.PresetValue3 = new System.Windows.Forms.TextBox();
            this.PreVelLabel3 = new System.Windows.Forms.Label();
            this.PresetUnit6 = new System.Windows.Forms.Label();
            this.PresetValue6 = new System.Windows.Forms.TextBox();
            this.PreVelLabel6 = new System.Windows.Forms.Label();
            this.PresetUnit5 = new System.Windows.Forms.Label();
            this.PresetValue5 = new System.Windows.Forms.TextBox();
            this.PreVelLabel5 = new System.Windows.Forms.Label();
            this.PresetUnit4 = new System.Windows.Forms.Label();
            this.PresetValue4 = new System.Windows.Forms.TextBox();
            this.PreVelLabel4 = new System.Windows.Forms.Label();
            this.PresetUnit7 = new System.Windows.Forms.Label();
            this.PresetValue7 = new System.Windows.Forms.TextBox();
            this.PreVelLabel7 = new System.Windows.Forms.Label();
            this.Title = new System.Windows.Forms.Label();
            this.MasterTb = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.FollowerTb = new System.Windows.Forms.TextBox();
            this.RatioLabel = new System.Windows.Forms.Label();
            this.Followerlabel = new System.Windows.Forms.Label();
            this.Masterlabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label
            // 
            resources.ApplyResources(this.label, "label");
            this.label.Name = "label";
            // 
            // Unitlabel
            // 
            resources.ApplyResources(this.Unitlabel, "Unitlabel");
            this.Unitlabel.Name = "Unitlabel";
            // 
            // ParamTextBox
            // 
            resources.ApplyResources(this.ParamTextBox, "ParamTextBox");
            this.ParamTextBox.Name = "ParamTextBox";
            this.ParamTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ParamTextBox_KeyDown);
            this.ParamTextBox.Leave += new System.EventHandler(this.ParamTextBox_Leave);
            // 
            // PreVelLabel1
            // 
            resources.ApplyResources(this.PreVelLabel1, "PreVelLabel1");
            this.PreVelLabel1.Name = "PreVelLabel1";
            // 
            // PresetValue1
            // 
            resources.ApplyResources(this.PresetValue1, "PresetValue1");
            this.PresetValue1.Name = "PresetValue1";
            this.PresetValue1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PresetValue1_KeyDown);
            this.PresetValue1.Leave += new System.EventHandler(this.PresetValue1_Leave);
            // 
            // PresetUnit1
            // 
            resources.ApplyResources(this.PresetUnit1, "PresetUnit1");
            this.PresetUnit1.Name = "PresetUnit1";
            // 
            // PresetUnit2
            // 
            resources.ApplyResources(this.PresetUnit2, "PresetUnit2");
            this.PresetUnit2.Name = "PresetUnit2";
            // 
            // PresetValue2
            // 
            resources.ApplyResources(this.PresetValue2, "PresetValue2");
            this.PresetValue2.Name = "PresetValue2";
            this.PresetValue2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PresetValue2_KeyDown);
            this.PresetValue2.Leave += new System.EventHandler(this.PresetValue2_Leave);
            // 
            // PreVelLabel2
            // 
            resources.ApplyResources(this.PreVelLabel2, "PreVelLabel2");
            this.PreVelLabel2.Name = "PreVelLabel2";
            // 
            // PresetUnit3
            // 
            resources.ApplyResources(this.PresetUnit3, "PresetUnit3");
            this.PresetUnit3.Name = "PresetUnit3";
            // 
            // PresetValue3
            // 
            resources.ApplyResources(this.PresetValue3, "PresetValue3");
            this.PresetValue3.Name = "PresetValue3";
            this.PresetValue3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PresetValue3_KeyDown);
            this.PresetValue3.Leave += new System.EventHandler(this.PresetValue3_Leave);
            // 
            // PreVelLabel3
            // 
            resources.ApplyResources(this.PreVelLabel3, "PreVelLabel3");
            this.PreVelLabel3.Name = "PreVelLabel3";
            // 
            // PresetUnit6
            // 
            resources.ApplyResources(this.PresetUnit6, "PresetUnit6");
            this.PresetUnit6.Name = "PresetUnit6";
            // 
            // PresetValue6
            // 
            resources.ApplyResources(this.PresetValue6, "PresetValue6");
            this.PresetValue6.Name = "PresetValue6";
            this.PresetValue6.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PresetValue6_KeyDown);
            this.PresetValue6.Leave += new System.EventHandler(this.PresetValue6_Leave);
            // 
            // PreVelLabel6
            // 
            resources.ApplyResources(this.PreVelLabel6, "PreVelLabel6");
            this.PreVelLabel6.Name = "PreVelLabel6";
            // 
            // PresetUnit5
            // 
            resources.ApplyResources(this.PresetUnit5, "PresetUnit5");
            this.PresetUnit5.Name = "PresetUnit5";
            // 
            // PresetValue5
            // 
            resources.ApplyResources(this.PresetValue5, "PresetValue5");
            this.PresetValue5.Name = "PresetValue5";
            this.PresetValue5.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PresetValue5_KeyDown);
            this.PresetValue5.Leave += new System.EventHandler(this.PresetValue5_Leave);
            // 
            // PreVelLabel5
            // 
            resources.ApplyResources(this.PreVelLabel5, "PreVelLabel5");
            this.PreVelLabel5.Name = "PreVelLabel5";
            // 
            // PresetUnit4
            // 
            resources.ApplyResources(this.PresetUnit4, "PresetUnit4");
            this.PresetUnit4.Name = "PresetUnit4";
            // 
            // PresetValue4
            // 
            resources.ApplyResources(this.PresetValue4, "PresetValue4");
            this.PresetValue4.Name = "PresetValue4";
            this.PresetValue4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PresetValue4_KeyDown);
            this.PresetValue4.Leave += new System.EventHandler(this.PresetValue4_Leave);
            // 
            // PreVelLabel4
            // 
            resources.ApplyResources(this.PreVelLabel4, "PreVelLabel4");
            this.PreVelLabel4.Name = "PreVelLabel4";
            // 
            // PresetUnit7
            // 
            resources.ApplyResources(this.PresetUnit7, "PresetUnit7");
            this.PresetUnit7.Name = "PresetUnit7";
            // 
            // PresetValue7
            // 
            resources.ApplyResources(this.PresetValue7, "PresetValue7");
            this.PresetValue7.Name = "PresetValue7";
            this.PresetValue7.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PresetValue7_KeyDown);
            this.PresetValue7.Leave += new System.EventHandler(this.PresetValue7_Leave);
            // 
            // PreVelLabel7
            // 
            resources.ApplyResources(this.PreVelLabel7, "PreVelLabel7");
            this.PreVelLabel7.Name = "PreVelLabel7";
            // 
            // Title
            // 
            resources.ApplyResources(this.Title, "Title");
            this.Title.Name = "Title";
            // 
            // MasterTb
            // 
            resources.ApplyResources(this.MasterTb, "MasterTb");
            this.MasterTb.Name = "MasterTb";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // FollowerTb
            // 
            resources.ApplyResources(this.FollowerTb, "FollowerTb");
            this.FollowerTb.Name = "FollowerTb";
            // 
            // RatioLabel
            // 
            resources.ApplyResources(this.RatioLabel, "RatioLabel");
            this.RatioLabel.Name = "RatioLabel";
            // 
            // Followerlabel
            // 
            resources.ApplyResources(this.Followerlabel, "Followerlabel");
            this.Followerlabel.Name = "Followerlabel";
            // 
            // Masterlabel
            // 
            resources.ApplyResources(this.Masterlabel, "Masterlabel");
            this.Masterlabel.Name = "Masterlabel";
            // 
            // OperatingParamPage
            // 
            this.Controls.Add(this.Masterlabel);
            this.Controls.Add(this.Followerlabel);
            this.Controls.Add(this.RatioLabel);
            this.Controls.Add(this.FollowerTb);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.MasterTb);
            this.Controls.Add(this.Title);
            this.Controls.Add(this.PresetUnit7);
            this.Controls.Add(this.PresetValue7);
            this.Controls.Add(this.PreVelLabel7);
            this.Controls.Add(this.PresetUnit6);
            this.Controls.Add(this.PresetValue6);
            this.Controls.Add(this.PreVelLabel6);
            this.Controls.Add(this.PresetUnit5);
            this.Controls.Add(this.PresetValue5);
            this.Controls.Add(this.PreVelLabel5);
            this.Controls.Add(this.PresetUnit4);
            this.Controls.Add(this.PresetValue4);
            this.Controls.Add(this.PreVelLabel4);
            this.Controls.Add(this.PresetUnit3);
            this.Controls.Add(this.PresetValue3);
            this.Controls.Add(this.PreVelLabel3);
            this.Controls.Add(this.PresetUnit2);
            this.Controls.Add(this.PresetValue2);
            this.Controls.Add(this.PreVelLabel2);
            this.Controls.Add(this.PresetUnit1);
            this.Controls.Add(this.PresetValue1);
            this.Controls.Add(this.PreVelLabel1);
            this.Controls.Add(this.ParamTextBox);
            this.Controls.Add(this.Unitlabel);
            this.Controls.Add(this.label);
            this.DoubleBuffered = true;
            this.Name = "OperatingParamPage";
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.OperatingParamPage_Load);
            this.Enter += new System.EventHandler(this.OperatingParamPage_Enter);
            this.Leave += new System.EventHandler(this.OperatingParamPage_Leave);
            this.ResumeLayout(false);
            this.PerformLayout();

            }

        #endregion

        private System.Windows.Forms.Label label;
        private System.Windows.Forms.Label Unitlabel;
        private System.Windows.Forms.TextBox ParamTextBox;
        private System.Windows.Forms.Label PreVelLabel1;
        private System.Windows.Forms.TextBox PresetValue1;
        private System.Windows.Forms.Label PresetUnit1;
        private System.Windows.Forms.Label PresetUnit2;
        private System.Windows.Forms.TextBox PresetValue2;
        private System.Windows.Forms.Label PreVelLabel2;
        private System.Windows.Forms.Label PresetUnit3;
        private System.Windows.Forms.TextBox PresetValue3;
        private System.Windows.Forms.Label PreVelLabel3;
        private System.Windows.Forms.Label PresetUnit6;
        private System.Windows.Forms.TextBox PresetValue6;
        private System.Windows.Forms.Label PreVelLabel6;
        private System.Windows.Forms.Label PresetUnit5;
        private System.Windows.Forms.TextBox PresetValue5;
        private System.Windows.Forms.Label PreVelLabel5;
        private System.Windows.Forms.Label PresetUnit4;
        private System.Windows.Forms.TextBox PresetValue4;
        private System.Windows.Forms.Label PreVelLabel4;
        private System.Windows.Forms.Label PresetUnit7;
        private System.Windows.Forms.TextBox PresetValue7;
        private System.Windows.Forms.Label PreVelLabel7;
        private System.Windows.Forms.Label Title;
        private System.Windows.Forms.TextBox MasterTb;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox FollowerTb;
        private System.Windows.Forms.Label RatioLabel;
        private System.Windows.Forms.Label Followerlabel;
        private System.Windows.Forms.Label Masterlabel;
    }
}
#pragma warning restore 1591
