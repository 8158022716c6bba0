// Stand-in for the Unity engine's textures, sprites and their values: Unity itself is not here, and
// there is no renderer, so no pixels are decoded. Only the members that the project's files and the
// example call.
using System;
using System.Buffers.Binary;

namespace UnityEngine
{
    public class Texture2D : Object
    {
        private static readonly byte[] _pngSignature = { 137, 80, 78, 71, 13, 10, 26, 10 };

        public int width { get; private set; }
        public int height { get; private set; }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// Takes the size of a PNG from its header; false for bytes that are not a PNG.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            if (data.Length < 24 || !data.AsSpan(0, 8).SequenceEqual(_pngSignature))
            {
                return false;
            }

            width = BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(16));
            height = BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(20));
            return true;
        }
    }

    public class Sprite : Object
    {
        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { rect = rect };
        }
    }

    public struct Rect
    {
        public float width { get; }
        public float height { get; }

        public Rect(float x, float y, float width, float height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    /// <summary>
    /// Unity's numbers for the members declared here.
    /// </summary>
    public enum SystemLanguage
    {
        English = 10,
        French = 14,
    }
}
