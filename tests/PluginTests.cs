/*
 * Checks that the plugin, loaded under a written config and NetworkManager, changes
 * GnomiumDeposit's payout only where expected, and that destroying it restores CompletedTasks
 * minus DeadGnomes.
 */
using BGGnomiumPayoutFixZalvito;
using Unity.Netcode;
using UnityEngine;
using Xunit;

// The plugin's state is static, so its tests stay in one class.
public class PluginTests
{
    private static readonly NetworkManager host = new() { IsListening = true, IsHost = true };
    private readonly GnomiumDeposit deposit = new() { CompletedTasks = 5, DeadGnomes = 2 };

    /// <summary>
    /// Writes the config before creating the plugin so its settings come from that file, then
    /// destroys the plugin so the next call starts unpatched.
    /// </summary>
    private int Pay(string settings, NetworkManager manager)
    {
        Directory.CreateDirectory("BepInEx/config");
        File.WriteAllText("BepInEx/config/zalvito.bg.gnomiumpayoutfix.cfg", settings);
        NetworkManager.Singleton = manager;
        var plugin = new GameObject().AddComponent<GnomiumPayoutFixPlugin>();
        int reward = deposit.GetRewardFromCompletedTasks();
        MonoBehaviour.Destroy(plugin);
        return reward;
    }

    [Fact]
    public void HostAndOfflinePayCompletedTasks()
    {
        Assert.Equal(5, Pay("", host));
        Assert.Equal(5, Pay("", null));
        deposit.CompletedTasks = -2;
        // With -2 tasks and 2 dead gnomes, the game gives -4, but the fixed payout is 0.
        Assert.Equal(0, Pay("", host));
    }

    [Fact]
    public void ClientAndDisabledModKeepGamePayout()
    {
        // A listening manager that isn't host is a client, so the game's 5 - 2 = 3 stands.
        Assert.Equal(3, Pay("", new() { IsListening = true }));
        Assert.Equal(3, Pay("EnableMod = false", null));
    }

    [Fact]
    public void DebugLogsPrintChange()
    {
        var output = new StringWriter();
        Console.SetOut(output);
        Pay("DebugLogs = true", null);
        Assert.Contains("Gnomium payout fixed: 3 -> 5.", output.ToString());
    }

    [Fact]
    public void DestroyRestoresGamePayout()
    {
        Assert.Equal(5, Pay("", null));
        Assert.Equal(3, deposit.GetRewardFromCompletedTasks());
    }
}
