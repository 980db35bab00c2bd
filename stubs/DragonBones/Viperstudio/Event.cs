// Stands in for Com.Viperstudio.Events.Event (helper library of the DragonBones 2.x C# port):
// an event with its type name.
namespace Com.Viperstudio.Events
{
    public class Event
    {
        public Event(string type)
        {
            Type = type;
        }

        public string Type { get; private set; }
    }
}
