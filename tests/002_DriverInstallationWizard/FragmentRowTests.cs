using DriverInstallationWizard.ViewModel.PositonMode;
using InoFunctionDiagramControl.Interface;
using Xunit;

namespace Tests.DriverInstallationWizard
{
    /// <summary>
    /// A segment row of the multi-segment position and speed steps: the value the step sends is
    /// the row's CurrentVal, kept within the parameter's range. The steps themselves hold the WPF
    /// BasePage and don't load under Mono.
    /// </summary>
    public class FragmentRowTests
    {
        [Fact]
        public void RowKeepsItsValueInRangeAndMarksADifferentDefault()
        {
            var row = new FregmentModel(new VariableInfo_Iner { Name = "P1", Addr = 4364, CurentVal = 5, DefaultVal = 5, MinVal = 0, MaxVal = 100 });
            Assert.Equal(5, row.CurrentVal);
            Assert.False(row.IsDifferDefault);

            // Both bounds are allowed; outside them the old value stays.
            row.CurrentVal = 100;
            Assert.Equal(100, row.CurrentVal);
            Assert.True(row.IsDifferDefault);
            row.CurrentVal = 100.5;
            row.CurrentVal = -1;
            Assert.Equal(100, row.CurrentVal);

            // Back at the default (within floating-point noise) the mark clears.
            row.CurrentVal = 5.0000001;
            Assert.False(row.IsDifferDefault);
        }
    }
}
