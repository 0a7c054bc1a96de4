namespace Bomber
{
    /// <summary>
    /// En enum der bestemmer skærmens tilstand.
    /// </summary>
    public enum ScreenState
    {
        /// <summary>
        /// Skærmen er på vej ind åbningssekvensen er aktiv.
        /// </summary>
        TransitionOn,
        /// <summary>
        /// Skærmen er aktiv.
        /// </summary>
        Active,
        /// <summary>
        /// Skærmen er på vej ud afslutningssekvensen er aktiv.
        /// </summary>
        TransitionOff,
        /// <summary>
        /// Skærmen er skjult.
        /// </summary>
        Hidden
    }
}
