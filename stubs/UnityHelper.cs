// Publisher SDK stand-in (ads, billing, Google Play, energy window): no service is reached; calls are logged and counted.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class UnityHelper
{
    public static readonly UnityHelper Instance = new UnityHelper();
    public static readonly Dictionary<string, int> calls = new Dictionary<string, int>();
    public static event Action ExitWindows;
    public int physical = 5;

    public int getCurrentPhysical() => physical;

    internal static void Count(string what, [CallerMemberName] string name = "")
    {
        calls[name] = calls.GetValueOrDefault(name) + 1;
        Debug.Log(name + " " + what);
    }

    public static void Unity_PromoteHT() => Count("");
    public static void Unity_PopAD() => Count("");
    public static void Unity_ShowGooglePlayAchievementWin() => Count("");
    public static void Unity_ShowGooglePlayLeaderboards(string id) => Count(id);

    // Unpaid: nothing is bought and nothing is granted.
    public static void Unity_Billing(string item) => Count(item + ": not paid");

    // The SDK asks to confirm the exit; the stand-in asks at once.
    public static void Unity_ExitApp()
    {
        Count("");
        ExitWindows?.Invoke();
    }
}

public class PlayAdTip
{
    public static readonly PlayAdTip Instances = new PlayAdTip();

    public void ShowWinOpen() => UnityHelper.Count("energy window");
}
