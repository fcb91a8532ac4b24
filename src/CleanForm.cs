/*
 * A fixed-size dialog that removes old spy reports from a GalaxyBase. The user types a number of
 * days, and the clear button passes it to the base and shows how many entries were removed. The
 * caller must set base_ptr after constructing the form. The CleanFormGUI strings must be filled
 * before construction, because InitializeComponent copies them into the labels, buttons and title
 * once.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using GalaxyMaster.GalaxyBaseKernel;
using GalaxyMaster.Languages.Interface;

namespace GalaxyMaster
{
	/// <summary>
	/// Summary description for CleanForm.
	/// </summary>
	public class CleanForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox TextBoxSROlderThan;
		private System.Windows.Forms.Label label_clearSpyReports;
		private System.Windows.Forms.Label label_days1;
		private System.Windows.Forms.Button button_clearSR;
		private System.Windows.Forms.Button button_cancel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// The constructor leaves this null, and while it is null the clear button does nothing.
		/// </summary>
		public GalaxyBase base_ptr;
		
		public CleanForm()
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
			this.TextBoxSROlderThan = new System.Windows.Forms.TextBox();
			this.label_clearSpyReports = new System.Windows.Forms.Label();
			this.label_days1 = new System.Windows.Forms.Label();
			this.button_clearSR = new System.Windows.Forms.Button();
			this.button_cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// TextBoxSROlderThan
			// 
			this.TextBoxSROlderThan.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.TextBoxSROlderThan.Location = new System.Drawing.Point(16, 48);
			this.TextBoxSROlderThan.Name = "TextBoxSROlderThan";
			this.TextBoxSROlderThan.Size = new System.Drawing.Size(72, 20);
			this.TextBoxSROlderThan.TabIndex = 0;
			this.TextBoxSROlderThan.Text = "";
			// 
			// label_clearSpyReports
			// 
			this.label_clearSpyReports.Location = new System.Drawing.Point(16, 24);
			this.label_clearSpyReports.Name = "label_clearSpyReports";
			this.label_clearSpyReports.Size = new System.Drawing.Size(216, 16);
			this.label_clearSpyReports.Text=CleanFormGUI.ClearSpyReportsOlderThan;
			this.label_clearSpyReports.TabIndex = 1;
			// 
			// label_days1
			// 
			this.label_days1.Location = new System.Drawing.Point(96, 56);
			this.label_days1.Name = "label_days1";
			this.label_days1.Size = new System.Drawing.Size(40, 16);
			this.label_days1.Text=CleanFormGUI.Days;
			this.label_days1.TabIndex = 2;
			// 
			// button_clearSR
			// 
			this.button_clearSR.Location = new System.Drawing.Point(200, 48);
			this.button_clearSR.Name = "button_clearSR";
			this.button_clearSR.TabIndex = 3;
			
			this.button_clearSR.Text=CleanFormGUI.ButtonClear;
			this.button_clearSR.Click += new System.EventHandler(this.button_clearSR_Click);
			//
			// button_cancel
			// 
			this.button_cancel.Location = new System.Drawing.Point(112, 104);
			this.button_cancel.Name = "button_cancel";
			this.button_cancel.Text = CleanFormGUI.ButtonCancel;
			
			this.button_cancel.TabIndex = 8;
			this.button_cancel.Click += new System.EventHandler(this.button_cancel_Click);
			// 
			// CleanForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(312, 150);
			this.Controls.Add(this.button_cancel);
			this.Controls.Add(this.button_clearSR);
			this.Controls.Add(this.label_days1);
			this.Controls.Add(this.label_clearSpyReports);
			this.Controls.Add(this.TextBoxSROlderThan);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "CleanForm";
			this.Text = CleanFormGUI.WindowName;
			this.Load += new System.EventHandler(this.CleanForm_Load);
			this.ResumeLayout(false);
		}
		#endregion

		private void CleanForm_Load(object sender, System.EventArgs e)
		{
		
		}

		private void button_clearSR_Click(object sender, System.EventArgs e)
		{
			if(base_ptr!=null)
			{
				try
				{
					// int.Parse throws on empty or non-numeric text such as "7d"; the catch below
					// turns that into an error box, so no cleaning is attempted.
					int days=int.Parse(this.TextBoxSROlderThan.Text);
					int removed=base_ptr.CleanSpyReports(days);
					MessageBox.Show(CleanFormGUI.RemovedEntries+removed.ToString(),"GalaxyMaster");
				}
				catch(Exception err)
				{
					MessageBox.Show(this,err.Message,"Error!",MessageBoxButtons.OK,MessageBoxIcon.Error);
				}
			}
		}

		private void button_cancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
