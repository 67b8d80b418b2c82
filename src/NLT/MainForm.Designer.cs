namespace NLT
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
        /// The initialize the main form.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel3 = new System.Windows.Forms.ToolStripStatusLabel();
            this.listBoxFeatures = new System.Windows.Forms.ListBox();
            this.labelProductName = new System.Windows.Forms.Label();
            this.cbxProducts = new System.Windows.Forms.ComboBox();
            this.labelVersion = new System.Windows.Forms.Label();
            this.cbxVersions = new System.Windows.Forms.ComboBox();
            this.listViewLicenses = new System.Windows.Forms.ListView();
            this.chSerialNum = new System.Windows.Forms.ColumnHeader();
            this.chSKU = new System.Windows.Forms.ColumnHeader();
            this.chLicType = new System.Windows.Forms.ColumnHeader();
            this.chActivationDate = new System.Windows.Forms.ColumnHeader();
            this.chExpirationDate = new System.Windows.Forms.ColumnHeader();
            this.chValidity = new System.Windows.Forms.ColumnHeader();
            this.chEncryptedKey = new System.Windows.Forms.ColumnHeader();
            this.labelLicenses = new System.Windows.Forms.Label();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.downloadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportForManualActivationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportOEMLicensesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.prepareLicensesForMovingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.functionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.activateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.synchronizeWithServerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.configurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.labelHWFP = new System.Windows.Forms.Label();
            this.txtBoxHWFP = new System.Windows.Forms.TextBox();
            this.labelErrorLogStatic = new System.Windows.Forms.Label();
            this.labelErrorLog = new System.Windows.Forms.Label();
            this.labelConnectedClients = new System.Windows.Forms.Label();
            this.txtBoxClientCount = new System.Windows.Forms.TextBox();
            this.topPanel = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.cbxLicenseType = new System.Windows.Forms.ComboBox();
            this.bottomPanel = new System.Windows.Forms.Panel();
            this.middlePanel = new System.Windows.Forms.Panel();
            this.splitContainerLicenseFeature = new System.Windows.Forms.SplitContainer();
            this.splitContainerLicensesUsage = new System.Windows.Forms.SplitContainer();
            this.licensePanel = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.usagePanel = new System.Windows.Forms.Panel();
            this.listViewUsage = new System.Windows.Forms.ListView();
            this.chPeriod = new System.Windows.Forms.ColumnHeader();
            this.chPeriodStart = new System.Windows.Forms.ColumnHeader();
            this.chPeriodEnd = new System.Windows.Forms.ColumnHeader();
            this.chConvertedPages = new System.Windows.Forms.ColumnHeader();
            this.chPageLeft = new System.Windows.Forms.ColumnHeader();
            this.chStatus = new System.Windows.Forms.ColumnHeader();
            this.featurePanel = new System.Windows.Forms.Panel();
            this.tableLayoutPanelFeatures = new System.Windows.Forms.TableLayoutPanel();
            this.labelFeatures = new System.Windows.Forms.Label();
            this.createNLCLcfgToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.topPanel.SuspendLayout();
            this.bottomPanel.SuspendLayout();
            this.middlePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerLicenseFeature)).BeginInit();
            this.splitContainerLicenseFeature.Panel1.SuspendLayout();
            this.splitContainerLicenseFeature.Panel2.SuspendLayout();
            this.splitContainerLicenseFeature.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerLicensesUsage)).BeginInit();
            this.splitContainerLicensesUsage.Panel1.SuspendLayout();
            this.splitContainerLicensesUsage.Panel2.SuspendLayout();
            this.splitContainerLicensesUsage.SuspendLayout();
            this.licensePanel.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.usagePanel.SuspendLayout();
            this.featurePanel.SuspendLayout();
            this.tableLayoutPanelFeatures.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.toolStripStatusLabel2,
            this.toolStripStatusLabel3});
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Name = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            resources.ApplyResources(this.toolStripStatusLabel1, "toolStripStatusLabel1");
            this.toolStripStatusLabel1.Spring = true;
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.ForeColor = System.Drawing.Color.Red;
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            resources.ApplyResources(this.toolStripStatusLabel2, "toolStripStatusLabel2");
            // 
            // toolStripStatusLabel3
            // 
            this.toolStripStatusLabel3.ForeColor = System.Drawing.Color.Red;
            this.toolStripStatusLabel3.Name = "toolStripStatusLabel3";
            resources.ApplyResources(this.toolStripStatusLabel3, "toolStripStatusLabel3");
            // 
            // listBoxFeatures
            // 
            resources.ApplyResources(this.listBoxFeatures, "listBoxFeatures");
            this.listBoxFeatures.FormattingEnabled = true;
            this.listBoxFeatures.Name = "listBoxFeatures";
            // 
            // labelProductName
            // 
            resources.ApplyResources(this.labelProductName, "labelProductName");
            this.labelProductName.Name = "labelProductName";
            // 
            // cbxProducts
            // 
            this.cbxProducts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxProducts.FormattingEnabled = true;
            resources.ApplyResources(this.cbxProducts, "cbxProducts");
            this.cbxProducts.Name = "cbxProducts";
            this.cbxProducts.SelectedIndexChanged += new System.EventHandler(this.cbxProducts_SelectedIndexChanged);
            // 
            // labelVersion
            // 
            resources.ApplyResources(this.labelVersion, "labelVersion");
            this.labelVersion.Name = "labelVersion";
            // 
            // cbxVersions
            // 
            this.cbxVersions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxVersions.FormattingEnabled = true;
            resources.ApplyResources(this.cbxVersions, "cbxVersions");
            this.cbxVersions.Name = "cbxVersions";
            this.cbxVersions.SelectedIndexChanged += new System.EventHandler(this.cbxVersions_SelectedIndexChanged);
            // 
            // listViewLicenses
            // 
            this.listViewLicenses.AllowColumnReorder = true;
            this.listViewLicenses.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chSerialNum,
            this.chSKU,
            this.chLicType,
            this.chActivationDate,
            this.chExpirationDate,
            this.chValidity,
            this.chEncryptedKey});
            resources.ApplyResources(this.listViewLicenses, "listViewLicenses");
            this.listViewLicenses.FullRowSelect = true;
            this.listViewLicenses.Name = "listViewLicenses";
            this.listViewLicenses.UseCompatibleStateImageBehavior = false;
            this.listViewLicenses.View = System.Windows.Forms.View.Details;
            this.listViewLicenses.SelectedIndexChanged += new System.EventHandler(this.listViewLicenses_SelectedIndexChanged);
            // 
            // chSerialNum
            // 
            resources.ApplyResources(this.chSerialNum, "chSerialNum");
            // 
            // chSKU
            // 
            resources.ApplyResources(this.chSKU, "chSKU");
            // 
            // chLicType
            // 
            resources.ApplyResources(this.chLicType, "chLicType");
            // 
            // chActivationDate
            // 
            resources.ApplyResources(this.chActivationDate, "chActivationDate");
            // 
            // chExpirationDate
            // 
            resources.ApplyResources(this.chExpirationDate, "chExpirationDate");
            // 
            // chValidity
            // 
            resources.ApplyResources(this.chValidity, "chValidity");
            // 
            // chEncryptedKey
            // 
            resources.ApplyResources(this.chEncryptedKey, "chEncryptedKey");
            // 
            // labelLicenses
            // 
            resources.ApplyResources(this.labelLicenses, "labelLicenses");
            this.labelLicenses.Name = "labelLicenses";
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.functionsToolStripMenuItem,
            this.toolsToolStripMenuItem,
            this.helpToolStripMenuItem});
            resources.ApplyResources(this.menuStrip1, "menuStrip1");
            this.menuStrip1.Name = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.loadToolStripMenuItem,
            this.downloadToolStripMenuItem,
            this.exportForManualActivationToolStripMenuItem,
            this.exportOEMLicensesToolStripMenuItem,
            this.prepareLicensesForMovingToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            resources.ApplyResources(this.fileToolStripMenuItem, "fileToolStripMenuItem");
            // 
            // loadToolStripMenuItem
            // 
            this.loadToolStripMenuItem.Name = "loadToolStripMenuItem";
            resources.ApplyResources(this.loadToolStripMenuItem, "loadToolStripMenuItem");
            this.loadToolStripMenuItem.Click += new System.EventHandler(this.loadToolStripMenuItem_Click);
            // 
            // downloadToolStripMenuItem
            // 
            this.downloadToolStripMenuItem.Name = "downloadToolStripMenuItem";
            resources.ApplyResources(this.downloadToolStripMenuItem, "downloadToolStripMenuItem");
            this.downloadToolStripMenuItem.Click += new System.EventHandler(this.downloadToolStripMenuItem_Click);
            // 
            // exportForManualActivationToolStripMenuItem
            // 
            this.exportForManualActivationToolStripMenuItem.Name = "exportForManualActivationToolStripMenuItem";
            resources.ApplyResources(this.exportForManualActivationToolStripMenuItem, "exportForManualActivationToolStripMenuItem");
            this.exportForManualActivationToolStripMenuItem.Click += new System.EventHandler(this.exportForManualActivationToolStripMenuItem_Click);
            // 
            // exportOEMLicensesToolStripMenuItem
            // 
            this.exportOEMLicensesToolStripMenuItem.Name = "exportOEMLicensesToolStripMenuItem";
            resources.ApplyResources(this.exportOEMLicensesToolStripMenuItem, "exportOEMLicensesToolStripMenuItem");
            this.exportOEMLicensesToolStripMenuItem.Click += new System.EventHandler(this.exportOEMLicensesToolStripMenuItem_Click);
            // 
            // prepareLicensesForMovingToolStripMenuItem
            // 
            this.prepareLicensesForMovingToolStripMenuItem.Name = "prepareLicensesForMovingToolStripMenuItem";
            resources.ApplyResources(this.prepareLicensesForMovingToolStripMenuItem, "prepareLicensesForMovingToolStripMenuItem");
            this.prepareLicensesForMovingToolStripMenuItem.Click += new System.EventHandler(this.prepareLicensesForMovingToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            resources.ApplyResources(this.exitToolStripMenuItem, "exitToolStripMenuItem");
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // functionsToolStripMenuItem
            // 
            this.functionsToolStripMenuItem.Checked = true;
            this.functionsToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.functionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.activateToolStripMenuItem,
            this.viewReportToolStripMenuItem,
            this.viewLogToolStripMenuItem,
            this.clearLogToolStripMenuItem,
            this.removeToolStripMenuItem,
            this.synchronizeWithServerToolStripMenuItem});
            this.functionsToolStripMenuItem.Name = "functionsToolStripMenuItem";
            resources.ApplyResources(this.functionsToolStripMenuItem, "functionsToolStripMenuItem");
            // 
            // activateToolStripMenuItem
            // 
            this.activateToolStripMenuItem.Name = "activateToolStripMenuItem";
            resources.ApplyResources(this.activateToolStripMenuItem, "activateToolStripMenuItem");
            this.activateToolStripMenuItem.Click += new System.EventHandler(this.activateToolStripMenuItem_Click);
            // 
            // viewReportToolStripMenuItem
            // 
            this.viewReportToolStripMenuItem.Name = "viewReportToolStripMenuItem";
            resources.ApplyResources(this.viewReportToolStripMenuItem, "viewReportToolStripMenuItem");
            this.viewReportToolStripMenuItem.Click += new System.EventHandler(this.viewReportToolStripMenuItem_Click);
            // 
            // viewLogToolStripMenuItem
            // 
            this.viewLogToolStripMenuItem.Name = "viewLogToolStripMenuItem";
            resources.ApplyResources(this.viewLogToolStripMenuItem, "viewLogToolStripMenuItem");
            this.viewLogToolStripMenuItem.Click += new System.EventHandler(this.viewLogToolStripMenuItem_Click);
            // 
            // clearLogToolStripMenuItem
            // 
            this.clearLogToolStripMenuItem.Name = "clearLogToolStripMenuItem";
            resources.ApplyResources(this.clearLogToolStripMenuItem, "clearLogToolStripMenuItem");
            this.clearLogToolStripMenuItem.Click += new System.EventHandler(this.clearLogToolStripMenuItem_Click);
            // 
            // removeToolStripMenuItem
            // 
            this.removeToolStripMenuItem.Name = "removeToolStripMenuItem";
            resources.ApplyResources(this.removeToolStripMenuItem, "removeToolStripMenuItem");
            this.removeToolStripMenuItem.Click += new System.EventHandler(this.removeToolStripMenuItem_Click);
            // 
            // synchronizeWithServerToolStripMenuItem
            // 
            this.synchronizeWithServerToolStripMenuItem.Name = "synchronizeWithServerToolStripMenuItem";
            resources.ApplyResources(this.synchronizeWithServerToolStripMenuItem, "synchronizeWithServerToolStripMenuItem");
            this.synchronizeWithServerToolStripMenuItem.Click += new System.EventHandler(this.synchronizeWithServerToolStripMenuItem_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.configurationToolStripMenuItem,
            this.createNLCLcfgToolStripMenuItem});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            resources.ApplyResources(this.toolsToolStripMenuItem, "toolsToolStripMenuItem");
            // 
            // configurationToolStripMenuItem
            // 
            this.configurationToolStripMenuItem.Name = "configurationToolStripMenuItem";
            resources.ApplyResources(this.configurationToolStripMenuItem, "configurationToolStripMenuItem");
            this.configurationToolStripMenuItem.Click += new System.EventHandler(this.configurationToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            resources.ApplyResources(this.aboutToolStripMenuItem, "aboutToolStripMenuItem");
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // labelHWFP
            // 
            resources.ApplyResources(this.labelHWFP, "labelHWFP");
            this.labelHWFP.Name = "labelHWFP";
            // 
            // txtBoxHWFP
            // 
            resources.ApplyResources(this.txtBoxHWFP, "txtBoxHWFP");
            this.txtBoxHWFP.Name = "txtBoxHWFP";
            this.txtBoxHWFP.ReadOnly = true;
            // 
            // labelErrorLogStatic
            // 
            resources.ApplyResources(this.labelErrorLogStatic, "labelErrorLogStatic");
            this.labelErrorLogStatic.Name = "labelErrorLogStatic";
            // 
            // labelErrorLog
            // 
            this.labelErrorLog.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelErrorLog.ForeColor = System.Drawing.Color.ForestGreen;
            resources.ApplyResources(this.labelErrorLog, "labelErrorLog");
            this.labelErrorLog.Name = "labelErrorLog";
            this.labelErrorLog.Click += new System.EventHandler(this.viewLogToolStripMenuItem_Click);
            // 
            // labelConnectedClients
            // 
            resources.ApplyResources(this.labelConnectedClients, "labelConnectedClients");
            this.labelConnectedClients.Name = "labelConnectedClients";
            // 
            // txtBoxClientCount
            // 
            resources.ApplyResources(this.txtBoxClientCount, "txtBoxClientCount");
            this.txtBoxClientCount.Name = "txtBoxClientCount";
            this.txtBoxClientCount.ReadOnly = true;
            this.txtBoxClientCount.Click += new System.EventHandler(this.txtBoxClientCount_Click);
            // 
            // topPanel
            // 
            this.topPanel.Controls.Add(this.label1);
            this.topPanel.Controls.Add(this.cbxLicenseType);
            this.topPanel.Controls.Add(this.menuStrip1);
            this.topPanel.Controls.Add(this.labelProductName);
            this.topPanel.Controls.Add(this.cbxProducts);
            this.topPanel.Controls.Add(this.labelVersion);
            this.topPanel.Controls.Add(this.cbxVersions);
            this.topPanel.Controls.Add(this.labelHWFP);
            this.topPanel.Controls.Add(this.txtBoxHWFP);
            this.topPanel.Controls.Add(this.labelErrorLogStatic);
            this.topPanel.Controls.Add(this.labelErrorLog);
            this.topPanel.Controls.Add(this.labelConnectedClients);
            this.topPanel.Controls.Add(this.txtBoxClientCount);
            resources.ApplyResources(this.topPanel, "topPanel");
            this.topPanel.Name = "topPanel";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // cbxLicenseType
            // 
            this.cbxLicenseType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxLicenseType.FormattingEnabled = true;
            resources.ApplyResources(this.cbxLicenseType, "cbxLicenseType");
            this.cbxLicenseType.Name = "cbxLicenseType";
            this.cbxLicenseType.SelectedIndexChanged += new System.EventHandler(this.cbxLicenseType_SelectedIndexChanged);
            // 
            // bottomPanel
            // 
            this.bottomPanel.Controls.Add(this.statusStrip1);
            resources.ApplyResources(this.bottomPanel, "bottomPanel");
            this.bottomPanel.Name = "bottomPanel";
            // 
            // middlePanel
            // 
            this.middlePanel.Controls.Add(this.splitContainerLicenseFeature);
            resources.ApplyResources(this.middlePanel, "middlePanel");
            this.middlePanel.Name = "middlePanel";
            // 
            // splitContainerLicenseFeature
            // 
            resources.ApplyResources(this.splitContainerLicenseFeature, "splitContainerLicenseFeature");
            this.splitContainerLicenseFeature.Name = "splitContainerLicenseFeature";
            // 
            // splitContainerLicenseFeature.Panel1
            // 
            this.splitContainerLicenseFeature.Panel1.Controls.Add(this.splitContainerLicensesUsage);
            // 
            // splitContainerLicenseFeature.Panel2
            // 
            this.splitContainerLicenseFeature.Panel2.Controls.Add(this.featurePanel);
            // 
            // splitContainerLicensesUsage
            // 
            resources.ApplyResources(this.splitContainerLicensesUsage, "splitContainerLicensesUsage");
            this.splitContainerLicensesUsage.Name = "splitContainerLicensesUsage";
            // 
            // splitContainerLicensesUsage.Panel1
            // 
            this.splitContainerLicensesUsage.Panel1.Controls.Add(this.licensePanel);
            // 
            // splitContainerLicensesUsage.Panel2
            // 
            this.splitContainerLicensesUsage.Panel2.Controls.Add(this.usagePanel);
            // 
            // licensePanel
            // 
            this.licensePanel.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this.licensePanel, "licensePanel");
            this.licensePanel.Name = "licensePanel";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.listViewLicenses, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.labelLicenses, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // usagePanel
            // 
            this.usagePanel.Controls.Add(this.listViewUsage);
            resources.ApplyResources(this.usagePanel, "usagePanel");
            this.usagePanel.Name = "usagePanel";
            // 
            // listViewUsage
            // 
            this.listViewUsage.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chPeriod,
            this.chPeriodStart,
            this.chPeriodEnd,
            this.chConvertedPages,
            this.chPageLeft,
            this.chStatus});
            resources.ApplyResources(this.listViewUsage, "listViewUsage");
            this.listViewUsage.FullRowSelect = true;
            this.listViewUsage.Name = "listViewUsage";
            this.listViewUsage.UseCompatibleStateImageBehavior = false;
            this.listViewUsage.View = System.Windows.Forms.View.Details;
            this.listViewUsage.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewUsage_KeyDown);
            this.listViewUsage.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listViewUsage_MouseClick);
            // 
            // chPeriod
            // 
            resources.ApplyResources(this.chPeriod, "chPeriod");
            // 
            // chPeriodStart
            // 
            resources.ApplyResources(this.chPeriodStart, "chPeriodStart");
            // 
            // chPeriodEnd
            // 
            resources.ApplyResources(this.chPeriodEnd, "chPeriodEnd");
            // 
            // chConvertedPages
            // 
            resources.ApplyResources(this.chConvertedPages, "chConvertedPages");
            // 
            // chPageLeft
            // 
            resources.ApplyResources(this.chPageLeft, "chPageLeft");
            // 
            // chStatus
            // 
            resources.ApplyResources(this.chStatus, "chStatus");
            // 
            // featurePanel
            // 
            this.featurePanel.Controls.Add(this.tableLayoutPanelFeatures);
            resources.ApplyResources(this.featurePanel, "featurePanel");
            this.featurePanel.Name = "featurePanel";
            // 
            // tableLayoutPanelFeatures
            // 
            resources.ApplyResources(this.tableLayoutPanelFeatures, "tableLayoutPanelFeatures");
            this.tableLayoutPanelFeatures.Controls.Add(this.labelFeatures, 0, 0);
            this.tableLayoutPanelFeatures.Controls.Add(this.listBoxFeatures, 0, 1);
            this.tableLayoutPanelFeatures.Name = "tableLayoutPanelFeatures";
            // 
            // labelFeatures
            // 
            this.labelFeatures.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.labelFeatures, "labelFeatures");
            this.labelFeatures.Name = "labelFeatures";
            // 
            // createNLCLcfgToolStripMenuItem
            // 
            this.createNLCLcfgToolStripMenuItem.Name = "createNLCLcfgToolStripMenuItem";
            resources.ApplyResources(this.createNLCLcfgToolStripMenuItem, "createNLCLcfgToolStripMenuItem");
            this.createNLCLcfgToolStripMenuItem.Click += new System.EventHandler(this.createNLCLcfgToolStripMenuItem_Click);
            // 
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.middlePanel);
            this.Controls.Add(this.bottomPanel);
            this.Controls.Add(this.topPanel);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MainForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.SizeChanged += new System.EventHandler(this.MainForm_SizeChanged);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.topPanel.ResumeLayout(false);
            this.topPanel.PerformLayout();
            this.bottomPanel.ResumeLayout(false);
            this.bottomPanel.PerformLayout();
            this.middlePanel.ResumeLayout(false);
            this.splitContainerLicenseFeature.Panel1.ResumeLayout(false);
            this.splitContainerLicenseFeature.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerLicenseFeature)).EndInit();
            this.splitContainerLicenseFeature.ResumeLayout(false);
            this.splitContainerLicensesUsage.Panel1.ResumeLayout(false);
            this.splitContainerLicensesUsage.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerLicensesUsage)).EndInit();
            this.splitContainerLicensesUsage.ResumeLayout(false);
            this.licensePanel.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.usagePanel.ResumeLayout(false);
            this.featurePanel.ResumeLayout(false);
            this.tableLayoutPanelFeatures.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ListBox listBoxFeatures;
        private System.Windows.Forms.Label labelProductName;
        private System.Windows.Forms.ComboBox cbxProducts;
        private System.Windows.Forms.Label labelVersion;
        private System.Windows.Forms.ComboBox cbxVersions;
        private System.Windows.Forms.ListView listViewLicenses;
        private System.Windows.Forms.ColumnHeader chSKU;
        private System.Windows.Forms.ColumnHeader chSerialNum;
        private System.Windows.Forms.ColumnHeader chLicType;
        private System.Windows.Forms.ColumnHeader chActivationDate;
        private System.Windows.Forms.ColumnHeader chExpirationDate;
        private System.Windows.Forms.Label labelLicenses;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem loadToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem downloadToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportForManualActivationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportOEMLicensesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem functionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem activateToolStripMenuItem;
        private System.Windows.Forms.Label labelHWFP;
        private System.Windows.Forms.TextBox txtBoxHWFP;
        private System.Windows.Forms.ColumnHeader chValidity;
        private System.Windows.Forms.Label labelErrorLogStatic;
        private System.Windows.Forms.Label labelErrorLog;
        private System.Windows.Forms.ToolStripMenuItem viewLogToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearLogToolStripMenuItem;
        private System.Windows.Forms.ColumnHeader chEncryptedKey;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.Label labelConnectedClients;
        private System.Windows.Forms.TextBox txtBoxClientCount;
        private System.Windows.Forms.Panel topPanel;
        private System.Windows.Forms.Panel bottomPanel;
        private System.Windows.Forms.Panel middlePanel;
        private System.Windows.Forms.Panel usagePanel;
        private System.Windows.Forms.Panel licensePanel;
        private System.Windows.Forms.Panel featurePanel;
        private System.Windows.Forms.Label labelFeatures;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelFeatures;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.ListView listViewUsage;
        private System.Windows.Forms.ColumnHeader chPeriod;
        private System.Windows.Forms.ColumnHeader chPeriodStart;
        private System.Windows.Forms.ColumnHeader chPeriodEnd;
        private System.Windows.Forms.ColumnHeader chConvertedPages;
        private System.Windows.Forms.ColumnHeader chStatus;
        private System.Windows.Forms.ToolStripMenuItem prepareLicensesForMovingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem configurationToolStripMenuItem;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbxLicenseType;
        private System.Windows.Forms.ToolStripMenuItem removeToolStripMenuItem;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel3;
        private System.Windows.Forms.SplitContainer splitContainerLicenseFeature;
        private System.Windows.Forms.SplitContainer splitContainerLicensesUsage;
        private System.Windows.Forms.ColumnHeader chPageLeft;
        private System.Windows.Forms.ToolStripMenuItem viewReportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem synchronizeWithServerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem createNLCLcfgToolStripMenuItem;
    }
}
