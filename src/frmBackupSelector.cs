/*
 * Lets the user tick a fixed list of standard folders and writes each ticked one into the settings
 * key as a numbered source and destination pair. The caller must set appReg before Apply is
 * clicked, because every registry read and write goes to that key. Apply first counts the
 * SourcePathN values already there, then appends new pairs from the first free index, so earlier
 * pairs are kept. Done only closes the form, so nothing is written without Apply. Apply can be
 * clicked again without duplicating a source.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Microsoft.Win32;

namespace dallenia
{
	/// <summary>
	/// Picks the standard sets to back up. Apply stores each checked set as the next
	/// SourcePathN / DestPathN pair, with its agent type as PathTypeN.
	/// </summary>
	public class frmBackupSelector : System.Windows.Forms.Form
	{
		private System.Windows.Forms.CheckBox cb_documents;
		private System.Windows.Forms.CheckBox cb_desktop;
		private System.Windows.Forms.CheckBox cb_favorites;
		private System.Windows.Forms.CheckBox cb_avayaIP;
		private System.Windows.Forms.CheckBox cb_avaya1X;
		private System.Windows.Forms.CheckBox cb_avayaCOMM;
		private System.Windows.Forms.CheckBox cb_avayaCMS;
		private System.Windows.Forms.Label lblDestRoot;
		private System.Windows.Forms.TextBox tb_destinationroot;
		private System.Windows.Forms.Button bt_apply;
		private System.Windows.Forms.Button bt_done;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Full key name including its root hive, and the same key without the hive, as
		/// dlgFilePaths has them.
		/// </summary>
		public string appReg = "";
		public string appRegPath = "";

		public frmBackupSelector()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.cb_documents = new System.Windows.Forms.CheckBox();
			this.cb_desktop = new System.Windows.Forms.CheckBox();
			this.cb_favorites = new System.Windows.Forms.CheckBox();
			this.cb_avayaIP = new System.Windows.Forms.CheckBox();
			this.cb_avaya1X = new System.Windows.Forms.CheckBox();
			this.cb_avayaCOMM = new System.Windows.Forms.CheckBox();
			this.cb_avayaCMS = new System.Windows.Forms.CheckBox();
			this.lblDestRoot = new System.Windows.Forms.Label();
			this.tb_destinationroot = new System.Windows.Forms.TextBox();
			this.bt_apply = new System.Windows.Forms.Button();
			this.bt_done = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// cb_documents
			// 
			this.cb_documents.AutoSize = true;
			this.cb_documents.Location = new System.Drawing.Point(15, 12);
			this.cb_documents.Name = "cb_documents";
			this.cb_documents.TabIndex = 0;
			this.cb_documents.Text = "Documents";
			this.cb_documents.UseVisualStyleBackColor = true;
			// 
			// cb_desktop
			// 
			this.cb_desktop.AutoSize = true;
			this.cb_desktop.Location = new System.Drawing.Point(15, 35);
			this.cb_desktop.Name = "cb_desktop";
			this.cb_desktop.TabIndex = 1;
			this.cb_desktop.Text = "Desktop";
			this.cb_desktop.UseVisualStyleBackColor = true;
			// 
			// cb_favorites
			// 
			this.cb_favorites.AutoSize = true;
			this.cb_favorites.Location = new System.Drawing.Point(15, 58);
			this.cb_favorites.Name = "cb_favorites";
			this.cb_favorites.TabIndex = 2;
			this.cb_favorites.Text = "Favorites";
			this.cb_favorites.UseVisualStyleBackColor = true;
			// 
			// cb_avayaIP
			// 
			this.cb_avayaIP.AutoSize = true;
			this.cb_avayaIP.Location = new System.Drawing.Point(15, 81);
			this.cb_avayaIP.Name = "cb_avayaIP";
			this.cb_avayaIP.TabIndex = 3;
			this.cb_avayaIP.Text = "Avaya IP Agent";
			this.cb_avayaIP.UseVisualStyleBackColor = true;
			// 
			// cb_avaya1X
			// 
			this.cb_avaya1X.AutoSize = true;
			this.cb_avaya1X.Location = new System.Drawing.Point(15, 104);
			this.cb_avaya1X.Name = "cb_avaya1X";
			this.cb_avaya1X.TabIndex = 4;
			this.cb_avaya1X.Text = "Avaya one-X Agent";
			this.cb_avaya1X.UseVisualStyleBackColor = true;
			// 
			// cb_avayaCOMM
			// 
			this.cb_avayaCOMM.AutoSize = true;
			this.cb_avayaCOMM.Location = new System.Drawing.Point(15, 127);
			this.cb_avayaCOMM.Name = "cb_avayaCOMM";
			this.cb_avayaCOMM.TabIndex = 5;
			this.cb_avayaCOMM.Text = "Avaya one-X Communicator";
			this.cb_avayaCOMM.UseVisualStyleBackColor = true;
			// 
			// cb_avayaCMS
			// 
			this.cb_avayaCMS.AutoSize = true;
			this.cb_avayaCMS.Location = new System.Drawing.Point(15, 150);
			this.cb_avayaCMS.Name = "cb_avayaCMS";
			this.cb_avayaCMS.TabIndex = 6;
			this.cb_avayaCMS.Text = "Avaya Supervisor (CMS)";
			this.cb_avayaCMS.UseVisualStyleBackColor = true;
			// 
			// lblDestRoot
			// 
			this.lblDestRoot.AutoSize = true;
			this.lblDestRoot.Location = new System.Drawing.Point(12, 185);
			this.lblDestRoot.Name = "lblDestRoot";
			this.lblDestRoot.Size = new System.Drawing.Size(85, 13);
			this.lblDestRoot.TabIndex = 7;
			this.lblDestRoot.Text = "Destination Root";
			// 
			// tb_destinationroot
			// 
			this.tb_destinationroot.Location = new System.Drawing.Point(103, 182);
			this.tb_destinationroot.Name = "tb_destinationroot";
			this.tb_destinationroot.Size = new System.Drawing.Size(235, 20);
			this.tb_destinationroot.TabIndex = 8;
			this.tb_destinationroot.Text = "H:\\HLM_backup\\";
			// 
			// bt_apply
			// 
			this.bt_apply.Location = new System.Drawing.Point(182, 208);
			this.bt_apply.Name = "bt_apply";
			this.bt_apply.Size = new System.Drawing.Size(75, 23);
			this.bt_apply.TabIndex = 9;
			this.bt_apply.Text = "Apply";
			this.bt_apply.UseVisualStyleBackColor = true;
			this.bt_apply.Click += new System.EventHandler(this.bt_apply_Click);
			// 
			// bt_done
			// 
			this.bt_done.Location = new System.Drawing.Point(263, 208);
			this.bt_done.Name = "bt_done";
			this.bt_done.Size = new System.Drawing.Size(75, 23);
			this.bt_done.TabIndex = 10;
			this.bt_done.Text = "Done";
			this.bt_done.UseVisualStyleBackColor = true;
			this.bt_done.Click += new System.EventHandler(this.bt_done_Click);
			// 
			// frmBackupSelector
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(350, 243);
			this.ControlBox = false;
			this.Controls.Add(this.bt_done);
			this.Controls.Add(this.bt_apply);
			this.Controls.Add(this.lblDestRoot);
			this.Controls.Add(this.tb_destinationroot);
			this.Controls.Add(this.cb_documents);
			this.Controls.Add(this.cb_desktop);
			this.Controls.Add(this.cb_favorites);
			this.Controls.Add(this.cb_avayaIP);
			this.Controls.Add(this.cb_avaya1X);
			this.Controls.Add(this.cb_avayaCOMM);
			this.Controls.Add(this.cb_avayaCMS);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmBackupSelector";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "Backup Selection";
			this.TopMost = true;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private void bt_done_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Each set goes into a sub-folder of the destination root, named as the .reg files name
		/// the agents. A source already stored, or one the system has no folder for, is skipped.
		/// </summary>
		private void bt_apply_Click(object sender, EventArgs e)
		{
			// The current user's application-data folder; the four agent sources below are
			// sub-folders of it.
			string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
			// The four arrays here are parallel: index i of boxes, sources, folders and types
			// describes the same set. An entry added to one must be added to all of them at the
			// same position.
			CheckBox[] boxes = { cb_documents, cb_desktop, cb_favorites, cb_avayaIP, cb_avaya1X, cb_avayaCOMM, cb_avayaCMS };
			string[] sources = { Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments),
			                     Environment.GetFolderPath(Environment.SpecialFolder.Desktop),
			                     Environment.GetFolderPath(Environment.SpecialFolder.Favorites),
			                     appData + "\\Avaya\\Avaya IP Agent",
			                     appData + "\\Avaya\\Avaya one-X Agent",
			                     appData + "\\Avaya\\Avaya one-X Communicator",
			                     appData + "\\Avaya\\Supervisor" };
			// The folder name is appended to the root: a root of X:\bk\ with "desktop" gives
			// X:\bk\desktop.
			string[] folders = { "documents", "desktop", "favorites", "AvayaIP", "Avaya1X", "AvayaCOMM", "AvayaCMS" };
			// The enum's ToString gives the member name, and that name is what is stored as
			// PathTypeN; the three plain folders get none.
			ptype[] types = { ptype.none, ptype.none, ptype.none, ptype.AvayaIP, ptype.Avaya1X, ptype.AvayaCommunicator, ptype.AvayaCMS };
			string root = tb_destinationroot.Text;
			// This guarantees a separator between the root and the folder name: X:\bk becomes
			// X:\bk\ and then X:\bk\documents.
			if (root.EndsWith("\\") == false) { root += "\\"; }

			// Contains compares with string equality, which is exact and case-sensitive, so a path
			// stored with different letter case counts as a new source.
			ArrayList stored = new ArrayList();
			int nVal = 0;
			Object o;
			// Reads SourcePath0, SourcePath1 and so on up to the first index with no value; nVal
			// ends at that index, which is the slot the next pair takes. With SourcePath0 and
			// SourcePath2 present, nVal becomes 1 and SourcePath2 is not read.
			while ((o = Registry.GetValue(appReg, "SourcePath" + nVal.ToString(), null)) != null)
			{
				stored.Add(o);
				nVal++;
			}

			for (int i = 0; i < boxes.Length; i++)
			{
				// The four agent sources are built on appData plus a suffix, so they are never
				// empty; only the first three can fail the length test.
				if (boxes[i].Checked && sources[i].Length > 0 && !stored.Contains(sources[i]))
				{
					// All three values share the index nVal, so SourcePathN, DestPathN and
					// PathTypeN always describe one pair.
					Registry.SetValue(appReg, "SourcePath" + nVal.ToString(), sources[i]);
					Registry.SetValue(appReg, "DestPath" + nVal.ToString(), root + folders[i]);
					Registry.SetValue(appReg, "PathType" + nVal.ToString(), types[i].ToString());
					// Recording the new source stops a repeated path from being stored twice
					// within one click, and nVal++ moves on to the next free slot.
					stored.Add(sources[i]);
					nVal++;
				}
			}
		}
	}
}
