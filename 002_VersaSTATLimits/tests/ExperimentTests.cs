/*
 * Runs Experiment sequences against a VersaSTATUsbDevice attached in process as serial 4711 with
 * an external cell of 500 ohm and 0.2 V open-circuit potential, checking point counts, read-back
 * data and run control. The constructor detaches every device first, so each test starts with only
 * its own instrument. The Instrument collection, shared with InstrumentTests, keeps xUnit from
 * running these tests in parallel with each other.
 */
using System;
using System.Threading;
using WinUsbInterface;
using Xunit;
using C = VersaStatCommonDefinitions;

namespace VersaSTATControl.Tests
{
    [Collection("Instrument")]
    public class ExperimentTests
    {
        private readonly Instrument m_Instrument = new Instrument();
        private readonly VersaSTATUsbDevice m_Device;

        public ExperimentTests()
        {
            VersaSTATUsbDevice.DetachAll();
            m_Device = VersaSTATUsbDevice.Attach(4711, C.CAPABILITIES_V4 | C.CAPABILITIES_MODEL_400 | C.CAPABILITIES_FRA);
            m_Device.ExternalCell = new SimulatedCell(500.0, 0.2);
            Assert.True(m_Instrument.Connect(4711));
        }

        /// <summary>
        /// Polls at most 400 times 10 ms, about 4 s, before asserting that the sequence has ended.
        /// </summary>
        private Experiment RunToEnd()
        {
            Experiment experiment = m_Instrument.Experiment;
            Assert.True(experiment.Start());
            for (int i = 0; i < 400 && experiment.IsSequenceRunning(); i++)
                Thread.Sleep(10);
            Assert.False(experiment.IsSequenceRunning());
            return experiment;
        }

        [Fact]
        public void SequenceRunsAndItsDataReadBack()
        {
            Experiment experiment = m_Instrument.Experiment;
            Assert.True(experiment.AddPotentiostatic("0.7,1,10"));
            Assert.True(experiment.AddGalvanostatic("-0.0004,1,10"));
            RunToEnd();

            int n = VersaSTATUsbDevice.PointsPerAction;
            // Each action is expected to give PointsPerAction points, so two actions give 2n.
            Assert.Equal(2 * n, experiment.GetNumPointsAvailable());
            double[] e = experiment.GetDataPotential(0, 2 * n);
            double[] i = experiment.GetDataCurrent(0, 2 * n);
            double[] segment = experiment.GetDataSegment(0, 2 * n);
            // potentiostatic: E as applied, I = (E - Eoc) / R; galvanostatic: E = Eoc + I R
            Assert.Equal(0.7, e[0], 3);
            Assert.Equal(-0.001, i[0], 5);   // default polarity shows anodic current negative
            // Segments are numbered from 1 in the order the actions were added.
            Assert.Equal(1.0, segment[0]);
            // Galvanostatic at -0.0004 A gives E = 0.2 + (-0.0004 × 500) = 0.0 V, and the current
            // reads back as +0.0004, sign shown flipped as in the first segment.
            Assert.Equal(0.0, e[n], 3);
            Assert.Equal(0.0004, i[n], 6);
            Assert.Equal(2.0, segment[n]);
        }

        [Fact]
        public void EisImpedanceAndLastOpenCircuitReadBack()
        {
            Experiment experiment = m_Instrument.Experiment;
            experiment.AddMeasureOpenCircuit();
            // The open-circuit action fills indexes 0 to n-1 and the sweep from 10 Hz to 1000 Hz
            // the next n, so its first point is at index n.
            experiment.AddEISPotentiostatic("10,1000,0.01");
            int n = VersaSTATUsbDevice.PointsPerAction;
            Assert.True(experiment.Start());
            // the whole run in one read: every AC point must keep its full length
            Thread.Sleep(TimeSpan.FromTicks(VersaSTATUsbDevice.PointInterval.Ticks * (2 * n + 8)));

            Assert.Equal(2 * n, experiment.GetNumPointsAvailable());
            Assert.False(experiment.IsSequenceRunning());
            // 0.2 V is the open-circuit potential the cell was built with.
            Assert.Equal(0.2f, experiment.GetLastMeasuredOC(), 3);
            Assert.Equal(10.0, experiment.GetDataFrequency(n), 3);
            Assert.Equal(1000.0, experiment.GetDataFrequency(2 * n - 1), 1);
            Assert.True(experiment.GetDataElapsedTime(2 * n - 1) > experiment.GetDataElapsedTime(n - 1));
            foreach (double z in experiment.GetDataImpedanceMagnitude(n, n))
                Assert.InRange(z, 495.0, 505.0);   // the resistor, within the AC calibration's correction
        }

        [Fact]
        public void SkipEndsTheRunningActionAndStopTheSequence()
        {
            Experiment experiment = m_Instrument.Experiment;
            experiment.AddPotentiostatic("0.1");
            experiment.AddPotentiostatic("0.3");
            experiment.AddPotentiostatic("0.5");
            Assert.True(experiment.Start());
            experiment.Skip();
            // Adding to a running sequence is refused, so the action list keeps exactly three
            // entries.
            Assert.False(experiment.AddPotentiostatic("0.9"));
            experiment.Stop();
            Assert.False(experiment.IsSequenceRunning());

            int iCount = experiment.GetNumPointsAvailable();
            double[] segments = experiment.GetDataSegment(0, iCount);
            // Skip must end action 1 early, so the first segment-2 point sits between index 1 and
            // n-1; Stop before action 3 leaves no segment 3.
            Assert.InRange(System.Array.IndexOf(segments, 2.0), 1, VersaSTATUsbDevice.PointsPerAction - 1);
            Assert.DoesNotContain(3.0, segments);
            Assert.Equal(3, experiment.GetActionList().Split('\n').Length);
        }

        [Fact]
        public void ClearEmptiesSequenceAndDataAndNothingStarts()
        {
            Experiment experiment = m_Instrument.Experiment;
            // An empty sequence is refused; after a run, Clear must empty both the action list and
            // the data, leaving Start refused again.
            Assert.False(experiment.Start());
            experiment.AddOpenCircuit("");
            RunToEnd();
            experiment.Clear();
            Assert.Equal(0, experiment.GetNumPointsAvailable());
            Assert.Equal("", experiment.GetActionList());
            Assert.False(experiment.Start());
        }
    }
}
