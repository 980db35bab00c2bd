// Stands in for DragonBones.Textures.TextureAtlas of the DragonBones 2.x C# port: an atlas texture
// with its atlas data, handed to UnityFactory.AddTextureAtlas. Nothing is drawn, so nothing is kept.
using UnityEngine;

namespace DragonBones.Textures
{
    public class TextureAtlas
    {
        public TextureAtlas(Texture texture, AtlasData atlasData)
        {
        }
    }
}
