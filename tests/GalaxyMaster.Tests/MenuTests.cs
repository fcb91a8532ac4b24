/*
 * Tests the main menu items end to end: saving at exit and loading at start, a new base, the
 * options dialog, search, cleaning and About. Each test instance gets its own temporary base file.
 * SavingOptions points LastFile at it and turns on loading at start-up and automatic saving.
 * Dialog handlers are registered before the Menu call that opens the dialog, because that call
 * blocks until the modal dialog closes.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;
using GalaxyMaster.GalaxyBaseKernel;
using GalaxyMaster.Languages.Interface;
using GalaxyMaster.Languages.Messages;

namespace GalaxyMaster.Tests
{
	/// <summary>
	/// The main menu's File, Settings, Search, Clean base and About items.
	/// </summary>
	public class MenuTests : Window
	{
		/// <summary>
		/// GetTempFileName creates an empty file; xUnit builds a new instance, and so a new file,
		/// for each test.
		/// </summary>
		string file = Path.GetTempFileName();

		public override void Dispose()
		{
			// base.Dispose closes the form first, so the file is deleted only after the window is
			// gone.
			base.Dispose();
			File.Delete(file);
		}

		Options SavingOptions()
		{
			Options options = new Options();
			options.LastFile = file;
			options.LoadAtStartup = true;
			options.AutoSave = true;
			options.StartingCords = new Coordinates(1, 2, 1);
			return options;
		}

		[Fact]
		public void BaseIsSavedAtExitAndLoadedAtTheNextStart()
		{
			// An empty base is saved first so that the start-up load finds a valid file and
			// reports BaseLoaded.
			new GalaxyBase().Save(file);
			WriteOptions(SavingOptions());
			Open();
			Assert.Equal(InfoMessages.BaseLoaded, Status);
			Paste(Texts.GalaxyView);
			Menu(MainMenuGUI.MenuFileExit);
			// The form was closed by Exit; clearing the field keeps Window.Close from hiding or
			// disposing it again.
			form = null;

			Open();
			Assert.Equal("1:2", ShownSystem);
			Assert.Equal("Kolonia", Row(3).SubItems[1].Text);
			Assert.Equal(file, ReadOptions().LastFile);
		}

		[Fact]
		public void SavedBaseGivesWayToANewOneWithoutAQuestion()
		{
			Options options = SavingOptions();
			options.LoadAtStartup = false;
			WriteOptions(options);
			Open();
			Paste(Texts.GalaxyView);
			Menu(MainMenuGUI.MenuFileSave);
			Assert.Equal(InfoMessages.BaseSaved, Status);

			// The base was just saved, so no question box opens; none has a handler here.
			Menu(MainMenuGUI.MenuFileNewBase);
			Assert.Equal(InfoMessages.CreateBase, Status);
			Assert.Equal("", Row(3).SubItems[1].Text);
			GalaxyBase saved = new GalaxyBase();
			Assert.True(saved.Load(file));
			Assert.Equal("Kolonia", saved.GetPlanet(1, 2, 3).PlanetName);
		}

		[Fact]
		public void OptionsDialogSetsAndKeepsTheOptions()
		{
			Open();
			WhenShown<AppSettingsForm>(dialog =>
			{
				Find<CheckBox>(dialog, "clip_monitor").Checked = true;
				Find<TextBox>(dialog, "textBox_HomePlanet").Text = "2:3:4";
				// button1 is the button that accepts the dialog; Raise calls its protected
				// OnClick.
				Raise(Find<Button>(dialog, "button1"), "OnClick");
			});
			Menu(MainMenuGUI.MenuSettingsOptions);
			Assert.Equal("2:3", ShownSystem);
			Assert.Equal(4, SelectedPlace);
			Assert.True(ReadOptions().ClipMonitor);
			Assert.Equal(4, ReadOptions().StartingCords.Place);
		}

		[Fact]
		public void OptionsDialogStaysOpenOnABadHomePlanet()
		{
			Open();
			bool stayed = false;
			WhenShown<AppSettingsForm>(dialog =>
			{
				Find<TextBox>(dialog, "textBox_HomePlanet").Text = "abc";
				// Registered inside the dialog handler so that its timer closes the error box from
				// the dialog's modal loop. stayed is read once the box has closed.
				WhenMessageBox(caption => {});
				Raise(Find<Button>(dialog, "button1"), "OnClick");
				stayed = dialog.Visible && dialog.DialogResult == DialogResult.None;
			});
			Menu(MainMenuGUI.MenuSettingsOptions);
			Assert.True(stayed);
			// No options file exists afterwards, so the rejected options were not saved.
			Assert.False(File.Exists(OptionsFile));
		}

		[Fact]
		public void SearchShowsTheChosenPlanet()
		{
			Open();
			Paste(Texts.GalaxyView);
			Select(1);
			int found = 0;
			WhenShown<SearchForm>(dialog =>
			{
				// The search ignores case, so "alfa" finds the two ALFA planets at places 3 and 5.
				Find<TextBox>(dialog, "textBox_TAG").Text = "alfa";
				dialog.Search();
				ListView results = Find<ListView>(dialog, "listView_results");
				found = results.Items.Count;
				// Results come in place order, so Items[1] is place 5.
				results.Items[1].Selected = true;
				Raise(results, "OnDoubleClick");
			});
			Menu(MainMenuGUI.MenuGalaxySearch);
			Assert.Equal(2, found);
			Assert.Equal("1:2", ShownSystem);
			Assert.Equal(5, SelectedPlace);
		}

		[Fact]
		public void CleanBaseRemovesOldSpyReports()
		{
			Open();
			// This report is dated 01-01 and has no fleet section; it is added as the one planet
			// report of 1:2:5.
			Paste("Surowce na Stara [1:2:5] dnia 01-01 10:00:00\r\nMetal: 1 Kryształ: 2\r\nDeuter: 3 Energia: 4\r\nSzansa na kontrwywiad: 0%\r\n");
			Assert.Equal(MainFormGUI.LabelSpyFromPlanet + " 1", Get<Label>("LabelSpyFromPlanet").Text);
			WhenShown<CleanForm>(dialog =>
			{
				Button clear = Find<Button>(dialog, "button_clearSR");
				// an empty field is an error and removes nothing
				WhenMessageBox(caption => Assert.Equal("Error!", caption));
				Raise(clear, "OnClick");
				Find<TextBox>(dialog, "TextBoxSROlderThan").Text = "30";
				// This closes the box that follows a successful clean.
				WhenMessageBox(caption => {});
				Raise(clear, "OnClick");
			});
			Menu(MainMenuGUI.MenuGalaxyCleanBase);
			Assert.Equal(MainFormGUI.LabelSpyFromPlanet + " 0", Get<Label>("LabelSpyFromPlanet").Text);
		}

		[Fact]
		public void AboutNamesTheProgram()
		{
			Open();
			string shown = null;
			WhenMessageBox(caption => shown = caption);
			Menu(MainMenuGUI.MenuHelpAbout);
			// The About box's caption equals the menu item's text.
			Assert.Equal(MainMenuGUI.MenuHelpAbout, shown);
		}
	}
}
