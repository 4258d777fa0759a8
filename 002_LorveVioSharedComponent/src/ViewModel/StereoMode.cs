namespace LorveVio.SharedComponent.ViewModel
{
    /// <summary>
    /// How the engine renders: mono, or one of the stereo outputs.
    /// </summary>
    public enum StereoMode
    {
        MONO,
        QUADBuffer,
        INTERLEAVED,
        ABOVE_BELOW
    }
}
