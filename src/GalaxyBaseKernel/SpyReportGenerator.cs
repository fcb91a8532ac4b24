/*
 * Builds a plain-text spy report for one planet as a single string with CRLF line breaks and
 * tab-separated columns. Generate drives it: InsertHeader starts a new string, InsertResources
 * appends the resource block, and then up to four sections (fleets, defense, buildings, research)
 * are appended depending on the report's ScanLevel. The instance fields text and pos_in_line are
 * shared by all the Insert methods. The list sections print two entries per output line, using
 * pos_in_line to track the column through NewLine. Each list section reads counts from the
 * SpyReport indexer by fixed index and skips zero entries.
 */
namespace GalaxyMaster.GalaxyBaseKernel
{
    /// <summary>
    /// Holds per-report state in fields, so one instance must not build two reports at the same
    /// time.
    /// </summary>
    public class SpyReportGenerator
    {        
        #region Fields
        /// <summary>
        /// The report being built; InsertHeader replaces it and every later Insert method appends
        /// to it.
        /// </summary>
        private string text;
        /// <summary>
        /// Number of entries already written on the current output line of a list section: 0 or 1
        /// between NewLine calls, and reset to 0 at the end of each section.
        /// </summary>
        private int pos_in_line;
        #endregion

        #region Methods
        /// <summary>
        /// Call after each list entry. On the first call the entry stays in the left column; on the
        /// second call a CRLF closes the line. For example, three entries give pos 1, then 2 (line
        /// break, reset to 0), then 1, which leaves a half line for the section's closing check.
        /// </summary>
        private void NewLine()
        {
            pos_in_line++;
            // Two entries per line is set only here; changing the 2 changes the column count of
            // every list section.
            if (pos_in_line == 2)
            {
                text += "\r\n";
                pos_in_line = 0;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Does nothing; text stays null until Generate calls InsertHeader.
        /// </summary>
        public SpyReportGenerator()
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Starts the report by assigning rather than appending to text, so each Generate call
        /// discards the previous report. The line shows the planet name, the coordinates in
        /// [galaxy:system:place] form and the scan time as MM-DD followed by the time of day; the
        /// year is not printed.
        /// </summary>
        private void InsertHeader(SpyReport spyrep,Coordinates crd,string planetname)
        {
            // The assignment here, not an append, is what clears any earlier report from a reused
            // instance.
            text = GalaxyMaster.Languages.Kernel.OtherStrings.ResourcesOn;
                text += planetname;
                text += " [" + crd.Galaxy.ToString() + ":" + crd.System.ToString() + ":" + crd.Place.ToString() + "] " + GalaxyMaster.Languages.Kernel.OtherStrings.At + " ";
                // Pads the month to two digits by hand; month 3 becomes "03" and month 11 stays
                // "11". The day is padded the same way below.
                if (spyrep.ScanDate.Month < 10)
                    text += "0";
                text += spyrep.ScanDate.Month.ToString() + "-";
                if (spyrep.ScanDate.Day < 10)
                    text += "0";
                // TimeSpan.ToString uses the constant format, for example "14:05:09", and adds
                // fractional seconds such as "14:05:09.5000000" when the time has sub-second
                // ticks.
                text += spyrep.ScanDate.Day.ToString() + " " + spyrep.ScanDate.TimeOfDay.ToString() + "\r\n";
        }
        #endregion

        #region Methods
        /// <summary>
        /// Writes the resources as two lines of two pairs each: metal and crystal, then deuterium
        /// and energy. Every report includes these lines whatever its ScanLevel. Each line ends
        /// with CRLF, so this method never touches pos_in_line.
        /// </summary>
        private void InsertResources(SpyReport spyrep)
        {
            //Metal
            text += GalaxyMaster.Languages.Kernel.OtherStrings.Metal + ":" + "\t\t";
            // Metal and deuterium values are padded with spaces to 16 characters so the second
            // pair starts at a steadier position.
            text += spyrep.Minerals.Metal.ToString();
            // The limit is recomputed from the string length, so for 12345 (5 characters) the loop
            // appends 11 spaces. For a value of 16 or more characters the loop adds nothing and
            // the value is not cut.
            for (int i = 0; i < 16 - spyrep.Minerals.Metal.ToString().Length;i++)
                text += " ";
            text += "\t";
            //Cristal
            text += GalaxyMaster.Languages.Kernel.OtherStrings.Cristal + ":" + "\t\t";
            text += spyrep.Minerals.Cristal.ToString();
            // Crystal is the last item on its line, so it gets no padding, only the line break.
            text += "\r\n";
            //Deuterium
            text += GalaxyMaster.Languages.Kernel.OtherStrings.Deuterium + ":" + "\t\t";
            text += spyrep.Minerals.Deuterium.ToString();
            for (int i = 0; i < 16 - spyrep.Minerals.Deuterium.ToString().Length; i++)
                text += " ";
            text += "\t";
            //Energy
            text += GalaxyMaster.Languages.Kernel.OtherStrings.Energy + ":" + "\t\t";
            // Energy is read from the report itself, not from Minerals, and it ends the second
            // resource line.
            text += spyrep.Energy.ToString();
            text += "\r\n";
        }
        #endregion

        #region Methods
        /// <summary>
        /// Appends the fleet heading and then one entry for each of the indexer slots 30 through
        /// 42, checked in ascending order. An entry is written only when its count is above zero,
        /// so a report with no ships gets just the heading line. Each entry is a label, tabs, the
        /// count and a tab, followed by NewLine.
        /// </summary>
        private void InsertFleets(SpyReport spyrep)
        {
            // The heading ends with its own CRLF, and pos_in_line is 0 here when called from
            // Generate, so the first entry starts in the left column.
            text += GalaxyMaster.Languages.Kernel.OtherStrings.Fleets + "\r\n";
            
            // A test of > 0 means zero and negative counts are both left out of the text.
            if (spyrep[30] > 0)
            {
                text += GalaxyMaster.Languages.Kernel.SpyReportNames.SmallCargoShip + "\t\t";
                text += spyrep[30].ToString() + "\t";
                NewLine();
            }

           if (spyrep[31] > 0)
            {
                text += GalaxyMaster.Languages.Kernel.SpyReportNames.LargeCargoShip + "\t\t";
                text += spyrep[31].ToString() + "\t";
                NewLine();
            }

            if (spyrep[32] > 0)
            {
                text += GalaxyMaster.Languages.Kernel.SpyReportNames.LightFighter + "\t\t";
                text += spyrep[32].ToString() + "\t"; 
                NewLine();
            }

            if (spyrep[33] > 0)
            {
                text += GalaxyMaster.Languages.Kernel.SpyReportNames.HeavyFighter + "\t\t";
                text += spyrep[33].ToString() + "\t";
                NewLine();
            }

            if (spyrep[34] > 0)
            {
                text += GalaxyMaster.Languages.Kernel.SpyReportNames.Cruiser + "\t\t";
                text += spyrep[34].ToString() + "\t";
                NewLine();
            }

            if (spyrep[35] > 0)
            {
                text += GalaxyMaster.Languages.Kernel.SpyReportNames.BattleShip + "\t\t";
                text += spyrep[35].ToString() + "\t"; 
                NewLine();
            }

            if (spyrep[36] > 0)
            {
                // The tab count after each label is fixed per entry, one or two tabs. A label
                // string of a different length can therefore push its count into another tab
                // column.
                text += GalaxyMaster.Languages.Kernel.SpyReportNames.ColonyShip + "\t";
                text += spyrep[36].ToString() + "\t";
                NewLine();
            }

            if (spyrep[37] > 0)
            {
                // This label also gets four spaces before its tabs, unlike the other entries.
                text += GalaxyMaster.Languages.Kernel.SpyReportNames.Recycler + "    \t\t";
                text += spyrep[37].ToString() + "\t";
                NewLine();
            }

            if (spyrep[38] > 0)
            {
                text += GalaxyMaster.Languages.Kernel.SpyReportNames.EspionageProbe + "\t\t";
                text += spyrep[38].ToString() + "\t";
                NewLine();
            }

            if (spyrep[39] > 0)
            {
                text += GalaxyMaster.Languages.Kernel.SpyReportNames.Bomber + "\t\t";
                text += spyrep[39].ToString() + "\t";
                NewLine();
            }

            if (spyrep[40] > 0)
            {
                text += GalaxyMaster.Languages.Kernel.SpyReportNames.SolarSatellite + "\t\t";
                text += spyrep[40].ToString() + "\t";
                NewLine();
            }

            if (spyrep[41] > 0)
            {
                text += GalaxyMaster.Languages.Kernel.SpyReportNames.Destroyer + "\t\t";
                text += spyrep[41].ToString() + "\t";
                NewLine();
            }

            if (spyrep[42] > 0)
            {
                text += GalaxyMaster.Languages.Kernel.SpyReportNames.DeathStar + "\t\t";
                text += spyrep[42].ToString() + "\t";
                NewLine();
            }
            // An odd number of printed entries leaves the last line open; this closes it. With an
            // even number, NewLine has already ended the line and no blank line is added.
            if (pos_in_line == 1)
                text += "\r\n";
            // The reset lets the next section start from a clean column whatever count this one
            // ended on.
            pos_in_line = 0;            
        }
        #endregion

        #region Methods
        /// <summary>
        /// Same layout as the fleet section, using indexer slots 43 through 52 under the defense
        /// heading.
        /// </summary>
        private void InsertDefense(SpyReport spyrep)
        {
            text += GalaxyMaster.Languages.Kernel.OtherStrings.Defense + "\r\n";
            // Resets the column counter before any entry, so this section starts in the left
            // column even if pos_in_line was left nonzero.
            pos_in_line = 0;
            if (spyrep[43] > 0)
            {
                text += GalaxyMaster.Languages.Kernel.SpyReportNames.MissileLauncher + "\t\t";
                text += spyrep[43].ToString() + "\t";
                NewLine();
            }

            if (spyrep[44] > 0)
            {
                text += GalaxyMaster.Languages.Kernel.SpyReportNames.SmallLaser + "\t";
                text += spyrep[44].ToString() + "\t";
                NewLine();
            }

            if (spyrep[45] > 0)
            {
                text += GalaxyMaster.Languages.Kernel.SpyReportNames.HeavyLaser + "\t";
                text += spyrep[45].ToString() + "\t";
                NewLine();
            }

            if (spyrep[46] > 0)
            {
                text += GalaxyMaster.Languages.Kernel.SpyReportNames.GaussCannon + "\t\t";
                text += spyrep[46].ToString() + "\t";
                NewLine();
            }

            if (spyrep[47] > 0)
            {
                text += GalaxyMaster.Languages.Kernel.SpyReportNames.IonCannon + "\t\t";
                text += spyrep[47].ToString() + "\t";
                NewLine();
            }

            if (spyrep[48] > 0)
            {
                text += GalaxyMaster.Languages.Kernel.SpyReportNames.PlasmaCannon + "\t\t";
                text += spyrep[48].ToString() + "\t";
                NewLine();
            }
            if (spyrep[49] > 0)
            {
                text += GalaxyMaster.Languages.Kernel.SpyReportNames.SmallShieldDome + "\t";
                text += spyrep[49].ToString() + "\t";
                NewLine();
            }

            if (spyrep[50] > 0)
            {
                text += GalaxyMaster.Languages.Kernel.SpyReportNames.LargeShieldDome + "\t";
                text += spyrep[50].ToString() + "\t";
                NewLine();
            }

            if (spyrep[51] > 0)
            {
                text += GalaxyMaster.Languages.Kernel.SpyReportNames.AntiballisticMissile + "\t\t";
                text += spyrep[51].ToString() + "\t";
                NewLine();
            }

            if (spyrep[52] > 0)
            {
                text += GalaxyMaster.Languages.Kernel.SpyReportNames.InterplanetaryMissiles + "\t";
                text += spyrep[52].ToString() + "\t";
                NewLine();
            }
            // Closes a half-filled last line the same way as the other sections; an empty section
            // adds only its heading.
            if (pos_in_line == 1)
                text += "\r\n";
            pos_in_line = 0;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Lists buildings from indexer slots 0 through 14 and then 53 through 55, so the slots
        /// printed here are not one continuous range.
        /// </summary>
        private void InsertBuildings(SpyReport spyrep)
        {
            text += GalaxyMaster.Languages.Kernel.OtherStrings.Buildings + "\r\n";

            if (spyrep[0] > 0)
            {
                text += GalaxyMaster.Languages.Kernel.SpyReportNames.MetalMine + "\t\t";
                text += spyrep[0].ToString() + "\t";
                NewLine();
            }

            if (spyrep[1] > 0)
            {
                text += GalaxyMaster.Languages.Kernel.SpyReportNames.CrystalMine + "\t\t";
                text += spyrep[1].ToString() + "\t";
                NewLine();
            }

            if (spyrep[2] > 0)
            {
                text += GalaxyMaster.Languages.Kernel.SpyReportNames.DeuteriumSynthesizer + "\t\t";
                text += spyrep[2].ToString() + "\t";
                NewLine();
            }

            if (spyrep[3] > 0)
            {
                text += GalaxyMaster.Languages.Kernel.SpyReportNames.SolarPlant + "\t";
                text += spyrep[3].ToString() + "\t";
                NewLine();
            }

            if (spyrep[4] > 0)
            {
                text += GalaxyMaster.Languages.Kernel.SpyReportNames.FusionPlant + "\t\t";
                text += spyrep[4].ToString() + "\t";
                NewLine();
            }

            if (spyrep[5] > 0)
            {
                text += GalaxyMaster.Languages.Kernel.SpyReportNames.RoboticFactory + "\t\t";
                text += spyrep[5].ToString() + "\t";
                NewLine();
            }
            if (spyrep[6] > 0)
            {
                text += GalaxyMaster.Languages.Kernel.SpyReportNames.NaniteFactory + "\t\t";
                text += spyrep[6].ToString() + "\t";
                NewLine();
            }

            if (spyrep[7] > 0)
            {
                text += GalaxyMaster.Languages.Kernel.SpyReportNames.Shipyard + "\t\t";
                text += spyrep[7].ToString() + "\t";
                NewLine();
            }

            if (spyrep[8] > 0)
            {
                text += GalaxyMaster.Languages.Kernel.SpyReportNames.MetalStorage + "\t\t";
                text += spyrep[8].ToString() + "\t";
                NewLine();
            }

            if (spyrep[9] > 0)
            {
                text += GalaxyMaster.Languages.Kernel.SpyReportNames.CrystalStorage + "\t";
                text += spyrep[9].ToString() + "\t";
                NewLine();
            }

            if (spyrep[10] > 0)
            {
                text += GalaxyMaster.Languages.Kernel.SpyReportNames.DeuteriumTank + "\t\t";
                text += spyrep[10].ToString() + "\t";
                NewLine();
            }

            if (spyrep[11] > 0)
            {
                text += GalaxyMaster.Languages.Kernel.SpyReportNames.ResearchLab + "\t";
                text += spyrep[11].ToString() + "\t";
                NewLine();
            }

            if (spyrep[12] > 0)
            {
                text += GalaxyMaster.Languages.Kernel.SpyReportNames.Terraformer + "\t\t";
                text += spyrep[12].ToString() + "\t";
                NewLine();
            }

            if (spyrep[13] > 0)
            {
                text += GalaxyMaster.Languages.Kernel.SpyReportNames.AllyDepot + "\t";
                text += spyrep[13].ToString() + "\t";
                NewLine();
            }

            if (spyrep[14] > 0)
            {
                text += GalaxyMaster.Languages.Kernel.SpyReportNames.RocketSilo + "\t\t";
                text += spyrep[14].ToString() + "\t";
                NewLine();
            }

            // Slots 53 to 55 come after 14 in the output, so they are the last entries of this
            // section. Their numbers skip over the ranges used by research, fleets and defense.
            if (spyrep[53] > 0)
            {
                text += GalaxyMaster.Languages.Kernel.SpyReportNames.LunarBase + "\t\t";
                text += spyrep[53].ToString() + "\t";
                NewLine();
            }
            if (spyrep[54] > 0)
            {
                text += GalaxyMaster.Languages.Kernel.SpyReportNames.SensorPhalanx + "\t\t";
                text += spyrep[54].ToString() + "\t";
                NewLine();
            }

            if (spyrep[55] > 0)
            {
                text += GalaxyMaster.Languages.Kernel.SpyReportNames.JumpGate + "\t\t";
                text += spyrep[55].ToString() + "\t";
                NewLine();
            }
            // Leaves pos_in_line at 0 so the research section, if printed, starts a fresh line.
            if (pos_in_line == 1)
                text += "\r\n";
            pos_in_line = 0;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Lists research from indexer slots 15 through 29 with the same two-per-line layout, and
        /// is the last section Generate can add.
        /// </summary>
        private void InsertResearch(SpyReport spyrep)
        {
            text += GalaxyMaster.Languages.Kernel.OtherStrings.Research + "\r\n";

            if (spyrep[15] > 0)
            {
                text += GalaxyMaster.Languages.Kernel.SpyReportNames.EspionageTechnology + "\t";
                text += spyrep[15].ToString() + "\t";
                NewLine();
            }

            if (spyrep[16] > 0)
            {
                text += GalaxyMaster.Languages.Kernel.SpyReportNames.ComputerTechnology + "\t";
                text += spyrep[16].ToString() + "\t";
                NewLine();
            }

            if (spyrep[17] > 0)
            {
                text += GalaxyMaster.Languages.Kernel.SpyReportNames.WeaponTechnology + "\t\t";
                text += spyrep[17].ToString() + "\t";
                NewLine();
            }

            if (spyrep[18] > 0)
            {
                text += GalaxyMaster.Languages.Kernel.SpyReportNames.ShieldingTechnology + "\t";
                text += spyrep[18].ToString() + "\t";
                NewLine();
            }

            if (spyrep[19] > 0)
            {
                text += GalaxyMaster.Languages.Kernel.SpyReportNames.ArmourTechnology + "\t\t";
                text += spyrep[19].ToString() + "\t";
                NewLine();
            }
            if (spyrep[20] > 0)
            {
                text += GalaxyMaster.Languages.Kernel.SpyReportNames.EnergyTechnology + "\t";
                text += spyrep[20].ToString() + "\t";
                NewLine();
            }

            if (spyrep[21] > 0)
            {
                text += GalaxyMaster.Languages.Kernel.SpyReportNames.HyperspaceTechnology + "\t";
                text += spyrep[21].ToString() + "\t";
                NewLine();
            }

            if (spyrep[22] > 0)
            {
                text += GalaxyMaster.Languages.Kernel.SpyReportNames.CombustionEngine + "\t\t";
                text += spyrep[22].ToString() + "\t";
                NewLine();
            }

            if (spyrep[23] > 0)
            {
                text += GalaxyMaster.Languages.Kernel.SpyReportNames.ImpulseEngine + "\t\t";
                text += spyrep[23].ToString() + "\t";
                NewLine();
            }

            if (spyrep[24] > 0)
            {
                text += GalaxyMaster.Languages.Kernel.SpyReportNames.HyperspaceEngine + "\t";
                text += spyrep[24].ToString() + "\t";
                NewLine();
            }
            if (spyrep[25] > 0)
            {
                text += GalaxyMaster.Languages.Kernel.SpyReportNames.LaserTechnology + "\t";
                text += spyrep[25].ToString() + "\t";
                NewLine();
            }

            if (spyrep[26] > 0)
            {
                text += GalaxyMaster.Languages.Kernel.SpyReportNames.IonTechnology + "\t\t";
                text += spyrep[26].ToString() + "\t";
                NewLine();
            }

            if (spyrep[27] > 0)
            {
                text += GalaxyMaster.Languages.Kernel.SpyReportNames.PlasmaTechnology + "\t";
                text += spyrep[27].ToString() + "\t";
                NewLine();
            }

            if (spyrep[28] > 0)
            {
                text += GalaxyMaster.Languages.Kernel.SpyReportNames.IntergalactigResearch + "\t";
                text += spyrep[28].ToString() + "\t";
                NewLine();
            }

            if (spyrep[29] > 0)
            {
                text += GalaxyMaster.Languages.Kernel.SpyReportNames.GravitonTechnology + "\t\t";
                text += spyrep[29].ToString() + "\t";
                // Any extra slot added to a section needs the same three steps as its neighbours
                // (label, count plus tab, NewLine) to keep the two-column pairing.
                NewLine();
            }
            // Closes the last report line when the research list has an odd number of entries.
            if (pos_in_line == 1)
                text += "\r\n";
            pos_in_line = 0;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the finished report, which also remains in the text field until the next call.
        /// ScanLevel sets how many sections follow the resources: 0 or below prints header and
        /// resources only, 1 adds fleets, 2 adds defense, 3 adds buildings, and 4 or more adds
        /// research. For example, ScanLevel 2 prints the header, resources, fleets and defense.
        /// </summary>
        public string Generate(SpyReport spy,Coordinates cords,string name)
        {
            // Must come first, because it is the only step that assigns text instead of appending
            // to it.
            InsertHeader(spy, cords, name);
            InsertResources(spy);
            // The Insert* methods must run in this order. The fleet, defense, building and research
            // sections close any half-filled line and reset pos_in_line, so the next section's first
            // entry starts in the left column.
            if (spy.ScanLevel > 0)
                InsertFleets(spy);
            // The thresholds grow by one per section, so a section can be printed only if every
            // section before it was printed too.
            if (spy.ScanLevel > 1)
                InsertDefense(spy);
            if (spy.ScanLevel > 2)
                InsertBuildings(spy);
            if (spy.ScanLevel > 3)
                InsertResearch(spy);

            // The same string is returned and kept in the field, and a later Generate call on this
            // instance replaces the field.
            return text;
        }
        #endregion
    }
}
