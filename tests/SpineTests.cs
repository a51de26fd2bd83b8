/*
 * Runs controller jobs through Program.Setup and Program.Play and compares track 0's change log
 * with an expected string. Two further tests check components directly.
 */
using Spine.Unity;
using UnityEngine;
using Xunit;

public class SpineTests
{
    [Theory]
    [InlineData("0.0s Start loop=False entry x1 state x1, 1.5s Start loop=False entry x1 state x1", "PlayStartAnim", "startAnimCount=2")]
    [InlineData("0.0s Insert loop=True entry x1 state x1", "PlayInsertAnim", "true")]
    [InlineData("0.0s Insert loop=False entry x1 state x1, 1.0s Insert loop=False entry x1 state x1", "PlayInsertAnim", "insertAnimCount=2")]
    [InlineData("0.0s Finish loop=False entry x1 state x1", "PlayFinishAnim")]
    [InlineData("0.0s Start loop=False entry x1 state x1, 1.5s Insert loop=False entry x1 state x1, 2.5s Finish loop=False entry x1 state x1", "SuccessivePlayAnim", "insertAnimCount=1")]
    [InlineData("0.0s Start loop=False entry x1 state x1, 1.5s Insert loop=True entry x1 state x1", "SuccessivePlayAnim")]
    [InlineData("0.0s Insert loop=True entry x2 state x1", "OnStateEnter", "AnimationName=Insert", "Speed=2")]
    [InlineData("0.0s  loop= entry x state x1, 0.5s  loop= entry x state x2", "SetTimeScale", "2")]
    [InlineData("0.0s Start loop=False entry x1 state x1, 1.5s Insert loop=True entry x1 state x1, 2.0s Insert loop=True entry x1 state x2", "PlayAnima_StartToInsert", "2")]
    public void JobPlaysTrackZero(string expected, params string[] args)
    {
        // Program.Setup must not return null here: Play would fail on a null object.
        Assert.Equal(expected, string.Join(", ", Program.Play(Program.Setup(args))));
    }

    [Fact]
    public void PlayCallLeavesTheCurrentAnimationUntouched()
    {
        // Setup already plays a looping Insert. The second call, without arguments, must not
        // replace it, or Play would print a later line or a non-looping entry.
        var gameObject = Program.Setup("PlayInsertAnim", "true", "insertAnimCount=2");
        gameObject.GetComponent<SpineController>().PlayInsertAnim();
        Assert.Equal("0.0s Insert loop=True entry x1 state x1", string.Join(", ", Program.Play(gameObject)));
    }

    [Fact]
    public void OnStateEnterDrivesSkeletonAnimationWithoutSkeletonGraphic()
    {
        GameObject gameObject = new();
        // Only a SkeletonAnimation holds an AnimationState here, and its data has just Finish.
        // Asking SetAnimation for any other name would throw.
        var state = gameObject.AddComponent<SkeletonAnimation>().state = new(new(new Spine.Animation[] { new("Finish", 0) }));
        new SpineAnimationControl { AnimationName = "Finish" }.OnStateEnter(gameObject.AddComponent<Animator>(), default, 0, default);
        Assert.NotNull(state.GetCurrent(0));
    }
}
