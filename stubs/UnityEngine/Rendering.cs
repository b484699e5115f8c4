// Stand-in for UnityEngine's rendering types (Camera, renderers, materials, textures, fonts, IMGUI, particles): nothing is drawn, they keep the state the code sets.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    // A camera that sees its own frame: a point's x, y in the camera's frame (its position and rotation) are its screen pixels, z its depth;
    // the UI camera at the origin maps world to screen as identity, the main camera looks down on the map's x-z plane.
    public class Camera : Behaviour
    {
        static readonly List<Camera> cameras = new List<Camera>();

        public Camera()
        {
            cameras.Add(this);
        }

        public float nearClipPlane { get; set; } = 0.3f;

        public RenderTexture targetTexture { get; set; }

        // The first enabled camera on an active object tagged MainCamera, else the first enabled camera.
        public static Camera main
        {
            get
            {
                cameras.RemoveAll(c => c == null);
                Camera first = null;
                foreach (Camera c in cameras)
                {
                    if (c.enabled && c.gameObject.activeInHierarchy)
                    {
                        if (c.gameObject.tag == "MainCamera")
                        {
                            return c;
                        }
                        first = first ?? c;
                    }
                }
                // With no camera tagged MainCamera, this falls back to the first enabled camera,
                // unlike Unity, which returns null.
                return first;
            }
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return Quaternion.Inverse(transform.rotation) * (position - transform.position);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return transform.position + transform.rotation * position;
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 screen = WorldToScreenPoint(position);
            return new Vector3(screen.x / Screen.width, screen.y / Screen.height, screen.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            return ScreenToWorldPoint(new Vector3(position.x * Screen.width, position.y * Screen.height, position.z));
        }

        // From the screen point on the camera's plane, straight ahead
        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0f)), transform.rotation * Vector3.forward);
        }
    }

    public class Renderer : Component
    {
        Material ownMaterial;

        public Material material
        {
            // A renderer gets a new blank Material here, white and with no shader, unlike Unity,
            // which gives an instance copied from the shared material.
            get { return ownMaterial ?? (ownMaterial = new Material()); }
        }

        public int sortingOrder { get; set; }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        readonly Dictionary<int, float> blendShapeWeights = new Dictionary<int, float>();

        public void SetBlendShapeWeight(int index, float value)
        {
            blendShapeWeights[index] = value;
        }
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

        public static Shader Find(string name)
        {
            Shader shader;
            // Any name gives a shader, created on first request, unlike Unity, which returns null
            // for a shader it cannot find.
            if (!shaders.TryGetValue(name, out shader))
            {
                shader = new Shader { name = name };
                shaders[name] = shader;
            }
            return shader;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public Shader shader { get; set; }

        public Color color { get; set; } = Color.white;

        public int renderQueue { get; set; }

        public void SetTexture(string name, Texture value)
        {
            textures[name] = value;
        }
    }

    public class Texture : Object
    {
        public int width { get; set; }

        public int height { get; set; }
    }

    public enum TextureFormat
    {
        RGB24 = 3
    }

    // Pixels stay black: nothing is rendered to read back.
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// The format and the mipChain flag are ignored, and EncodeToPNG always writes 8-bit RGB.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height)
        {
        }

        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        public void Apply()
        {
        }

        public byte[] EncodeToPNG()
        {
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            byte[] header = new byte[13];
            BinaryPrimitives.WriteInt32BigEndian(header, width);
            BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), height);
            header[8] = 8;
            header[9] = 2;
            WriteChunk(png, "IHDR", header);
            MemoryStream pixels = new MemoryStream();
            using (ZLibStream z = new ZLibStream(pixels, CompressionLevel.Optimal, true))
            {
                byte[] row = new byte[1 + width * 3];
                for (int y = 0; y < height; y++)
                {
                    z.Write(row);
                }
            }
            WriteChunk(png, "IDAT", pixels.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void WriteChunk(Stream png, string type, byte[] data)
        {
            byte[] body = new byte[4 + data.Length];
            for (int i = 0; i < 4; i++)
            {
                body[i] = (byte)type[i];
            }
            data.CopyTo(body, 4);
            uint crc = 0xFFFFFFFF;
            foreach (byte b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
                }
            }
            byte[] number = new byte[4];
            BinaryPrimitives.WriteInt32BigEndian(number, data.Length);
            png.Write(number);
            png.Write(body);
            BinaryPrimitives.WriteUInt32BigEndian(number, ~crc);
            png.Write(number);
        }
    }

    public class RenderTexture : Texture
    {
        public int depth { get; set; }

        public static RenderTexture GetTemporary(int width, int height, int depthBuffer)
        {
            // A new texture is made on every call; none is pooled or reused, unlike Unity.
            return new RenderTexture { width = width, height = height, depth = depthBuffer };
        }
    }

    public enum FontStyle
    {
        Normal
    }

    public struct CharacterInfo
    {
        public int advance;
    }

    // Glyph widths of a plain font: half the size for ASCII, the full size for wide (CJK) characters.
    public class Font : Object
    {
        public void RequestCharactersInTexture(string characters, int size, FontStyle style)
        {
        }

        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size)
        {
            // This always succeeds, even for characters never passed to
            // RequestCharactersInTexture, unlike Unity, which returns false for those.
            info = new CharacterInfo { advance = ch < 128 ? (size + 1) / 2 : size };
            return true;
        }
    }

    public class GUIStyleState
    {
        public Color textColor { get; set; }
    }

    public class GUIStyle
    {
        public GUIStyleState normal { get; set; } = new GUIStyleState();

        public int fontSize { get; set; }
    }

    // Immediate-mode GUI: no screen to draw on and no pointer to press a button.
    public static class GUI
    {
        public static void Label(Rect position, string text, GUIStyle style)
        {
        }
    }

    public static class GUILayout
    {
        public static bool Button(string text)
        {
            return false;
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public float startSize { get; set; } = 1f;

        public bool IsAlive()
        {
            // IsAlive follows isPlaying, so it turns false as soon as Stop is called, unlike
            // Unity, where it stays true while particles remain.
            return isPlaying;
        }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }
}
