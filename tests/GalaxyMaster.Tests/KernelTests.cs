using System;
using System.IO;
using Xunit;
using GalaxyMaster.GalaxyBaseKernel;
using GalaxyMaster.Languages.Kernel;

namespace GalaxyMaster.Tests
{
	public class KernelTests
	{
		public KernelTests()
		{
			Texts.Load();
		}

		[Fact]
		public void LanguageFileGivesThePageTexts()
		{
			Assert.Equal("Surowce na ", OtherStrings.ResourcesOn);
			Assert.Equal("Teleporter", SpyReportNames.JumpGate);
			Assert.Equal("Księżyc", OtherStrings.Moon);
		}

		[Fact]
		public void SpyReportsGoToPlanetAndMoon()
		{
			GalaxyBase gb = new GalaxyBase();
			Assert.Equal(2, gb.AddSpyReportFromText(Texts.TwoSpyReports, 5));

			Planet p = gb.GetPlanet(1, 2, 3);
			Assert.Equal("Kolonia", p.PlanetName);
			Assert.True(p.HasMoon);
			SpyReport r = p.GetSpyReport(0);
			Assert.Equal(2, r.ScanLevel);
			Assert.Equal(1234567, r.Minerals.Metal);
			Assert.Equal(5, r[30]);
			Assert.Equal(10, r[32]);
			Assert.Equal(20, r[43]);
			Assert.Equal(3, r[46]);
			Assert.Equal(5, r.Espionage);
			Assert.Equal(300, p.GetSpyReportMoon(0).Minerals.Deuterium);
			Assert.Equal(0, p.GetSpyReportMoon(0).ScanLevel);
		}

		[Fact]
		public void SavedBaseLoadsBack()
		{
			GalaxyBase gb = new GalaxyBase();
			gb.AddSpyReportFromText(Texts.TwoSpyReports, 5);
			string file = Path.GetTempFileName();
			Assert.True(gb.Save(file));
			Assert.False(gb.IsDirty);

			GalaxyBase loaded = new GalaxyBase();
			Assert.True(loaded.Load(file));
			Assert.Equal("Kolonia", loaded.GetPlanet(1, 2, 3).PlanetName);
			Assert.Equal(1, loaded.GetPlanet(1, 2, 3).SpyReportMoonCount);
			File.Delete(file);
		}
	}
}
