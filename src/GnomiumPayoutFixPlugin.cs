/*
 * A BepInEx plugin that binds two config switches and attaches a Harmony postfix to
 * GnomiumDeposit.GetRewardFromCompletedTasks when it loads. When the mod is enabled and this side
 * is host, server or not networked, the postfix overwrites the returned reward with the deposit's
 * completed-task count, floored at zero. Destroying the plugin removes its patches. Debug logging
 * goes through the static instance.
 */
using System;
using BepInEx;
using BepInEx.Configuration;
using HarmonyLib;
using Unity.Netcode;
using UnityEngine;

namespace BGGnomiumPayoutFixZalvito
{
    [BepInPlugin("zalvito.bg.gnomiumpayoutfix", "BG Gnomium Payout Fix", Version)]
    public sealed class GnomiumPayoutFixPlugin : BaseUnityPlugin
    {
        private const string Version = "1.0.0";
        /// <summary>
        /// Static so the static postfix and Log can reach this plugin's Logger; OnDestroy clears it
        /// only while it still points at this object.
        /// </summary>
        private static GnomiumPayoutFixPlugin instance;
        private static ConfigEntry<bool> enableMod;
        private static ConfigEntry<bool> debugLogs;
        private Harmony harmony;

        private void Awake()
        {
            instance = this;
            enableMod = Config.Bind("General", "EnableMod", true, "Do not subtract dead gnomes from completed-task gnomium payout.");
            debugLogs = Config.Bind("General", "DebugLogs", false, "Write payout changes to BepInEx LogOutput.log.");
            harmony = new Harmony("zalvito.bg.gnomiumpayoutfix");
            PatchPayoutMethod();
            Logger.LogInfo("BG Gnomium Payout Fix " + Version + " loaded.");
        }

        private void OnDestroy()
        {
            harmony?.UnpatchSelf();
            if (instance == this)
            {
                instance = null;
            }
        }

        private void PatchPayoutMethod()
        {
            // If either method cannot be found, only a warning is logged and the game's own payout
            // stays unpatched.
            var target = AccessTools.Method(typeof(GnomiumDeposit), "GetRewardFromCompletedTasks");
            var postfix = AccessTools.Method(typeof(GnomiumPayoutFixPlugin), nameof(GetRewardFromCompletedTasksPostfix));
            if (target == null || postfix == null)
            {
                Logger.LogWarning("Patch target not found: GnomiumDeposit.GetRewardFromCompletedTasks");
                return;
            }

            harmony.Patch(target, postfix: new HarmonyMethod(postfix));
        }

        public static void GetRewardFromCompletedTasksPostfix(GnomiumDeposit __instance, ref int __result)
        {
            // The null check covers calls before Awake has bound the entry. Clients in a live
            // session keep the original result.
            if (enableMod == null || !enableMod.Value || __instance == null || !IsHostOrServer(__instance)) return;

            // Example: CompletedTasks 5 with an original result of 3 becomes 5, and a count of -2
            // becomes 0.
            int fixedReward = Math.Max(0, __instance.CompletedTasks);
            if (__result == fixedReward) return;

            int original = __result;
            __result = fixedReward;
            Log("Gnomium payout fixed: " + original + " -> " + fixedReward + ".");
        }

        private static bool IsHostOrServer(GnomiumDeposit deposit)
        {
            var manager = NetworkManager.Singleton;
            // No manager, or one that is not listening, counts as local play, so the replacement
            // still applies.
            if (manager == null || !manager.IsListening) return true;
            return deposit.IsServer || manager.IsServer || manager.IsHost;
        }

        private static void Log(string message)
        {
            if (debugLogs != null && debugLogs.Value)
            {
                // Once OnDestroy clears instance, messages are silently dropped.
                instance?.Logger.LogInfo(message);
            }
        }
    }
}
