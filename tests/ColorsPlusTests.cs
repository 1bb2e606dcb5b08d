/*
 * Checks with xUnit what the plug-in's Load leaves in the game's static state, and how
 * PingTracker.Update and PlayerTab.OnEnable then behave. A static constructor creates the shared
 * client and loads the plug-in once. The facts then read the 252-colour palette with its shadows
 * and names, and check that the telemetry and med-scan name tables match. They also run ping
 * frames in the lobby and started states and check where the colour picker places its chips.
 */
using Assets.CoreScripts;
using InnerNet;
using UnityEngine;
using Xunit;
using static StringNames;

// One class, so the tests that change the shared client, palette and ping position run one at a time.
public class ColorsPlusTests
{
    // The loader creates the plug-in and calls Load() once for the whole process.
    static ColorsPlusTests()
    {
        // A fresh client has Ping 0 and GameState NotJoined; RunPingFrames later changes only its
        // GameState.
        AmongUsClient.Instance = new AmongUsClient();
        new ColorsPlus.ColorsPlus().Load();
    }

    /// <summary>
    /// Channels are compared as one tuple with alpha fixed at 255, so every checked colour must
    /// also be fully opaque.
    /// </summary>
    static void AssertColor(int r, int g, int b, Color32 c) => Assert.Equal((r, g, b, 255), (c.r, c.g, c.b, c.a));

    [Fact]
    public void LoadBuildsThePaletteShadowsAndNames()
    {
        // 252 entries make 18 rows of 14, so index 8 * 14 + 13 = 125 is the last colour of row 8;
        // row 17 holds 238 to 251. For indices 0, 7 and 238 the shadow is each channel less 35,
        // such as 255,178,178 giving 220,143,143.
        Assert.Equal(252, Palette.PlayerColors.Length);
        AssertColor(255, 178, 178, Palette.PlayerColors[0]);
        AssertColor(220, 143, 143, Palette.ShadowColors[0]);
        AssertColor(255, 25, 25, Palette.PlayerColors[6]);
        AssertColor(230, 0, 0, Palette.ShadowColors[6]);
        AssertColor(229, 45, 45, Palette.PlayerColors[7]);
        AssertColor(194, 10, 10, Palette.ShadowColors[7]);
        AssertColor(15, 76, 72, Palette.PlayerColors[8 * 14 + 13]);
        AssertColor(255, 255, 255, Palette.PlayerColors[238]);
        AssertColor(220, 220, 220, Palette.ShadowColors[238]);
        AssertColor(137, 137, 137, Palette.PlayerColors[244]);
        AssertColor(0, 0, 0, Palette.ShadowColors[251]);

        // These hold the names of rows 0 to 16, picked with i / 14; index 30 is row 2 and expects
        // Scarlet and Firey.
        StringNames[] rows = { Ruby, Strawberry, Scarlet, Scarlet, Beetroot, Beetroot, Beetroot, Berry, Berry, Poppy, Poppy, Poppy, Mauve, Mauve, Amethyst, Amethyst, Ruby };
        StringNames[] shortRows = { Tomato, Pomegranate, Firey, Firey, Blood, Blood, Blood, Crimson, Crimson, Burgandy, Burgandy, Burgandy, Wine, Wine, Velvet, Velvet, Tomato };
        for (int i = 0; i < 252; i++)
        {
            // Row 17 splits at column 7 instead: for i = 245, i / 14 is 17 and i % 14 is 7, so it
            // expects Iris and Indigo, while 244 expects Lavender and Plum.
            bool grey = i / 14 == 17, left = i % 14 < 7;
            Assert.Equal(grey ? (left ? Lavender : Iris) : rows[i / 14], Palette.ColorNames[i]);
            Assert.Equal(grey ? (left ? Plum : Indigo) : shortRows[i / 14], Palette.ShortColorNames[i]);
            Assert.Equal(Palette.ColorNames[i], Telemetry.ColorNames[i]);
            Assert.Equal(Palette.ColorNames[i], MedScanMinigame.ColorNames[i]);
        }
    }

