// Stand-in for the Spine runtime: animations by name and tracks; nothing renders.
using System;
using System.Collections.Generic;

namespace Spine;

public record Animation(string Name, float Duration);

public record SkeletonData(Animation[] Animations)
{
    public Animation FindAnimation(string animationName) => Array.Find(Animations, animation => animation.Name == animationName);
}

public record Skeleton(SkeletonData Data);

public class TrackEntry
{
    public Animation Animation;
    public bool Loop;
    public float TimeScale = 1;
}

/// <summary>
/// Unlike Spine's AnimationState, this one has no Update, so tracks never advance and entries
/// change only through SetAnimation.
/// </summary>
public class AnimationState(SkeletonData data)
{
    private readonly Dictionary<int, TrackEntry> tracks = new();
    public float TimeScale = 1;

    public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop) =>
        tracks[trackIndex] = new TrackEntry { Animation = data.FindAnimation(animationName) ?? throw new ArgumentException(animationName), Loop = loop };

    public TrackEntry GetCurrent(int trackIndex) => tracks.GetValueOrDefault(trackIndex);
}
