using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using WinUsbInterface;
using Xunit;
using C = VersaStatCommonDefinitions;

namespace VersaSTATControl.Tests
{
    /// <summary>
    /// The simulated bus is static and every test detaches all instruments, so these tests must run
    /// one at a time, as xUnit does within one collection.
    /// </summary>
    [Collection("Instrument")]
    public class VersaSTATDataTests
    {
        const uint V4 = C.CAPABILITIES_V4 | C.CAPABILITIES_MODEL_400;
        /// <summary>
        /// 20 / 65535 × 1.005 = 3.067e-4 V, so 16000 counts are 4.907 V before gain.
        /// </summary>
        const double L16 = 20.0 / 65535 * 1.005;   // volts per LSB of the 16-bit ADCs

        static VersaSTATData Data(uint caps = V4, C.ACCalType cal = C.ACCalType.NoCalibration)
        {
            VersaSTATUsbDevice.DetachAll();
            VersaSTATUsbDevice.Attach(1234, caps);
            var inst = new Instrument();
            Assert.True(inst.Connect(1234));
            return new VersaSTATData(cal, inst);
        }

        // One point as the instrument sends it: mode, status2, time (us), point, segment, status, body, aux ADC, action id; big-endian.
        static byte[] Point(ushort mode, ulong us, uint status, object[] body, uint seg = 1, ushort status2 = 0)
        {
            var s = new MemoryStream();
            // 24 header bytes and 8 trailing ones make a point 32 bytes plus its body.
            foreach (object v in new object[] { mode, status2, us, 0u, seg, status }.Concat(body).Concat(new object[] { 0, 0u }))
            {
                // Only float, int, uint and ulong are written as such; anything else is unboxed as
                // ushort, so mode and status2 must stay ushort and a boxed double throws.
                byte[] b = v is float f ? BitConverter.GetBytes(f) : v is int i ? BitConverter.GetBytes(i) : v is uint u ? BitConverter.GetBytes(u)
                    : v is ulong l ? BitConverter.GetBytes(l) : BitConverter.GetBytes((ushort)v);
                // BitConverter follows the host's byte order, so this gives big-endian on a
                // little-endian host.
                Array.Reverse(b);
                s.Write(b, 0, b.Length);
            }
            return s.ToArray();
        }

        // 48 bytes: E, E2 and I ADC counts, applied potential
        static byte[] Dc(ulong us, uint status = 4, int e = 0, int i = 0, uint seg = 1, ushort status2 = 0) =>
            Point(0, us, status, new object[] { e, 0, i, 0f }, seg, status2);

        static VersaSTATData Decode(params byte[][] points)
        {
            var d = Data();
            d.ProcessNewData(points.SelectMany(b => b).ToArray());
            return d;
        }

        // 92 bytes at 1 kHz, 10 mV, 20 mA range: E, Ere, Eim, Zre, Zim, E2 .. Z2im, frequency, I, Ire, Iim, AC amplitude
        static byte[] Ac(ushort mode, ulong us, float e, float er, float zr, float zi, float i, float ir, float ii) =>
            Point(mode, us, 4u, new object[] { e, er, 0f, zr, zi, 0f, 0f, 0f, 0f, 0f, 1000f, i, ir, ii, 0.01f });

        static double[] Get(VersaSTATData d, string type, int start = 0) => d.GetData(type, start, d.NumPointsReady - start, false, false, "", false);

        static double[] Points(VersaSTATData d)
        {
            d.FilterChanged();
            return Get(d, "Point");
        }

        static void Near(double[] expected, double[] actual)
        {
            Assert.Equal(expected.Length, actual.Length);
            for (int k = 0; k < expected.Length; k++)
                Assert.Equal(expected[k], actual[k], Math.Abs(expected[k]) * 1e-6);   // the raw values are stored as float
        }

        static CoreVersaSTATData P(uint point, uint seg, double t = 0, float i = 0, uint status = 0) =>
            new CoreVersaSTATData { m_uiPoint = point, m_uiSegment = seg, m_dETValue = t, m_fIValue = i, m_uiStatus = status };

        static VersaSTATData Feed(params CoreVersaSTATData[] points)
        {
            var d = Data();
            d.ProcessNewData(new ArrayList(points));
            return d;
        }

