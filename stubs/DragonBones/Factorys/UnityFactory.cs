// Stands in for DragonBones.Factorys.UnityFactory of the DragonBones 2.x C# port: holds parsed
// skeleton data and builds armatures, each with a new GameObject named after it.
using System.Collections.Generic;
using DragonBones.Display;
using DragonBones.Objects;
using DragonBones.Textures;
using UnityEngine;

namespace DragonBones.Factorys
{
    public class UnityFactory
    {
        private readonly Dictionary<string, SkeletonData> skeletons = new Dictionary<string, SkeletonData>();

        public void AddSkeletonData(SkeletonData data, string name)
        {
            skeletons[name ?? data.Name] = data;
        }

        /// <summary>Nothing is drawn, so the atlas is not kept.</summary>
        public void AddTextureAtlas(TextureAtlas textureAtlas, string name = null)
        {
        }

        /// <summary>
        /// Builds the named armature of the named skeleton data. Its display is a new, active GameObject
        /// named after the armature; nothing plays until GotoAndPlay.
        /// </summary>
        public Armature BuildArmature(string armatureName, string animationName, string skeletonName,
            string textureAtlasName = null, string skinName = null)
        {
            SkeletonData skeleton;
            ArmatureData data;
            if (!skeletons.TryGetValue(skeletonName, out skeleton) || !skeleton.Armatures.TryGetValue(armatureName, out data))
            {
                throw new KeyNotFoundException("No armature " + armatureName + " in skeleton data " + skeletonName);
            }
            return new Armature(data, new UnityArmatureDisplay(new GameObject(armatureName)));
        }
    }
}
