// Stand-in for Unity's assets and state-only components: AudioClip, Texture2D (real PNG out), Sprite,
// Animator, Animation, AudioSource, LineRenderer, Canvas. They keep their state; nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    public class Mesh : Object { }
    public class Material : Object { }

    public class AudioClip : Object
    {
        public float length;

        /// <summary>Length from the WAV header: data bytes over the byte rate.</summary>
        internal static AudioClip FromWav(byte[] wav)
        {
            int byteRate = BitConverter.ToInt32(wav, 28), pos = 12, data = 0;
            while (pos + 8 <= wav.Length)
            {
                int size = BitConverter.ToInt32(wav, pos + 4);
                if (wav[pos] == 'd' && wav[pos + 1] == 'a' && wav[pos + 2] == 't' && wav[pos + 3] == 'a') { data = size; break; }
                pos += 8 + size;
            }
            return new AudioClip { length = byteRate > 0 ? (float)data / byteRate : 0 };
        }
    }

    public enum TextureFormat { RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
    public enum TextureWrapMode { Repeat, Clamp }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
        public TextureWrapMode wrapMode;
    }

    public class Texture2D : Texture
    {
        Color32[] pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
            pixels = new Color32[width * height];
        }

        internal static Texture2D FromPng(byte[] png) =>
            new Texture2D((png[16] << 24) | (png[17] << 16) | (png[18] << 8) | png[19], (png[20] << 24) | (png[21] << 16) | (png[22] << 8) | png[23]);

        /// <summary>Nothing is rendered here, so the frame read is blank (opaque black).</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int i = 0; i < pixels.Length; i++) pixels[i] = new Color32(0, 0, 0, 255);
        }
        public void Apply() { }

        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            for (int y = height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < width; x++)
                {
                    Color32 c = pixels[y * width + x];
                    raw.Write(new[] { c.r, c.g, c.b, c.a });
                }
            }
            var packed = new MemoryStream();
            using (var z = new ZLibStream(packed, CompressionLevel.Fastest, true)) raw.WriteTo(z);
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            Chunk(png, "IHDR", BigEndian(width).Concat(BigEndian(height)).Concat(new byte[] { 8, 6, 0, 0, 0 }).ToArray());
            Chunk(png, "IDAT", packed.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static byte[] BigEndian(int v) => new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] body = type.Select(ch => (byte)ch).Concat(data).ToArray();
            uint crc = 0xFFFFFFFF;
            foreach (byte b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            s.Write(BigEndian(data.Length));
            s.Write(body);
            s.Write(BigEndian((int)~crc));
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture };
    }

    public class AnimationClip : Object
    {
        public float length;
        /// <summary>The keys that the prefab file holds: a child path, a Transform member, values over time.</summary>
        internal Curve[] curves = new Curve[0];

        internal class Curve
        {
            public string path = "", property;
            public Key[] keys;

            /// <summary>Linear between the keys, held before the first and after the last.</summary>
            internal Vector3 Evaluate(float time)
            {
                int i = Array.FindIndex(keys, k => k.time > time);
                if (i < 0) return keys[keys.Length - 1].value;
                if (i == 0) return keys[0].value;
                Key a = keys[i - 1], b = keys[i];
                return a.value + (b.value - a.value) * ((time - a.time) / (b.time - a.time));
            }
        }

        internal class Key
        {
            public float time;
            public Vector3 value;
        }
    }

    /// <summary>Keeps the parameters set; playing a state shows nothing.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void Play(string stateName, int layer = -1, float normalizedTime = 0) { }
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool b) && b;
    }

    public class AnimationState
    {
        public string name { get; internal set; }
        public float length { get; internal set; }
        public float time;
        public bool enabled;
        public float normalizedTime { get => length == 0 ? 0 : time / length; set => time = value * length; }
    }

    /// <summary>Holds its clips as states; Play starts one, Sample applies the keys of the playing clips at their time.</summary>
    public class Animation : Behaviour
    {
        public AnimationClip[] clips = new AnimationClip[0];
        Dictionary<string, AnimationState> states;

        Dictionary<string, AnimationState> States => states ??= clips.ToDictionary(c => c.name, c => new AnimationState { name = c.name, length = c.length });
        public AnimationState this[string name] => States.TryGetValue(name, out AnimationState s) ? s : null;
        public bool Play(string name)
        {
            foreach (AnimationState s in States.Values) s.enabled = s.name == name;
            if (this[name] == null) return false;
            this[name].time = 0;
            Sample();
            return true;
        }
        public void Stop() { foreach (AnimationState s in States.Values) s.enabled = false; }
        public void Sample()
        {
            foreach (AnimationClip clip in clips)
                if (this[clip.name].enabled)
                    foreach (AnimationClip.Curve curve in clip.curves)
                        typeof(Transform).GetField(curve.property).SetValue(curve.path.Length == 0 ? transform : transform.Find(curve.path), curve.Evaluate(this[clip.name].time));
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public int oneShots { get; private set; }
        public void Play() => isPlaying = clip != null;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) { if (clip != null) oneShots++; }
    }

    public class LineRenderer : Component
    {
        public bool enabled = true;
        public bool useWorldSpace = true;
        public Vector3[] positions = new Vector3[0];
        public int positionCount { get => positions.Length; set => Array.Resize(ref positions, value); }
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }

    public class Canvas : Behaviour
    {
        public int sortingOrder;
    }
}
