// Stands in for Com.Viperstudio.Geom.Matrix (helper library of the DragonBones 2.x C# port).
// Only the scripts' IDisplayBridge names it (as a parameter type); the stand-in draws nothing,
// so it holds nothing.
namespace Com.Viperstudio.Geom
{
    public class Matrix
    {
    }
}
