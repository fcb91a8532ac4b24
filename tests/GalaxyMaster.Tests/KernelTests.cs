/*
 * Checks the kernel without any window: the language strings, parsing of spy reports and galaxy
 * views into a GalaxyBase, saving and loading, the dirty flag, cleaning old reports and Resources
 * equality. Every test builds its own base from the sample texts. Deriving from Window runs its
 * constructor, which loads the language file that the first test reads.
 */
using System;
using System.IO;
using Xunit;
using GalaxyMaster.GalaxyBaseKernel;
using GalaxyMaster.Languages.Kernel;

namespace GalaxyMaster.Tests
{
	public class KernelTests : Window
	{

		[Fact]
		public void LanguageFileGivesThePageTexts()
		{
			// These strings must match the page texts in the samples; for example, each spy report
			// begins with "Surowce na ".
			Assert.Equal("Surowce na ", OtherStrings.ResourcesOn);
			Assert.Equal("Teleporter", SpyReportNames.JumpGate);
			Assert.Equal("Księżyc", OtherStrings.Moon);
		}

		[Fact]
		public void SpyReportsGoToPlanetAndMoon()
		{
			GalaxyBase gb = new GalaxyBase();
			// The sample holds a planet report and a moon report for 1:2:3; the return value
			// counts the reports added.
			Assert.Equal(2, gb.AddSpyReportFromText(Texts.TwoSpyReports, 5));

			Planet p = gb.GetPlanet(1, 2, 3);
			Assert.Equal("Kolonia", p.PlanetName);
			Assert.True(p.HasMoon);
			SpyReport r = p.GetSpyReport(0);
			Assert.Equal(2, r.ScanLevel);
			// "1.234.567" uses dots as thousands separators and is read as 1234567.
			Assert.Equal(1234567, r.Minerals.Metal);
			// The indexer returns unit counts from the fleet and defence lines, which are 5, 10,
			// 20 and 3 in the sample.
			Assert.Equal(5, r[30]);
			Assert.Equal(10, r[32]);
			Assert.Equal(20, r[43]);
			Assert.Equal(3, r[46]);
			Assert.Equal(5, r.Espionage);
			Assert.Equal(300, p.GetSpyReportMoon(0).Minerals.Deuterium);
			// The moon report has only resources and gives ScanLevel 0, while the planet report
			// with fleet and defence gave 2.
			Assert.Equal(0, p.GetSpyReportMoon(0).ScanLevel);
		}

		[Fact]
		public void SavedBaseLoadsBack()
		{
			GalaxyBase gb = new GalaxyBase();
			gb.AddSpyReportFromText(Texts.TwoSpyReports, 5);
			string file = Path.GetTempFileName();
			Assert.True(gb.Save(file));
			// A successful Save clears IsDirty.
			Assert.False(gb.IsDirty);

			GalaxyBase loaded = new GalaxyBase();
			Assert.True(loaded.Load(file));
			Assert.Equal("Kolonia", loaded.GetPlanet(1, 2, 3).PlanetName);
			Assert.Equal(1, loaded.GetPlanet(1, 2, 3).SpyReportMoonCount);
			File.Delete(file);
		}

		[Fact]
		public void DestroyedPlanetReplacesAPlaceholder()
		{
			GalaxyBase gb = new GalaxyBase();
			// The notes create an entry at 1:2:2. The view lists a destroyed planet there, which
			// turns into asteroids with no owner and keeps the notes.
			gb.AddNotes("była tu kolonia", new Coordinates(1, 2, 2));
			Assert.True(gb.AddGalaxyFromText(Texts.GalaxyView));
			Planet p = gb.GetPlanet(1, 2, 2);
			Assert.True(p.HasAsteroids);
			Assert.Null(p.Owner);
			Assert.Equal("była tu kolonia", p.Notes);
		}

		[Fact]
		public void MoonReportOnAKnownPlanetMakesTheBaseDirty()
		{
			GalaxyBase gb = new GalaxyBase();
			gb.AddGalaxyFromText(Texts.GalaxyView);
			string file = Path.GetTempFileName();
			// Saving clears the dirty flag set by the galaxy view, so the final assert shows that
			// the moon report alone set it again.
			gb.Save(file);
			File.Delete(file);
			// The substring starts at the moon header, so only the moon report is added.
			int moon = Texts.TwoSpyReports.IndexOf("Surowce na Księżyc");
			Assert.Equal(1, gb.AddSpyReportFromText(Texts.TwoSpyReports.Substring(moon), 5));
			Assert.True(gb.IsDirty);
		}

		[Fact]
		public void ResourcesCompareByAmountsAndWithNull()
		{
			Resources none = null;
			Assert.True(none == null);
			// Comparing a non-null Resources with null goes through the overloaded operator's null
			// branch.
			Assert.True(new Resources(1, 2, 3) != null);
			Assert.False(new Resources(1, 2, 3).Equals(null));
			Assert.True(new Resources(1, 2, 3) == new Resources(1, 2, 3));
		}

		[Fact]
		public void CleaningRemovesOldPlanetAndMoonReports()
		{
			GalaxyBase gb = new GalaxyBase();
			// With both dates rewritten to 01-01, CleanSpyReports(30) is expected to remove the
			// planet report and the moon report and to return 2.
			gb.AddSpyReportFromText(Texts.TwoSpyReports.Replace("12-14", "01-01"), 5);
			Assert.Equal(2, gb.CleanSpyReports(30));
			Assert.Equal(0, gb.GetPlanet(1, 2, 3).SpyReportPlanetCount);
			Assert.Equal(0, gb.GetPlanet(1, 2, 3).SpyReportMoonCount);
		}

		[Fact]
		public void FailedLoadKeepsTheBase()
		{
			GalaxyBase gb = new GalaxyBase();
			gb.AddSpyReportFromText(Texts.TwoSpyReports, 5);
			// The failed Load opens a message box; this handler closes it from inside its modal
			// loop so the test does not block.
			WhenMessageBox(caption => {});
			Assert.False(gb.Load(Path.Combine(Path.GetTempPath(), "brak.gmb")));
			Assert.Equal("Kolonia", gb.GetPlanet(1, 2, 3).PlanetName);
		}
	}
}
