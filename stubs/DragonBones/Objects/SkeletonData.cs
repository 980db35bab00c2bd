// Stands in for DragonBones.Objects.SkeletonData of the DragonBones 2.x C# port: one parsed
// skeleton.json, its armatures and their animations (length, play count, frame labels).
using System.Collections.Generic;

namespace DragonBones.Objects
{
    public class SkeletonData
    {
        internal SkeletonData(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        internal readonly Dictionary<string, ArmatureData> Armatures = new Dictionary<string, ArmatureData>();
    }

    internal sealed class ArmatureData
    {
        internal ArmatureData(string name)
        {
            Name = name;
        }

        internal string Name { get; private set; }

        internal readonly Dictionary<string, AnimationData> Animations = new Dictionary<string, AnimationData>();
    }

    internal sealed class AnimationData
    {
        internal string Name;
        /// <summary>Length of one play in seconds.</summary>
        internal float Duration;
        /// <summary>Plays when GotoAndPlay gets NaN: 0 loops, n plays n times.</summary>
        internal int PlayTimes;
        /// <summary>Frame label times in seconds, ascending, with their labels.</summary>
        internal readonly List<float> LabelTimes = new List<float>();
        internal readonly List<string> Labels = new List<string>();
    }
}