        [Fact]
        public void BinaryDcAndAcPointsDecodeToTheirValues()
        {
            // NoCalibration: |Z| and phase are not corrected, so they follow from the encoded Z alone
            var d = Decode(Dc(1500000, 0x94, -16000, 8000),                         // 20 mA range, E gain x5, I gain x10
                Ac(9, 2000000, 0.25f, 0, 30f, -40f, 0.001f, 0, 0),                     // Z as measured
                Ac(12, 2500000, 0.25f, 0.5f, 0, 0, 0.001f, 0.006f, 0.008f));          // Z = E / I = 0.5 / (0.006 + 0.008i)

            Assert.Equal(3, d.NumPointsReady);
            // 16000 × 3.067e-4 V / 5 = 0.981 V; the AC points report E as sent.
            Near(new[] { 16000 * L16 * 0.2, 0.25, 0.25 }, Get(d, "Potential (V)"));          // the ADC reads inverted
            // The 20 mA range spans 10 ADC volts, 0.002 A per volt: 2.454 V × 0.002 / 10 = 4.9e-4
            // A.
            Near(new[] { 8000 * L16 * 0.002 * 0.1, -0.001, -0.001 }, Get(d, "Current (A)")); // shown negated: PositiveCurrentPolarity=false
            Near(new[] { 1.5, 2.0, 2.5 }, Get(d, "Elapsed Time (s)"));
            // Both AC points hold Z = 30 - 40i, the second as 0.5 × (0.006 - 0.008i) / 0.0001, so
            // |Z| = 50 and |Y| = 0.02; start 1 skips the DC point.
            Near(new[] { 50.0, 50.0 }, Get(d, "|Z| (ohms)", 1));
            double phase = Math.Atan2(-40, 30) * 180 / Math.PI;
            Near(new[] { phase, phase }, Get(d, "Phase of Z (deg)", 1));
            Near(new[] { 0.02, 0.02 }, Get(d, "|Y| (S)", 1));
        }

        [Fact]
        public void ArrayListPointsKeepTheirFields()
        {
            var d = Feed(new CoreVersaSTATData { m_uiPoint = 7, m_uiSegment = 2, m_fEValue = 0.5f, m_fIValue = 0.002f, m_dETValue = 3,
                m_fFrequency = 100, m_fZreal = 10, m_fZimag = -5, m_fACAmplitude = 0.01f });

            // The float is widened before negation so the expected value equals the stored 0.002f
            // exactly.
            foreach (var (type, value) in new[] { ("Point", 7.0), ("Segment", 2.0), ("Potential (V)", 0.5), ("Current (A)", -(double)0.002f),
                ("Elapsed Time (s)", 3.0), ("Frequency (Hz)", 100.0), ("Zre (ohms)", 10.0), ("Zim (ohms)", -5.0) })
                Assert.Equal(new[] { value }, Get(d, type));

            d.DataPointSelection(0, true);
            d.ClearSelected();   // trims every raw list, the ZAux ones too
            Assert.Equal(0, d.NumPointsReady);
        }

        [Fact]
        public void ChargeIsIntegratedWithinASegmentAndRestartedOnANewOne()
        {
            // first point of a segment: (t - tprev) * I; then trapezoids; status 0x100000 carries the charge into the new segment
            var d = Feed(P(0, 1, 1, 2), P(1, 1, 2, 4), P(2, 2, 3, 1), P(3, 2, 5, 3), P(4, 3, 6, 1, 0x100000));

            // Segment 1: 1 × 2 = 2, then 2 + 1 × (2 + 4) / 2 = 5; segment 2 restarts: 1 × 1 = 1,
            // then 1 + 2 × (1 + 3) / 2 = 5; segment 3 carries on: 5 + 1 × (3 + 1) / 2 = 7.
            Assert.Equal(new[] { -2.0, -5, -1, -5, -7 }, Get(d, "Charge (C)"));   // shown negated like the current
        }

