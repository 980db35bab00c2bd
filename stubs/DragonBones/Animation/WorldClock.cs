// Stands in for DragonBones.Animation.WorldClock of the DragonBones 2.x C# port: the shared clock
// that moves every added armature on when the game calls AdvanceTime each frame.
using System.Collections.Generic;

namespace DragonBones.Animation
{
    public class WorldClock
    {
        private static readonly WorldClock clock = new WorldClock();
        private readonly List<IAnimatable> animatables = new List<IAnimatable>();

        public static WorldClock Clock
        {
            get { return clock; }
        }

        public void Add(IAnimatable animatable)
        {
            if (!animatables.Contains(animatable))
            {
                animatables.Add(animatable);
            }
        }

        public void Remove(IAnimatable animatable)
        {
            animatables.Remove(animatable);
        }

        public void Clear()
        {
            animatables.Clear();
        }

        /// <summary>Advances every added armature by passedTime seconds.</summary>
        public void AdvanceTime(float passedTime)
        {
            foreach (IAnimatable animatable in animatables.ToArray())
            {
                animatable.AdvanceTime(passedTime);
            }
        }
    }
}
