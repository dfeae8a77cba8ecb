/*
 * Exercises Instrument and its Immediate control against a VersaSTATUsbDevice attached as serial
 * 300 with a chosen capability word, reading back cell values, the current range, the overload
 * code and the exact commands the device received. Connect detaches every device before attaching,
 * so each call replaces the instrument of the previous one. The tests cover range choice by
 * requested current and capabilities, commands a model without isolation or galvanostat drops,
 * model names, options and limits classes taken from capability bits, and failure once the device
 * is gone or not attached.
 */
using System.Globalization;
using System.IO;
using VersaStatLimits;
using WinUsbInterface;
using Xunit;
using C = VersaStatCommonDefinitions;

namespace VersaSTATControl.Tests
{
    [Collection("Instrument")]
    public class InstrumentTests
    {
        /// <summary>
        /// Capability bits of the model that GetModel reports as VersaSTAT 4-400 below.
        /// </summary>
        private const uint VersaSTAT4 = C.CAPABILITIES_V4 | C.CAPABILITIES_MODEL_400;

        private static Instrument Connect(uint uiCapabilities, out VersaSTATUsbDevice device)
        {
            VersaSTATUsbDevice.DetachAll();
            device = VersaSTATUsbDevice.Attach(300, uiCapabilities);
            Instrument instrument = new Instrument();
            // FindNext(0) is expected to yield the attached serial 300; Connect returns false when
            // no instrument takes the connection.
            Assert.True(instrument.Connect(instrument.FindNext(0)));
            return instrument;
        }

