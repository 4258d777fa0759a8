using System.Collections.Generic;
using LorveVio.SharedComponent.Model;

namespace LorveVio.SharedComponent.ViewModel
{
    /// <summary>
    /// The journal's list of visited scenes, most recent first, and the one the user chose to go
    /// back to (null until then).
    /// </summary>
    public class ExpTravelJournalViewModel
    {
        public ExpTravelJournalViewModel(IEnumerable<ExpScene> scenes)
        {
            Scenes = new List<ExpScene>(scenes);
        }

        public List<ExpScene> Scenes { get; private set; }

        public ExpScene SelectedScene { get; set; }
    }
}
