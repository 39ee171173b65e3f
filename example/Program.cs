/*
 * Runs the plug-in outside the game, with reflection standing in for the engine and the game
 * calling its private methods. Awake runs before any tick, so its patches are in place. The
 * creature gets a last-feeding time in its ZDO. The arguments are the taming time, the fed
 * duration and then tick times. Each tick time, in seconds after feeding, becomes the network
 * clock before TamingUpdate runs, and the time left and tamed state are printed after each tick.
 */
using System;
using System.Reflection;
using UnityEngine;

namespace TameAnywhere
{
    // Plays the host's part: loads the plug-in, builds one fed creature and ticks it as the game does.
    public static class Program
    {
        public static void Main(string[] args)
        {
            var plugin = new GameObject().AddComponent<Plugin>();
            Call(plugin, "Awake");

            var creature = new GameObject();
            var tameable = creature.AddComponent<Tameable>();
            tameable.m_tamingTime = float.Parse(args[0]);
            tameable.m_fedDuration = float.Parse(args[1]);
            var character = creature.AddComponent<Character>();
            var zdo = creature.AddComponent<ZNetView>().GetZDO();
            var fed = new DateTime(2026, 1, 1);
            zdo.Set(ZDOVars.s_tameLastFeeding, fed.Ticks);

            ZNet.instance = new ZNet();
            for (int i = 2; i < args.Length; i++)
            {
                ZNet.instance.m_time = fed.AddSeconds(double.Parse(args[i]));
                Call(tameable, "TamingUpdate");
                // Falls back to the full taming time while no time left has been stored.
                float left = zdo.GetFloat(ZDOVars.s_tameTimeLeft, tameable.m_tamingTime);
                Console.WriteLine($"{args[i]} s: {left} s left, tamed: {character.IsTamed()}");
            }

            Call(plugin, "OnDestroy");
        }

        // Unity and the game call these private methods by name.
        private static void Call(object target, string method)
        {
            // The target must declare a private instance method of that name, or GetMethod yields
            // null and the call throws.
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, null);
        }
    }
}
