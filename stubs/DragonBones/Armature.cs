// Stands in for DragonBones.Armature of the DragonBones 2.x C# port (Viperstudio) the game used:
// one built armature with its animation, its display object and its frame events.
using Com.Viperstudio.Events;
using DragonBones.Animation;
using DragonBones.Display;
using DragonBones.Objects;

namespace DragonBones
{
    public class Armature : EventDispatcher, IAnimatable
    {
        private readonly global::DragonBones.Animation.Animation animation;
        private readonly UnityArmatureDisplay display;

        internal Armature(ArmatureData data, UnityArmatureDisplay display)
        {
            this.display = display;
            animation = new global::DragonBones.Animation.Animation(this, data);
        }

        public global::DragonBones.Animation.Animation Animation
        {
            get { return animation; }
        }

        /// <summary>The UnityArmatureDisplay that holds the armature's GameObject.</summary>
        public object Display
        {
            get { return display; }
        }

        /// <summary>The stand-in draws no bones, so there is no bone display to take away.</summary>
        public void RemoveBoneByName(string boneName)
        {
        }

        /// <summary>Moves the armature's animation on by passedTime seconds.</summary>
        public void AdvanceTime(float passedTime)
        {
            animation.AdvanceTime(passedTime);
        }
    }
}