        [Fact]
        public void ImmediateControlAgreesWithTheCell()
        {
            VersaSTATUsbDevice device;
            Immediate immediate = Connect(VersaSTAT4, out device).Immediate;
            // 1000 ohm with 0.25 V open-circuit potential: at 1.25 V the current is (1.25 - 0.25)
            // / 1000 = 0.001 A.
            device.ExternalCell = new SimulatedCell(1000.0, 0.25);

            immediate.SetCellOn();
            immediate.SetIRange_2mA();
            immediate.SetDCPotential(1.25f);
            immediate.UpdateStatus();

            Assert.Equal(1.25, immediate.GetE(), 6);
            Assert.Equal(0.001, immediate.GetI(), 9);
            Assert.Equal("2mA", immediate.GetIRange());
            Assert.True(immediate.GetCellEnabled());
            Assert.Equal(0, immediate.GetOverload());

            immediate.SetCellInternal();   // the 1 kohm dummy cell, no open-circuit potential
            immediate.UpdateStatus();
            // With no open-circuit potential the current is 1.25 / 1000 = 0.00125 A.
            Assert.Equal(0.00125, immediate.GetI(), 9);

            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");   // a comma as decimal separator: the instrument still takes a point
            try
            {
                immediate.SetDCPotential(0.5f);
                immediate.UpdateStatus();
                // 0.5 / 1000 = 0.0005 A shows 0.5 V arrived intact despite the comma culture.
                Assert.Equal(0.0005, immediate.GetI(), 9);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        /// <summary>
        /// Each row gives capabilities, requested current and expected range: 5 nA picks 20nA
        /// either way, while 1 nA picks 2nA only with the low-current bit and 4nA without.
        /// </summary>
        [Theory]
        [InlineData(VersaSTAT4, 0.0015f, "2mA")]
        [InlineData(VersaSTAT4, 5e-9f, "20nA")]
        [InlineData(VersaSTAT4 | C.CAPABILITIES_LOW_CURRENT, 5e-9f, "20nA")]
        [InlineData(VersaSTAT4 | C.CAPABILITIES_LOW_CURRENT, 1e-9f, "2nA")]
        [InlineData(VersaSTAT4, 1e-9f, "4nA")]
        public void SetDCCurrentChoosesRangeAndScalesTheDac(uint uiCapabilities, float fCurrent, string strRange)
        {
            VersaSTATUsbDevice device;
            Immediate immediate = Connect(uiCapabilities, out device).Immediate;
            immediate.SetCellOn();
            immediate.SetDCCurrent(fCurrent);
            immediate.UpdateStatus();

            Assert.Equal(strRange, immediate.GetIRange());
            // Tolerance is one millionth of the requested current.
            Assert.Equal(fCurrent, immediate.GetI(), 1e-6 * fCurrent);
            // Setting a DC current must also switch the device to galvanostat mode.
            Assert.Contains("MODE GSTAT", device.ReceivedCommands);
        }

        [Fact]
        public void AcAmplitudeTakesBothEndsOfItsRange()
        {
            VersaSTATUsbDevice device;
            Immediate immediate = Connect(VersaSTAT4, out device).Immediate;
            immediate.SetACAmplitude(0f);
            immediate.SetACAmplitude(1f);
            immediate.SetACAmplitude(1.5f);
            // 0 and 1 are the ends of the allowed range and are both sent; 1.5 lies outside and
            // sends nothing.
            Assert.Equal(new[] { "SRDC ~0~", "SRDC ~1~" }, device.ReceivedCommands);
        }

        [Fact]
        public void UpdateStatusOfAnInstrumentThatIsGoneFails()
        {
            VersaSTATUsbDevice device;
            Immediate immediate = Connect(VersaSTAT4, out device).Immediate;
            immediate.UpdateStatus();
            // Detaching removes the device from under the connected instrument, so the next
            // UpdateStatus must throw IOException.
            VersaSTATUsbDevice.DetachAll();   // unplugged
            Assert.Throws<IOException>(() => immediate.UpdateStatus());
        }

        [Fact]
        public void StatusDecodesHighResolutionRangesAndOverload()
        {
            VersaSTATUsbDevice device;
            Immediate immediate = Connect(VersaSTAT4 | C.CAPABILITIES_LOW_CURRENT, out device).Immediate;
            immediate.SetCellOn();
            immediate.SetDCPotential(1.0f);

            // At 1 V with no external cell set, the 80fA range is expected to report overload code
            // 2.
            immediate.SetIRange_80fA();
            immediate.UpdateStatus();
            Assert.Equal("80fA", immediate.GetIRange());
            Assert.Equal(2, immediate.GetOverload());
        }

        [Fact]
        public void FloatingOnlyCommandsAndGalvanostatRefusal()
        {
            VersaSTATUsbDevice device;
            Immediate immediate = Connect(C.CAPABILITIES_MODEL_100, out device).Immediate;
            immediate.SetIsolationModeOn();
            immediate.SetACNotchFilter_50Hz();
            immediate.SetModeGalvanostat();
            immediate.SetIRange_20nA();
            // The MODEL_100 device takes only the range command, with 20nA raised to 200NA;
            // isolation, notch filter and galvanostat mode are dropped.
            Assert.Equal(new[] { "IRNG 200NA" }, device.ReceivedCommands);

            immediate = Connect(C.CAPABILITIES_FLOAT | C.CAPABILITIES_MODEL_200, out device).Immediate;
            immediate.SetIsolationModeOn();
            immediate.SetACNotchFilter_50Hz();
            immediate.SetModeGalvanostat();
            immediate.SetIRange_20nA();
            // With the FLOAT bit on a MODEL_200 all four commands pass, in the order given.
            Assert.Equal(new[] { "FLTM ON", "NOTCH 50HZ", "MODE GSTAT", "IRNG 20NA" }, device.ReceivedCommands);
        }

        [Fact]
        public void ModelOptionsFlagsAndLimitsComeFromTheCapabilityWord()
        {
            VersaSTATUsbDevice device;
            Instrument instrument = Connect(VersaSTAT4 | C.CAPABILITIES_LOW_CURRENT | C.CAPABILITIES_FRA, out device);
            Assert.Equal("VersaSTAT 4-400", instrument.GetModel());
            Assert.Equal("FRA, LCI, V4", instrument.GetOptions());
            // The serial number is reported as the decimal text of the attached serial.
            Assert.Equal("300", instrument.GetSerialNumber());
            Assert.True(instrument.GetIsLowCurrentInterfacePresent());
            Assert.IsType<VersaSTAT4withLCILimits>(instrument.Limits);

            instrument = Connect(C.CAPABILITIES_P4KA, out device);
            Assert.True(instrument.GetIsPARSTAT4000());
            // GetIsPARSTAT4000 covers the whole family, while the PARSTAT4000 property is false
            // for the A model.
            Assert.True(instrument.PARSTAT4000A && instrument.PARSTAT4000Family && !instrument.PARSTAT4000);
            Assert.IsType<PARSTAT4000PlusLimits>(instrument.Limits);
            // The A model uses the 4000Plus limits and the PARSTAT4000Base AC calibration type.
            Assert.Equal(C.ACCalType.PARSTAT4000Base, instrument.ACCalType);

            instrument = Connect(C.CAPABILITIES_PMC2000A | C.CAPABILITIES_LOW_CURRENT, out device);
            Assert.True(instrument.PMC2000A && !instrument.PMC2000 && !instrument.GetIsPARSTAT4000());
            Assert.IsType<PMC2000AwithLCILimits>(instrument.Limits);
            // With the PMC2000A bit the model is neither a PMC2000 nor in the PARSTAT 4000 family,
            // and it uses the TechniqueType2 AC calibration.
            Assert.Equal(C.ACCalType.TechniqueType2, instrument.ACCalType);
        }

        [Fact]
        public void ConnectToAnInstrumentThatIsNotAttachedFails()
        {
            VersaSTATUsbDevice device;
            Instrument instrument = Connect(VersaSTAT4, out device);
            // Past the only attached serial FindNext returns -1, and connecting to 301 fails and
            // leaves the instrument closed.
            Assert.Equal(-1, instrument.FindNext(301));
            Assert.False(instrument.Connect(301));
            Assert.False(instrument.IsOpen());
        }
    }
}
