using Xunit;

namespace Tests.DriverInstallationWizard
{
    /// <summary>
    /// The gear ratio pages' "Reduce" divides numerator and denominator by Utility.MaxDivsion.
    /// The view models themselves hold WPF types and don't load under Mono.
    /// </summary>
    public class GearRatioReductionTests
    {
        [Fact]
        public void MaxDivsionReducesTheDefaultGearRatio()
        {
            // 2^20 encoder pulses per 10000 commands reduce to 65536 / 625.
            int gcd = global::DriverInstallationWizard.Utility.Utility.MaxDivsion(1048576, 10000);
            Assert.Equal(16, gcd);
            Assert.Equal(65536, 1048576 / gcd);
            Assert.Equal(625, 10000 / gcd);
            // Order doesn't matter, and (0, 0) gives 0, which the pages check before dividing.
            Assert.Equal(16, global::DriverInstallationWizard.Utility.Utility.MaxDivsion(10000, 1048576));
            Assert.Equal(0, global::DriverInstallationWizard.Utility.Utility.MaxDivsion(0, 0));
        }
    }
}
