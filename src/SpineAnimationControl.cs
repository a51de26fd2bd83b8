/*
 * On Animator state entry, loops the named Spine animation on track 0 of the object's
 * SkeletonAnimation, SkeletonGraphic or both, scaled by Speed.
 */
using Spine;
using Spine.Unity;
using UnityEngine;

public class SpineAnimationControl : StateMachineBehaviour
{
    public string AnimationName;
    public float Speed = 1.0f;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex, UnityEngine.Animations.AnimatorControllerPlayable controller)
    {
        SkeletonAnimation skeletonAnimation = animator.GetComponent<SkeletonAnimation>();
        if (skeletonAnimation != null)
        {
            // SetAnimation replaces track 0's current animation, and TimeScale on the returned
            // entry scales only this one.
            skeletonAnimation.state.SetAnimation(0, AnimationName, true).TimeScale = Speed;
        }
        SkeletonGraphic skeletonGraphic = animator.GetComponent<SkeletonGraphic>();
        if (skeletonGraphic != null)
        {
            skeletonGraphic.AnimationState.SetAnimation(0, AnimationName, true).TimeScale = Speed;
        }
    }
}
