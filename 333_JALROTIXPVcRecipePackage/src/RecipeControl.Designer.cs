namespace JALROTIX.PVcRecipePackage
{
    partial class RecipeControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                    components = null;
                }
                if (this.ViewModel != null)
                {
                    this.ViewModel.Dispose();
                    this.ViewModel = null;
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecipeControl));
            this._ingredientGridView = new System.Windows.Forms.DataGridView();
            this._btnDeleteRec = new System.Windows.Forms.Button();
            this._cbBoxStatusTag = new System.Windows.Forms.ComboBox();
            this._panelRecipe = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this._txtbxRecFileName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this._txtbxRecName = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this._btnCreateRec = new System.Windows.Forms.Button();
            this._panelIngre = new System.Windows.Forms.Panel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this._btnDelDS = new System.Windows.Forms.Button();
            this._btnAddIngre = new System.Windows.Forms.Button();
            this._btnAddDS = new System.Windows.Forms.Button();
            this._btnDelIngre = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._errorProviderReciName = new System.Windows.Forms.ErrorProvider(this.components);
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this._errorProviderFileName = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this._ingredientGridView)).BeginInit();
            this._panelRecipe.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this._panelIngre.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProviderReciName)).BeginInit();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProviderFileName)).BeginInit();
            this.SuspendLayout();
            // 
            // _ingredientGridView
            // 
            resources.ApplyResources(this._ingredientGridView, "_ingredientGridView");
            this._ingredientGridView.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this._ingredientGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._ingredientGridView.Name = "_ingredientGridView";
            this._ingredientGridView.RowTemplate.Height = 24;
            this._ingredientGridView.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this._ingredientGridView_CellFormatting);
            this._ingredientGridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this._ingredientGridView_CellValueChanged);
            this._ingredientGridView.CurrentCellDirtyStateChanged += new System.EventHandler(this._ingredientGridView_CurrentCellDirtyStateChanged);
            this._ingredientGridView.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this._ingredientGridView_DataError);
            this._ingredientGridView.MouseDown += new System.Windows.Forms.MouseEventHandler(this._ingredientGridView_MouseDown);
            // 
            // _btnDeleteRec
            // 
            resources.ApplyResources(this._btnDeleteRec, "_btnDeleteRec");
            this._btnDeleteRec.Name = "_btnDeleteRec";
            this._btnDeleteRec.UseVisualStyleBackColor = true;
            this._btnDeleteRec.Click += new System.EventHandler(this._btnDeleteRec_Click);
            // 
            // _cbBoxStatusTag
            // 
            resources.ApplyResources(this._cbBoxStatusTag, "_cbBoxStatusTag");
            this._cbBoxStatusTag.FormattingEnabled = true;
            this._cbBoxStatusTag.Name = "_cbBoxStatusTag";
            // 
            // _panelRecipe
            // 
            resources.ApplyResources(this._panelRecipe, "_panelRecipe");
            this._panelRecipe.Controls.Add(this.tableLayoutPanel1);
            this._panelRecipe.Name = "_panelRecipe";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this._cbBoxStatusTag, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._txtbxRecFileName, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this._txtbxRecName, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label3, 0, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _txtbxRecFileName
            // 
            resources.ApplyResources(this._txtbxRecFileName, "_txtbxRecFileName");
            this._txtbxRecFileName.Name = "_txtbxRecFileName";
            this._txtbxRecFileName.Leave += new System.EventHandler(this._txtbxRecFileName_Leave);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // _txtbxRecName
            // 
            resources.ApplyResources(this._txtbxRecName, "_txtbxRecName");
            this._txtbxRecName.Name = "_txtbxRecName";
            this._txtbxRecName.Leave += new System.EventHandler(this._txtbxRecName_Leave);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // _btnCreateRec
            // 
            resources.ApplyResources(this._btnCreateRec, "_btnCreateRec");
            this._btnCreateRec.Name = "_btnCreateRec";
            this._btnCreateRec.UseVisualStyleBackColor = true;
            this._btnCreateRec.Click += new System.EventHandler(this._btnCreateRec_Click);
            // 
            // _panelIngre
            // 
            resources.ApplyResources(this._panelIngre, "_panelIngre");
            this._panelIngre.Controls.Add(this.tableLayoutPanel3);
            this._panelIngre.Controls.Add(this._ingredientGridView);
            this._panelIngre.Name = "_panelIngre";
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this._btnDelDS, 4, 0);
            this.tableLayoutPanel3.Controls.Add(this._btnAddIngre, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this._btnAddDS, 3, 0);
            this.tableLayoutPanel3.Controls.Add(this._btnDelIngre, 1, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // _btnDelDS
            // 
            resources.ApplyResources(this._btnDelDS, "_btnDelDS");
            this._btnDelDS.Name = "_btnDelDS";
            this._btnDelDS.UseVisualStyleBackColor = true;
            this._btnDelDS.Click += new System.EventHandler(this._btnDelDS_Click);
            // 
            // _btnAddIngre
            // 
            resources.ApplyResources(this._btnAddIngre, "_btnAddIngre");
            this._btnAddIngre.Name = "_btnAddIngre";
            this._btnAddIngre.UseVisualStyleBackColor = true;
            this._btnAddIngre.Click += new System.EventHandler(this._btnAddIngre_Click);
            // 
            // _btnAddDS
            // 
            resources.ApplyResources(this._btnAddDS, "_btnAddDS");
            this._btnAddDS.Name = "_btnAddDS";
            this._btnAddDS.UseVisualStyleBackColor = true;
            this._btnAddDS.Click += new System.EventHandler(this._btnAddDS_Click);
            // 
            // _btnDelIngre
            // 
            resources.ApplyResources(this._btnDelIngre, "_btnDelIngre");
            this._btnDelIngre.Name = "_btnDelIngre";
            this._btnDelIngre.UseVisualStyleBackColor = true;
            this._btnDelIngre.Click += new System.EventHandler(this._btnDelIngre_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this._panelRecipe);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // _errorProviderReciName
            // 
            this._errorProviderReciName.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this._errorProviderReciName.ContainerControl = this;
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this._btnCreateRec, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this._btnDeleteRec, 1, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // _errorProviderFileName
            // 
            this._errorProviderFileName.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this._errorProviderFileName.ContainerControl = this;
            // 
            // RecipeControl
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.tableLayoutPanel2);
            this.Controls.Add(this._panelIngre);
            this.Controls.Add(this.groupBox1);
            resources.ApplyResources(this, "$this");
            this.Name = "RecipeControl";
            ((System.ComponentModel.ISupportInitialize)(this._ingredientGridView)).EndInit();
            this._panelRecipe.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this._panelIngre.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._errorProviderReciName)).EndInit();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._errorProviderFileName)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.DataGridView _ingredientGridView;
        private System.Windows.Forms.Button _btnDeleteRec;
        private System.Windows.Forms.ComboBox _cbBoxStatusTag;
        private System.Windows.Forms.Panel _panelRecipe;
        private System.Windows.Forms.TextBox _txtbxRecFileName;
        private System.Windows.Forms.TextBox _txtbxRecName;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button _btnCreateRec;
        private System.Windows.Forms.Panel _panelIngre;
        private System.Windows.Forms.Button _btnAddIngre;
        private System.Windows.Forms.Button _btnDelIngre;
        private System.Windows.Forms.Button _btnDelDS;
        private System.Windows.Forms.Button _btnAddDS;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ErrorProvider _errorProviderReciName;
        private System.Windows.Forms.ErrorProvider _errorProviderFileName;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
    }
}
