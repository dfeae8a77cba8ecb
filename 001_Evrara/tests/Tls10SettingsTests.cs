/*
 * Checks that each Tls10Settings setter raises SettingChanged with its own property name in call
 * order, and that both values survive a round trip through Settings.Serialize and Deserialize.
 */
using System.Collections.Generic;
using Xunit;

namespace JalviRel.DeviceInterface.Evrara.Tests
{
    public class Tls10SettingsTests
    {
        [Fact]
        public void ChangesRaiseSettingChangedWithTheName()
        {
            Tls10Settings settings = new Tls10Settings();
            List<string> names = new List<string>();
            settings.SettingChanged += (s, e) => names.Add(e.PropertyName);

            settings.CommPort = 3;
            settings.LowLimitSwitch = 250;

            Assert.Equal(new[] { "CommPort", "LowLimitSwitch" }, names);
        }

        [Fact]
        public void RoundTripsThroughXml()
        {
            // 312.5 is exactly representable as a double, so the comparison below needs no
            // tolerance.
            Tls10Settings settings = new Tls10Settings { CommPort = 7, LowLimitSwitch = 312.5 };

            string xml = Settings.Serialize(settings);
            Tls10Settings back = (Tls10Settings)Settings.Deserialize(typeof(Tls10Settings), xml);

            Assert.Equal(7, back.CommPort);
            Assert.Equal(312.5, back.LowLimitSwitch);
        }
    }
}
