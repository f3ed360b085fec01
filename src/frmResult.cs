/*
 * A read-only dialog of eight label pairs, each name label beside a value label that shows one
 * total of a reportdata. result_display starts as a fresh reportdata, so a form shown without the
 * caller assigning one displays that object's totals. The values are filled by the Load handler
 * rather than the constructor, which lets the caller assign result_display between construction
 * and Show.
 */
using System;
using System.Windows.Forms;

namespace dallenia
{
	/// <summary>
	/// Shows the counters of the run whose reportdata it is given, as they stand when it opens.
	/// </summary>
	public class frmResult : System.Windows.Forms.Form
	{
		/// <summary>
		/// Assign this before Show or ShowDialog; replacing it after Load has run leaves the labels
		/// unchanged.
		/// </summary>
		public reportdata result_display = new reportdata();
		private System.Windows.Forms.Label lbl_items;
		private System.Windows.Forms.Label val_items;
		private System.Windows.Forms.Label lbl_updated;
		private System.Windows.Forms.Label val_updated;
		private System.Windows.Forms.Label lbl_older;
		private System.Windows.Forms.Label val_older;
		private System.Windows.Forms.Label lbl_newer;
		private System.Windows.Forms.Label val_newer;
		private System.Windows.Forms.Label lbl_missingdest;
		private System.Windows.Forms.Label val_missingdest;
		private System.Windows.Forms.Label lbl_missingsrc;
		private System.Windows.Forms.Label val_missingsrc;
		private System.Windows.Forms.Label lbl_invalid;
		private System.Windows.Forms.Label val_invalid;
		private System.Windows.Forms.Label lbl_removed;
		private System.Windows.Forms.Label val_removed;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmResult()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Load runs once, when the form is first shown, so these texts are a snapshot and are
		/// never refreshed.
		/// </summary>
		private void frmResult_Load(object sender, EventArgs e)
		{
			// Each total goes to the value label beside its matching name label. A new counter
			// needs a label pair in InitializeComponent, a Controls.Add for each label, and a line
			// here.
			val_items.Text = result_display.total_items.ToString();
			val_updated.Text = result_display.total_updated.ToString();
			val_older.Text = result_display.total_older.ToString();
			val_newer.Text = result_display.total_newer.ToString();
			val_missingdest.Text = result_display.total_missingdest.ToString();
			val_missingsrc.Text = result_display.total_missingsrc.ToString();
			val_invalid.Text = result_display.total_invalid.ToString();
			val_removed.Text = result_display.total_removed.ToString();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
			this.lbl_items = new System.Windows.Forms.Label();
			this.val_items = new System.Windows.Forms.Label();
			this.lbl_updated = new System.Windows.Forms.Label();
			this.val_updated = new System.Windows.Forms.Label();
			this.lbl_older = new System.Windows.Forms.Label();
			this.val_older = new System.Windows.Forms.Label();
			this.lbl_newer = new System.Windows.Forms.Label();
			this.val_newer = new System.Windows.Forms.Label();
			this.lbl_missingdest = new System.Windows.Forms.Label();
			this.val_missingdest = new System.Windows.Forms.Label();
			this.lbl_missingsrc = new System.Windows.Forms.Label();
			this.val_missingsrc = new System.Windows.Forms.Label();
			this.lbl_invalid = new System.Windows.Forms.Label();
			this.val_invalid = new System.Windows.Forms.Label();
			this.lbl_removed = new System.Windows.Forms.Label();
			this.val_removed = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lbl_items
			// 
			this.lbl_items.AutoSize = true;
			this.lbl_items.Location = new System.Drawing.Point(12, 12);
			this.lbl_items.Name = "lbl_items";
			this.lbl_items.TabIndex = 0;
			this.lbl_items.Text = "Items";
			// 
			// val_items
			// 
			this.val_items.AutoSize = true;
			this.val_items.Location = new System.Drawing.Point(150, 12);
			this.val_items.Name = "val_items";
			this.val_items.TabIndex = 1;
			this.val_items.Text = "0";
			// 
			// lbl_updated
			// 
			this.lbl_updated.AutoSize = true;
			this.lbl_updated.Location = new System.Drawing.Point(12, 34);
			this.lbl_updated.Name = "lbl_updated";
			this.lbl_updated.TabIndex = 2;
			this.lbl_updated.Text = "Updated";
			// 
			// val_updated
			// 
			this.val_updated.AutoSize = true;
			this.val_updated.Location = new System.Drawing.Point(150, 34);
			this.val_updated.Name = "val_updated";
			this.val_updated.TabIndex = 3;
			this.val_updated.Text = "0";
			// 
			// lbl_older
			// 
			this.lbl_older.AutoSize = true;
			this.lbl_older.Location = new System.Drawing.Point(12, 56);
			this.lbl_older.Name = "lbl_older";
			this.lbl_older.TabIndex = 4;
			this.lbl_older.Text = "Older";
			// 
			// val_older
			// 
			this.val_older.AutoSize = true;
			this.val_older.Location = new System.Drawing.Point(150, 56);
			this.val_older.Name = "val_older";
			this.val_older.TabIndex = 5;
			this.val_older.Text = "0";
			// 
			// lbl_newer
			// 
			this.lbl_newer.AutoSize = true;
			this.lbl_newer.Location = new System.Drawing.Point(12, 78);
			this.lbl_newer.Name = "lbl_newer";
			this.lbl_newer.TabIndex = 6;
			this.lbl_newer.Text = "Newer";
			// 
			// val_newer
			// 
			this.val_newer.AutoSize = true;
			this.val_newer.Location = new System.Drawing.Point(150, 78);
			this.val_newer.Name = "val_newer";
			this.val_newer.TabIndex = 7;
			this.val_newer.Text = "0";
			// 
			// lbl_missingdest
			// 
			this.lbl_missingdest.AutoSize = true;
			this.lbl_missingdest.Location = new System.Drawing.Point(12, 100);
			this.lbl_missingdest.Name = "lbl_missingdest";
			this.lbl_missingdest.TabIndex = 8;
			this.lbl_missingdest.Text = "Missing destination";
			// 
			// val_missingdest
			// 
			this.val_missingdest.AutoSize = true;
			this.val_missingdest.Location = new System.Drawing.Point(150, 100);
			this.val_missingdest.Name = "val_missingdest";
			this.val_missingdest.TabIndex = 9;
			this.val_missingdest.Text = "0";
			// 
			// lbl_missingsrc
			// 
			this.lbl_missingsrc.AutoSize = true;
			this.lbl_missingsrc.Location = new System.Drawing.Point(12, 122);
			this.lbl_missingsrc.Name = "lbl_missingsrc";
			this.lbl_missingsrc.TabIndex = 10;
			this.lbl_missingsrc.Text = "Missing source";
			// 
			// val_missingsrc
			// 
			this.val_missingsrc.AutoSize = true;
			this.val_missingsrc.Location = new System.Drawing.Point(150, 122);
			this.val_missingsrc.Name = "val_missingsrc";
			this.val_missingsrc.TabIndex = 11;
			this.val_missingsrc.Text = "0";
			// 
			// lbl_invalid
			// 
			this.lbl_invalid.AutoSize = true;
			this.lbl_invalid.Location = new System.Drawing.Point(12, 144);
			this.lbl_invalid.Name = "lbl_invalid";
			this.lbl_invalid.TabIndex = 12;
			this.lbl_invalid.Text = "Invalid";
			// 
			// val_invalid
			// 
			this.val_invalid.AutoSize = true;
			this.val_invalid.Location = new System.Drawing.Point(150, 144);
			this.val_invalid.Name = "val_invalid";
			this.val_invalid.TabIndex = 13;
			this.val_invalid.Text = "0";
			// 
			// lbl_removed
			// 
			this.lbl_removed.AutoSize = true;
			this.lbl_removed.Location = new System.Drawing.Point(12, 166);
			this.lbl_removed.Name = "lbl_removed";
			this.lbl_removed.TabIndex = 14;
			this.lbl_removed.Text = "Removed";
			// 
			// val_removed
			// 
			this.val_removed.AutoSize = true;
			this.val_removed.Location = new System.Drawing.Point(150, 166);
			this.val_removed.Name = "val_removed";
			this.val_removed.TabIndex = 15;
			this.val_removed.Text = "0";
			// 
			// frmResult
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(240, 194);
			this.Controls.Add(this.lbl_items);
			this.Controls.Add(this.val_items);
			this.Controls.Add(this.lbl_updated);
			this.Controls.Add(this.val_updated);
			this.Controls.Add(this.lbl_older);
			this.Controls.Add(this.val_older);
			this.Controls.Add(this.lbl_newer);
			this.Controls.Add(this.val_newer);
			this.Controls.Add(this.lbl_missingdest);
			this.Controls.Add(this.val_missingdest);
			this.Controls.Add(this.lbl_missingsrc);
			this.Controls.Add(this.val_missingsrc);
			this.Controls.Add(this.lbl_invalid);
			this.Controls.Add(this.val_invalid);
			this.Controls.Add(this.lbl_removed);
			this.Controls.Add(this.val_removed);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmResult";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "Results";
			this.Load += new System.EventHandler(this.frmResult_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
