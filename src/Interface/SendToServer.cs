/*
 * A dialog that uploads the planets a GalaxyBase selects for sending to the alliance server named
 * by the AllianceServer app setting. The constructor fetches the planet array once, before the
 * controls exist, and then appends its count to a label. Each click of the send button posts one
 * form per planet with the login, password, planet data and any unsent spy reports. Those reports
 * are marked as sent only after their post succeeds, so a later click skips them.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Configuration;
using System.Drawing;
using System.Net;
using System.Windows.Forms;

using GalaxyMaster.Languages.Kernel;
using GalaxyMaster.GalaxyBaseKernel;

namespace GalaxyMaster.Interface
{
	/// <summary>
	/// Summary description for SendToServer.
	/// </summary>
	public class SendToServer : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ProgressBar progressBar;
		private System.Windows.Forms.Button button_send;
		private System.Windows.Forms.Button button_cancel;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox textbox_sent_planets;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components=null;
		private System.Windows.Forms.Label label_pl;
		public GalaxyBase base_ptr;
		private System.Windows.Forms.TextBox textbox_login;
		private System.Windows.Forms.TextBox textbox_pass;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox textBoxLogger;
		private System.Windows.Forms.Label label5;
		
		// to send 
		private Planet[]	planets;
		// the alliance server's address, from the program's config file
		private string		server_url=ConfigurationManager.AppSettings["AllianceServer"];

		public SendToServer(GalaxyBase ptr)
		{
			base_ptr=ptr;
			
			planets=(Planet[])base_ptr.GetPlanetsToSend();
			
			// setting up the form
			InitializeComponent();
			
			// This runs after InitializeComponent because label_pl does not exist before it.
			label_pl.Text=label_pl.Text+" "+planets.Length.ToString();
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
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.button_send = new System.Windows.Forms.Button();
			this.button_cancel = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.textbox_sent_planets = new System.Windows.Forms.TextBox();
			this.label_pl = new System.Windows.Forms.Label();
			this.textbox_login = new System.Windows.Forms.TextBox();
			this.textbox_pass = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.textBoxLogger = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// progressBar
			// 
			this.progressBar.Location = new System.Drawing.Point(24, 192);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(368, 16);
			this.progressBar.TabIndex = 0;
			// 
			// button_send
			// 
			this.button_send.Location = new System.Drawing.Point(320, 80);
			this.button_send.Name = "button_send";
			this.button_send.Size = new System.Drawing.Size(75, 23);
			this.button_send.TabIndex = 1;
			this.button_send.Text = "Wyślij!";
			this.button_send.Click += new System.EventHandler(this.button_send_Click);
			// 
			// button_cancel
			// 
			this.button_cancel.Location = new System.Drawing.Point(320, 136);
			this.button_cancel.Name = "button_cancel";
			this.button_cancel.Size = new System.Drawing.Size(75, 23);
			this.button_cancel.TabIndex = 2;
			this.button_cancel.Text = "Anuluj";
			this.button_cancel.Click += new System.EventHandler(this.button_cancel_Click);
			// 
			// label1
			// 
			this.label1.ForeColor = System.Drawing.Color.Red;
			this.label1.Location = new System.Drawing.Point(120, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(192, 32);
			this.label1.TabIndex = 3;
			this.label1.Text = "Wersja testowa! Może się zdarzyć, że coś nie będzie działać!";
			this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(48, 128);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(96, 16);
			this.label2.TabIndex = 4;
			this.label2.Text = "Wysłane planety:";
			// 
			// textbox_sent_planets
			// 
			this.textbox_sent_planets.Location = new System.Drawing.Point(48, 152);
			this.textbox_sent_planets.Name = "textbox_sent_planets";
			this.textbox_sent_planets.ReadOnly = true;
			this.textbox_sent_planets.Size = new System.Drawing.Size(100, 20);
			this.textbox_sent_planets.TabIndex = 6;
			this.textbox_sent_planets.Text = "0";
			// 
			// label_pl
			// 
			this.label_pl.Location = new System.Drawing.Point(48, 96);
			this.label_pl.Name = "label_pl";
			this.label_pl.Size = new System.Drawing.Size(216, 16);
			this.label_pl.TabIndex = 8;
			this.label_pl.Text = "Planet do wysłania:";
			// 
			// textbox_login
			// 
			this.textbox_login.Location = new System.Drawing.Point(48, 64);
			this.textbox_login.Name = "textbox_login";
			this.textbox_login.Size = new System.Drawing.Size(100, 20);
			this.textbox_login.TabIndex = 9;
			// 
			// textbox_pass
			// 
			this.textbox_pass.Location = new System.Drawing.Point(200, 64);
			this.textbox_pass.Name = "textbox_pass";
			this.textbox_pass.PasswordChar = '*';
			this.textbox_pass.Size = new System.Drawing.Size(100, 20);
			this.textbox_pass.TabIndex = 10;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(48, 48);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(100, 16);
			this.label4.TabIndex = 11;
			this.label4.Text = "Login:";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(200, 48);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(100, 16);
			this.label5.TabIndex = 12;
			this.label5.Text = "Hasło:";
			// 
			// textBoxLogger
			// 
			this.textBoxLogger.Location = new System.Drawing.Point(24, 214);
			this.textBoxLogger.Multiline = true;
			this.textBoxLogger.Name = "textBoxLogger";
			this.textBoxLogger.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBoxLogger.Size = new System.Drawing.Size(368, 106);
			this.textBoxLogger.TabIndex = 13;
			// 
			// SendToServer
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(416, 332);
			this.Controls.Add(this.textBoxLogger);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.textbox_pass);
			this.Controls.Add(this.textbox_login);
			this.Controls.Add(this.label_pl);
			this.Controls.Add(this.textbox_sent_planets);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.button_cancel);
			this.Controls.Add(this.button_send);
			this.Controls.Add(this.progressBar);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "SendToServer";
			this.Text = "SendToServer";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void button_send_Click(object sender, System.EventArgs e)
		{
			if(textbox_login.Text=="")
			{
				textBoxLogger.AppendText("Podaj login!\r\n");
				return;
			}
			// The bar counts planets, not reports; with no planets the loop is skipped and nothing
			// is posted.
			progressBar.Maximum=planets.Length;
			progressBar.Value=0;
			textbox_sent_planets.Text="0";
			int sent=0;
			WebClient client=new WebClient();
			foreach(Planet plt in planets)
			{
				NameValueCollection fields=new NameValueCollection();
				fields.Add("login",textbox_login.Text);
				fields.Add("password",textbox_pass.Text);
				fields.Add("cords",plt.Cords.ToLeadingZeroString());
				fields.Add("name",plt.PlanetName);
				// A planet without an owner sends empty tag and player fields.
				fields.Add("tag",plt.Owner==null ? "" : plt.Owner.PlayerAlly);
				fields.Add("player",plt.Owner==null ? "" : plt.Owner.PlayerName);
				fields.Add("moon",plt.HasMoon ? "1" : "0");
				ArrayList reports=new ArrayList();
				// Planet reports are numbered first and moon reports after them, in one shared
				// sequence.
				for(int i=0;i<plt.SpyReportPlanetCount;i++)
					AddReport(fields,reports,plt.GetSpyReport(i),false);
				for(int i=0;i<plt.SpyReportMoonCount;i++)
					AddReport(fields,reports,plt.GetSpyReportMoon(i),true);
				fields.Add("reports",reports.Count.ToString());
				try
				{
					// UploadValues posts the fields as a form to server_url, making one request
					// per planet.
					client.UploadValues(server_url,fields);
				}
				catch(WebException ex)
				{
					// refused or no answer: the rest is not sent
					textBoxLogger.AppendText(plt.Cords.ToString()+": "+ex.Message+"\r\n");
					// Returning here leaves this planet's reports and all later planets unsent,
					// and the counter shows how many planets succeeded.
					return;
				}
				foreach(SpyReport spy in reports)
				{
					spy.sent=true;
				}
				sent++;
				textbox_sent_planets.Text=sent.ToString();
				progressBar.Value=sent;
			}
		}

		/// <summary>
		/// Adds an unsent report's fields, numbered in the order the reports are added.
		/// </summary>
		private void AddReport(NameValueCollection fields,ArrayList reports,SpyReport spy,bool moon)
		{
			// A report already marked sent is skipped and takes no number.
			if(spy.sent)
			{
				return;
			}
			// The prefix uses the count before adding, so with two reports already collected the
			// next fields are report2_moon, report2_date and so on; the caller then sends the
			// final count as reports.
			string r="report"+reports.Count.ToString()+"_";
			fields.Add(r+"moon",moon ? "1" : "0");
			fields.Add(r+"date",spy.ScanDate.ToString("yyyy-MM-dd HH:mm:ss"));
			fields.Add(r+"metal",spy.Minerals.Metal.ToString());
			fields.Add(r+"crystal",spy.Minerals.Cristal.ToString());
			fields.Add(r+"deuterium",spy.Minerals.Deuterium.ToString());
			fields.Add(r+"energy",spy.Energy.ToString());
			fields.Add(r+"level",spy.ScanLevel.ToString());
			fields.Add(r+"data",spy.GetImplodedDataString());
			reports.Add(spy);
		}

		private void button_cancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
