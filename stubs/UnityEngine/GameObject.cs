// Stand-in for Unity (not the engine itself): objects, components and the engine's frame loop,
// with only the members that the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
    }

    public class Component : Object
    {
        public GameObject gameObject;
    }

    public class GameObject : Object
    {
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public void SetActive(bool value)
        {
            active = value;
        }

        /// <summary>As in Unity: Awake runs at once, Start on the next frame.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            if (component is MonoBehaviour behaviour)
            {
                behaviour.Send("Awake");
                MonoBehaviour.toStart.Add(behaviour);
            }
            return component;
        }
    }

    public class MonoBehaviour : Component
    {
        internal static readonly List<MonoBehaviour> toStart = new List<MonoBehaviour>();
        static readonly List<Stack<IEnumerator>> routines = new List<Stack<IEnumerator>>();

        internal void Send(string message)
        {
            MethodInfo method = GetType().GetMethod(message,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (method != null)
            {
                method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
        }

        /// <summary>Runs the coroutine at once up to its first yield; the frames run the rest.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Stack<IEnumerator> stack = new Stack<IEnumerator>();
            stack.Push(routine);
            if (Step(stack))
            {
                routines.Add(stack);
            }
        }

        /// <summary>
        /// One frame of the engine's loop: each running coroutine goes one step, then the components
        /// added since on active objects get their Start.
        /// </summary>
        public static void RunFrame()
        {
            foreach (Stack<IEnumerator> stack in routines.ToArray())
            {
                if (!Step(stack))
                {
                    routines.Remove(stack);
                }
            }
            foreach (MonoBehaviour behaviour in toStart.ToArray())
            {
                if (behaviour.gameObject.activeSelf)
                {
                    toStart.Remove(behaviour);
                    behaviour.Send("Start");
                }
            }
        }

        /// <summary>
        /// Runs to the next yield; a yielded IEnumerator runs nested, a yielded WWW holds the
        /// coroutine until it is done. False once the coroutine has ended.
        /// </summary>
        static bool Step(Stack<IEnumerator> stack)
        {
            while (stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                if (top.Current is WWW www && !www.isDone)
                {
                    return true;
                }
                if (!top.MoveNext())
                {
                    stack.Pop();
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                return true;
            }
            return false;
        }
    }
}
