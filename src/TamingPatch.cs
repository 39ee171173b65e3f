using System;
using UnityEngine;
using HarmonyLib;

namespace TameAnywhere
{
    // Holt vor Tameable.TamingUpdate die Zeit nach, in der kein Taming-Tick lief,
    // begrenzt auf das Ende der aktuellen Fuetterung.
    [HarmonyPatch(typeof(Tameable), "TamingUpdate")]
    internal static class TamingPatch
    {
        // Zeitstempel auf dem ZDO: Zeitpunkt des zuletzt beruecksichtigten Ticks.
        private const string LastTickKey = "TA_LastTick";

        private const double MinGapSeconds = 4.0;
        private const double TickSeconds = 3.0;
        private static bool _errorLogged;

        // Tameable.Tame() ist non-public; fehlt die Methode, wird direkt SetTamed gesetzt.
        private static readonly System.Reflection.MethodInfo TameMethod =
            AccessTools.Method(typeof(Tameable), "Tame", Type.EmptyTypes);

        private static void FinishTaming(Tameable tameable, Character character)
        {
            if (TameMethod != null)
                TameMethod.Invoke(tameable, null);
            else
                character.SetTamed(true);
        }

        [HarmonyPrefix]
        private static void Prefix(Tameable __instance)
        {
            try
            {
                CatchUp(__instance);
            }
            catch (Exception ex)
            {
                // Ein Fehler faellt auf den vanilla-Tick zurueck — aber nur EINMAL
                // melden, TamingUpdate laeuft pro Tier regelmaessig.
                if (_errorLogged) return;
                _errorLogged = true;
                Plugin.Log.LogError("Catch-up fehlgeschlagen (wird nur einmal geloggt): " + ex);
            }
        }

        private static void CatchUp(Tameable tameable)
        {
            if (ZNet.instance == null) return;

            var nview = tameable.GetComponent<ZNetView>();
            // Only the owner writes the ZDO, so a gap is counted once, not per client.
            if (nview == null || !nview.IsValid() || !nview.IsOwner()) return;

            var character = tameable.GetComponent<Character>();
            if (character == null || character.IsTamed()) return;

            var zdo = nview.GetZDO();
            long fed = zdo.GetLong(ZDOVars.s_tameLastFeeding, 0L);
            if (fed == 0L) return;                                  // nie gefuettert

            DateTime now       = ZNet.instance.GetTime();
            DateTime fedEnds   = new DateTime(fed).AddSeconds(tameable.m_fedDuration);
            bool fedExpired    = now > fedEnds;
            long lastTickTicks = zdo.GetLong(LastTickKey, 0L);

            // Time before the last feeding never counts: fed at t=100 with a stored tick at t=50,
            // counting starts at t=100.
            var lastTick = new DateTime(Math.Max(fed, lastTickTicks));
            // Counting stops when feeding runs out: a 30 s feeding from t=100 ends at t=130, even
            // if now is t=200.
            var simUntil = fedExpired ? fedEnds : now;
            double gap   = (simUntil - lastTick).TotalSeconds;
            // Gaps up to 4 s count as a regular tick and only move the baseline.
            if (gap > MinGapSeconds)
            {
                // While fed, the game's own tick takes off the current interval itself.
                if (!fedExpired) gap -= TickSeconds;
                // A missing key starts from the full m_tamingTime.
                float left = zdo.GetFloat(ZDOVars.s_tameTimeLeft, tameable.m_tamingTime) - (float)gap;
                zdo.Set(ZDOVars.s_tameTimeLeft, left);
                // The baseline jumps to now even past the feeding end, so a gap is never
                // subtracted twice.
                zdo.Set(LastTickKey, now.Ticks);
                if (left <= 0f) FinishTaming(tameable, character);
            }
            else if (!fedExpired)
            {
                // Regulaerer Tick: Baseline mitziehen.
                zdo.Set(LastTickKey, now.Ticks);
            }
        }
    }
}
