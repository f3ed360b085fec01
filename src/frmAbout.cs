/*
 * Shows an About box with the product version, parsed from Application.ProductVersion by splitting
 * at dots, and closes when clicked. Parse errors go to ErrorReport.txt.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;

namespace dallenia
{
	public class frmAbout : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblBy;
		private System.Windows.Forms.Label lblProgram;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmAbout()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

		}

		private void frmAbout_Load(object sender, EventArgs e)
		{
			string outRetval = "version ";
			string nextval = "";
			char[] prodVersion = Application.ProductVersion.ToCharArray();
			int cursor = 0;
			try
			{
				nextval = getVersionPart(prodVersion, cursor);
				cursor += (nextval.Length + 1);
				outRetval += nextval + ".";

				nextval = getVersionPart(prodVersion, cursor);
				cursor += (nextval.Length + 1);
				outRetval += nextval + ".";

				nextval = getVersionPart(prodVersion, cursor);
				cursor += (nextval.Length + 1);
				outRetval += nextval;

				nextval = getVersionPart(prodVersion, cursor);
				cursor += (nextval.Length);
				outRetval += " revision " + nextval;
			}
			catch (Exception ex)
			{
				LogOutput(ex.Message);
				LogOutput("prodVersion.Length = " + prodVersion.Length);
			}
			lblProgram.Text = outRetval;
		}

		/// <summary>
		/// Copies characters from cpos up to a '.', a NUL or the end of the array. The do-while
		/// reads before it checks, so a cpos at or past the end throws.
		/// </summary>
		private string getVersionPart(char[] _input, int cpos)
		{
			char c;
			int pos = cpos;
			int ind = 0;
			int sz = _input.Length;
			char[] segment = new char[sz];
			do
			{
				c = _input[pos++];
				if (c == '.' || c == 0)
					break;
				segment[ind++] = c;
			}
			while (pos < sz);
			return copyarray(segment, ind);
		}

		/// <summary>
		/// Builds a string from the first qty characters.
		/// </summary>
		private string copyarray(char[] fromArray, int qty)
		{
			char c;
			string retval = "";
			for (int i = 0; i < qty; i++)
			{
				c = fromArray[i];
				retval += c.ToString();
			}
			return retval;
		}


		private void frmAbout_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Uses a relative file name, so the file lands in the current working directory.
		/// </summary>
		private void LogOutput(string outstr) // append an error report to file
		{
			StreamWriter sw;
			if (File.Exists("ErrorReport.txt")) // if it is, append to it
				sw = File.AppendText("ErrorReport.txt");
			else // if the file is missing, recreate it
				sw = File.CreateText("ErrorReport.txt");
				
			sw.WriteLine(outstr);
			sw.Close();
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
			this.lblBy = new System.Windows.Forms.Label();
			this.lblProgram = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblBy
			// 
			this.lblBy.AutoSize = true;
			this.lblBy.BackColor = System.Drawing.Color.Khaki;
			this.lblBy.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblBy.Location = new System.Drawing.Point(58, 332);
			this.lblBy.Name = "lblBy";
			this.lblBy.Size = new System.Drawing.Size(385, 37);
			this.lblBy.TabIndex = 1;
			this.lblBy.Text = "written by Jordan Vale";
			// 
			// lblProgram
			// 
			this.lblProgram.AutoSize = true;
			this.lblProgram.BackColor = System.Drawing.Color.Transparent;
			this.lblProgram.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblProgram.ForeColor = System.Drawing.Color.White;
			this.lblProgram.Location = new System.Drawing.Point(12, 50);
			this.lblProgram.Name = "lblProgram";
			this.lblProgram.Size = new System.Drawing.Size(152, 24);
			this.lblProgram.TabIndex = 2;
			this.lblProgram.Text = "Program Version";
			// 
			// frmAbout
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = global::dallenia.Properties.Resources.hypespace03;
			this.ClientSize = new System.Drawing.Size(499, 378);
			this.ControlBox = false;
			this.Controls.Add(this.lblProgram);
			this.Controls.Add(this.lblBy);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmAbout";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.TopMost = true;
			this.Load += new System.EventHandler(this.frmAbout_Load);
			this.Click += new System.EventHandler(this.frmAbout_Click);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
