/*
 * Drives the main window through its controls: where it opens, how a pasted galaxy view is
 * coloured, which report the details box shows, notes kept per place, and the clipboard monitor.
 * Each test opens a fresh MainForm with Window.Open. Options written before that call take effect
 * at start-up.
 */
using System;
using System.Windows.Forms;
using Xunit;
using GalaxyMaster.GalaxyBaseKernel;
using GalaxyMaster.Languages.Interface;
using GalaxyMaster.Languages.Kernel;
using GalaxyMaster.Languages.Messages;

namespace GalaxyMaster.Tests
{
	/// <summary>
	/// The jobs of the main window: start, adding from the clipboard, browsing and planet details.
	/// </summary>
	public class MainFormTests : Window
	{
		[Fact]
		public void OpensOnTheHomePlanetOfTheOptions()
		{
			Options options = new Options();
			options.StartingCords = new Coordinates(3, 100, 7);
			// The options are written before Open because MainForm reads them while starting.
			WriteOptions(options);
			Open();
			Assert.Equal("3:100", ShownSystem);
			Assert.Equal(7, SelectedPlace);
			// The list always has 15 rows for the shown system, even where places are empty.
			Assert.Equal("3:100:15", Row(15).Text);
			Assert.Equal(InfoMessages.PlanetIsEmpty, Details);
		}

		[Fact]
		public void PastedGalaxyViewIsListedInItsColours()
		{
			Open();
			Paste(Texts.GalaxyView);
			Assert.Equal(InfoMessages.GalaxyAdded, Status);
			Assert.Equal("1:2", ShownSystem);

			Assert.Equal("Kolonia", Row(3).SubItems[1].Text);
			// "M" marks the moon at place 3, and "Z" marks the destroyed planet at place 2.
			Assert.Equal("M", Row(3).SubItems[2].Text);
			Assert.Equal("ALFA", Row(3).SubItems[3].Text);
			Assert.Equal(InterfaceColors.AllyTag, Row(3).SubItems[3].ForeColor);
			// The markers after player names choose the colours: (s) gives Noob, (u) gives Holiday
			// and (i) gives Inactive, while a name without a marker keeps MainText.
			Assert.Equal(InterfaceColors.Noob, Row(3).SubItems[4].ForeColor);
			Assert.Equal(InterfaceColors.Holiday, Row(4).SubItems[4].ForeColor);
			Assert.Equal(InterfaceColors.Inactive, Row(5).SubItems[4].ForeColor);
			Assert.Equal(InterfaceColors.MainText, Row(1).SubItems[4].ForeColor);
			Assert.Equal("Z", Row(2).SubItems[2].Text);

			// Changing the system spinner reloads the list. 1:3 holds no data, so place 3 is
			// blank.
			Get<NumericUpDown>("numericSystem").Value = 3;
			Assert.Equal("1:3:3", Row(3).Text);
			Assert.Equal("", Row(3).SubItems[1].Text);
		}

		[Fact]
		public void PastedReportsShowInThePlanetDetails()
		{
			Open();
			Paste(Texts.TwoSpyReports);
			// The status ends with the number of reports added.
			Assert.Equal(InfoMessages.ReportsAdded + "2", Status);
			Assert.Equal("1:2", ShownSystem);
			Assert.Equal(3, SelectedPlace);
			Assert.StartsWith("Surowce na Kolonia [1:2:3]", Details);
			Assert.Equal(MainFormGUI.LabelFleetValue + " Metal 40000  Kryształ 20000  Deuter 0", Get<Label>("LabelFleetValue").Text);
			Assert.Equal(MainFormGUI.LabelDefenseValue + " Metal 100000  Kryształ 45000  Deuter 6000", Get<Label>("LabelDefenseValue").Text);
			Assert.Equal(MainFormGUI.LabelSpyFromMoon + " 1", Get<Label>("LabelSpyFromMoon").Text);

			// Checking Moon shows the moon report and unchecks Planet.
			Click("CheckBoxMoon");
			Assert.StartsWith("Surowce na Księżyc [1:2:3]", Details);
			Assert.Equal(InterfaceColors.ControlBgColorChecked, Get<CheckBox>("CheckBoxMoon").BackColor);
			Assert.False(Get<CheckBox>("CheckBoxPlanet").Checked);
			// the values stay the planet's on the notes view
			Click("CheckBoxNotes");
			Assert.Equal(MainFormGUI.LabelFleetValue + " Metal 40000  Kryształ 20000  Deuter 0", Get<Label>("LabelFleetValue").Text);

			Click("CheckBoxBattleReport");
			Assert.Equal(InfoMessages.NoBattleReport, Details);
			Paste(Texts.BattleReport);
			Assert.Equal(InfoMessages.BattleReportAdded, Status);
			Assert.Contains("Obrońca Nowicjusz (1:2:3)", Details);

			// An empty string clears the clipboard, which leads to the NoData status.
			Paste("");
			Assert.Equal(InfoMessages.NoData, Status);
		}

		[Fact]
		public void NotesAreKeptForTheirPosition()
		{
			Open();
			Click("CheckBoxNotes");
			TextBox box = Get<TextBox>("textBoxDetails");
			Assert.False(box.ReadOnly);
			box.Text = "cel na jutro";
			// Setting Text from code leaves Modified false, so it is set by hand as typing would
			// set it.
			box.Modified = true;

			// Moving to place 2 shows that place's own, empty notes, and moving back shows those
			// of place 1.
			Select(2);
			Assert.Equal("", Details);
			Select(1);
			Assert.Equal("cel na jutro", Details);
			Click("CheckBoxPlanet");
			// Place 1 has notes but no reports, so the planet view shows NoReportsFromPlanet.
			Assert.Equal(InfoMessages.NoReportsFromPlanet, Details);
		}

		[Fact]
		public void ClipboardMonitorAddsNewTextOnce()
		{
			Options options = new Options();
			options.ClipMonitor = true;
			WriteOptions(options);
			// This text is on the clipboard before start-up and must not be added.
			Clipboard.SetText(Texts.BattleReport);
			Open();
			Clipboard.SetText(Texts.TwoSpyReports);
			// Runs the message loop until the status changes.
			Pump(() => Status != "");
			Assert.Equal(InfoMessages.ReportsAdded + "2", Status);
			// a text seen again would give NoData
			Pump(() => false);
			Assert.Equal(InfoMessages.ReportsAdded + "2", Status);
			// the text on the clipboard before the start is not added
			Click("CheckBoxBattleReport");
			Assert.Equal(InfoMessages.NoBattleReport, Details);
		}
	}
}
