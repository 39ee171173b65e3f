// Stand-in for BepInEx: the plug-in attribute, the plug-in base class and its logger.
using System;
using System.Reflection;
using UnityEngine;

namespace BepInEx
{
    public class BepInPlugin : Attribute
    {
        public readonly string Name;

        /// <summary>
        /// Only the name is kept and guid and version are ignored, whereas BepInEx keeps all three.
        /// </summary>
        public BepInPlugin(string guid, string name, string version)
        {
            Name = name;
        }
    }

    public abstract class BaseUnityPlugin : MonoBehaviour
    {
        protected readonly Logging.ManualLogSource Logger;

        protected BaseUnityPlugin()
        {
            Logger = new Logging.ManualLogSource(GetType().GetCustomAttribute<BepInPlugin>().Name);
        }
    }
}

namespace BepInEx.Logging
{
    public class ManualLogSource
    {
        private readonly string _sourceName;

        public ManualLogSource(string sourceName)
        {
            _sourceName = sourceName;
        }

        /// <summary>
        /// Writes straight to the console, whereas BepInEx passes log messages to its registered
        /// listeners.
        /// </summary>
        public void LogError(object data) => Console.WriteLine("[Error  :" + _sourceName + "] " + data);
    }
}
