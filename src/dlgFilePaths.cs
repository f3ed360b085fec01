/*
 * Edits a list of source-to-destination folder pairs held in copyFolders_, keyed by source path,
 * and saves them to the registry. On load the list box shows each pair as "source{ to }dest", and
 * the selection handlers recover the key with extractKey. A destination is split over two boxes:
 * one starting with the default backup prefix is cut after its 14 characters, any other after its
 * first 3. Add, Update and Remove change the table and the list together, and Apply writes the
 * table as numbered registry values. reportdata is a separate set of counters.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Win32;

namespace dallenia
{
	/// <summary>
	/// One folder pair; src_folder is also its key in copyFolders_, so two pairs cannot share a
	/// source; thisType stays none unless set outside this dialog, and Update carries it over.
	/// </summary>
	class FolderPath
	{
		public string src_folder;
		public string dest_folder;
		public ptype thisType;
	}

	/// <summary>
	/// The agent of a folder pair, whose registry keys a backup exports; none is a plain pair.
	/// </summary>
	enum ptype { none, AvayaIP, Avaya1X, AvayaCommunicator, AvayaCMS }
	
	public class dlgFilePaths : System.Windows.Forms.Form
	{
		public string SourcePath;
		public string DestPath;
		private System.Windows.Forms.Label lblSrcPath;
		private System.Windows.Forms.Label lblDestPath;
		private System.Windows.Forms.TextBox tb_sourcepath;
		private System.Windows.Forms.TextBox tb_destinationdrive;
		private System.Windows.Forms.Button bt_done;
		private System.Windows.Forms.ListBox copyFolders;
		private System.Windows.Forms.Button bt_remove;
		private System.Windows.Forms.Button bt_add;
		private System.Windows.Forms.Button bt_update;
		private System.Windows.Forms.Button bt_apply;
		private System.Windows.Forms.Button bt_srcSel;
		private System.Windows.Forms.Button bt_destSel;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.TextBox tb_destinationpath;

		/// <summary>
		/// Maps source path string to FolderPath. Hashtable enumeration order is unspecified, so
		/// both the list order and the N in Apply's value names follow the table, not the order of
		/// adding.
		/// </summary>
		public Hashtable copyFolders_ = new Hashtable();
		/// <summary>
		/// appReg goes to Registry.SetValue and GetValue, so it must be a full key name starting
		/// with a root such as HKEY_CURRENT_USER; appRegPath must name the same key relative to
		/// CurrentUser, because Apply deletes values through it.
		/// </summary>
		public string appReg = "";
		public string appRegPath = "";

		public dlgFilePaths()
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
			this.lblSrcPath = new System.Windows.Forms.Label();
			this.lblDestPath = new System.Windows.Forms.Label();
			this.tb_sourcepath = new System.Windows.Forms.TextBox();
			this.tb_destinationdrive = new System.Windows.Forms.TextBox();
			this.bt_done = new System.Windows.Forms.Button();
			this.copyFolders = new System.Windows.Forms.ListBox();
			this.bt_remove = new System.Windows.Forms.Button();
			this.bt_add = new System.Windows.Forms.Button();
			this.bt_update = new System.Windows.Forms.Button();
			this.bt_apply = new System.Windows.Forms.Button();
			this.bt_srcSel = new System.Windows.Forms.Button();
			this.bt_destSel = new System.Windows.Forms.Button();
			this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			this.tb_destinationpath = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// lblSrcPath
			// 
			this.lblSrcPath.AutoSize = true;
			this.lblSrcPath.Location = new System.Drawing.Point(31, 189);
			this.lblSrcPath.Name = "lblSrcPath";
			this.lblSrcPath.Size = new System.Drawing.Size(66, 13);
			this.lblSrcPath.TabIndex = 0;
			this.lblSrcPath.Text = "Source Path";
			// 
			// lblDestPath
			// 
			this.lblDestPath.AutoSize = true;
			this.lblDestPath.Location = new System.Drawing.Point(12, 215);
			this.lblDestPath.Name = "lblDestPath";
			this.lblDestPath.Size = new System.Drawing.Size(85, 13);
			this.lblDestPath.TabIndex = 1;
			this.lblDestPath.Text = "Destination Path";
			// 
			// tb_sourcepath
			// 
			this.tb_sourcepath.Location = new System.Drawing.Point(103, 186);
			this.tb_sourcepath.Name = "tb_sourcepath";
			this.tb_sourcepath.Size = new System.Drawing.Size(256, 20);
			this.tb_sourcepath.TabIndex = 2;
			this.tb_sourcepath.TextChanged += new System.EventHandler(this.tb_sourcepath_TextChanged);
			// 
			// tb_destinationdrive
			// 
			this.tb_destinationdrive.Location = new System.Drawing.Point(103, 212);
			this.tb_destinationdrive.Name = "tb_destinationdrive";
			this.tb_destinationdrive.Size = new System.Drawing.Size(89, 20);
			this.tb_destinationdrive.TabIndex = 3;
			this.tb_destinationdrive.Text = "H:\\HLM_backup\\";
			this.tb_destinationdrive.TextChanged += new System.EventHandler(this.tb_destinationdrive_TextChanged);
			// 
			// bt_done
			// 
			this.bt_done.Location = new System.Drawing.Point(344, 238);
			this.bt_done.Name = "bt_done";
			this.bt_done.Size = new System.Drawing.Size(75, 23);
			this.bt_done.TabIndex = 4;
			this.bt_done.Text = "Done";
			this.bt_done.UseVisualStyleBackColor = true;
			this.bt_done.Click += new System.EventHandler(this.bt_done_Click);
			// 
			// copyFolders
			// 
			this.copyFolders.FormattingEnabled = true;
			this.copyFolders.Location = new System.Drawing.Point(15, 13);
			this.copyFolders.Name = "copyFolders";
			this.copyFolders.Size = new System.Drawing.Size(404, 160);
			this.copyFolders.TabIndex = 6;
			this.copyFolders.Click += new System.EventHandler(this.copyFolders_Click);
			this.copyFolders.SelectedIndexChanged += new System.EventHandler(this.copyFolders_SelectedIndexChanged);
			// 
			// bt_remove
			// 
			this.bt_remove.Enabled = false;
			this.bt_remove.Location = new System.Drawing.Point(182, 238);
			this.bt_remove.Name = "bt_remove";
			this.bt_remove.Size = new System.Drawing.Size(75, 23);
			this.bt_remove.TabIndex = 7;
			this.bt_remove.Text = "Remove";
			this.bt_remove.UseVisualStyleBackColor = true;
			this.bt_remove.Click += new System.EventHandler(this.bt_remove_Click);
			// 
			// bt_add
			// 
			this.bt_add.Enabled = false;
			this.bt_add.Location = new System.Drawing.Point(101, 238);
			this.bt_add.Name = "bt_add";
			this.bt_add.Size = new System.Drawing.Size(75, 23);
			this.bt_add.TabIndex = 8;
			this.bt_add.Text = "Add";
			this.bt_add.UseVisualStyleBackColor = true;
			this.bt_add.Click += new System.EventHandler(this.bt_add_Click);
			// 
			// bt_update
			// 
			this.bt_update.Enabled = false;
			this.bt_update.Location = new System.Drawing.Point(20, 238);
			this.bt_update.Name = "bt_update";
			this.bt_update.Size = new System.Drawing.Size(75, 23);
			this.bt_update.TabIndex = 9;
			this.bt_update.Text = "Update";
			this.bt_update.UseVisualStyleBackColor = true;
			this.bt_update.Click += new System.EventHandler(this.bt_update_Click);
			// 
			// bt_apply
			// 
			this.bt_apply.Location = new System.Drawing.Point(263, 238);
			this.bt_apply.Name = "bt_apply";
			this.bt_apply.Size = new System.Drawing.Size(75, 23);
			this.bt_apply.TabIndex = 10;
			this.bt_apply.Text = "Apply";
			this.bt_apply.UseVisualStyleBackColor = true;
			this.bt_apply.Click += new System.EventHandler(this.bt_apply_Click);
			// 
			// bt_srcSel
			// 
			this.bt_srcSel.Location = new System.Drawing.Point(358, 184);
			this.bt_srcSel.Name = "bt_srcSel";
			this.bt_srcSel.Size = new System.Drawing.Size(61, 23);
			this.bt_srcSel.TabIndex = 11;
			this.bt_srcSel.Text = "Select";
			this.bt_srcSel.UseVisualStyleBackColor = true;
			this.bt_srcSel.Click += new System.EventHandler(this.bt_srcSel_Click);
			// 
			// bt_destSel
			// 
			this.bt_destSel.Location = new System.Drawing.Point(358, 210);
			this.bt_destSel.Name = "bt_destSel";
			this.bt_destSel.Size = new System.Drawing.Size(61, 23);
			this.bt_destSel.TabIndex = 12;
			this.bt_destSel.Text = "Select";
			this.bt_destSel.UseVisualStyleBackColor = true;
			this.bt_destSel.Click += new System.EventHandler(this.bt_destSel_Click);
			// 
			// tb_destinationpath
			// 
			this.tb_destinationpath.Location = new System.Drawing.Point(198, 212);
			this.tb_destinationpath.Name = "tb_destinationpath";
			this.tb_destinationpath.Size = new System.Drawing.Size(161, 20);
			this.tb_destinationpath.TabIndex = 13;
			// 
			// dlgFilePaths
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(431, 272);
			this.ControlBox = false;
			this.Controls.Add(this.tb_destinationpath);
			this.Controls.Add(this.bt_destSel);
			this.Controls.Add(this.bt_srcSel);
			this.Controls.Add(this.bt_apply);
			this.Controls.Add(this.bt_update);
			this.Controls.Add(this.bt_add);
			this.Controls.Add(this.bt_remove);
			this.Controls.Add(this.copyFolders);
			this.Controls.Add(this.bt_done);
			this.Controls.Add(this.tb_destinationdrive);
			this.Controls.Add(this.tb_sourcepath);
			this.Controls.Add(this.lblDestPath);
			this.Controls.Add(this.lblSrcPath);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "dlgFilePaths";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "File Paths";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.dlgFilePaths_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private void bt_done_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void bt_updatereg_Click(object sender, EventArgs e)
		{

		}

		private void dlgFilePaths_Load(object sender, EventArgs e)
		{
			refreshFolderUI();
		}

		/// <summary>
		/// Rebuilds the list from the table, which also drops any selection; the "{ to }" separator
		/// written here is what extractKey splits on.
		/// </summary>
		private void refreshFolderUI()
		{
			copyFolders.Items.Clear();

			foreach(FolderPath thisFolderPath in copyFolders_.Values)
			{
				string s = thisFolderPath.src_folder + "{ to }" + thisFolderPath.dest_folder;
				copyFolders.Items.Add(s);
			}
		}

		/// <summary>
		/// Loads the selected pair into the edit boxes. For example "H:\HLM_backup\Docs" gives
		/// drive "H:\HLM_backup\" and path "Docs", while "D:\Data" gives "D:\" and "Data"; a
		/// destination of exactly "D:\" sets only the drive box and leaves the old path text.
		/// </summary>
		private void copyFolders_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (copyFolders.SelectedIndex < 0)
				return;
			string s = extractKey(copyFolders.Items[copyFolders.SelectedIndex].ToString());
			if (copyFolders_.ContainsKey(s))
			{
				FolderPath thisFolderPath = (FolderPath)copyFolders_[s];
				tb_sourcepath.Text = thisFolderPath.src_folder;
				// The length checks keep Substring(0, 3) and Substring(3) in range; the
				// 14-character cuts are safe because StartsWith guarantees that length.
				if (thisFolderPath.dest_folder.Length > 2)
				{
					if (thisFolderPath.dest_folder.StartsWith("H:\\HLM_backup\\"))
					{
						tb_destinationdrive.Text = thisFolderPath.dest_folder.Substring(0, 14);	
					}
					else
					{
						tb_destinationdrive.Text = thisFolderPath.dest_folder.Substring(0, 3);	
					}
				}
				if (thisFolderPath.dest_folder.Length > 3)
				{
					if (thisFolderPath.dest_folder.StartsWith("H:\\HLM_backup\\"))
					{
						tb_destinationpath.Text = thisFolderPath.dest_folder.Substring(14);
					}
					else
					{
						tb_destinationpath.Text = thisFolderPath.dest_folder.Substring(3);
					}
				}
				bt_remove.Enabled = true;
			}
		}

		/// <summary>
		/// Returns the text before the first "{ to }", which is the source path. Without it it
		/// returns "", and no stored key matches that.
		/// </summary>
		private string extractKey(string data)
		{
			string retval = "";

			if (data.Contains("{ to }"))
				retval = data.Substring(0, data.IndexOf("{ to }"));
			
			return retval;
		}


		private void copyFolders_Click(object sender, EventArgs e)
		{
			bt_remove.Enabled = true;	
		}

		/// <summary>
		/// Add and Update need a source and a drive; the destination path box may stay empty.
		/// </summary>
		private void tb_sourcepath_TextChanged(object sender, EventArgs e)
		{
			if (tb_destinationdrive.Text.Length > 0 &&
			    tb_sourcepath.Text.Length > 0)
			{
				bt_add.Enabled = true;
				bt_update.Enabled = true;
			}
			else
			{
				bt_add.Enabled = false;
				bt_update.Enabled = false;
			}
		}

		private void tb_destinationdrive_TextChanged(object sender, EventArgs e)
		{
			if (tb_destinationdrive.Text.Length > 0 &&
			    tb_sourcepath.Text.Length > 0)
			{
				bt_add.Enabled = true;
				bt_update.Enabled = true;
			}
			else
			{
				bt_add.Enabled = false;
				bt_update.Enabled = false;
			}
		}

		/// <summary>
		/// A source already in the table is ignored with no message, and the fields are cleared
		/// only when the pair was added.
		/// </summary>
		private void bt_add_Click(object sender, EventArgs e)
		{
			if (!copyFolders_.ContainsKey(tb_sourcepath.Text))
			{	
				FolderPath fp = new FolderPath();
				fp.src_folder = tb_sourcepath.Text;
				fp.dest_folder = tb_destinationdrive.Text + tb_destinationpath.Text;
				copyFolders_.Add(fp.src_folder, fp);
				// The item is appended rather than rebuilt, so it sits at the end until the next
				// refresh reorders the list.
				copyFolders.Items.Add(fp.src_folder + "{ to }" + fp.dest_folder);
				clearFields();
			}
		}

		/// <summary>
		/// Emptying the boxes fires both TextChanged handlers, which disable Add and Update again.
		/// </summary>
		private void clearFields()
		{
			tb_destinationdrive.Text = "";
			tb_sourcepath.Text = "";
			tb_destinationpath.Text = "";
		}

		/// <summary>
		/// Replaces the selected pair with one built from the boxes, possibly under a new source
		/// key. The boxes are not cleared afterwards.
		/// </summary>
		private void bt_update_Click(object sender, EventArgs e)
		{
			if (copyFolders.SelectedIndex > -1)
			{
				string s = extractKey(copyFolders.Items[copyFolders.SelectedIndex].ToString());
				// A source that another entry already has is ignored, as Add ignores it.
				if (copyFolders_.ContainsKey(s) && (s == tb_sourcepath.Text || !copyFolders_.ContainsKey(tb_sourcepath.Text)))
				{
					FolderPath fp = new FolderPath();
					// The type is read before Remove, since the old entry is gone afterwards.
					fp.thisType = ((FolderPath)copyFolders_[s]).thisType;
					copyFolders_.Remove(s);
					fp.src_folder = tb_sourcepath.Text;
					fp.dest_folder = tb_destinationdrive.Text + tb_destinationpath.Text;
					copyFolders_.Add(fp.src_folder, fp);
					refreshFolderUI();
				}
                // Remove is disabled whether or not anything changed; selecting an item enables it
                // again.
                bt_remove.Enabled = false;
			}
		}

		private void bt_remove_Click(object sender, EventArgs e)
		{
			if (copyFolders.SelectedIndex > -1)
			{
				string s = extractKey(copyFolders.Items[copyFolders.SelectedIndex].ToString());
				if (copyFolders_.ContainsKey(s))
				{	
					copyFolders_.Remove(s);
					refreshFolderUI();
				}
				bt_remove.Enabled = false;
				clearFields();
			}
		}

		/// <summary>
		/// Writes SourcePathN, DestPathN and PathTypeN for N = 0 up to count - 1, with the type
		/// stored as its enum name, e.g. "none". It then deletes higher-numbered pairs left from a
		/// longer list: a list that shrank from 5 to 3 deletes indices 3 and 4.
		/// </summary>
		private void bt_apply_Click(object sender, EventArgs e)
		{
			int nVal = 0;
			// Opened writable because deleting a value needs a RegistryKey instance.
			RegistryKey rkey = Registry.CurrentUser.OpenSubKey(appRegPath, true);

			foreach (FolderPath fp in copyFolders_.Values)
			{
				string rpath = "SourcePath" + nVal.ToString();
				string dpath = "DestPath" + nVal.ToString();
				Registry.SetValue(appReg, rpath, fp.src_folder);
				Registry.SetValue(appReg, dpath, fp.dest_folder);
				Registry.SetValue(appReg, "PathType" + nVal.ToString(), fp.thisType.ToString());
				nVal++;
			}

			bool result = true;
			// Stops at the first missing SourcePathN, so it only cleans up a run of numbers with
			// no gaps.
			while (result)
			{
				string rpath = "SourcePath" + nVal.ToString();
				string dpath = "DestPath" + nVal.ToString();
				Object o = Registry.GetValue(appReg, rpath, null);
				result = (o != null);
				if (result)
				{
					rkey.DeleteValue(rpath);
					if (Registry.GetValue(appReg, dpath, null) != null)
						rkey.DeleteValue(dpath);
					nVal++;
				}		
			}
			if (rkey != null) { rkey.Close(); }
		}

		/// <summary>
		/// After picking a source, an empty drive box gets the backup prefix. An empty path box
		/// gets the source minus its prefix, e.g. "C:\Users\Docs" gives "Users\Docs". This happens
		/// only for sources longer than 3 characters.
		/// </summary>
		private void bt_srcSel_Click(object sender, EventArgs e)
		{
			if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
			{
				tb_sourcepath.Text = folderBrowserDialog1.SelectedPath;
				if (tb_destinationdrive.Text.Length < 1)
				{
					tb_destinationdrive.Text = "H:\\HLM_backup\\";
				}
				if (tb_destinationpath.Text.Length < 1)
				{
					if (tb_sourcepath.Text.Length > 3)
					{
						if (tb_sourcepath.Text.StartsWith("H:\\HLM_backup\\"))
						{
							tb_destinationpath.Text = tb_sourcepath.Text.Substring(14);
						}
						else
						{
							tb_destinationpath.Text = tb_sourcepath.Text.Substring(3);
						}
					}
				}
			}
		}

		/// <summary>
		/// Splits the chosen folder over the drive and path boxes by the same rule as the selection
		/// handler.
		/// </summary>
		private void bt_destSel_Click(object sender, EventArgs e)
		{
			if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
			{
				if (folderBrowserDialog1.SelectedPath.Length > 2)
				{
					if (folderBrowserDialog1.SelectedPath.StartsWith("H:\\HLM_backup\\"))
					{
						tb_destinationdrive.Text = folderBrowserDialog1.SelectedPath.Substring(0, 14);
					}
					else
					{
						tb_destinationdrive.Text = folderBrowserDialog1.SelectedPath.Substring(0, 3);
					}
				}
				if (folderBrowserDialog1.SelectedPath.Length > 3)
				{
					if (folderBrowserDialog1.SelectedPath.StartsWith("H:\\HLM_backup\\"))
					{
						tb_destinationpath.Text = folderBrowserDialog1.SelectedPath.Substring(14);
					}
					else
					{
						tb_destinationpath.Text = folderBrowserDialog1.SelectedPath.Substring(3);
					}
				}
			}
		}
	}

	/// <summary>
	/// Eight counters; reset sets every one to zero.
	/// </summary>
	public class reportdata
	{
		public long total_items;
		public long total_updated;
		public long total_older;
		public long total_newer;
		public long total_missingdest;
		public long total_missingsrc;
		public long total_invalid;
		public long total_removed;

		public void reset()
		{
			total_items = 0;
			total_invalid = 0;
			total_missingdest = 0;
			total_missingsrc = 0;
			total_newer = 0;
			total_older = 0;
			total_updated = 0;
			total_removed = 0;
		}
	}
}
