// Stands in for DragonBones.Textures.AtlasDataParser of the DragonBones 2.x C# port: turns the
// deserialized texture.json ({"name":S}) into AtlasData.
using System.Collections.Generic;

namespace DragonBones.Textures
{
    public static class AtlasDataParser
    {
        /// <summary>
        /// rawData is ignored here. The library's parser builds the atlas from it.
        /// </summary>
        public static AtlasData ParseAtlasData(Dictionary<string, object> rawData)
        {
            return new AtlasData();
        }
    }
}
