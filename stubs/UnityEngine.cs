// Stand-in for UnityEngine: GameObjects that hold components, and nothing that renders or runs a frame.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class GameObject
    {
        internal readonly List<Component> Components = new List<Component>();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            Components.Add(component);
            return component;
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }

        public T GetComponent<T>() where T : Component => gameObject.Components.OfType<T>().FirstOrDefault();
    }

    public class MonoBehaviour : Component
    {
    }
}
