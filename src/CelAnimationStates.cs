namespace Bomber
{
    /// <summary>
    /// An enum that tells us if we should change the texture
    /// </summary>
    public enum CelAnimationStates
    {
        paused,
        looping,
        playing
    }
}
