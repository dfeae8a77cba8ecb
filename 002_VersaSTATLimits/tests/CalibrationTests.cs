using System.Globalization;
using System.Linq;
using VersaSTATControl;
using Xunit;

namespace VersaSTATControl.Tests
{
    public class CalibrationTests
    {
        [Fact]
        public void FixedTableCorrectsListedRangeAndPassesOthersThrough()
        {
            var listed = new CalibrateV3V42A(100.0, -10.0, 5000.0, 0.2, 0);
            // Precision 9 proves the 0.2 range was corrected, and the range check keeps that
            // correction within 5%.
            Assert.NotEqual(100.0, listed.Magnitude, 9);
            Assert.InRange(listed.Magnitude, 95.0, 105.0);

            // 0.5 is not in the table, so magnitude and phase come back unchanged.
            var unlisted = new CalibrateV3V42A(100.0, -10.0, 5000.0, 0.5, 0);
            Assert.Equal(100.0, unlisted.Magnitude);
            Assert.Equal(-10.0, unlisted.Phase);
        }

        [Fact]
        public void LoadCellTableCorrectsListedPointAndPassesOthersThrough()
        {
            // 200 mA polynomials at 100 kHz, times the status bit 16 (x5 E gain) quadratic
            var listed = new CalibrateV3V42ALCI(100.0, -10.0, 1e5, 200E-3, 16);
            Assert.Equal(103.8776, listed.Magnitude, 4);
            Assert.Equal(-16.1081, listed.Phase, 4);

            var unlisted = new CalibrateV3V42ALCI(100.0, -10.0, 50.0, 0.5, 0);
            Assert.Equal(100.0, unlisted.Magnitude);
            Assert.Equal(-10.0, unlisted.Phase);
        }

        // The layout ParseCalibrationDataString reads: [Date=..][DataFormatType=..][CalibrationTechniqueType=..]
        // then one [Name=[..],[..],...] per table with 17 polynomials by frequency band.
        // Table t, band b holds t + 0.5 + b * 1E-6 * f.
        internal static string CalString(int tables) =>
            "[Date=2024-01-01][DataFormatType=1][CalibrationTechniqueType=2]" + string.Concat(
                Enumerable.Range(3, tables).Select(t => $"[T{t}=" +
                    string.Join(",", Enumerable.Range(0, 17).Select(b => $"[ {t}.5 {b}E-6 ]")) + "]"));

        [Fact]
        public void PStatType2AppliesTablesByAmplitudeRangeBandAndGains()
        {
            // Range(3, 62) names the tables T3 to T64, so T62 exists.
            string cal = CalString(62);
            var pstat = new PStatACCalibrationTechniqueType2(ref cal, true);

            // 20 A range, 10 mV tables (7, 8), band 2 (2 MHz); 0x8000: no 2.5 V range table
            pstat.SetParameters(2.0, -10.0, 2e6, 1, 0x8000, 0.01);
            // Magnitude tables multiply and phase tables add. Band 2 at 2 MHz gives 7.5 + 2E-6 *
            // 2E6 = 11.5, and table 8 gives 12.5.
            Assert.Equal(2.0 * 11.5, pstat.Magnitude, 6);
            Assert.Equal(-10.0 + 12.5, pstat.Phase, 6);

            // 100 mV tables (9, 10), band 5 (100 kHz), x5 E gain (51, 52), 2.5 V range (57, 58), x10 I gain (61, 62)
            pstat.SetParameters(2.0, -10.0, 1e5, 1, 0x90, 0.1);
            // At 100 kHz band 5 adds 0.5, so table 9 gives 10, table 51 gives 52, and so on. Table
            // 10 gives 11, and 52, 58 and 62 give 53, 59 and 63.
            Assert.Equal(2.0 * 10 * 52 * 58 * 62, pstat.Magnitude, 6);
            Assert.Equal(-10.0 + 11 + 53 + 59 + 63, pstat.Phase, 6);
        }

        [Fact]
        public void PStatType2LeavesTheValueUncorrectedWhenATableCannotBeRead()
        {
            // band 5 of the x5 E gain tables (51, 52) unreadable: the 100 mV tables (9, 10) must not be applied alone
            string cal = CalString(62).Replace("[ 51.5 5E-6 ]", "[ x ]").Replace("[ 52.5 5E-6 ]", "[ x ]");
            var pstat = new PStatACCalibrationTechniqueType2(ref cal, true);
            pstat.SetParameters(2.0, -10.0, 1e5, 1, 0x8010, 0.1);
            Assert.Equal(2.0, pstat.Magnitude);
            Assert.Equal(-10.0, pstat.Phase);
        }

        [Fact]
        public void GStatType2AppliesRangeTablesInACommaCulture()
        {
            var culture = CultureInfo.CurrentCulture;
            // The tables write decimals with a point. Under a comma culture they only parse if
            // parsing ignores the current culture.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                string cal = CalString(24);
                var gstat = new GStatACCalibrationTechniqueType2(ref cal);
                // 2 nA range: the last tables (25, 26), band 1 (3 MHz)
                gstat.SetParameters(2.0, -10.0, 3e6, 11, 0, 0.01);
                // CalString(24) ends at T26. At 3 MHz band 1, 25.5 + 3 = 28.5 and 26.5 + 3 = 29.5.
                Assert.Equal(2.0 * 28.5, gstat.Magnitude, 6);
                Assert.Equal(-10.0 + 29.5, gstat.Phase, 6);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }
    }
}