        [Fact]
        public void DeltaCurrentReverseMinusForwardPairsEachForwardPointWithTheReverseBefore()
        {
            // even points forward, odd reverse; shown negated like the current, the first forward point alone
            var d = Feed(P(0, 1, i: 1), P(1, 1, i: 3), P(2, 1, i: 7), P(3, 1, i: 15));

            // Point 2 pairs with point 1: 3 - 7 = -4, shown as 4; reverse points give NaN.
            Assert.Equal(new[] { -1.0, double.NaN, 4, double.NaN }, Get(d, "Delta I (R-F) (A)"));
        }

        [Fact]
        public void CoulombicEfficiencyPerCyclePairsTheChargesOfEachCycleWhilePointsAreHidden()
        {
            // a cycle: CCCV charge over two segments (0x100000 carries the charge on), then a constant-current discharge
            C.ACTIONID[] actions = { C.ACTIONID.CCCV, C.ACTIONID.CCCV, C.ACTIONID.CONSTANTCURRENT };
            float[] currents = { 2, 2, -1, 3, 3, -3 };   // per cycle: charges 4 and 6, discharges -1 and -3
            var d = Feed(Enumerable.Range(0, 6).Select(k =>
            {
                var p = P((uint)k, (uint)k + 1, k + 1, currents[k], k % 3 == 1 ? 0x100000u : 0);
                p.m_uiActionId = (uint)actions[k % 3];
                return p;
            }).ToArray());
            // Only points 0 and 3 stay visible, yet both cycles count: 1 / 4 and 3 / 6.
            d.ShowEvery = "3";
            d.DataReduction = 2;
            d.FilterChanged();

            Assert.Equal(new[] { 0.25, 0.5 }, Get(d, "Coulombic Efficiency Per Cycle"));
        }

        [Fact]
        public void ClearSelectedRemovesTheSelectedVisiblePoints()
        {
            // points told apart by their time (s)
            var d = Decode(Dc(0), Dc(1000000, seg: 2), Dc(2000000, seg: 2), Dc(3000000, seg: 2), Dc(4000000, seg: 2));
            d.SegmentsToView = "Segments 2";
            d.FilterChanged();

            // indices count visible points only: 0 and 3 are raw points 1 and 4
            foreach (int i in new[] { 0, 1, 3 })
                d.DataPointSelection(i, true);
            // Raw points 1 and 4, at 1 s and 4 s, stay selected.
            d.DataPointSelection(1, false);
            d.ClearSelected();
            Assert.Equal(new[] { 2.0, 3 }, Get(d, "Elapsed Time (s)"));

            d.SegmentsToView = "All Segments";
            d.FilterChanged();
            // Point 0 was hidden by the segment view, so it was never selected.
            Assert.Equal(new[] { 0.0, 2, 3 }, Get(d, "Elapsed Time (s)"));
        }

        [Fact]
        public void ClearOverloadedRemovesPointsWithAnOverloadInEitherStatus()
        {
            // 0x200 in status or in status2 marks the points at 1 s and 3 s.
            var d = Decode(Dc(0), Dc(1000000, 0x204), Dc(2000000), Dc(3000000, status2: 0x200));
            d.ClearOverloaded();
            Assert.Equal(new[] { 0.0, 2 }, Get(d, "Elapsed Time (s)"));
        }

        [Fact]
        public void SegmentsToViewShowEveryAndDataReductionHidePoints()
        {
            var d = Feed(P(0, 1), P(1, 1), P(2, 2), P(3, 2), P(4, 2), P(5, 3), P(6, 3));

            d.SegmentsToView = "Segments 2,3";
            Assert.Equal(new[] { 2.0, 3, 4, 5, 6 }, Points(d));
            d.SegmentsToView = "None";
            Assert.Empty(Points(d));

            d.SegmentsToView = "All Segments";
            d.ShowEvery = "3";
            d.DataReduction = 2;                                    // manual: every third point
            Assert.Equal(new[] { 0.0, 3, 6 }, Points(d));
            d.DataReduction = 1;                                    // automatic: every point below 10000
            Assert.Equal(7, Points(d).Length);
        }

