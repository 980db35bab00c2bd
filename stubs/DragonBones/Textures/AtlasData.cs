// Stands in for DragonBones.Textures.AtlasData of the DragonBones 2.x C# port: one parsed
// texture.json. The stand-in draws nothing, so only the atlas name is kept.
namespace DragonBones.Textures
{
    public class AtlasData
    {
        internal AtlasData(string name)
        {
            Name = name;
        }

        internal string Name { get; private set; }
    }
}
