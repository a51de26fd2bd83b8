// Stand-in for the Unity engine; Coroutine.RunFrame is the player loop.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class SerializeField : System.Attribute { }

public struct AnimatorStateInfo { }

public class GameObject
{
    private readonly List<MonoBehaviour> components = new();

    public T AddComponent<T>() where T : MonoBehaviour, new()
    {
        T component = new() { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
}

public class Animator : MonoBehaviour { }

public class StateMachineBehaviour
{
    public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex, Animations.AnimatorControllerPlayable controller) { }
}

public class MonoBehaviour
{
    public GameObject gameObject;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    public Coroutine StartCoroutine(IEnumerator routine)
    {
        Coroutine coroutine = new(this, routine);
        Coroutine.Running.Insert(0, coroutine);
        coroutine.Step();
        return coroutine;
    }

    public void StopAllCoroutines() => Coroutine.Running.RemoveAll(coroutine => coroutine.owner == this);
}

public class WaitForSeconds(float seconds)
{
    internal double due = Coroutine.clock + seconds;
}

public class Coroutine(MonoBehaviour owner, IEnumerator routine)
{
    internal static readonly List<Coroutine> Running = new();
    internal static double clock;
    internal MonoBehaviour owner = owner;

    public static void RunFrame(float deltaTime)
    {
        clock += deltaTime;
        foreach (Coroutine coroutine in Running.ToArray())
        {
            coroutine.Step();
        }
    }

    internal void Step()
    {
        // Yielding null, or any value that is not a running Coroutine or a pending WaitForSeconds,
        // resumes at once here. Unity instead waits a frame after yield return null.
        while (!Running.Contains(routine.Current as Coroutine) && !(routine.Current is WaitForSeconds wait && wait.due > clock))
        {
            if (!routine.MoveNext())
            {
                Running.Remove(this);
                return;
            }
        }
    }
}
