/*
 * Builds a test object from command-line style arguments, then reports how track 0 of its
 * animation state changes over ten simulated seconds. Setup puts a skeleton with three named
 * animations on a SkeletonGraphic beside a SpineController, assigns FIELD=VALUE arguments and runs
 * the job named first. Play then samples once per 0.1 s frame.
 */
using Spine;
using Spine.Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static GameObject Setup(params string[] args)
    {
        SkeletonData data = new(new Animation[] { new("Start", 1.5f), new("Insert", 1), new("Finish", 0.5f) });
        GameObject gameObject = new();
        var skeletonGraphic = gameObject.AddComponent<SkeletonGraphic>();
        skeletonGraphic.Skeleton = new(data);
        skeletonGraphic.AnimationState = new(data);
        var controller = gameObject.AddComponent<SpineController>();
        var animator = gameObject.AddComponent<Animator>();
        SpineAnimationControl control = new();
        string value = null;
        foreach (string argument in args.Skip(1))
        {
            string[] pair = argument.Split('=');
            // A name that SpineController has as a public field goes to the controller; any other
            // name is looked up on the SpineAnimationControl.
            object target = typeof(SpineController).GetField(pair[0]) != null ? controller : control;
            var field = target.GetType().GetField(pair[0]);
            // An argument that names no field, such as a bare "true", becomes the value handed to
            // the job's parameters, and the last one wins. For it the ?. call below skips its
            // arguments as well.
            value = field == null ? argument : value;
            field?.SetValue(target, Convert.ChangeType(pair.Last(), field.FieldType));
        }

        var method = typeof(SpineController).GetMethod(args.FirstOrDefault() ?? "");
        // Only methods SpineController declares itself count, so an inherited name such as
        // GetComponent falls through to the usage result.
        if (method?.DeclaringType == typeof(SpineController))
        {
            // Every parameter gets the same bare value if one was given, otherwise its declared
            // default.
            method.Invoke(controller, method.GetParameters().Select(parameter => Convert.ChangeType(value ?? parameter.DefaultValue, parameter.ParameterType)).ToArray());
        }
        else if (args.FirstOrDefault() == "OnStateEnter")
        {
            control.OnStateEnter(animator, default, 0, default);
        }
        else
        {
            return null;
        }
        return gameObject;
    }

    public static IEnumerable<string> Play(GameObject gameObject)
    {
        var state = gameObject.GetComponent<SkeletonGraphic>().AnimationState;
        (TrackEntry, float) shown = default;
        for (int frame = 0; frame <= 100; frame++)
        {
            var entry = state.GetCurrent(0);
            // TrackEntry compares by reference, so replaying the same animation still prints a new
            // line.
            if ((entry, state.TimeScale) != shown)
            {
                // Frame 15 prints as "1.5s". With no current entry, the entry fields print empty.
                yield return $"{frame / 10}.{frame % 10}s {entry?.Animation.Name} loop={entry?.Loop} entry x{entry?.TimeScale} state x{state.TimeScale}";
            }
            shown = (entry, state.TimeScale);
            Coroutine.RunFrame(0.1f);
        }
    }

    public static void Main(string[] args)
    {
        GameObject gameObject = Setup(args);
        Console.WriteLine(gameObject == null ? "usage: JOB [VALUE] [FIELD=VALUE ...]" : string.Join("\n", Play(gameObject)));
    }
}
