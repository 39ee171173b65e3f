/*
 * Registers the mod with BepInEx, applies the TamingPatch Harmony patches on load and removes them
 * on destroy.
 */
using BepInEx;
using BepInEx.Logging;
using HarmonyLib;

namespace TameAnywhere
{
    [BepInPlugin(Guid, ModName, Version)]
    public class Plugin : BaseUnityPlugin
    {
        public const string Guid = "local.tameanywhere";
        public const string ModName = "Tame Anywhere";
        public const string Version = "1.0.0";

        internal static ManualLogSource Log;
        private Harmony _harmony;

        private void Awake()
        {
            // Kept static so TamingPatch can log errors through this plugin's logger.
            Log = Logger;
            // Using Guid as the Harmony ID lets UnpatchSelf remove only this mod's patches.
            _harmony = new Harmony(Guid);
            _harmony.PatchAll(typeof(TamingPatch));
        }

        private void OnDestroy()
        {
            _harmony?.UnpatchSelf();
        }
    }
}
