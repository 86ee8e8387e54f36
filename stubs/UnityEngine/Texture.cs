// Part of the Unity engine stand-in (see Core.cs): textures and sprites over real pixels, decoded and
// encoded with StbImageSharp and StbImageWriteSharp. As in Unity, pixel rows run bottom to top.
using System;
using System.Collections.Generic;
using System.IO;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
    /// <summary>
    /// Texture2D keeps its pixels in a managed array with rows stored bottom to top, and flips the
    /// rows when it decodes or encodes. GetPixels, SetPixels and the encoders therefore work
    /// without a GPU. Resources builds its textures and sprites through the same decoding.
    /// </summary>
    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public Color[] GetPixels()
        {
            return (Color[])pixels.Clone();
        }

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            if (x < 0 || y < 0 || x + blockWidth > width || y + blockHeight > height)
                throw new ArgumentException("Texture rectangle is out of bounds");
            var block = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++)
                Array.Copy(pixels, (y + j) * width + x, block, j * blockWidth, blockWidth);
            return block;
        }

        public void SetPixels(Color[] colors)
        {
            if (colors.Length != pixels.Length)
                throw new ArgumentException("SetPixels: wrong number of pixels");
            pixels = (Color[])colors.Clone();
        }

        /// <summary>
        /// This is empty in this stub because there is no GPU copy to upload, and pixel reads and
        /// the encoders use the array directly. Unity needs Apply before changed pixels are
        /// rendered.
        /// </summary>
        public void Apply()
        {
        }

        /// <summary>Replaces size and pixels with the decoded PNG or JPG; false when the data is no image.</summary>
        public bool LoadImage(byte[] data)
        {
            ImageResult image;
            try
            {
                image = ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
            }
            catch (Exception)
            {
                return false;
            }
            width = image.Width;
            height = image.Height;
            pixels = new Color[width * height];
            for (int row = 0; row < height; row++)
                for (int x = 0; x < width; x++)
                {
                    int i = ((height - 1 - row) * width + x) * 4;
                    pixels[row * width + x] = new Color(image.Data[i] / 255f, image.Data[i + 1] / 255f, image.Data[i + 2] / 255f, image.Data[i + 3] / 255f);
                }
            return true;
        }

        public byte[] EncodeToPNG()
        {
            var ms = new MemoryStream();
            new ImageWriter().WritePng(Bytes(), width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, ms);
            return ms.ToArray();
        }

        public byte[] EncodeToJPG(int quality = 75)
        {
            var ms = new MemoryStream();
            new ImageWriter().WriteJpg(Bytes(), width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, ms, quality);
            return ms.ToArray();
        }

        byte[] Bytes()
        {
            var data = new byte[width * height * 4];
            for (int row = 0; row < height; row++)
                for (int x = 0; x < width; x++)
                {
                    var c = pixels[row * width + x];
                    int i = ((height - 1 - row) * width + x) * 4;
                    data[i] = ToByte(c.r);
                    data[i + 1] = ToByte(c.g);
                    data[i + 2] = ToByte(c.b);
                    data[i + 3] = ToByte(c.a);
                }
            return data;
        }

        static byte ToByte(float f)
        {
            return (byte)Math.Round(Math.Clamp(f, 0, 1) * 255);
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Rect textureRect { get; private set; }

        /// <summary>
        /// The pivot is ignored and not stored, unlike in Unity's Sprite.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, textureRect = rect };
        }
    }

    /// <summary>Resources are the image files under Application.dataPath/Resources.</summary>
    public static class Resources
    {
        public static T[] LoadAll<T>(string path) where T : Object
        {
            var found = new List<T>();
            var dir = Path.Combine(Application.dataPath, "Resources", path);
            if (!Directory.Exists(dir))
                return found.ToArray();
            var files = Directory.GetFiles(dir);
            Array.Sort(files, StringComparer.Ordinal);
            foreach (var file in files)
            {
                var tex = new Texture2D(0, 0);
                if (!tex.LoadImage(File.ReadAllBytes(file)))
                    continue;
                tex.name = Path.GetFileNameWithoutExtension(file);
                Object asset = tex;
                if (typeof(T) == typeof(Sprite))
                {
                    asset = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
                    asset.name = tex.name;
                }
                if (asset is T t)
                    found.Add(t);
            }
            return found.ToArray();
        }
    }
}
