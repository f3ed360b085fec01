namespace dallenia
{
    partial class TransferDisplay
    {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TransferDisplay));
            this.lblCopyFrom = new System.Windows.Forms.Label();
            this.lblCopyTo = new System.Windows.Forms.Label();
            this.field_from = new System.Windows.Forms.Label();
            this.field_to = new System.Windows.Forms.Label();
            this.bt_stop = new System.Windows.Forms.Button();
            this.bt_start = new System.Windows.Forms.Button();
            this.bt_exit = new System.Windows.Forms.Button();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.statStrip = new System.Windows.Forms.ToolStripStatusLabel();
            this.workingStat = new System.Windows.Forms.ToolStripStatusLabel();
            this.errorReport = new System.Windows.Forms.ToolStripStatusLabel();
            this.skipFileSync = new System.Windows.Forms.ToolStripStatusLabel();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pathsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.directlyUpdatePathsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileSyncToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.startToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.startRestoreToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.compareSynchronizationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.compareRestoreToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stopToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.logToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.migratoryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.damagedSourceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.keepNewerDestinationFilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resultStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bt_restore = new System.Windows.Forms.Button();
            this.bt_compare = new System.Windows.Forms.Button();
            this.statusStrip1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblCopyFrom
            // 
            this.lblCopyFrom.AutoSize = true;
            this.lblCopyFrom.Location = new System.Drawing.Point(102, 32);
            this.lblCopyFrom.Name = "lblCopyFrom";
            this.lblCopyFrom.Size = new System.Drawing.Size(66, 13);
            this.lblCopyFrom.TabIndex = 0;
            this.lblCopyFrom.Text = "Scan Sector";
            // 
            // lblCopyTo
            // 
            this.lblCopyTo.AutoSize = true;
            this.lblCopyTo.Location = new System.Drawing.Point(102, 61);
            this.lblCopyTo.Name = "lblCopyTo";
            this.lblCopyTo.Size = new System.Drawing.Size(79, 13);
            this.lblCopyTo.TabIndex = 1;
            this.lblCopyTo.Text = "Backing up to :";
            // 
            // field_from
            // 
            this.field_from.AutoSize = true;
            this.field_from.Location = new System.Drawing.Point(174, 32);
            this.field_from.Name = "field_from";
            this.field_from.Size = new System.Drawing.Size(42, 13);
            this.field_from.TabIndex = 2;
            this.field_from.Text = "[ From ]";
            // 
            // field_to
            // 
            this.field_to.AutoSize = true;
            this.field_to.Location = new System.Drawing.Point(187, 61);
            this.field_to.Name = "field_to";
            this.field_to.Size = new System.Drawing.Size(32, 13);
            this.field_to.TabIndex = 3;
            this.field_to.Text = "[ To ]";
            // 
            // bt_stop
            // 
            this.bt_stop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bt_stop.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.bt_stop.Location = new System.Drawing.Point(12, 114);
            this.bt_stop.Name = "bt_stop";
            this.bt_stop.Size = new System.Drawing.Size(84, 23);
            this.bt_stop.TabIndex = 4;
            this.bt_stop.Text = "Stop";
            this.bt_stop.UseVisualStyleBackColor = true;
            this.bt_stop.Click += new System.EventHandler(this.bt_stop_Click);
            // 
            // bt_start
            // 
            this.bt_start.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.bt_start.Location = new System.Drawing.Point(12, 27);
            this.bt_start.Name = "bt_start";
            this.bt_start.Size = new System.Drawing.Size(84, 23);
            this.bt_start.TabIndex = 5;
            this.bt_start.Text = "Backup";
            this.bt_start.UseVisualStyleBackColor = true;
            this.bt_start.Click += new System.EventHandler(this.bt_start_Click);
            // 
            // bt_exit
            // 
            this.bt_exit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bt_exit.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.bt_exit.Location = new System.Drawing.Point(102, 114);
            this.bt_exit.Name = "bt_exit";
            this.bt_exit.Size = new System.Drawing.Size(84, 23);
            this.bt_exit.TabIndex = 6;
            this.bt_exit.Text = "Close";
            this.bt_exit.UseVisualStyleBackColor = true;
            this.bt_exit.Click += new System.EventHandler(this.bt_exit_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statStrip,
            this.workingStat,
            this.errorReport,
            this.skipFileSync});
            this.statusStrip1.Location = new System.Drawing.Point(0, 144);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(560, 22);
            this.statusStrip1.TabIndex = 7;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // statStrip
            // 
            this.statStrip.Name = "statStrip";
            this.statStrip.Size = new System.Drawing.Size(42, 17);
            this.statStrip.Text = "Ready.";
            // 
            // workingStat
            // 
            this.workingStat.Name = "workingStat";
            this.workingStat.Size = new System.Drawing.Size(66, 17);
            this.workingStat.Text = "[ progress ]";
            // 
            // errorReport
            // 
            this.errorReport.Name = "errorReport";
            this.errorReport.Size = new System.Drawing.Size(46, 17);
            this.errorReport.Text = "[ Error ]";
            // 
            // skipFileSync
            // 
            this.skipFileSync.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.skipFileSync.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.skipFileSync.Name = "skipFileSync";
            this.skipFileSync.Size = new System.Drawing.Size(91, 17);
            this.skipFileSync.Text = "Click to Skip file";
            this.skipFileSync.Click += new System.EventHandler(this.skipFileSync_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.fileSyncToolStripMenuItem,
            this.resultStripMenuItem1,
            this.aboutToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(560, 24);
            this.menuStrip1.TabIndex = 8;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.pathsToolStripMenuItem,
            this.directlyUpdatePathsToolStripMenuItem,
            this.closeToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // pathsToolStripMenuItem
            // 
            this.pathsToolStripMenuItem.Name = "pathsToolStripMenuItem";
            this.pathsToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.pathsToolStripMenuItem.Text = "Backup Selection";
            this.pathsToolStripMenuItem.Click += new System.EventHandler(this.pathsToolStripMenuItem_Click);
            // 
            // directlyUpdatePathsToolStripMenuItem
            // 
            this.directlyUpdatePathsToolStripMenuItem.Name = "directlyUpdatePathsToolStripMenuItem";
            this.directlyUpdatePathsToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.directlyUpdatePathsToolStripMenuItem.Text = "Paths";
            this.directlyUpdatePathsToolStripMenuItem.Click += new System.EventHandler(this.directlyUpdatePathsToolStripMenuItem_Click);
            // 
            // closeToolStripMenuItem
            // 
            this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            this.closeToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.closeToolStripMenuItem.Text = "Close";
            this.closeToolStripMenuItem.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
            // 
            // fileSyncToolStripMenuItem
            // 
            this.fileSyncToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.startToolStripMenuItem,
            this.startRestoreToolStripMenuItem,
            this.compareSynchronizationToolStripMenuItem,
            this.compareRestoreToolStripMenuItem,
            this.stopToolStripMenuItem,
            this.logToolStripMenuItem,
            this.migratoryToolStripMenuItem,
            this.damagedSourceToolStripMenuItem,
            this.keepNewerDestinationFilesToolStripMenuItem});
            this.fileSyncToolStripMenuItem.Name = "fileSyncToolStripMenuItem";
            this.fileSyncToolStripMenuItem.Size = new System.Drawing.Size(62, 20);
            this.fileSyncToolStripMenuItem.Text = "FileSync";
            // 
            // startToolStripMenuItem
            // 
            this.startToolStripMenuItem.Name = "startToolStripMenuItem";
            this.startToolStripMenuItem.Size = new System.Drawing.Size(226, 22);
            this.startToolStripMenuItem.Text = "Start Backup";
            this.startToolStripMenuItem.Click += new System.EventHandler(this.startToolStripMenuItem_Click);
            // 
            // startRestoreToolStripMenuItem
            // 
            this.startRestoreToolStripMenuItem.Name = "startRestoreToolStripMenuItem";
            this.startRestoreToolStripMenuItem.Size = new System.Drawing.Size(226, 22);
            this.startRestoreToolStripMenuItem.Text = "Start Restore";
            this.startRestoreToolStripMenuItem.Click += new System.EventHandler(this.startRestoreToolStripMenuItem_Click);
            // 
            // compareSynchronizationToolStripMenuItem
            // 
            this.compareSynchronizationToolStripMenuItem.Name = "compareSynchronizationToolStripMenuItem";
            this.compareSynchronizationToolStripMenuItem.Size = new System.Drawing.Size(226, 22);
            this.compareSynchronizationToolStripMenuItem.Text = "Analyze Synchronization";
            this.compareSynchronizationToolStripMenuItem.Click += new System.EventHandler(this.compareSynchronizationToolStripMenuItem_Click);
            // 
            // compareRestoreToolStripMenuItem
            // 
            this.compareRestoreToolStripMenuItem.Name = "compareRestoreToolStripMenuItem";
            this.compareRestoreToolStripMenuItem.Size = new System.Drawing.Size(226, 22);
            this.compareRestoreToolStripMenuItem.Text = "Analyze Restore";
            this.compareRestoreToolStripMenuItem.Click += new System.EventHandler(this.compareRestoreToolStripMenuItem_Click);
            // 
            // stopToolStripMenuItem
            // 
            this.stopToolStripMenuItem.Name = "stopToolStripMenuItem";
            this.stopToolStripMenuItem.Size = new System.Drawing.Size(226, 22);
            this.stopToolStripMenuItem.Text = "Stop";
            this.stopToolStripMenuItem.Click += new System.EventHandler(this.stopToolStripMenuItem_Click);
            // 
            // logToolStripMenuItem
            // 
            this.logToolStripMenuItem.CheckOnClick = true;
            this.logToolStripMenuItem.Name = "logToolStripMenuItem";
            this.logToolStripMenuItem.Size = new System.Drawing.Size(226, 22);
            this.logToolStripMenuItem.Text = "Log";
            this.logToolStripMenuItem.Click += new System.EventHandler(this.logToolStripMenuItem_Click);
            // 
            // migratoryToolStripMenuItem
            // 
            this.migratoryToolStripMenuItem.CheckOnClick = true;
            this.migratoryToolStripMenuItem.Name = "migratoryToolStripMenuItem";
            this.migratoryToolStripMenuItem.Size = new System.Drawing.Size(226, 22);
            this.migratoryToolStripMenuItem.Text = "Migratory";
            this.migratoryToolStripMenuItem.Click += new System.EventHandler(this.migratoryToolStripMenuItem_Click);
            // 
            // damagedSourceToolStripMenuItem
            // 
            this.damagedSourceToolStripMenuItem.CheckOnClick = true;
            this.damagedSourceToolStripMenuItem.Name = "damagedSourceToolStripMenuItem";
            this.damagedSourceToolStripMenuItem.Size = new System.Drawing.Size(226, 22);
            this.damagedSourceToolStripMenuItem.Text = "Damaged Source";
            this.damagedSourceToolStripMenuItem.Click += new System.EventHandler(this.damagedSourceToolStripMenuItem_Click);
            // 
            // keepNewerDestinationFilesToolStripMenuItem
            // 
            this.keepNewerDestinationFilesToolStripMenuItem.CheckOnClick = true;
            this.keepNewerDestinationFilesToolStripMenuItem.Name = "keepNewerDestinationFilesToolStripMenuItem";
            this.keepNewerDestinationFilesToolStripMenuItem.Size = new System.Drawing.Size(226, 22);
            this.keepNewerDestinationFilesToolStripMenuItem.Text = "Keep Newer Destination Files";
            this.keepNewerDestinationFilesToolStripMenuItem.Click += new System.EventHandler(this.keepNewerDestinationFilesToolStripMenuItem_Click);
            // 
            // resultStripMenuItem1
            // 
            this.resultStripMenuItem1.Name = "resultStripMenuItem1";
            this.resultStripMenuItem1.Size = new System.Drawing.Size(56, 20);
            this.resultStripMenuItem1.Text = "Results";
            this.resultStripMenuItem1.Click += new System.EventHandler(this.resultStripMenuItem1_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(52, 20);
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // bt_restore
            // 
            this.bt_restore.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.bt_restore.Location = new System.Drawing.Point(12, 56);
            this.bt_restore.Name = "bt_restore";
            this.bt_restore.Size = new System.Drawing.Size(84, 23);
            this.bt_restore.TabIndex = 9;
            this.bt_restore.Text = "Restore";
            this.bt_restore.UseVisualStyleBackColor = true;
            this.bt_restore.Click += new System.EventHandler(this.bt_restore_Click);
            // 
            // bt_compare
            // 
            this.bt_compare.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.bt_compare.Location = new System.Drawing.Point(12, 85);
            this.bt_compare.Name = "bt_compare";
            this.bt_compare.Size = new System.Drawing.Size(84, 23);
            this.bt_compare.TabIndex = 10;
            this.bt_compare.Text = "Analyze";
            this.bt_compare.UseVisualStyleBackColor = true;
            this.bt_compare.Click += new System.EventHandler(this.bt_compare_Click);
            // 
            // TransferDisplay
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(560, 166);
            this.Controls.Add(this.bt_compare);
            this.Controls.Add(this.bt_restore);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.bt_exit);
            this.Controls.Add(this.bt_start);
            this.Controls.Add(this.bt_stop);
            this.Controls.Add(this.field_to);
            this.Controls.Add(this.field_from);
            this.Controls.Add(this.lblCopyTo);
            this.Controls.Add(this.lblCopyFrom);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "TransferDisplay";
            this.Text = "Pririro Syncronizer";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TransferDisplay_FormClosing);
            this.Load += new System.EventHandler(this.TransferDisplay_Load);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        private System.Windows.Forms.Label lblCopyFrom;
        private System.Windows.Forms.Label lblCopyTo;
        private System.Windows.Forms.Label field_from;
        private System.Windows.Forms.Label field_to;
        private System.Windows.Forms.Button bt_stop;
        private System.Windows.Forms.Button bt_start;
        private System.Windows.Forms.Button bt_exit;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel statStrip;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pathsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fileSyncToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem startToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem stopToolStripMenuItem;
        private System.Windows.Forms.ToolStripStatusLabel workingStat;
        private System.Windows.Forms.ToolStripStatusLabel errorReport;
        private System.Windows.Forms.ToolStripMenuItem logToolStripMenuItem;
        private System.Windows.Forms.ToolStripStatusLabel skipFileSync;
        private System.Windows.Forms.ToolStripMenuItem migratoryToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem directlyUpdatePathsToolStripMenuItem;
        private System.Windows.Forms.Button bt_restore;
        private System.Windows.Forms.ToolStripMenuItem damagedSourceToolStripMenuItem;
        private System.Windows.Forms.Button bt_compare;
        private System.Windows.Forms.ToolStripMenuItem resultStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem keepNewerDestinationFilesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem startRestoreToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem compareSynchronizationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem compareRestoreToolStripMenuItem;
    }
}
