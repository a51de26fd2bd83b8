// Stand-in for Spine's Unity components.
using UnityEngine;

namespace Spine.Unity;

public class SkeletonGraphic : MonoBehaviour
{
    public Skeleton Skeleton;
    public AnimationState AnimationState;
}

public class SkeletonAnimation : MonoBehaviour
{
    public AnimationState state;
}
