// Stands in for DragonBones.Textures.TextureAtlas of the DragonBones 2.x C# port: an atlas texture
// with its atlas data, handed to UnityFactory.AddTextureAtlas.
using UnityEngine;

namespace DragonBones.Textures
{
    public class TextureAtlas
    {
        private readonly Texture texture;
        private readonly AtlasData atlasData;

        public TextureAtlas(Texture texture, AtlasData atlasData)
        {
            this.texture = texture;
            this.atlasData = atlasData;
        }

        internal string Name
        {
            get { return atlasData.Name; }
        }
    }
}