    /// <summary>
    /// The text starts at (2.5, 2.9) and must sit at (3.7, 2.9) after every frame, so the 1.2 shift
    /// to the right happens once and not once per frame, in both states these facts use.
    /// </summary>
    static PingTracker RunPingFrames(InnerNetClient.GameStates state, int frames)
    {
        AmongUsClient.Instance.GameState = state;
        var ping = new PingTracker();
        ping.text.rectTransform.localPosition = new Vector3(2.5f, 2.9f);
        for (int i = 0; i < frames; i++)
        {
            ping.Update();
            Assert.Equal(new Vector3(3.7f, 2.9f), ping.text.rectTransform.localPosition);
        }
        return ping;
    }

    [Fact]
    public void PingTrackerInTheLobbyAddsTheCreditAndShiftsOnce()
    {
        var text = RunPingFrames(InnerNetClient.GameStates.Joined, 2).text;
        // Ping reads 0 because the client from the static constructor never sets it; the credit
        // follows on a second line.
        Assert.Equal("Ping: 0 ms\nColors Plus by EvteVex", text.text);
        // In Unity a pivot of (1, 1) is the top right corner, which matches the TopRight
        // alignment.
        Assert.Equal(new Vector2(1, 1), text.rectTransform.pivot);
        Assert.Equal(TMPro.TextAlignmentOptions.TopRight, text.alignment);
    }

    [Fact]
    public void PingTrackerAddsNoCreditOnceStarted()
    {
        // With the game started, Update leaves only the game's own line.
        Assert.Equal("Ping: 0 ms", RunPingFrames(InnerNetClient.GameStates.Started, 1).text.text);
    }

    static void AssertChip(float x, float y, ColorChip chip)
    {
        var transform = chip.Button.transform;
        // Positions are compared to four decimal places, since the expected values are float sums.
        Assert.Equal(x, transform.localPosition.x, 4);
        Assert.Equal(y, transform.localPosition.y, 4);
        Assert.Equal(Scale, transform.localScale.x, 4);
        Assert.Equal(Scale, transform.localScale.y, 4);
    }

    /// <summary>
    /// Scale fits 14 chips of base width 0.478 into the 2.46 between 1.22 and 3.68, about 0.3676.
    /// Width, the scaled step between chips, comes to 2.46 / 14 ≈ 0.1757.
    /// </summary>
    const float Scale = 2.46f / (0.478f * 14), Width = 0.478f * Scale;

    [Fact]
    public void ColourPickerLaysTheChipsFourteenToARow()
    {
        var tab = new PlayerTab();
        tab.OnEnable();
        Assert.Equal((1.22f, 3.68f, -3.78f, -0.18f), (tab.XRange.min, tab.XRange.max, tab.YRange.min, tab.YRange.max));
        Assert.Equal(252, tab.ColorChips.Count);
        for (int i = 0; i < 252; i++)
        {
            // Chip 15 is row 1, column 1, which gives x ≈ 1.22 + 0.1757 = 1.3957 and y ≈ -0.18 -
            // 0.1757 = -0.3557.
            AssertChip(1.22f + i % 14 * Width, -0.18f - i / 14 * Width, tab.ColorChips[i]);
        }
    }

    [Fact]
    public void ColourPickerCentresAShortLastRow()
    {
        // The shared palette is put back in finally, so a failed assert still leaves 252 colours
        // for the other facts.
        var palette = Palette.PlayerColors;
        try
        {
            // Eighteen colours give one full row and a last row of 4. The offset is (2.46 - 4 ×
            // 0.1757) / 2 ≈ 0.8786, so chip 14 sits at x ≈ 2.0986 and chip 17 at about 2.6257,
            // while chip 13 stays at the end of the full first row.
            Palette.PlayerColors = new Color32[18];
            var tab = new PlayerTab();
            tab.OnEnable();
            float offset = (2.46f - 4 * Width) / 2;
            AssertChip(1.22f + 13 * Width, -0.18f, tab.ColorChips[13]);
            AssertChip(1.22f + offset, -0.18f - Width, tab.ColorChips[14]);
            AssertChip(1.22f + offset + 3 * Width, -0.18f - Width, tab.ColorChips[17]);
        }
        finally
        {
            Palette.PlayerColors = palette;
        }
    }
}
