// Stands in for DragonBones.Textures.AtlasData of the DragonBones 2.x C# port: one parsed
// texture.json. The stand-in draws nothing, so it holds nothing.
namespace DragonBones.Textures
{
    public class AtlasData
    {
    }
}
