/*
 * Checks Parameter's set-point rules with no device: a cancelling ValidatingSetPoint handler keeps
 * the old value and raises no SetPointChanged, and a newly taken value clears IsAtSetPoint until
 * SetPointHasNowBeenReached.
 */
using JalviRel.DsscDevices;
using Xunit;

namespace JalviRel.DeviceInterface.Evrara.Tests
{
    public class ParameterTests
    {
        [Fact]
        public void SetPointOutOfBoundsCancelledStaysUnchanged()
        {
            Parameter param = new Parameter("Wavelength", "nm", 0, 1100, null);
            param.SetPoint = 500;
            // Added after 500 is taken, so only 1200 is checked and, being above Max 1100,
            // cancelled.
            param.ValidatingSetPoint += (s, e) => e.Cancel = e.Value < param.Min || e.Value > param.Max;
            int changes = 0;
            param.SetPointChanged += (s, e) => changes++;

            param.SetPoint = 1200;

            Assert.Equal(500, param.SetPoint);
            Assert.Equal(0, changes);
        }

        [Fact]
        public void TakenSetPointIsNotReachedUntilSaid()
        {
            Parameter param = new Parameter("Wavelength", "nm", 0, 1100, null);
            param.SetPointHasNowBeenReached();

            param.SetPoint = 700;
            Assert.Equal(700, param.SetPoint);
            Assert.False(param.IsAtSetPoint);

            param.SetPointHasNowBeenReached();
            Assert.True(param.IsAtSetPoint);
        }
    }
}
