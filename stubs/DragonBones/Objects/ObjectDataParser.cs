// Stands in for DragonBones.Objects.ObjectDataParser of the DragonBones 2.x C# port: turns the
// deserialized skeleton.json into SkeletonData. The stand-in's plain format:
// {"name":S,"frameRate":N,"armature":[{"name":S,"animation":[{"name":S,"duration":FRAMES,
//  "playTimes":N (optional, 1; 0 loops),"event":[[FRAME,"label"],...] (optional)}]}]}
using System;
using System.Collections.Generic;

namespace DragonBones.Objects
{
    public static class ObjectDataParser
    {
        public static SkeletonData ParseSkeletonData(Dictionary<string, object> rawData)
        {
            SkeletonData skeleton = new SkeletonData((string)rawData["name"]);
            float frameRate = Convert.ToSingle(rawData["frameRate"]);
            foreach (object armatureRaw in (List<object>)rawData["armature"])
            {
                Dictionary<string, object> armatureObject = (Dictionary<string, object>)armatureRaw;
                ArmatureData armature = new ArmatureData((string)armatureObject["name"]);
                foreach (object animationRaw in (List<object>)armatureObject["animation"])
                {
                    AnimationData animation = ParseAnimation((Dictionary<string, object>)animationRaw, frameRate);
                    armature.Animations[animation.Name] = animation;
                }
                skeleton.Armatures[armature.Name] = armature;
            }
            return skeleton;
        }

        private static AnimationData ParseAnimation(Dictionary<string, object> animationObject, float frameRate)
        {
            AnimationData animation = new AnimationData();
            animation.Name = (string)animationObject["name"];
            animation.Duration = Convert.ToSingle(animationObject["duration"]) / frameRate;
            object playTimes;
            animation.PlayTimes = animationObject.TryGetValue("playTimes", out playTimes) ? Convert.ToInt32(playTimes) : 1;
            object events;
            if (animationObject.TryGetValue("event", out events))
            {
                List<KeyValuePair<float, string>> labels = new List<KeyValuePair<float, string>>();
                foreach (object eventRaw in (List<object>)events)
                {
                    List<object> pair = (List<object>)eventRaw;
                    labels.Add(new KeyValuePair<float, string>(Convert.ToSingle(pair[0]) / frameRate, (string)pair[1]));
                }
                labels.Sort((a, b) => a.Key.CompareTo(b.Key));
                foreach (KeyValuePair<float, string> label in labels)
                {
                    animation.LabelTimes.Add(label.Key);
                    animation.Labels.Add(label.Value);
                }
            }
            return animation;
        }
    }
}
