using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using LorveVio.SharedComponent.Controller;

namespace LorveVio.SharedComponent.Model
{
    /// <summary>
    /// A camera view the engine reports, as a JSON object with at least "Name" and "IsAvailable".
    /// Other properties the engine sends are kept and sent back by ToJson.
    /// </summary>
    public class Viewpoint
    {
        private JObject _Json = new JObject();

        public string Name { get; set; }

        public bool IsAvailable { get; set; }

        /// <summary>
        /// The controller of the scene the viewpoint belongs to.
        /// </summary>
        public EonExperienceController EonController { get; set; }

        public void FromJson(JObject json)
        {
            _Json = json;
            Name = (string)json["Name"];
            IsAvailable = (bool?)json["IsAvailable"] ?? false;
        }

        public string ToJson()
        {
            JObject json = new JObject(_Json);
            json["Name"] = Name;
            json["IsAvailable"] = IsAvailable;
            return json.ToString(Formatting.None);
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
