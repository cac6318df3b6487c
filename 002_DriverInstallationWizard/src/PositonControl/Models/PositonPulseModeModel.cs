/*
 * An empty internal model class that holds no state or behavior.
 */
namespace DriverInstallationWizard.PositonControl.Models
{
    internal class PositonPulseModeModel
    {
        public PositonPulseModeModel()
        {

        }
    }
}
