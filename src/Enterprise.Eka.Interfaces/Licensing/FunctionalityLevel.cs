namespace Enterprise.Eka.Interfaces.Licensing
{
    /// <summary>
    /// How much of the product the current licensing status allows.
    /// </summary>
    public enum FunctionalityLevel
    {
        None = 0,
        JustUpdates,
        WithoutUpdates,
        Full,

        /// <summary>
        /// The licensing engine's name of <see cref="Full"/>.
        /// </summary>
        FFL_FULL = Full
    }
}
