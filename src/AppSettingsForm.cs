/*
 * Settings dialog. The caller pushes the current Options into the controls through OptionsStatus,
 * shows the form, and after DialogResult.OK reads back the form's own Options object. Only the OK
 * handler fills that object from the controls. Cancel closes without touching it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using GalaxyMaster.GalaxyBaseKernel;

namespace GalaxyMaster
{
	public class AppSettingsForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.CheckBox clip_monitor;
		private System.Windows.Forms.CheckBox load_at_startup;
		private System.Windows.Forms.CheckBox auto_save;
		private System.Windows.Forms.TextBox last_filename;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.NumericUpDown numeric_maxspy;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label_homeplanet;
		private System.Windows.Forms.TextBox textBox_HomePlanet;
		private System.Windows.Forms.Button button_Cancel;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Starts as a fresh Options and holds the user's choices only after OK has run, because
		/// the OptionsStatus setter writes to the controls, not here.
		/// </summary>
		private Options opt = new Options();

		public AppSettingsForm()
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

		/// <summary>
		/// Setting expects MaxSpyReports within the spinner's range of 1 to 1000; otherwise
		/// NumericUpDown throws ArgumentOutOfRangeException. The home planet is shown as the
		/// coordinates' ToString text.
		/// </summary>
		public Options OptionsStatus
		{
			get
			{
				return opt;
			}
			set
			{
				auto_save.Checked = value.AutoSave;
				clip_monitor.Checked = value.ClipMonitor;
				load_at_startup.Checked = value.LoadAtStartup;
				last_filename.Text = value.LastFile;
				numeric_maxspy.Value = value.MaxSpyReports;
				textBox_HomePlanet.Text = value.StartingCords.ToString();
			}
		}

		private void InitializeComponent()
		{
			this.clip_monitor = new System.Windows.Forms.CheckBox();
			this.load_at_startup = new System.Windows.Forms.CheckBox();
			this.auto_save = new System.Windows.Forms.CheckBox();
			this.last_filename = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.button1 = new System.Windows.Forms.Button();
			this.numeric_maxspy = new System.Windows.Forms.NumericUpDown();
			this.label2 = new System.Windows.Forms.Label();
			this.label_homeplanet = new System.Windows.Forms.Label();
			this.textBox_HomePlanet = new System.Windows.Forms.TextBox();
			this.button_Cancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.numeric_maxspy)).BeginInit();
			this.SuspendLayout();
			// 
			// clip_monitor
			// 
			this.clip_monitor.Location = new System.Drawing.Point(8, 16);
			this.clip_monitor.Name = "clip_monitor";
			this.clip_monitor.Size = new System.Drawing.Size(224, 24);
			this.clip_monitor.TabIndex = 0;
			this.clip_monitor.Text = "Monitoruj schowek";
			// 
			// load_at_startup
			// 
			this.load_at_startup.Location = new System.Drawing.Point(8, 48);
			this.load_at_startup.Name = "load_at_startup";
			this.load_at_startup.Size = new System.Drawing.Size(232, 24);
			this.load_at_startup.TabIndex = 1;
			this.load_at_startup.Text = "Wczytaj poprzednio zapisaną bazę";
			// 
			// auto_save
			// 
			this.auto_save.Location = new System.Drawing.Point(8, 80);
			this.auto_save.Name = "auto_save";
			this.auto_save.Size = new System.Drawing.Size(208, 24);
			this.auto_save.TabIndex = 2;
			this.auto_save.Text = "Automatycznie zapisuj przy wyjściu";
			// 
			// last_filename
			// 
			this.last_filename.Location = new System.Drawing.Point(8, 240);
			this.last_filename.Name = "last_filename";
			this.last_filename.ReadOnly = true;
			this.last_filename.Size = new System.Drawing.Size(384, 20);
			this.last_filename.TabIndex = 3;
			this.last_filename.Text = "textBox1";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 224);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(136, 16);
			this.label1.TabIndex = 4;
			this.label1.Text = "Ostatnio wczytany plik:";
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(312, 8);
			this.button1.Name = "button1";
			this.button1.TabIndex = 5;
			this.button1.Text = "OK";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// numeric_maxspy
			// 
			this.numeric_maxspy.Location = new System.Drawing.Point(8, 136);
			this.numeric_maxspy.Maximum = new System.Decimal(new int[] {
																		   1000,
																		   0,
																		   0,
																		   0});
			this.numeric_maxspy.Minimum = new System.Decimal(new int[] {
																		   1,
																		   0,
																		   0,
																		   0});
			this.numeric_maxspy.Name = "numeric_maxspy";
			this.numeric_maxspy.Size = new System.Drawing.Size(88, 20);
			this.numeric_maxspy.TabIndex = 6;
			this.numeric_maxspy.Value = new System.Decimal(new int[] {
																		 5,
																		 0,
																		 0,
																		 0});
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 120);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(232, 16);
			this.label2.TabIndex = 7;
			this.label2.Text = "Maksymalna ilość zapamiętanych raportów:";
			// 
			// label_homeplanet
			// 
			this.label_homeplanet.Location = new System.Drawing.Point(8, 168);
			this.label_homeplanet.Name = "label_homeplanet";
			this.label_homeplanet.Size = new System.Drawing.Size(100, 16);
			this.label_homeplanet.TabIndex = 8;
			this.label_homeplanet.Text = "Planeta startowa:";
			// 
			// textBox_HomePlanet
			// 
			this.textBox_HomePlanet.Location = new System.Drawing.Point(8, 192);
			this.textBox_HomePlanet.Name = "textBox_HomePlanet";
			this.textBox_HomePlanet.Size = new System.Drawing.Size(72, 20);
			this.textBox_HomePlanet.TabIndex = 9;
			this.textBox_HomePlanet.Text = "1:1:1";
			// 
			// button_Cancel
			// 
			this.button_Cancel.Location = new System.Drawing.Point(312, 48);
			this.button_Cancel.Name = "button_Cancel";
			this.button_Cancel.TabIndex = 10;
			this.button_Cancel.Text = "Anuluj";
			this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
			// 
			// AppSettingsForm
			// 
			this.AcceptButton = this.button1;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.button_Cancel;
			this.ClientSize = new System.Drawing.Size(400, 264);
			this.Controls.Add(this.button_Cancel);
			this.Controls.Add(this.textBox_HomePlanet);
			this.Controls.Add(this.label_homeplanet);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.numeric_maxspy);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.last_filename);
			this.Controls.Add(this.auto_save);
			this.Controls.Add(this.load_at_startup);
			this.Controls.Add(this.clip_monitor);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AppSettingsForm";
			this.Text = "Ustawienia";
			((System.ComponentModel.ISupportInitialize)(this.numeric_maxspy)).EndInit();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// DialogResult is set to OK only when every assignment succeeds, so a caller that sees OK
		/// always gets a parsed home planet.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			try
			{
				opt.AutoSave = auto_save.Checked;
				opt.LoadAtStartup = load_at_startup.Checked;
				opt.ClipMonitor = clip_monitor.Checked;
				opt.LastFile = last_filename.Text;
				opt.MaxSpyReports = (int)numeric_maxspy.Value;
				// A parse failure lands in the catch, which resets the start to 1:1:1 and keeps the
				// dialog open, so the user can correct the text.
				opt.StartingCords = StringReportProcessor.StringToCords(textBox_HomePlanet.Text);
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message,"Error!",MessageBoxButtons.OK,MessageBoxIcon.Error);
				opt.StartingCords = new Coordinates(1,1,1);
				return;
			}
			this.DialogResult = DialogResult.OK;
			Close();
		}

		private void button_Cancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}


	}
}
