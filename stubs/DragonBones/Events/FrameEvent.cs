// Stands in for DragonBones.Events.FrameEvent of the DragonBones 2.x C# port: the event an armature
// raises when its animation passes a labelled frame.
using Com.Viperstudio.Events;

namespace DragonBones.Events
{
    public class FrameEvent : Event
    {
        internal const string ANIMATION_FRAME_EVENT = "animationFrameEvent";

        public FrameEvent(string type) : base(type)
        {
        }

        /// <summary>The label of the frame passed.</summary>
        public string FrameLabel { get; internal set; }
    }
}
