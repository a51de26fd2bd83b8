// Stand-in for a Unity playables type.
namespace UnityEngine.Animations;

public struct AnimatorControllerPlayable { }
