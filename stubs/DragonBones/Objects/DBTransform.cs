// Stands in for DragonBones.Objects.DBTransform of the DragonBones 2.x C# port. Only the scripts'
// IDisplayBridge names it (as a parameter type); the stand-in draws nothing, so it holds nothing.
namespace DragonBones.Objects
{
    public class DBTransform
    {
    }
}
