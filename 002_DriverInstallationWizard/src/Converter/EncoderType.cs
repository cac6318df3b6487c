namespace DriverInstallationWizard.Converter
{
    /// <summary>
    /// Encoder types offered by the encoder identify step. Unkown blocks the step until a type is
    /// chosen.
    /// </summary>
    public enum EncoderType
    {
        Unkown,
        Encoder_20BitIncremental,
        Encoder_23BitIncremental,
        Encoder_23BitAbsolute,
    }
}
