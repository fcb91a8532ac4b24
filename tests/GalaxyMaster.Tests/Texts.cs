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
		static bool loaded;

		public static void Load()
		{
			if(!loaded)
				loaded = LanguageLoader.LoadLanguage(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Polski.xml"));
			Assert.True(loaded);
		}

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
	}
}
