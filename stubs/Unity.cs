// Stand-in for the Unity engine and TextMeshPro types that the plug-in uses.
namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    /// <summary>
    /// Unity's Color also carries an alpha channel, but this stub holds only red, green and blue,
    /// so its HSVToRGB returns no alpha.
    /// </summary>
    public struct Color
    {
        public float r, g, b;
        public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; }

        // Hue, saturation and value to RGB; the channels are not clamped, so V scales them.
        public static Color HSVToRGB(float H, float S, float V)
        {
            float h = H * 6;
            float sector = (float)System.Math.Floor(h);
            float f = h - sector;
            float p = V * (1 - S), q = V * (1 - S * f), t = V * (1 - S * (1 - f));
            switch ((int)sector % 6)
            {
                case 0: return new Color(V, t, p);
                case 1: return new Color(q, V, p);
                case 2: return new Color(p, V, t);
                case 3: return new Color(p, q, V);
                case 4: return new Color(t, p, V);
                default: return new Color(V, p, q);
            }
        }
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public class Transform
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
    }

    public class RectTransform : Transform
    {
        public Vector2 pivot;
    }
}

namespace TMPro
{
    /// <summary>
    /// TextMeshPro defines many more alignment options than these two.
    /// </summary>
    public enum TextAlignmentOptions { TopLeft, TopRight }

    public class TextMeshPro
    {
        public string text;
        public UnityEngine.RectTransform rectTransform = new UnityEngine.RectTransform();
        public TextAlignmentOptions alignment;
    }
}
