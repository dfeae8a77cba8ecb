/*
 * Checks several instrument models' limits, read through the Limits base type: each model's own
 * values, the AC RMS current limit (derived from the applied-current limits unless a class
 * overrides it), MaxPIFRCompensation per current-range name, and how a with-LCI class changes its
 * base's ranges, step height and internal-cell support.
 */
using VersaStatLimits;
using Xunit;

namespace VersaSTATControl.Tests
{
    public class LimitsTests
    {
        [Fact]
        public void ModelLimitsReadThroughItsClass()
        {
            Limits limits = new PMC500HILimits();
            Assert.Equal("PMC-500/HI", limits.Name);
            // The range names and the range values sit one index apart here: name 10 and value 9
            // are both 4 nA.
            Assert.Equal("4nA", limits.CurrentRanges[10]);
            Assert.Equal(4e-9, limits.CurrentRangeValues[9]);
            Assert.Equal(0.5, limits.MaxAppliedCurrent);
            Assert.Equal(-0.5, limits.MinAppliedCurrent);
            Assert.Equal("1Hz", limits.Filters[6]);
            Assert.Equal("100Hz", limits.BandwidthLimits[6]);
        }

        [Fact]
        public void MaxACRMSAmpsComesFromSmallerCurrentLimitUnlessOverridden()
        {
            // The smaller limit here is 0.1 A, and 0.1 / √2 ≈ 0.0707, which the expected 0.071
            // matches to three decimals.
            Assert.Equal(0.071, new VersaSTAT3Limits { MinAppliedCurrent = -0.1 }.MaxACRMSAmps);
            Assert.Equal(1.0, new VersaSTAT42ALimits().MaxACRMSAmps);
            Assert.Equal(0.02, new PARSTAT4000withLCILimits().MaxACRMSAmps);       // the LCI's 20 mA, not 200 mA
            Assert.Equal(0.02, new PARSTAT4000PluswithLCILimits().MaxACRMSAmps);
        }

        [Fact]
        public void MaxPIFRCompensationFollowsRangeName()
        {
            Limits limits = new VersaSTAT3Limits();
            // Each expected value times the range's amps gives 10: 2 A × 5, 0.2 A × 50 and 200 nA
            // × 5e7.
            Assert.Equal(5, limits.MaxPIFRCompensation("2A"));
            Assert.Equal(50, limits.MaxPIFRCompensation("200mA"));
            Assert.Equal(5e7, limits.MaxPIFRCompensation("200nA"));
        }

        [Fact]
        public void WithLCIClassOverridesItsBase()
        {
            Limits plain = new VersaSTAT32ALimits(), lci = new VersaSTAT32AwithLCILimits();
            Assert.Equal("2A", plain.CurrentRanges[1]);
            Assert.Equal("200mA", lci.CurrentRanges[1]);
            Assert.Equal(1e-9, plain.MinCurrentStepHeight);
            Assert.Equal(1e-15, lci.MinCurrentStepHeight);
            Assert.True(plain.IsInternalCellSupported);
            Assert.False(lci.IsInternalCellSupported);
        }
    }
}
