// Stand-in for the input asset's namespace, which Heli imports and does not call.
namespace InControl
{
    internal static class InputAsset { }
}