        [Fact]
        public void AdcOffsetsApplyByInstrumentFamily()
        {
            // value k (0-based) of the string: even k an offset (k + 1) / 1000, odd k a gain 1 + (k + 1) / 1000
            string offsets = string.Join(",", Enumerable.Range(0, 40).Select(k => ((k % 2) + (k + 1) / 1000.0).ToString(CultureInfo.InvariantCulture)));

            // VersaSTAT: E offset by E gain (value 0), I offset by range and I gain (20 mA range, gain x1: value 12), in ADC volts
            var d = Data();
            d.SetADCOffsets(offsets);
            d.ProcessNewData(Dc(0, 4, -16000, 8000));
            // The current's offset joins the ADC volts before the 0.002 A per volt.
            Near(new[] { 16000 * L16 - 0.001 }, Get(d, "Potential (V)"));
            Near(new[] { (8000 * L16 + 0.013) * 0.002 }, Get(d, "Current (A)"));

            // PMC-200, 20-bit: E offset and gain (values 0, 1); 20 mA range offset in amps and gain (values 10, 11)
            d = Data(C.CAPABILITIES_PMC200);
            d.SetADCOffsets(offsets);
            d.ProcessNewData(Dc(0, 4, -16000, 8000));
            // Here the E offset comes off before the gain, and the current's offset is in amps,
            // added after scaling.
            Near(new[] { (16000 * 20.48 / 1048575 - 0.001) * 1.002 }, Get(d, "Potential (V)"));
            Near(new[] { (8000 * 20.0 / 1048575 * 1.024 * 0.002 + 0.011) * 1.012 }, Get(d, "Current (A)"));
        }

        [Fact]
        public void EnableCalibrationSwitchesTheType2CorrectionOfZre()
        {
            var d = Data(V4, C.ACCalType.V3V4Rev4Base);
            string cal = CalibrationTests.CalString(62);
            d.ConfigureDevicePStatACCalibrationDataE1(ref cal);
            d.PrepareForExperimentStart(C.ACCalType.V3V4Rev4Base);   // device calibration present: TechniqueType2
            d.ProcessNewData(Ac(9, 0, 0, 0, 30f, -40f, 0, 0, 0));

            // 20 mA, 10 mV tables (19, 20), 1 kHz band 9: table t holds t + 0.5 + 9E-6 * f
            double mag = 50 * (19.5 + 9e-3), phase = Math.Atan2(-40, 30) * 180 / Math.PI + 20.5 + 9e-3;
            d.EnableCalibration = true;
            // |Z| of 50 becomes 975.45 and the phase gains 20.509 degrees.
            Near(new[] { mag * Math.Cos(phase * Math.PI / 180) }, Get(d, "Zre (ohms)"));
            d.EnableCalibration = false;
            Assert.Equal(new[] { 30.0 }, Get(d, "Zre (ohms)"));
        }

        [Fact]
        public void AuxiliaryChannelsHoldTheLastReadingAtThePointsTime()
        {
            var d = Decode(Dc(1500000));
            for (int k = 0; k < 4; k++)   // readings at 0, 1, 2, 3 s; channel c reads 10 c + k
                d.ProcessNewAdvAuxData(k, 10 + k, 20 + k, 30 + k, k);

            // The point at 1.5 s takes the reading at 1 s, not the one at 2 s.
            for (int c = 0; c < 4; c++)
                Assert.Equal(new[] { 10.0 * c + 1 }, Get(d, $"AAI Chn {c} (V)"));
        }

        [Fact]
        public void TruncatedPointIsDroppedWholeAndThePointsBeforeItCount()
        {
            // Only 40 of the AC point's 92 bytes arrive; the DC point before it still counts.
            var d = Decode(Dc(0), Ac(9, 1000000, 0, 0, 0, 0, 0, 0, 0).Take(40).ToArray());
            Assert.Equal(1, d.NumPointsReady);

            // The 40 stray bytes are not joined to this buffer: it decodes as segment 2 at 2 s.
            d.ProcessNewData(Dc(2000000, seg: 2));
            Assert.Equal(new[] { 1.0, 2 }, Get(d, "Segment"));
            Assert.Equal(new[] { 0.0, 2 }, Get(d, "Elapsed Time (s)"));
        }

        [Fact]
        public void UnknownAcquisitionModeAddsNothing()
        {
            var d = Decode(Point(17, 0, 4, new object[] { 0, 0, 0, 0f }));
            Assert.Equal(0, d.NumPointsTransferredToPc2());
            Assert.Equal(0, d.NumPointsReady);
        }
    }
}
