/*
 * The main window keeps one GalaxyBase and one Options object for the whole session and routes
 * everything through them. Text copied to the clipboard, either on a button press or picked up by
 * a one-second timer, is offered to the base's parsers, and the view then jumps to the coordinates
 * the base last filled. The galaxy and system spinners choose which fifteen positions the list
 * shows. The selected row and the four view toggles decide what the details box and value labels
 * show. Notes typed into the details box go back into the base through SaveNotes before the shown
 * position changes and before any save or save prompt.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using System.Xml.Serialization;

using GalaxyMaster.GalaxyBaseKernel;
using GalaxyMaster.Interface;
using GalaxyMaster.Languages;
using GalaxyMaster.Languages.Kernel;
using GalaxyMaster.Languages.Interface;
using GalaxyMaster.Languages.Messages;

namespace GalaxyMaster
{
	/// <summary>
	/// The main window: one solar system of the base at a time, the details of the selected
	/// position and the main menu.
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem menuFile;
		private System.Windows.Forms.MenuItem menuFileLoad;
		private System.Windows.Forms.MenuItem menuFileNewBase;
		private System.Windows.Forms.MenuItem menuFileSave;
		private System.Windows.Forms.MenuItem menuFileSaveAs;
		private System.Windows.Forms.MenuItem menuFileExit;
		private System.Windows.Forms.MenuItem menuGalaxy;
		private System.Windows.Forms.MenuItem menuGalaxyAddFromClipboard;
		private System.Windows.Forms.MenuItem menuGalaxySearch;
		private System.Windows.Forms.MenuItem menuGalaxyCleanBase;
		private System.Windows.Forms.MenuItem menuGalaxySend;
		private System.Windows.Forms.MenuItem menuSettings;
		private System.Windows.Forms.MenuItem menuSettingsOptions;
		private System.Windows.Forms.MenuItem menuHelp;
		private System.Windows.Forms.MenuItem menuHelpAbout;
		private System.Windows.Forms.NumericUpDown numericGalaxy;
		private System.Windows.Forms.NumericUpDown numericSystem;
		private System.Windows.Forms.Button ButtonAddFromClipboard;
		private System.Windows.Forms.ListView listViewSystem;
		private System.Windows.Forms.ColumnHeader columnCords;
		private System.Windows.Forms.ColumnHeader columnName;
		private System.Windows.Forms.ColumnHeader columnMoon;
		private System.Windows.Forms.ColumnHeader columnTag;
		private System.Windows.Forms.ColumnHeader columnPlayer;
		private System.Windows.Forms.Label LabelFleetValue;
		private System.Windows.Forms.Label LabelDefenseValue;
		private System.Windows.Forms.Label LabelDebris;
		private System.Windows.Forms.Label LabelSpyFromPlanet;
		private System.Windows.Forms.Label LabelSpyFromMoon;
		private System.Windows.Forms.CheckBox CheckBoxPlanet;
		private System.Windows.Forms.CheckBox CheckBoxMoon;
		private System.Windows.Forms.CheckBox CheckBoxBattleReport;
		private System.Windows.Forms.CheckBox CheckBoxNotes;
		private System.Windows.Forms.TextBox textBoxDetails;
		private System.Windows.Forms.StatusBar statusBar;
		private System.Windows.Forms.Timer timerClipboard;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Replaced by a fresh base on "new base"; the search, clean and send dialogs are handed
		/// this same object, so they act on the live base.
		/// </summary>
		private GalaxyBase galaxy_base = new GalaxyBase();
		/// <summary>
		/// Replaced wholesale by LoadOptions and by the settings dialog; an empty LastFile means
		/// the base has no file yet.
		/// </summary>
		private Options options = new Options();
		// the position whose details the text box shows
		private Coordinates shown_cords;
		// the clipboard text the monitor saw last
		private string last_clipboard;
		// the options are kept in this file beside the program
		private static string options_file = Path.Combine(Application.StartupPath, "Options.xml");
		// what the file dialogs offer
		private const string base_files = "Baza galaktyki (*.gmb)|*.gmb|Wszystkie pliki (*.*)|*.*";

		public MainForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Options must be read before ApplyOptions starts the clipboard timer and before
			// LastFile is consulted.
			LoadOptions();
			ApplyOptions();
			if(options.LoadAtStartup && options.LastFile != "")
			{
				LoadBase(options.LastFile);
			}
			// Runs whether or not a base was loaded, so the list is always built and placed at the
			// starting coordinates.
			ShowPosition(options.StartingCords);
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
			this.components = new System.ComponentModel.Container();
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.menuFile = new System.Windows.Forms.MenuItem();
			this.menuFileLoad = new System.Windows.Forms.MenuItem();
			this.menuFileNewBase = new System.Windows.Forms.MenuItem();
			this.menuFileSave = new System.Windows.Forms.MenuItem();
			this.menuFileSaveAs = new System.Windows.Forms.MenuItem();
			this.menuFileExit = new System.Windows.Forms.MenuItem();
			this.menuGalaxy = new System.Windows.Forms.MenuItem();
			this.menuGalaxyAddFromClipboard = new System.Windows.Forms.MenuItem();
			this.menuGalaxySearch = new System.Windows.Forms.MenuItem();
			this.menuGalaxyCleanBase = new System.Windows.Forms.MenuItem();
			this.menuGalaxySend = new System.Windows.Forms.MenuItem();
			this.menuSettings = new System.Windows.Forms.MenuItem();
			this.menuSettingsOptions = new System.Windows.Forms.MenuItem();
			this.menuHelp = new System.Windows.Forms.MenuItem();
			this.menuHelpAbout = new System.Windows.Forms.MenuItem();
			this.numericGalaxy = new System.Windows.Forms.NumericUpDown();
			this.numericSystem = new System.Windows.Forms.NumericUpDown();
			this.ButtonAddFromClipboard = new System.Windows.Forms.Button();
			this.listViewSystem = new System.Windows.Forms.ListView();
			this.columnCords = new System.Windows.Forms.ColumnHeader();
			this.columnName = new System.Windows.Forms.ColumnHeader();
			this.columnMoon = new System.Windows.Forms.ColumnHeader();
			this.columnTag = new System.Windows.Forms.ColumnHeader();
			this.columnPlayer = new System.Windows.Forms.ColumnHeader();
			this.LabelFleetValue = new System.Windows.Forms.Label();
			this.LabelDefenseValue = new System.Windows.Forms.Label();
			this.LabelDebris = new System.Windows.Forms.Label();
			this.LabelSpyFromPlanet = new System.Windows.Forms.Label();
			this.LabelSpyFromMoon = new System.Windows.Forms.Label();
			this.CheckBoxPlanet = new System.Windows.Forms.CheckBox();
			this.CheckBoxMoon = new System.Windows.Forms.CheckBox();
			this.CheckBoxBattleReport = new System.Windows.Forms.CheckBox();
			this.CheckBoxNotes = new System.Windows.Forms.CheckBox();
			this.textBoxDetails = new System.Windows.Forms.TextBox();
			this.statusBar = new System.Windows.Forms.StatusBar();
			this.timerClipboard = new System.Windows.Forms.Timer(this.components);
			((System.ComponentModel.ISupportInitialize)(this.numericGalaxy)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericSystem)).BeginInit();
			this.SuspendLayout();
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.menuFile,
																					 this.menuGalaxy,
																					 this.menuSettings,
																					 this.menuHelp});
			// 
			// menuFile
			// 
			this.menuFile.Index = 0;
			this.menuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.menuFileLoad,
																					 this.menuFileNewBase,
																					 this.menuFileSave,
																					 this.menuFileSaveAs,
																					 this.menuFileExit});
			this.menuFile.Text = MainMenuGUI.MenuFile;
			// 
			// menuFileLoad
			// 
			this.menuFileLoad.Index = 0;
			this.menuFileLoad.Text = MainMenuGUI.MenuFileLoad;
			this.menuFileLoad.Click += new System.EventHandler(this.menuFileLoad_Click);
			// 
			// menuFileNewBase
			// 
			this.menuFileNewBase.Index = 1;
			this.menuFileNewBase.Text = MainMenuGUI.MenuFileNewBase;
			this.menuFileNewBase.Click += new System.EventHandler(this.menuFileNewBase_Click);
			// 
			// menuFileSave
			// 
			this.menuFileSave.Index = 2;
			this.menuFileSave.Text = MainMenuGUI.MenuFileSave;
			this.menuFileSave.Click += new System.EventHandler(this.menuFileSave_Click);
			// 
			// menuFileSaveAs
			// 
			this.menuFileSaveAs.Index = 3;
			this.menuFileSaveAs.Text = MainMenuGUI.MenuFileSaveAs;
			this.menuFileSaveAs.Click += new System.EventHandler(this.menuFileSaveAs_Click);
			// 
			// menuFileExit
			// 
			this.menuFileExit.Index = 4;
			this.menuFileExit.Text = MainMenuGUI.MenuFileExit;
			this.menuFileExit.Click += new System.EventHandler(this.menuFileExit_Click);
			// 
			// menuGalaxy
			// 
			this.menuGalaxy.Index = 1;
			this.menuGalaxy.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.menuGalaxyAddFromClipboard,
																					   this.menuGalaxySearch,
																					   this.menuGalaxyCleanBase,
																					   this.menuGalaxySend});
			this.menuGalaxy.Text = MainMenuGUI.MenuGalaxy;
			// 
			// menuGalaxyAddFromClipboard
			// 
			this.menuGalaxyAddFromClipboard.Index = 0;
			this.menuGalaxyAddFromClipboard.Text = MainMenuGUI.MenuGalaxyAddFromClipboard;
			this.menuGalaxyAddFromClipboard.Click += new System.EventHandler(this.AddFromClipboard_Click);
			// 
			// menuGalaxySearch
			// 
			this.menuGalaxySearch.Index = 1;
			this.menuGalaxySearch.Text = MainMenuGUI.MenuGalaxySearch;
			this.menuGalaxySearch.Click += new System.EventHandler(this.menuGalaxySearch_Click);
			// 
			// menuGalaxyCleanBase
			// 
			this.menuGalaxyCleanBase.Index = 2;
			this.menuGalaxyCleanBase.Text = MainMenuGUI.MenuGalaxyCleanBase;
			this.menuGalaxyCleanBase.Click += new System.EventHandler(this.menuGalaxyCleanBase_Click);
			// 
			// menuGalaxySend
			// 
			this.menuGalaxySend.Index = 3;
			this.menuGalaxySend.Text = "Wyślij na serwer...";
			this.menuGalaxySend.Click += new System.EventHandler(this.menuGalaxySend_Click);
			// 
			// menuSettings
			// 
			this.menuSettings.Index = 2;
			this.menuSettings.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.menuSettingsOptions});
			this.menuSettings.Text = MainMenuGUI.MenuSettings;
			// 
			// menuSettingsOptions
			// 
			this.menuSettingsOptions.Index = 0;
			this.menuSettingsOptions.Text = MainMenuGUI.MenuSettingsOptions;
			this.menuSettingsOptions.Click += new System.EventHandler(this.menuSettingsOptions_Click);
			// 
			// menuHelp
			// 
			this.menuHelp.Index = 3;
			this.menuHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.menuHelpAbout});
			this.menuHelp.Text = MainMenuGUI.MenuHelp;
			// 
			// menuHelpAbout
			// 
			this.menuHelpAbout.Index = 0;
			this.menuHelpAbout.Text = MainMenuGUI.MenuHelpAbout;
			this.menuHelpAbout.Click += new System.EventHandler(this.menuHelpAbout_Click);
			// 
			// numericGalaxy
			// 
			this.numericGalaxy.Location = new System.Drawing.Point(8, 10);
			this.numericGalaxy.Maximum = new System.Decimal(new int[] {
																		  9,
																		  0,
																		  0,
																		  0});
			this.numericGalaxy.Minimum = new System.Decimal(new int[] {
																		  1,
																		  0,
																		  0,
																		  0});
			this.numericGalaxy.Name = "numericGalaxy";
			this.numericGalaxy.Size = new System.Drawing.Size(48, 20);
			this.numericGalaxy.TabIndex = 0;
			this.numericGalaxy.Value = new System.Decimal(new int[] {
																		1,
																		0,
																		0,
																		0});
			this.numericGalaxy.ValueChanged += new System.EventHandler(this.numeric_ValueChanged);
			// 
			// numericSystem
			// 
			this.numericSystem.Location = new System.Drawing.Point(64, 10);
			this.numericSystem.Maximum = new System.Decimal(new int[] {
																		  499,
																		  0,
																		  0,
																		  0});
			this.numericSystem.Minimum = new System.Decimal(new int[] {
																		  1,
																		  0,
																		  0,
																		  0});
			this.numericSystem.Name = "numericSystem";
			this.numericSystem.Size = new System.Drawing.Size(56, 20);
			this.numericSystem.TabIndex = 1;
			this.numericSystem.Value = new System.Decimal(new int[] {
																		1,
																		0,
																		0,
																		0});
			this.numericSystem.ValueChanged += new System.EventHandler(this.numeric_ValueChanged);
			// 
			// ButtonAddFromClipboard
			// 
			this.ButtonAddFromClipboard.BackColor = InterfaceColors.ControlBgColor;
			this.ButtonAddFromClipboard.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.ButtonAddFromClipboard.ForeColor = InterfaceColors.MainText;
			this.ButtonAddFromClipboard.Location = new System.Drawing.Point(136, 8);
			this.ButtonAddFromClipboard.Name = "ButtonAddFromClipboard";
			this.ButtonAddFromClipboard.Size = new System.Drawing.Size(160, 24);
			this.ButtonAddFromClipboard.TabIndex = 2;
			this.ButtonAddFromClipboard.Text = MainFormGUI.ButtonAddFromClipboard;
			this.ButtonAddFromClipboard.Click += new System.EventHandler(this.AddFromClipboard_Click);
			// 
			// listViewSystem
			// 
			this.listViewSystem.BackColor = InterfaceColors.MainFormBg;
			this.listViewSystem.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							 this.columnCords,
																							 this.columnName,
																							 this.columnMoon,
																							 this.columnTag,
																							 this.columnPlayer});
			this.listViewSystem.ForeColor = InterfaceColors.MainText;
			this.listViewSystem.FullRowSelect = true;
			this.listViewSystem.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.listViewSystem.HideSelection = true;
			this.listViewSystem.Location = new System.Drawing.Point(8, 40);
			this.listViewSystem.MultiSelect = false;
			this.listViewSystem.Name = "listViewSystem";
			this.listViewSystem.Size = new System.Drawing.Size(472, 304);
			this.listViewSystem.TabIndex = 3;
			this.listViewSystem.View = System.Windows.Forms.View.Details;
			this.listViewSystem.SelectedIndexChanged += new System.EventHandler(this.listViewSystem_SelectedIndexChanged);
			// 
			// columnCords
			// 
			this.columnCords.Text = "Położenie";
			this.columnCords.Width = 70;
			// 
			// columnName
			// 
			this.columnName.Text = "Nazwa";
			this.columnName.Width = 130;
			// 
			// columnMoon
			// 
			this.columnMoon.Text = "";
			this.columnMoon.Width = 24;
			// 
			// columnTag
			// 
			this.columnTag.Text = "Sojusz";
			this.columnTag.Width = 80;
			// 
			// columnPlayer
			// 
			this.columnPlayer.Text = "Gracz";
			this.columnPlayer.Width = 150;
			// 
			// LabelFleetValue
			// 
			this.LabelFleetValue.Location = new System.Drawing.Point(488, 40);
			this.LabelFleetValue.Name = "LabelFleetValue";
			this.LabelFleetValue.Size = new System.Drawing.Size(264, 32);
			this.LabelFleetValue.TabIndex = 4;
			// 
			// LabelDefenseValue
			// 
			this.LabelDefenseValue.Location = new System.Drawing.Point(488, 80);
			this.LabelDefenseValue.Name = "LabelDefenseValue";
			this.LabelDefenseValue.Size = new System.Drawing.Size(264, 32);
			this.LabelDefenseValue.TabIndex = 5;
			// 
			// LabelDebris
			// 
			this.LabelDebris.Location = new System.Drawing.Point(488, 120);
			this.LabelDebris.Name = "LabelDebris";
			this.LabelDebris.Size = new System.Drawing.Size(264, 16);
			this.LabelDebris.TabIndex = 6;
			// 
			// LabelSpyFromPlanet
			// 
			this.LabelSpyFromPlanet.Location = new System.Drawing.Point(488, 144);
			this.LabelSpyFromPlanet.Name = "LabelSpyFromPlanet";
			this.LabelSpyFromPlanet.Size = new System.Drawing.Size(264, 16);
			this.LabelSpyFromPlanet.TabIndex = 7;
			// 
			// LabelSpyFromMoon
			// 
			this.LabelSpyFromMoon.Location = new System.Drawing.Point(488, 168);
			this.LabelSpyFromMoon.Name = "LabelSpyFromMoon";
			this.LabelSpyFromMoon.Size = new System.Drawing.Size(264, 16);
			this.LabelSpyFromMoon.TabIndex = 8;
			// 
			// CheckBoxPlanet
			// 
			this.CheckBoxPlanet.Appearance = System.Windows.Forms.Appearance.Button;
			this.CheckBoxPlanet.AutoCheck = false;
			this.CheckBoxPlanet.BackColor = InterfaceColors.ControlBgColorChecked;
			this.CheckBoxPlanet.Checked = true;
			this.CheckBoxPlanet.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.CheckBoxPlanet.Location = new System.Drawing.Point(8, 352);
			this.CheckBoxPlanet.Name = "CheckBoxPlanet";
			this.CheckBoxPlanet.Size = new System.Drawing.Size(112, 24);
			this.CheckBoxPlanet.TabIndex = 9;
			this.CheckBoxPlanet.Text = MainFormGUI.CheckBoxPlanet;
			this.CheckBoxPlanet.Click += new System.EventHandler(this.CheckBoxView_Click);
			// 
			// CheckBoxMoon
			// 
			this.CheckBoxMoon.Appearance = System.Windows.Forms.Appearance.Button;
			this.CheckBoxMoon.AutoCheck = false;
			this.CheckBoxMoon.BackColor = InterfaceColors.ControlBgColor;
			this.CheckBoxMoon.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.CheckBoxMoon.Location = new System.Drawing.Point(128, 352);
			this.CheckBoxMoon.Name = "CheckBoxMoon";
			this.CheckBoxMoon.Size = new System.Drawing.Size(112, 24);
			this.CheckBoxMoon.TabIndex = 10;
			this.CheckBoxMoon.Text = MainFormGUI.CheckBoxMoon;
			this.CheckBoxMoon.Click += new System.EventHandler(this.CheckBoxView_Click);
			// 
			// CheckBoxBattleReport
			// 
			this.CheckBoxBattleReport.Appearance = System.Windows.Forms.Appearance.Button;
			this.CheckBoxBattleReport.AutoCheck = false;
			this.CheckBoxBattleReport.BackColor = InterfaceColors.ControlBgColor;
			this.CheckBoxBattleReport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.CheckBoxBattleReport.Location = new System.Drawing.Point(248, 352);
			this.CheckBoxBattleReport.Name = "CheckBoxBattleReport";
			this.CheckBoxBattleReport.Size = new System.Drawing.Size(112, 24);
			this.CheckBoxBattleReport.TabIndex = 11;
			this.CheckBoxBattleReport.Text = MainFormGUI.CheckBoxBattleReport;
			this.CheckBoxBattleReport.Click += new System.EventHandler(this.CheckBoxView_Click);
			// 
			// CheckBoxNotes
			// 
			this.CheckBoxNotes.Appearance = System.Windows.Forms.Appearance.Button;
			this.CheckBoxNotes.AutoCheck = false;
			this.CheckBoxNotes.BackColor = InterfaceColors.ControlBgColor;
			this.CheckBoxNotes.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.CheckBoxNotes.Location = new System.Drawing.Point(368, 352);
			this.CheckBoxNotes.Name = "CheckBoxNotes";
			this.CheckBoxNotes.Size = new System.Drawing.Size(112, 24);
			this.CheckBoxNotes.TabIndex = 12;
			this.CheckBoxNotes.Text = MainFormGUI.CheckBoxNotes;
			this.CheckBoxNotes.Click += new System.EventHandler(this.CheckBoxView_Click);
			// 
			// textBoxDetails
			// 
			this.textBoxDetails.BackColor = InterfaceColors.MainFormBg;
			this.textBoxDetails.Font = new System.Drawing.Font("Courier New", 8.25F);
			this.textBoxDetails.ForeColor = InterfaceColors.MainText;
			this.textBoxDetails.Location = new System.Drawing.Point(8, 384);
			this.textBoxDetails.Multiline = true;
			this.textBoxDetails.Name = "textBoxDetails";
			this.textBoxDetails.ReadOnly = true;
			this.textBoxDetails.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBoxDetails.Size = new System.Drawing.Size(744, 232);
			this.textBoxDetails.TabIndex = 13;
			this.textBoxDetails.WordWrap = false;
			this.textBoxDetails.Leave += new System.EventHandler(this.textBoxDetails_Leave);
			// 
			// statusBar
			// 
			this.statusBar.Location = new System.Drawing.Point(0, 624);
			this.statusBar.Name = "statusBar";
			this.statusBar.Size = new System.Drawing.Size(760, 22);
			this.statusBar.TabIndex = 14;
			// 
			// timerClipboard
			// 
			this.timerClipboard.Interval = 1000;
			this.timerClipboard.Tick += new System.EventHandler(this.timerClipboard_Tick);
			// 
			// MainForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = InterfaceColors.MainFormBg;
			this.ClientSize = new System.Drawing.Size(760, 646);
			this.Controls.Add(this.statusBar);
			this.Controls.Add(this.textBoxDetails);
			this.Controls.Add(this.CheckBoxNotes);
			this.Controls.Add(this.CheckBoxBattleReport);
			this.Controls.Add(this.CheckBoxMoon);
			this.Controls.Add(this.CheckBoxPlanet);
			this.Controls.Add(this.LabelSpyFromMoon);
			this.Controls.Add(this.LabelSpyFromPlanet);
			this.Controls.Add(this.LabelDebris);
			this.Controls.Add(this.LabelDefenseValue);
			this.Controls.Add(this.LabelFleetValue);
			this.Controls.Add(this.listViewSystem);
			this.Controls.Add(this.ButtonAddFromClipboard);
			this.Controls.Add(this.numericSystem);
			this.Controls.Add(this.numericGalaxy);
			this.ForeColor = InterfaceColors.MainText;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Menu = this.mainMenu;
			this.Name = "MainForm";
			this.Text = "GalaxyMaster";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.MainForm_Closing);
			((System.ComponentModel.ISupportInitialize)(this.numericGalaxy)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericSystem)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			// The form's texts come from the language classes, so the language file is loaded
			// before the form is built; if it fails, the program ends without a window.
			if(!LanguageLoader.LoadLanguage(Path.Combine(Application.StartupPath, "Polski.xml")))
			{
				return;
			}
			Application.Run(new MainForm());
		}

		private void LoadOptions()
		{
			try
			{
				using(FileStream fs = new FileStream(options_file, FileMode.Open))
				{
					// Any read or parse error lands in the catch below.
					options = (Options)new XmlSerializer(typeof(Options)).Deserialize(fs);
				}
			}
			catch(Exception)
			{
				// no options file yet, or one that can't be read: the defaults stay
				options = new Options();
			}
		}

		private void SaveOptions()
		{
			try
			{
				// FileMode.Create truncates an existing file, so the XML always holds exactly the
				// current options.
				using(FileStream fs = new FileStream(options_file, FileMode.Create))
				{
					new XmlSerializer(typeof(Options)).Serialize(fs, options);
				}
			}
			catch(Exception)
			{
				// the program's folder is not writable: the options live until exit
			}
		}

		private void ApplyOptions()
		{
			// the monitor adds only what is copied after it starts
			if(options.ClipMonitor && !timerClipboard.Enabled)
			{
				// Only when the timer is being switched on: text already on the clipboard is
				// marked as seen. A timer that is already running keeps its last_clipboard, so
				// reapplying options skips nothing.
				last_clipboard = Clipboard.GetText();
			}
			timerClipboard.Enabled = options.ClipMonitor;
		}

		//
		// browsing
		//

		private int SelectedPlace
		{
			get
			{
				// With no selection the first place is reported, so callers that pass this to
				// ShowSystem always get a selected row.
				if(listViewSystem.SelectedIndices.Count == 0) return 1;
				return listViewSystem.SelectedIndices[0] + 1;
			}
		}

		private void ShowPosition(Coordinates crd)
		{
			// Setting a different Value raises ValueChanged, which rebuilds the list once already;
			// the final ShowSystem rebuilds it again with the wanted place. Values outside the
			// spinner range (1-9, 1-499) make NumericUpDown throw.
			numericGalaxy.Value = crd.Galaxy;
			numericSystem.Value = crd.System;
			ShowSystem(crd.Place);
		}

		private void ShowSystem(int place)
		{
			int g = (int)numericGalaxy.Value;
			int s = (int)numericSystem.Value;

			listViewSystem.BeginUpdate();
			listViewSystem.Items.Clear();
			for(int p = 1; p <= 15; p++)
			{
				Planet plt = galaxy_base.GetPlanet(g, s, p);
				string name = "", mark = "", tag = "", player = "";
				Color player_color = InterfaceColors.MainText;
				if(plt != null)
				{
					name = plt.PlanetName;
					// A position with asteroids shows "Z" even when it also has a moon.
					if(plt.HasAsteroids) mark = "Z";
					else if(plt.HasMoon) mark = "M";
					if(plt.Owner != null)
					{
						tag = plt.Owner.PlayerAlly;
						player = plt.Owner.PlayerName;
						// Only one colour is applied: a noob check wins over holiday, holiday over
						// inactive.
						if(plt.Owner.IsNoob()) player_color = InterfaceColors.Noob;
						else if(plt.Owner.IsOnHoliday()) player_color = InterfaceColors.Holiday;
						else if(plt.Owner.IsInactive()) player_color = InterfaceColors.Inactive;
					}
				}
				ListViewItem item = new ListViewItem(new Coordinates(g, s, p).ToString());
				// Without this the per-subitem colours given below would be ignored.
				item.UseItemStyleForSubItems = false;
				item.SubItems.Add(name);
				item.SubItems.Add(mark);
				item.SubItems.Add(tag, InterfaceColors.AllyTag, InterfaceColors.MainFormBg, listViewSystem.Font);
				item.SubItems.Add(player, player_color, InterfaceColors.MainFormBg, listViewSystem.Font);
				listViewSystem.Items.Add(item);
			}
			listViewSystem.EndUpdate();
			// Selecting raises SelectedIndexChanged, which refreshes the details for the new row.
			listViewSystem.Items[place - 1].Selected = true;
		}

		private void numeric_ValueChanged(object sender, System.EventArgs e)
		{
			ShowSystem(SelectedPlace);
		}

		//
		// planet details
		//

		private void listViewSystem_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// the selected row keeps a background of its own while the list has no focus
			foreach(ListViewItem item in listViewSystem.Items)
			{
				// Every row is repainted so that only the selected one carries the highlight
				// background.
				foreach(ListViewItem.ListViewSubItem sub in item.SubItems) sub.BackColor = item.Selected ? InterfaceColors.ControlBgColor : InterfaceColors.MainFormBg;
			}
			ShowDetails();
		}

		private void CheckBoxView_Click(object sender, System.EventArgs e)
		{
			// AutoCheck is off, so only this loop changes the boxes: the clicked one is checked
			// and the rest cleared, leaving exactly one view active.
			foreach(CheckBox box in new CheckBox[] {CheckBoxPlanet, CheckBoxMoon, CheckBoxBattleReport, CheckBoxNotes})
			{
				box.Checked = (box == sender);
				box.BackColor = box.Checked ? InterfaceColors.ControlBgColorChecked : InterfaceColors.ControlBgColor;
			}
			ShowDetails();
		}

		private string ResourcesText(Resources res)
		{
			// For Metal 1000, Cristal 500, Deuterium 0 this yields the three labels each followed
			// by its number, with two spaces between pairs.
			return OtherStrings.Metal + " " + res.Metal + "  " + OtherStrings.Cristal + " " + res.Cristal + "  " + OtherStrings.Deuterium + " " + res.Deuterium;
		}

		private void ShowDetails()
		{
			// Must come first, while shown_cords still names the position whose notes are in the
			// box.
			SaveNotes();
			shown_cords = null;
			if(listViewSystem.SelectedIndices.Count > 0)
			{
				shown_cords = new Coordinates((int)numericGalaxy.Value, (int)numericSystem.Value, SelectedPlace);
			}
			// The cast to object makes this a reference null test, bypassing any == defined on
			// Coordinates.
			Planet plt = (object)shown_cords == null ? null : galaxy_base.GetPlanet(shown_cords);
			SpyReport spy = null;
			string text;

			if(CheckBoxNotes.Checked)
			{
				// An empty position gets an empty, editable box; notes typed there are stored at
				// its coordinates by SaveNotes.
				text = (plt == null) ? "" : plt.Notes;
			}
			else if(plt == null)
			{
				text = InfoMessages.PlanetIsEmpty;
			}
			else if(CheckBoxPlanet.Checked)
			{
				text = InfoMessages.NoReportsFromPlanet;
				if(plt.SpyReportPlanetCount > 0)
				{
					// Report 0 is both displayed and used for the fleet and defence values below.
					spy = plt.GetSpyReport(0);
					text = new SpyReportGenerator().Generate(spy, plt.Cords, plt.PlanetName);
				}
			}
			else if(CheckBoxMoon.Checked)
			{
				text = InfoMessages.NoReportsFromMoon;
				if(plt.SpyReportMoonCount > 0)
				{
					spy = plt.GetSpyReportMoon(0);
					text = new SpyReportGenerator().Generate(spy, plt.Cords, OtherStrings.Moon);
				}
			}
			else
			{
				text = InfoMessages.NoBattleReport;
				for(int i = 0; i < plt.BattleReportCount; i++)
				{
					// The "no report" text is cleared only once a first report exists; each report
					// is followed by a blank line.
					if(i == 0) text = "";
					text += plt.GetBattleReport(i).ToString() + "\r\n\r\n";
				}
			}

			// The box is editable only in the notes view, which is the condition SaveNotes checks.
			textBoxDetails.ReadOnly = !CheckBoxNotes.Checked;
			textBoxDetails.Text = text;
			// Filling Text would otherwise count as an edit and be written back as notes.
			textBoxDetails.Modified = false;

			// the values are the position's: the planet's newest report on every view but the moon's
			if(spy == null && plt != null && !CheckBoxMoon.Checked && plt.SpyReportPlanetCount > 0) spy = plt.GetSpyReport(0);
			// Without any report an empty SpyReport is valued instead, so the labels are always
			// filled.
			if(spy == null) spy = new SpyReport();
			LabelFleetValue.Text = MainFormGUI.LabelFleetValue + " " + ResourcesText(spy.CalculateFleets());
			LabelDefenseValue.Text = MainFormGUI.LabelDefenseValue + " " + ResourcesText(spy.CalculateDefense());
			LabelDebris.Text = MainFormGUI.LabelDebris + " " + ((plt != null && plt.HasDebris) ? "tak" : "nie");
			LabelSpyFromPlanet.Text = MainFormGUI.LabelSpyFromPlanet + " " + (plt == null ? 0 : plt.SpyReportPlanetCount);
			LabelSpyFromMoon.Text = MainFormGUI.LabelSpyFromMoon + " " + (plt == null ? 0 : plt.SpyReportMoonCount);
		}

		/// <summary>
		/// Puts notes edited in the text box into the base, at the position they were shown for.
		/// </summary>
		private void SaveNotes()
		{
			// Notes are written only if the notes view is active, the text changed since it was
			// shown, and a position is shown.
			if(!textBoxDetails.ReadOnly && textBoxDetails.Modified && (object)shown_cords != null)
			{
				galaxy_base.AddNotes(textBoxDetails.Text, shown_cords);
				// Cleared so that the Leave handler and a later ShowDetails don't add the same
				// notes twice.
				textBoxDetails.Modified = false;
			}
		}

		private void textBoxDetails_Leave(object sender, System.EventArgs e)
		{
			SaveNotes();
		}

		//
		// adding from the clipboard
		//

		private void AddText(string text)
		{
			// Stays NoData when no parser accepts the text or when one throws.
			string status = InfoMessages.NoData;
			try
			{
				int reports;
				// The parsers are tried in turn (galaxy view, spy reports capped by MaxSpyReports,
				// battle report), and the first that accepts the text ends the chain.
				if(galaxy_base.AddGalaxyFromText(text))
				{
					status = InfoMessages.GalaxyAdded;
				}
				else if((reports = galaxy_base.AddSpyReportFromText(text, options.MaxSpyReports)) > 0)
				{
					status = InfoMessages.ReportsAdded + reports;
				}
				else if(galaxy_base.AddBattleReportFromText(text))
				{
					status = InfoMessages.BattleReportAdded;
				}
			}
			catch(Exception e)
			{
				MessageBox.Show(this, e.Message, "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			statusBar.Text = status;
			if(status != InfoMessages.NoData)
			{
				// Jumps to the coordinates the base recorded for what it just took in.
				ShowPosition(galaxy_base.LastAddedCoordinates);
			}
		}

		private void AddFromClipboard_Click(object sender, System.EventArgs e)
		{
			// Recording the text here keeps the timer from adding the same clipboard contents
			// again on its next tick.
			last_clipboard = Clipboard.GetText();
			AddText(last_clipboard);
		}

		private void timerClipboard_Tick(object sender, System.EventArgs e)
		{
			string text = Clipboard.GetText();
			// Each change of clipboard text is added once; copying identical text again is ignored
			// until something different has been copied.
			if(text != last_clipboard)
			{
				last_clipboard = text;
				AddText(text);
			}
		}

		//
		// base files
		//

		/// <summary>
		/// Asks whether an unsaved base is to be saved first; false when the user cancels.
		/// </summary>
		private bool AskToSave()
		{
			SaveNotes();
			if(!galaxy_base.IsDirty)
			{
				return true;
			}
			// Yes saves (possibly through a file dialog), No discards the changes, Cancel returns
			// false.
			DialogResult answer = MessageBox.Show(this, InfoMessages.BaseNotSaved, "GalaxyMaster", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
			if(answer == DialogResult.Yes)
			{
				// A failed save, or a file dialog closed without a name, returns false, so the
				// caller stops.
				return SaveBase();
			}
			return answer == DialogResult.No;
		}

		private void LoadBase(string file)
		{
			// LastFile is stored and written at once, so a restart with LoadAtStartup reopens this
			// file.
			if(galaxy_base.Load(file))
			{
				options.LastFile = file;
				SaveOptions();
				statusBar.Text = InfoMessages.BaseLoaded;
				// The galaxy and system shown stay as they were; only the contents are refreshed.
				ShowSystem(SelectedPlace);
			}
		}

		private bool SaveBaseTo(string file)
		{
			SaveNotes();
			bool saved;
			try
			{
				// An exception from the base is treated the same as a false result.
				saved = galaxy_base.Save(file);
			}
			catch(Exception)
			{
				saved = false;
			}
			if(!saved)
			{
				statusBar.Text = ErrorMessages.BaseNotSaved;
				return false;
			}
			options.LastFile = file;
			SaveOptions();
			statusBar.Text = InfoMessages.BaseSaved;
			return true;
		}

		private bool SaveBaseAs()
		{
			SaveFileDialog dialog = new SaveFileDialog();
			dialog.Filter = base_files;
			if(dialog.ShowDialog(this) != DialogResult.OK)
			{
				return false;
			}
			return SaveBaseTo(dialog.FileName);
		}

		private bool SaveBase()
		{
			// A base that was never loaded or saved has no file, so the user is asked for a name.
			if(options.LastFile == "")
			{
				return SaveBaseAs();
			}
			return SaveBaseTo(options.LastFile);
		}

		private void menuFileNewBase_Click(object sender, System.EventArgs e)
		{
			if(AskToSave())
			{
				// Notes in the box were already moved into the old base by AskToSave, before it is
				// replaced.
				galaxy_base = new GalaxyBase();
				// the new base has no file yet
				options.LastFile = "";
				statusBar.Text = InfoMessages.CreateBase;
				ShowSystem(SelectedPlace);
			}
		}

		private void menuFileLoad_Click(object sender, System.EventArgs e)
		{
			if(AskToSave())
			{
				OpenFileDialog dialog = new OpenFileDialog();
				dialog.Filter = base_files;
				if(dialog.ShowDialog(this) == DialogResult.OK)
				{
					LoadBase(dialog.FileName);
				}
			}
		}

		private void menuFileSave_Click(object sender, System.EventArgs e)
		{
			SaveBase();
		}

		private void menuFileSaveAs_Click(object sender, System.EventArgs e)
		{
			SaveBaseAs();
		}

		private void menuFileExit_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void MainForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// With auto-save and a known file the base is saved without asking; otherwise the user
			// may cancel closing.
			if(options.AutoSave && options.LastFile != "")
			{
				SaveBaseTo(options.LastFile);
			}
			else if(!AskToSave())
			{
				e.Cancel = true;
				return;
			}
			// Written on every close that goes ahead, so LastFile and any other changes persist.
			SaveOptions();
		}

		//
		// the other menus
		//

		private void menuSettingsOptions_Click(object sender, System.EventArgs e)
		{
			AppSettingsForm dialog = new AppSettingsForm();
			// The dialog starts from the current options; on OK the object it returns becomes the
			// session's options.
			dialog.OptionsStatus = options;
			if(dialog.ShowDialog(this) == DialogResult.OK)
			{
				options = dialog.OptionsStatus;
				SaveOptions();
				ApplyOptions();
				// After the settings change the view returns to the starting coordinates.
				ShowPosition(options.StartingCords);
			}
		}

		private void menuGalaxySearch_Click(object sender, System.EventArgs e)
		{
			SearchForm dialog = new SearchForm();
			dialog.BasePointer = galaxy_base;
			if(dialog.ShowDialog(this) == DialogResult.OK)
			{
				ShowPosition(dialog.ClickedCords);
			}
		}

		private void menuGalaxyCleanBase_Click(object sender, System.EventArgs e)
		{
			CleanForm dialog = new CleanForm();
			dialog.base_ptr = galaxy_base;
			dialog.ShowDialog(this);
			// The list is rebuilt because the dialog may have changed the base.
			ShowSystem(SelectedPlace);
		}

		private void menuGalaxySend_Click(object sender, System.EventArgs e)
		{
			new SendToServer(galaxy_base).ShowDialog(this);
		}

		private void menuHelpAbout_Click(object sender, System.EventArgs e)
		{
			AssemblyName name = Assembly.GetExecutingAssembly().GetName();
			// The name and version are read from the running assembly's metadata.
			MessageBox.Show(this, name.Name + " " + name.Version.ToString(), MainMenuGUI.MenuHelpAbout, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
	}
}
