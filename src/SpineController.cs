/*
 * Plays Spine animations named Start, Insert and Finish on track 0 of this object's
 * SkeletonGraphic through coroutines, each a set number of times or looping. The chaining methods
 * first stop every running coroutine, then wait on each stage before starting the next.
 */
using Spine.Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpineController : MonoBehaviour
{
    // Start = 0, Insert, Finish
    private enum AnimName { Start = 0, Insert, Finish };

    [SerializeField] public int startAnimCount = 1;
    /// <summary>
    /// With zero or less, CoPlayAnim loops and waits forever, so a stage chained after it never
    /// starts.
    /// </summary>
    [SerializeField] public int insertAnimCount = 0;      // 0: 무한애니메이션, or n번애니메이션
    [SerializeField] public int finishAnimCount = 1;

    public void SetTimeScale(float timeScale)
    {
        StartCoroutine(CoSetTimeScale(timeScale));
    }

    private IEnumerator CoSetTimeScale(float timeScale)
    {
        float ONE_FRAME = 0.5f;
        SkeletonGraphic skeletonGraphic = GetComponent<SkeletonGraphic>();
        if (skeletonGraphic == null)
        {
            yield break;
        }
        
        if (skeletonGraphic.AnimationState == null)
        {
            yield break;
        }

        // The scale applies after a 0.5 s wait and covers every track of the AnimationState.
        yield return new WaitForSeconds(ONE_FRAME);
        skeletonGraphic.AnimationState.TimeScale = timeScale;
    }

    public void PlayStartAnim()
    {
        StartCoroutine(CoPlayAnim(AnimName.Start, startAnimCount));
    }

    public void PlayInsertAnim(bool isLoop = false)
    {
        StartCoroutine(CoPlayAnim(AnimName.Insert, isLoop ? -1 : insertAnimCount));
    }

    public void PlayFinishAnim()
    {
        StartCoroutine(CoPlayAnim(AnimName.Finish, finishAnimCount));
    }

    private IEnumerator CoPlayAnim(AnimName animName, int animCount)
    {
        SkeletonGraphic skeletonGraphic = GetComponent<SkeletonGraphic>();
        if (skeletonGraphic == null)
        {
            yield break;
        }

        Spine.AnimationState animationState = skeletonGraphic.AnimationState;
        var currentTrack = animationState.GetCurrent(0);
        // Returns if this animation is already current on track 0, so a repeated call does not
        // restart it.
        if (currentTrack != null && currentTrack.Animation.Name == animName.ToString())
        {
            yield break;
        }

        // 무한 반복 여부 (0 이하일 경우 무한 반복)
        if (animCount <= 0)
        {
            animationState.SetAnimation(0, animName.ToString(), loop: true);
            yield return new WaitForSeconds(float.PositiveInfinity);
        }
        else
        {
            for (int i = 0; i < animCount; i++)
            {
                animationState.SetAnimation(0, animName.ToString(), loop: false);

                // Waits one clip length per pass, so count 2 of a 1.5 s clip takes 3 s, ignoring
                // the AnimationState's TimeScale.
                yield return new WaitForSeconds(skeletonGraphic.Skeleton.Data.FindAnimation(animName.ToString()).Duration);
            }
        }
    }

    public void SuccessivePlayAnim()
    {
        // Stops any earlier sequence or pending scale change, so two coroutines don't drive track
        // 0 at once.
        StopAllCoroutines();
        StartCoroutine(CoSuccessivePlayAnim());
    }

    private IEnumerator CoSuccessivePlayAnim()
    {
        yield return StartCoroutine(CoPlayAnim(AnimName.Start, startAnimCount));
        yield return StartCoroutine(CoPlayAnim(AnimName.Insert, insertAnimCount));
        yield return StartCoroutine(CoPlayAnim(AnimName.Finish, finishAnimCount));
    }

    public void PlayAnima_StartToInsert(float insertSpeed)
    {
        StopAllCoroutines();
        StartCoroutine(CoAnimaStartToInsert(insertSpeed));
    }

    private IEnumerator CoAnimaStartToInsert(float insertSpeed)
    {
        yield return StartCoroutine(CoPlayAnim(AnimName.Start, startAnimCount));

        // Not awaited, so the new speed lands about 0.5 s into Insert.
        SetTimeScale(insertSpeed);
        
        yield return StartCoroutine(CoPlayAnim(AnimName.Insert, insertAnimCount));
    }
}
