namespace Chanalyzer.Lite
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.dockManager = new TD.SandDock.SandDockManager();
            this.mainMenu = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.XAxisLabelTypeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.frequencyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.wiFiChannelsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zigbeeChannelsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.disable3DToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutChanalyzerLiteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.userGuideToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.communityForumToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.checkForUpdatesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sendFeedbackToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusBar = new System.Windows.Forms.StatusStrip();
            this.helpProvider = new System.Windows.Forms.HelpProvider();
            this.toolbar = new Cohiba.Menus.Toolbar();
            this.networkInterfaceSelectorToolbar = new Cohiba.Menus.NetworkInterfaceSelectorToolbar(this.components);
            this.mainMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // dockManager
            // 
            this.dockManager.AutoSaveLayout = true;
            this.dockManager.DockSystemContainer = this;
            this.dockManager.OwnerForm = this;
            // 
            // mainMenu
            // 
            this.mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.mainMenu.Location = new System.Drawing.Point(0, 0);
            this.mainMenu.Name = "mainMenu";
            this.mainMenu.Size = new System.Drawing.Size(879, 24);
            this.mainMenu.TabIndex = 1;
            this.mainMenu.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.closeToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // closeToolStripMenuItem
            // 
            this.closeToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            this.closeToolStripMenuItem.Size = new System.Drawing.Size(92, 22);
            this.closeToolStripMenuItem.Text = "&Exit";
            this.closeToolStripMenuItem.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.XAxisLabelTypeMenuItem,
            this.disable3DToolStripMenuItem});
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(41, 20);
            this.editToolStripMenuItem.Text = "&View";
            // 
            // XAxisLabelTypeMenuItem
            // 
            this.XAxisLabelTypeMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.XAxisLabelTypeMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.frequencyToolStripMenuItem,
            this.wiFiChannelsToolStripMenuItem,
            this.zigbeeChannelsToolStripMenuItem});
            this.XAxisLabelTypeMenuItem.Name = "XAxisLabelTypeMenuItem";
            this.XAxisLabelTypeMenuItem.Size = new System.Drawing.Size(159, 22);
            this.XAxisLabelTypeMenuItem.Text = "X-Axis Label Type";
            // 
            // frequencyToolStripMenuItem
            // 
            this.frequencyToolStripMenuItem.Name = "frequencyToolStripMenuItem";
            this.frequencyToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            this.frequencyToolStripMenuItem.Text = "Frequency";
            this.frequencyToolStripMenuItem.Click += new System.EventHandler(this.frequencyToolStripMenuItem_Click);
            // 
            // wiFiChannelsToolStripMenuItem
            // 
            this.wiFiChannelsToolStripMenuItem.Checked = true;
            this.wiFiChannelsToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.wiFiChannelsToolStripMenuItem.Name = "wiFiChannelsToolStripMenuItem";
            this.wiFiChannelsToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            this.wiFiChannelsToolStripMenuItem.Text = "Wi-Fi Channels";
            this.wiFiChannelsToolStripMenuItem.Click += new System.EventHandler(this.wiFiChannelsToolStripMenuItem_Click);
            // 
            // zigbeeChannelsToolStripMenuItem
            // 
            this.zigbeeChannelsToolStripMenuItem.Name = "zigbeeChannelsToolStripMenuItem";
            this.zigbeeChannelsToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            this.zigbeeChannelsToolStripMenuItem.Text = "Zigbee Channels";
            this.zigbeeChannelsToolStripMenuItem.Click += new System.EventHandler(this.zigbeeChannelsToolStripMenuItem_Click);
            // 
            // disable3DToolStripMenuItem
            // 
            this.disable3DToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.disable3DToolStripMenuItem.Name = "disable3DToolStripMenuItem";
            this.disable3DToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
            this.disable3DToolStripMenuItem.Text = "Disable 3-D";
            this.disable3DToolStripMenuItem.Click += new System.EventHandler(this.disable3DToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutChanalyzerLiteToolStripMenuItem,
            this.userGuideToolStripMenuItem,
            this.toolStripSeparator2,
            this.communityForumToolStripMenuItem,
            this.toolStripSeparator1,
            this.checkForUpdatesToolStripMenuItem,
            this.sendFeedbackToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(40, 20);
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // aboutChanalyzerLiteToolStripMenuItem
            // 
            this.aboutChanalyzerLiteToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.aboutChanalyzerLiteToolStripMenuItem.Name = "aboutChanalyzerLiteToolStripMenuItem";
            this.aboutChanalyzerLiteToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.aboutChanalyzerLiteToolStripMenuItem.Text = "&About Chanalyzer Lite";
            this.aboutChanalyzerLiteToolStripMenuItem.Click += new System.EventHandler(this.aboutChanalyzerLiteToolStripMenuItem_Click);
            // 
            // userGuideToolStripMenuItem
            // 
            this.userGuideToolStripMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.userGuideToolStripMenuItem.Name = "userGuideToolStripMenuItem";
            this.userGuideToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.userGuideToolStripMenuItem.Text = "&User Guide";
            this.userGuideToolStripMenuItem.Click += new System.EventHandler(this.userGuideToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(177, 6);
            // 
            // communityForumToolStripMenuItem
            // 
            this.communityForumToolStripMenuItem.Name = "communityForumToolStripMenuItem";
            this.communityForumToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.communityForumToolStripMenuItem.Text = "&Community Forum";
            this.communityForumToolStripMenuItem.Click += new System.EventHandler(this.communityForumToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(177, 6);
            // 
            // checkForUpdatesToolStripMenuItem
            // 
            this.checkForUpdatesToolStripMenuItem.Name = "checkForUpdatesToolStripMenuItem";
            this.checkForUpdatesToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.checkForUpdatesToolStripMenuItem.Text = "Check for Updates";
            this.checkForUpdatesToolStripMenuItem.Click += new System.EventHandler(this.checkForUpdatesToolStripMenuItem_Click);
            // 
            // sendFeedbackToolStripMenuItem
            // 
            this.sendFeedbackToolStripMenuItem.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.sendFeedbackToolStripMenuItem.Name = "sendFeedbackToolStripMenuItem";
            this.sendFeedbackToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.sendFeedbackToolStripMenuItem.Text = "&Send Feedback!";
            this.sendFeedbackToolStripMenuItem.Click += new System.EventHandler(this.sendFeedbackToolStripMenuItem_Click);
            // 
            // statusBar
            // 
            this.statusBar.Location = new System.Drawing.Point(0, 490);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(879, 22);
            this.statusBar.TabIndex = 2;
            this.statusBar.Text = "statusStrip1";
            // 
            // helpProvider
            // 
            this.helpProvider.HelpNamespace = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Chanalyzer.chm");
            // 
            // toolbar
            // 
            this.toolbar.Dock = System.Windows.Forms.DockStyle.None;
            this.toolbar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolbar.Location = new System.Drawing.Point(0, 24);
            this.toolbar.Name = "toolbar";
            this.toolbar.Size = new System.Drawing.Size(388, 25);
            this.toolbar.TabIndex = 3;
            this.toolbar.Text = "toolbar1";
            this.toolbar.Workspace = null;
            // 
            // networkInterfaceSelectorToolbar
            // 
            this.networkInterfaceSelectorToolbar.DataProvider = null;
            this.networkInterfaceSelectorToolbar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.helpProvider.SetHelpString(this.networkInterfaceSelectorToolbar, "Select the Wi-Fi radio to use for gathering Wi-Fi information");
            this.networkInterfaceSelectorToolbar.Location = new System.Drawing.Point(0, 24);
            this.networkInterfaceSelectorToolbar.Name = "networkInterfaceSelectorToolbar";
            this.helpProvider.SetShowHelp(this.networkInterfaceSelectorToolbar, true);
            this.networkInterfaceSelectorToolbar.Size = new System.Drawing.Size(879, 25);
            this.networkInterfaceSelectorToolbar.TabIndex = 4;
            this.networkInterfaceSelectorToolbar.Text = "networkInterfaceSelectorToolbar1";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.ClientSize = new System.Drawing.Size(879, 512);
            this.Controls.Add(this.toolbar);
            this.Controls.Add(this.networkInterfaceSelectorToolbar);
            this.Controls.Add(this.statusBar);
            this.Controls.Add(this.mainMenu);
            this.HelpButton = true;
            this.helpProvider.SetHelpKeyword(this, "About");
            this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.mainMenu;
            this.MinimumSize = new System.Drawing.Size(600, 480);
            this.Name = "MainForm";
            this.helpProvider.SetShowHelp(this, true);
            this.Text = "Chanalyzer Lite";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Resize += new System.EventHandler(this.MainForm_Resize);
            this.mainMenu.ResumeLayout(false);
            this.mainMenu.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.StatusStrip statusBar;
        private System.Windows.Forms.MenuStrip mainMenu;
        private Cohiba.Menus.Toolbar toolbar;
        private TD.SandDock.SandDockManager dockManager;
        private Cohiba.Menus.NetworkInterfaceSelectorToolbar networkInterfaceSelectorToolbar;
        private System.Windows.Forms.HelpProvider helpProvider;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutChanalyzerLiteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem userGuideToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem disable3DToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem XAxisLabelTypeMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sendFeedbackToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem communityForumToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem checkForUpdatesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem frequencyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem wiFiChannelsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem zigbeeChannelsToolStripMenuItem;
    }
}
