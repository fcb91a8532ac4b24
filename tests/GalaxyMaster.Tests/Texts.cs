/*
 * Holds the game page texts the tests paste and loads the shipped Polish language file once for
 * all tests. The assembly attribute turns off parallel runs, because the tests share the
 * clipboard, the options file and the window thread.
 */
using System;
using System.IO;
using Xunit;
using GalaxyMaster.Languages;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GalaxyMaster.Tests
{
	/// <summary>
	/// The shipped language file, loaded once, and page texts as the game shows them.
	/// </summary>
	public static class Texts
	{
		/// <summary>
		/// Stays false until a load succeeds, so a failed load is retried by the next test.
		/// </summary>
		static bool loaded;

		public static void Load()
		{
			if(!loaded)
				loaded = LanguageLoader.LoadLanguage(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Polski.xml"));
			Assert.True(loaded);
		}

		/// <summary>
		/// A planet report and a moon report for the same coordinates. Fields are separated by
		/// tabs, amounts use dots as thousands separators, and lines end in "\r\n".
		/// </summary>
		public const string TwoSpyReports =
			"Surowce na Kolonia [1:2:3] dnia 12-14 10:20:30\r\n" +
			"Metal:\t1.234.567\tKryształ:\t20.000\r\n" +
			"Deuter:\t3.000\tEnergia:\t150\r\n" +
			"Flota\r\n" +
			"Mały transporter\t5\tLekki myśliwiec\t10\r\n" +
			"Obrona\r\n" +
			"Wyrzutnia rakiet\t20\tDziało Gaussa\t3\r\n" +
			"Szansa na kontrwywiad: 5%\r\n" +
			"Surowce na Księżyc [1:2:3] dnia 12-14 10:25:00\r\n" +
			"Metal:\t100\tKryształ:\t200\r\n" +
			"Deuter:\t300\tEnergia:\t0\r\n" +
			"Szansa na kontrwywiad: 0%\r\n";

		/// <summary>
		/// A full view of system 1:2 with 15 places and lines ending in "\n". Places 1 to 5 are
		/// filled, and the markers (s), (u) and (i) follow the player names.
		/// </summary>
		public static readonly string GalaxyView =
			"Układ Słoneczny 1:2\n" +
			"Pozycja\tPlaneta\tNazwa\tKsiężyc\tPZ\tGracz\tSojusz\tAkcje\n" +
			"1\t\tDom \t  \t  \tGracz \t  \t\n" +
			"2\t\tZniszczona planeta \t  \t  \t  \t  \t\n" +
			"3\t\tKolonia (15 min) \tM Rozmiar 8888\t  \tNowicjusz (s) \tALFA \t\n" +
			"4\t\tBaza \t  \t  \tUrlopowicz (u) \tbeta \t\n" +
			"5\t\tStara \t  \t  \tSpioch (i) \tALFA \t\n" +
			"6\t  \t  \t  \t  \t  \t  \t\n7\t  \t  \t  \t  \t  \t  \t\n8\t  \t  \t  \t  \t  \t  \t\n" +
			"9\t  \t  \t  \t  \t  \t  \t\n10\t  \t  \t  \t  \t  \t  \t\n11\t  \t  \t  \t  \t  \t  \t\n" +
			"12\t  \t  \t  \t  \t  \t  \t\n13\t  \t  \t  \t  \t  \t  \t\n14\t  \t  \t  \t  \t  \t  \t\n" +
			"15\t  \t  \t  \t  \t  \t  \t\n" +
			"(Zasiedlone planety: 4)\n";

		/// <summary>
		/// The defender sits at 1:2:3, the planet that the spy reports describe.
		/// </summary>
		public const string BattleReport =
			"Następujące floty spotkały się dnia 12-14 11:00:00:\n" +
			"Agresor Ja (1:1:1)\nLekki myśliwiec 10\n" +
			"Obrońca Nowicjusz (1:2:3)\nWyrzutnia rakiet 20\n";
	}
}
