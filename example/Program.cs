// Does the host's part: the loader starts the plug-in, then the game runs the patched methods.
using System;
using InnerNet;
using UnityEngine;

static class Program
{
    /// <summary>
    /// Shows only x and y, each to at most three decimals with trailing zeros dropped, so 3.7f
    /// prints as 3.7; z is left out.
    /// </summary>
    static string V(Vector3 v) => $"({v.x:0.###}, {v.y:0.###})";
    static string C(Color32 c) => $"({c.r},{c.g},{c.b})";

    static void Main()
    {
        // Set before Load. Joined makes the first ping frames lobby frames, and Ping 42 fills the
        // game's "Ping: 42 ms" line.
        AmongUsClient.Instance = new AmongUsClient { GameState = InnerNetClient.GameStates.Joined, Ping = 42 };
        new ColorsPlus.ColorsPlus().Load();

        Console.WriteLine($"palette: {Palette.PlayerColors.Length} colours");
        // These indices sample the ends of row 0 and the start of row 1, along with the grey row
        // 17 (238 to 251), whose names change between 244 and 245.
        foreach (var i in new[] { 0, 6, 7, 13, 14, 238, 244, 245, 251 })
        {
            Console.WriteLine($"  {i}: {Palette.ColorNames[i]}/{Palette.ShortColorNames[i]} {C(Palette.PlayerColors[i])} shadow {C(Palette.ShadowColors[i])}");
        }

        var ping = new PingTracker();
        // This is the start position that the shift applies to; the tests expect (3.7, 2.9) after
        // any number of frames.
        ping.text.rectTransform.localPosition = new Vector3(2.5f, 2.9f);
        Console.WriteLine($"ping text starts at {V(ping.text.rectTransform.localPosition)}");
        for (int frame = 0; frame < 3; frame++)
        {
            // The third frame runs as Started, so its line carries no credit.
            if (frame == 2) AmongUsClient.Instance.GameState = InnerNetClient.GameStates.Started;
            ping.Update();
            var text = ping.text;
            Console.WriteLine($"ping {AmongUsClient.Instance.GameState}: {text.text.Replace("\n", " | ")} at {V(text.rectTransform.localPosition)} pivot ({text.rectTransform.pivot.x}, {text.rectTransform.pivot.y}) {text.alignment}");
        }

        var tab = new PlayerTab();
        tab.OnEnable();
        var chips = tab.ColorChips;
        Console.WriteLine($"tab: x {tab.XRange.min}..{tab.XRange.max}, y {tab.YRange.min}..{tab.YRange.max}, {chips.Count} chips at scale {chips[0].Button.transform.localScale.x:0.###}");
        // Chips 0 and 13 open and close row 0, chip 14 opens row 1, and the last chip, 251, is
        // column 13 of row 17.
        foreach (var i in new[] { 0, 1, 13, 14, chips.Count - 1 })
        {
            Console.WriteLine($"  chip {i}: {V(chips[i].Button.transform.localPosition)}");
        }
    }
}
