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
            Assert.NotEqual(100.0, listed.Magnitude, 9);
            Assert.InRange(listed.Magnitude, 95.0, 105.0);

            var unlisted = new CalibrateV3V42A(100.0, -10.0, 5000.0, 0.5, 0);
            Assert.Equal(100.0, unlisted.Magnitude);
            Assert.Equal(-10.0, unlisted.Phase);
        }
    }
}
