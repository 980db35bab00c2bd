// Stands in for DragonBones.Display.UnityArmatureDisplay of the DragonBones 2.x C# port: the Unity
// side of an armature; Display is the GameObject the scripts move, show, hide and destroy.
using UnityEngine;

namespace DragonBones.Display
{
    public class UnityArmatureDisplay
    {
        internal UnityArmatureDisplay(GameObject display)
        {
            Display = display;
        }

        public GameObject Display { get; private set; }
    }
}
