// Stand-in for the game's types that the plug-in reads, sets and patches.
using UnhollowerBaseLib;
using UnityEngine;

public enum StringNames
{
    Ruby, Tomato, Strawberry, Pomegranate, Scarlet, Firey, Beetroot, Blood, Berry, Crimson,
    Poppy, Burgandy, Mauve, Wine, Amethyst, Velvet, Lavender, Plum, Iris, Indigo
}

public static class Palette
{
    public static Il2CppStructArray<Color32> PlayerColors;
    public static Il2CppStructArray<Color32> ShadowColors;
    public static Il2CppStructArray<StringNames> ColorNames;
    public static Il2CppStructArray<StringNames> ShortColorNames;
}

public static class MedScanMinigame
{
    public static Il2CppStructArray<StringNames> ColorNames;
}

namespace Assets.CoreScripts
{
    public static class Telemetry
    {
        public static Il2CppStructArray<StringNames> ColorNames;
    }
}

namespace InnerNet
{
    public class InnerNetClient
    {
        public enum GameStates { NotJoined, Joined, Started, Ended }
        public GameStates GameState;
        public int Ping;
    }
}

public class AmongUsClient : InnerNet.InnerNetClient
{
    public static AmongUsClient Instance;
}

public class PingTracker
{
    public TMPro.TextMeshPro text = new TMPro.TextMeshPro();

    // The game writes the ping line afresh each frame.
    public void Update()
    {
        text.text = "Ping: " + AmongUsClient.Instance.Ping + " ms";
    }
}

public class FloatRange
{
    public float min, max;
}

public class PassiveButton
{
    public Transform transform = new Transform();
}

public class ColorChip
{
    public PassiveButton Button = new PassiveButton();
}

public class PlayerTab
{
    public FloatRange XRange = new FloatRange(), YRange = new FloatRange();
    public Il2CppSystem.Collections.Generic.List<ColorChip> ColorChips = new Il2CppSystem.Collections.Generic.List<ColorChip>();

    // The game makes one chip for each colour of the palette.
    public void OnEnable()
    {
        // This stub only adds the chips; the game's OnEnable also places each one.
        for (int i = 0; i < Palette.PlayerColors.Length; i++)
        {
            ColorChips.Add(new ColorChip());
        }
    }
}
