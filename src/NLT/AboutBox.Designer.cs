namespace NLT
{
    partial class AboutBox
    {
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutBox));
            this.labelProgram = new System.Windows.Forms.Label();
            this.labelService = new System.Windows.Forms.Label();
            this.labelNotConnected = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            resources.ApplyResources(this.labelProgram, "labelProgram");
            this.labelProgram.Name = "labelProgram";
            resources.ApplyResources(this.labelService, "labelService");
            this.labelService.Name = "labelService";
            resources.ApplyResources(this.labelNotConnected, "labelNotConnected");
            this.labelNotConnected.Name = "labelNotConnected";
            this.labelNotConnected.Visible = false;
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Name = "buttonOK";
            resources.ApplyResources(this, "$this");
            this.AcceptButton = this.buttonOK;
            this.Controls.Add(this.labelProgram);
            this.Controls.Add(this.labelService);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "AboutBox";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label labelProgram;
        private System.Windows.Forms.Label labelService;
        private System.Windows.Forms.Label labelNotConnected;
        private System.Windows.Forms.Button buttonOK;
    }
}
