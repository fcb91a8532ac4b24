/*
 * Parses pasted battle-report text into a BattleReport. GetReportFromString stores the text and a
 * new report in fields, rejects text lacking a marker phrase, and reads the coordinates from the
 * first parentheses after the defender marker through StringToCords. ReportData then returns that
 * report. The private scanners share the text field, and GetClosestNum and GetPlayerName move the
 * pos cursor.
 */
using System;

namespace GalaxyMaster.GalaxyBaseKernel
{
  public class StringReportProcessor
  {
	private BattleReport br;
	private string text;
	private int pos;
	public StringReportProcessor()
	{
	}
	/// <summary>
	/// Splits "galaxy:system:place" text at the two colons. For example, "1:234:5" gives Galaxy 1,
	/// System 234 and Place 5, with the last part read to the end of the string.
	/// </summary>
	public static Coordinates StringToCords(string cords)
	{
	  string liczba = "";
	  Coordinates wynik = new Coordinates(1,1,1);
	  int i=0;
	  do
	  {
		if(cords[i]!=':')
		  liczba += cords[i];
		else
		{
		  wynik.Galaxy = Convert.ToInt16(liczba);
		  i++;
		  liczba = "";
		  break;
		}
		i++;
	  } while(true);
	  do
	  {
		if(cords[i]!=':')
		  liczba += cords[i];
		else
		{
		  wynik.System = Convert.ToInt16(liczba);
		  i++;
		  liczba = "";
		  break;
		}
		i++;
	  } while(true);
	  do
	  {
		if(cords.Length!=i)
		  liczba += cords[i];
		else
		{
		  wynik.Place = Convert.ToInt16(liczba);
		  i++;
		  liczba = "";
		  break;
		}
		i++;
	  } while(true);

	  return wynik;
	}
	/// <summary>
	/// Returns the index of txt only when it starts before the next newline after begin, otherwise
	/// -1.
	/// </summary>
	private int SearchTillEndOfLine(int begin, string txt)
	{
	  int t1 = text.IndexOf(txt, begin);
	  int t2 = text.IndexOf("\n", begin);
	  if(t1>t2)
		return -1;
	  else
		return t1;
	  
	}
	/// <summary>
	/// Collects the first run of digits at or after pos and leaves pos just past that run.
	/// </summary>
	private long GetClosestNum()
	{
	  string txt="";
	  int savepos = pos;
	  int mypos=pos;
	  for(;;mypos++)
	  {
		if(text[mypos]>='0' && text[mypos]<='9')
		{
		  txt += text[mypos];
		}
		else if(txt.Length>0)
		  break;
	  }
	  if(txt.Length==0)
	  {
		pos = savepos;
		return -1;
	  }
	  else
	  {
		pos=mypos;
		return Convert.ToInt32(txt);
	  }
	}
	private string GetPlayerName()
	{
	  string txt = "";
	  pos = text.IndexOf("Surowce na ");
	  // Skips the 11-character marker. Characters are then copied up to but not including the one
	  // before '['. For example, "Foo [" gives "Foo". At least one character is always taken.
	  pos+=11;
	  do
	  {
		txt+=text[pos];
		pos++;
	  } while(text[pos+1]!='[');
	  return txt;
	}
	public bool GetReportFromString(string txt)
	{
	  text = txt;
	  br = new BattleReport();
	  if(text.IndexOf("Następujące floty ")==-1)
		return false;
	  // The first two characters are dropped from the stored battle text.
	  br.BattleData = text.Substring(2);
	  int pos1 = text.IndexOf("Obrońca");
	  pos1 = text.IndexOf("(",pos1);
	  int pos2 = text.IndexOf(")",pos1);
	  string cords = text.Substring(pos1+1,pos2-pos1-1);
	  br.Cords = StringReportProcessor.StringToCords(cords);
	  return true;
	  
	}
	public BattleReport ReportData
	{
	  get
	  {
		return br;
	  }
	}
  }
  
}
