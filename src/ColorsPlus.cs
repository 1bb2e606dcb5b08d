/*
 * Replaces the game's player palette with a larger generated grid of colors and reshapes the color
 * picker to show it. When BepInEx loads the plugin, Load builds 252 colors as 18 rows of 14 and
 * derives a darker shadow for each. It names every color by its row and writes all these arrays
 * into the game's static Palette, Telemetry and MedScanMinigame fields, and only then applies the
 * Harmony patches in the assembly. The PlayerTab patches narrow the chip area and lay the chips
 * out in a 14-column grid matching those rows. The PingTracker patch adds a credit line and moves
 * the ping text to the top right.
 */
using BepInEx;
using BepInEx.IL2CPP;
using HarmonyLib;
using Il2CppSystem;
using System;
using System.Linq;
using Assets.CoreScripts;
using InnerNet;
using UnhollowerBaseLib;
using Color = UnityEngine.Color;
using Color32 = UnityEngine.Color32;

namespace ColorsPlus
{
    [HarmonyPatch(typeof(PingTracker), nameof(PingTracker.Update))]
    public static class PingTrackerPatch
    {
        /// <summary>
        /// Last position the text was moved to; it starts at the zero vector and is compared with
        /// the current position every frame.
        /// </summary>
        static UnityEngine.Vector3 lastPosKnown;
        static void Postfix(PingTracker __instance)
        {
            // The credit line is added only while the client's game state is anything other than
            // Started.
            if (AmongUsClient.Instance.GameState != InnerNetClient.GameStates.Started)
            {
                var text = __instance.text;
                text.text = text.text + "\nColors Plus by EvteVex";
            }
            // If something else has moved the text since the last frame, store its new position
            // shifted 1.2 units right. Otherwise keep the stored value, so the shift is applied
            // once per change rather than adding 1.2 every frame.
            if(!lastPosKnown.Equals(__instance.text.rectTransform.localPosition))
            {
                lastPosKnown = __instance.text.rectTransform.localPosition + new UnityEngine.Vector3(1.2f, 0);
            }
            __instance.text.rectTransform.localPosition = lastPosKnown;
            // A top-right pivot with right-aligned text anchors the ping text from its right edge.
            __instance.text.rectTransform.pivot = new UnityEngine.Vector2(1, 1);
            __instance.text.alignment = TMPro.TextAlignmentOptions.TopRight;



        }
    }
    [HarmonyPatch(typeof(PlayerTab))]
    public static class PlayerTabPatch
    {
        /// <summary>
        /// Column count of the chip grid; it matches the 14 columns per row that Load generates, so
        /// each palette row lands on one grid row.
        /// </summary>
        static int num_cols_colors = 14;
        [HarmonyPatch(nameof(PlayerTab.OnEnable))]
        public static bool Prefix(ref PlayerTab __instance)
        {
            // Runs before the original OnEnable and returns true so that it still runs; the chip
            // area becomes 2.46 units wide and 3.6 tall.
            __instance.XRange.min = 1.22f;
            __instance.XRange.max = 3.68f;
            __instance.YRange.min = -3.78f;
            __instance.YRange.max = -0.18f;

            return true;
        }

