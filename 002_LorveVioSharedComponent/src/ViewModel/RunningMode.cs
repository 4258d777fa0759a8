namespace LorveVio.SharedComponent.ViewModel
{
    /// <summary>
    /// What the player runs: nothing yet or a simulation file opened as is, an installed
    /// application, or a scene inside the scene simulation.
    /// </summary>
    public enum RunningMode
    {
        NOT_DEFINE,
        APPLICATION,
        SCENE
    }
}
