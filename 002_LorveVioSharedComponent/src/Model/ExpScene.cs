using System;

namespace LorveVio.SharedComponent.Model
{
    /// <summary>
    /// A scene visited on a journey through gates: its name and the local .eos file it opens from.
    /// Each visit gets its own ID, so a scene visited twice is two entries of the travel history.
    /// </summary>
    public class ExpScene
    {
        public ExpScene(string name, string scenePath)
        {
            ID = Guid.NewGuid();
            Name = name;
            ScenePath = scenePath;
        }

        public Guid ID { get; private set; }

        public string Name { get; private set; }

        public string ScenePath { get; private set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
