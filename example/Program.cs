// The game's part: loads the plugin as BepInEx does, then pays out one deposit.
using BGGnomiumPayoutFixZalvito;
using Unity.Netcode;
using UnityEngine;

new GameObject().AddComponent<GnomiumPayoutFixPlugin>();
if (args.Length > 2)
{
    NetworkManager.Singleton = new() { IsListening = true, IsHost = args[2] == "host" };
}
var deposit = new GnomiumDeposit { CompletedTasks = int.Parse(args[0]), DeadGnomes = int.Parse(args[1]) };
Console.WriteLine("Gnomium payout: " + deposit.GetRewardFromCompletedTasks());