        [HarmonyPatch(nameof(PlayerTab.OnEnable))]
        public static void Postfix(ref PlayerTab __instance)
        {
            int i = 0;
            float size = __instance.XRange.max - __instance.XRange.min;
            float width = 0.478f;
            float fits = width * num_cols_colors;
            // Shrinks the chips so 14 chips of the base 0.478 width fit the range: 2.46 / (0.478 *
            // 14) = 2.46 / 6.692 ≈ 0.368, making each cell about 0.176 wide.
            float scale = size / fits;

            width = width * scale;
            int num_chips = __instance.ColorChips._size;
            // Rows are the chip count divided by 14, rounded up; for example, 20 chips give 2
            // rows.
            int num_rows = num_chips / num_cols_colors;

            if (num_chips % num_cols_colors != 0)
            {
                num_rows++;
            }
            // The offset centers a partly filled last row. With 20 chips the last row holds 6, so
            // offset = (2.46 - 6 * 0.176) / 2 ≈ 0.70; a full last row gives an offset near zero.
            var countinlastrow = num_chips - (num_rows - 1) * num_cols_colors;
            var offset = size - countinlastrow * width;
            offset = offset / 2;
            var enumerator = __instance.ColorChips.GetEnumerator();
            while (enumerator.MoveNext())
            {
                var obj = enumerator.Current;

                var x = 0f;

                // Only chips in the last row receive the centering offset.
                if (num_rows - 1 == i / num_cols_colors)
                {
                    x = offset;
                }

                // The half-width terms cancel, so x is XRange.min + offset + column * width and y
                // is YRange.max - row * width, with rows growing downward from the top.
                float xPos = __instance.XRange.min + x + (i % num_cols_colors * width - width / 2) + width / 2;
                float yPos = __instance.YRange.max + (-(i / num_cols_colors) * width + width / 2) - width / 2;
                // Keeps the chip's existing depth and z scale, so only its on-screen placement and
                // size change.
                float defz = obj.Button.transform.localPosition.z;
                obj.Button.transform.localScale = new UnityEngine.Vector3(scale, scale, obj.Button.transform.localScale.z);
                obj.Button.transform.localPosition = new UnityEngine.Vector3(xPos, yPos, defz);
                i++;
            }
        }
    }
    /// <summary>
    /// Plugin entry point limited to the game executable; its Harmony instance is created with the
    /// plugin Id.
    /// </summary>
    [BepInPlugin(Id, "ColorsPlus", "1.0")]
    [BepInProcess("Among Us.exe")]
    public class ColorsPlus : BasePlugin
    {
        public const string Id = "com.evtevex.ColorsPlus";
        public Harmony Harmony { get; } = new Harmony(Id);
        public override void Load()
        {
            Color32[] colors = new Color32[252];
            Color32[] shadowColors = new Color32[252];
            System.Random random = new System.Random();
            float hue = 0;
            var rows = 18;
            // Integer division gives 22 degrees per row.
            var hueStep = 360 / (rows - 2);
            for (int i = 0; i < colors.Length; i++)
            {
                // Rows 0 to 16 (indices 0 to 237) are hue rows; row 17 (indices 238 to 251) is a
                // grey ramp.
                if (i / 14 <= rows - 2)
                {
                    var column = i % 14;

                    if (column < 7)
                    {
                        // In the left half, saturation rises from 0.3 at column 0 to 0.9 at column
                        // 6, while the value argument stays fixed at 255. For example, column 3
                        // gives 0.3 + 0.7 * 3/7 = 0.6.
                        var amount = 0.7f * (column / 7f);
                        amount = amount + 0.3f;
                        var color = Color.HSVToRGB(hue / 360, amount, 255);

                        colors[i] = new Color32((byte)color.r, (byte)color.g, (byte)color.b, 255);
                    }
                    else
                    {
                        // In the right half, the value factor falls from 0.9 at column 7 (step 1)
                        // to 0.3 at column 13 (step 7). It is scaled by 255 at a fixed saturation
                        // of 0.8.
                        var step = column - 6;
                        var amount = 0.7f * (step / 7f);
                        amount = 1 - amount;


                        var color = Color.HSVToRGB(hue / 360, 0.8f, amount * 255);

                        colors[i] = new Color32((byte)color.r, (byte)color.g, (byte)color.b, 255);
                    }



                    // Hue advances only after the last column, so row r uses hue 22 * r, from 0
                    // for row 0 to 352 for row 16.
                    if (column == 13)
                    {
                        hue = hue + hueStep;
                    }
                }
                else if (i / 14 <= rows - 1)
                {
                    var column = i % 14;
                    // Grey value falls linearly across the row, from 255 at column 0 to 0 at
                    // column 13.
                    var amount = column / 13f;
                    var grey = Color.HSVToRGB(0, 0, 255 - amount * 255);

                    colors[i] = new Color32((byte)grey.r, (byte)grey.g, (byte)grey.b, 255);

                }
                else
                {
                    colors[i] = new Color32((byte)random.Next(0, 255), (byte)random.Next(0, 255), (byte)random.Next(0, 255), 255);

                }
            }


            for (int i = 0; i < colors.Length; i++)
            {
                byte a = colors[i].r;
                byte b = colors[i].g;
                byte c = colors[i].b;

                // Each channel is reduced by the same amount: the smallest channel, capped at 35.
                // For example, (200, 100, 50) becomes (165, 65, 15) and (20, 200, 200) becomes (0,
                // 180, 180). Because take never exceeds any channel, the subtraction cannot wrap.
                byte take = Il2CppSystem.Math.Min(Il2CppSystem.Math.Min(Il2CppSystem.Math.Min(a, b), c), (byte)35);


                a -= take;
                b -= take;
                c -= take;

                if (a < 0)
                {
                    a = 0;
                }
                if (b < 0)
                {
                    b = 0;
                }
                if (c < 0)
                {
                    c = 0;
                }

                shadowColors[i] = new Color32(a, b, c, 255);

            }

            StringNames[] names = new StringNames[colors.Length];


            // One name per row, 19 entries for rows 0 to 18; rows 17 and 18 fall to the default
            // case.
            StringNames[] rowNames = new StringNames[rows + 1];
            StringNames[] shortNames = new StringNames[colors.Length];

            StringNames[] rowShortNames = new StringNames[rows + 1];
            #region ColorStrings


            for (var i = 0; i < rowNames.Length; i++)
            {
                switch (i)
                {
                    case 0:
                        rowNames[i] = StringNames.Ruby;
                        rowShortNames[i] = StringNames.Tomato;
                        break;
                    case 1:
                        rowNames[i] = StringNames.Strawberry;
                        rowShortNames[i] = StringNames.Pomegranate;
                        break;
                    case 2:
                    case 3:
                        rowNames[i] = StringNames.Scarlet;
                        rowShortNames[i] = StringNames.Firey;
                        break;
                    case 4:
                    case 5:
                    case 6:
                        rowNames[i] = StringNames.Beetroot;
                        rowShortNames[i] = StringNames.Blood;
                        break;
                    case 7:
                    case 8:
                        rowNames[i] = StringNames.Berry;
                        rowShortNames[i] = StringNames.Crimson;
                        break;
                    case 9:
                    case 10:
                    case 11:
                        rowNames[i] = StringNames.Poppy;
                        rowShortNames[i] = StringNames.Burgandy;
                        break;
                    case 12:
                    case 13:
                        rowNames[i] = StringNames.Mauve;
                        rowShortNames[i] = StringNames.Wine;
                        break;
                    case 14:
                    case 15:
                        rowNames[i] = StringNames.Amethyst;
                        rowShortNames[i] = StringNames.Velvet;
                        break;
                    case 16:
                        rowNames[i] = StringNames.Ruby;
                        rowShortNames[i] = StringNames.Tomato;
                        break;
                    default:
                        rowNames[i] = StringNames.Lavender;
                        rowShortNames[i] = StringNames.Plum;
                        break;
                }
            }

            // The row counter advances after column 13, just as hue does in the color loop, so
            // each name lines up with its color.
            var row = 0;
            for (var i = 0; i < names.Length; i++)
            {
                var column = i % 14;
                // Row 17 is the grey row; it is named Lavender/Plum on its left half and Iris/Indigo
                // on its right half.
                if (row == 17)
                {
                    if (column < 7)
                    {
                        names[i] = StringNames.Lavender;
                        shortNames[i] = StringNames.Plum;
                    }
                    else
                    {
                        names[i] = StringNames.Iris;
                        shortNames[i] = StringNames.Indigo;
                    }
                }
                else if (row < 17)
                {
                    names[i] = rowNames[row];
                    shortNames[i] = rowShortNames[row];
                }
                else
                {
                    names[i] = StringNames.Lavender;

                    shortNames[i] = StringNames.Plum;
                }

                if (column == 13)
                {
                    row++;
                }

            }

            // The same names array is shared by telemetry, the palette and the med scan minigame.
            // It is set together with the color and shadow arrays, all 252 entries long, so index
            // i refers to one color in every table.
            Telemetry.ColorNames = names;
            Palette.ShortColorNames = shortNames;

            Palette.ColorNames = names;
            Palette.ShadowColors = shadowColors;
            Palette.PlayerColors = colors;



            MedScanMinigame.ColorNames = names;
            #endregion


            // Applies every Harmony patch class in this assembly, including the two above, after
            // the palette arrays have been replaced.
            Harmony.PatchAll();
        }
    }
}
