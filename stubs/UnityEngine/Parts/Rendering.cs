// Stands in for the Unity engine: renderers, materials, shaders, meshes, textures, lights, projectors and the
// drawing calls. Nothing is drawn: each keeps the values set on it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        /// <summary>
        /// Always true here; Unity answers whether the shader can run on the current graphics
        /// hardware.
        /// </summary>
        public bool isSupported
        {
            get { return true; }
        }
    }

    /// <summary>
    /// Keeps colours, floats and textures by property name; nothing is drawn, so keywords do nothing.
    /// </summary>
    public class Material : Object
    {
        readonly Dictionary<string, Color> _colors;
        readonly Dictionary<string, float> _floats;
        readonly Dictionary<string, Texture> _textures;

        public Shader shader;
        public Vector2 mainTextureOffset;

        public Material(Shader shader)
        {
            this.shader = shader;
            _colors = new Dictionary<string, Color>();
            _floats = new Dictionary<string, float>();
            _textures = new Dictionary<string, Texture>();
        }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            mainTextureOffset = source.mainTextureOffset;
            _colors = new Dictionary<string, Color>(source._colors);
            _floats = new Dictionary<string, float>(source._floats);
            _textures = new Dictionary<string, Texture>(source._textures);
        }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        public void SetColor(string name, Color value)
        {
            _colors[name] = value;
        }

        public Color GetColor(string name)
        {
            Color value;
            _colors.TryGetValue(name, out value);
            return value;
        }

        public void SetFloat(string name, float value)
        {
            _floats[name] = value;
        }

        public float GetFloat(string name)
        {
            float value;
            _floats.TryGetValue(name, out value);
            return value;
        }

        public void SetTexture(string name, Texture value)
        {
            _textures[name] = value;
        }

        public Texture GetTexture(string name)
        {
            Texture value;
            _textures.TryGetValue(name, out value);
            return value;
        }

        public void EnableKeyword(string keyword)
        {
        }

        public void DisableKeyword(string keyword)
        {
        }
    }

    public enum FilterMode { Bilinear = 1, Trilinear }

    public class Texture : Object
    {
        public FilterMode filterMode = FilterMode.Bilinear;
    }

    public enum TextureFormat { RGB24 = 3 }

    /// <summary>
    /// Nothing is rendered, so its pixels stay black.
    /// </summary>
    public class Texture2D : Texture
    {
        public readonly int width;
        public readonly int height;

        /// <summary>
        /// Keeps only the size. The format and mipChain arguments are ignored, whereas Unity builds
        /// the texture in that format, with mipmaps when mipChain is true.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// Copies nothing, so the texture keeps its black pixels. Unity copies the given rectangle
        /// of the active render target (RenderTexture.active, or the screen when that is null) into
        /// the texture at destX, destY.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        /// <summary>
        /// Does nothing here; in Unity it uploads the texture's changed pixels to the graphics
        /// card.
        /// </summary>
        public void Apply()
        {
        }

        /// <summary>
        /// A real PNG file of the texture: 8-bit RGB, all black.
        /// </summary>
        public byte[] EncodeToPNG()
        {
            var rows = new byte[height * (1 + width * 3)];
            var file = new System.IO.MemoryStream();
            file.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            var header = new System.IO.MemoryStream();
            WriteBigEndian(header, width);
            WriteBigEndian(header, height);
            header.Write(new byte[] { 8, 2, 0, 0, 0 }, 0, 5);
            WriteChunk(file, "IHDR", header.ToArray());
            var pixels = new System.IO.MemoryStream();
            using (var zlib = new System.IO.Compression.ZLibStream(pixels, System.IO.Compression.CompressionLevel.Optimal))
            {
                zlib.Write(rows, 0, rows.Length);
            }
            WriteChunk(file, "IDAT", pixels.ToArray());
            WriteChunk(file, "IEND", new byte[0]);
            return file.ToArray();
        }

        static void WriteChunk(System.IO.Stream file, string type, byte[] data)
        {
            var typeAndData = new byte[4 + data.Length];
            System.Text.Encoding.ASCII.GetBytes(type, 0, 4, typeAndData, 0);
            data.CopyTo(typeAndData, 4);
            WriteBigEndian(file, data.Length);
            file.Write(typeAndData, 0, typeAndData.Length);
            WriteBigEndian(file, (int)Crc32(typeAndData));
        }

        static void WriteBigEndian(System.IO.Stream stream, int value)
        {
            stream.Write(new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value }, 0, 4);
        }

        static uint Crc32(byte[] bytes)
        {
            var crc = 0xFFFFFFFFu;
            foreach (var b in bytes)
            {
                crc ^= b;
                for (var bit = 0; bit < 8; bit++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
            }
            return ~crc;
        }
    }

    public class RenderTexture : Texture
    {
        /// <summary>
        /// The texture that pixel reads come from.
        /// </summary>
        public static RenderTexture active;

        /// <summary>
        /// Ignores width, height and depth, unlike Unity, which creates a render target of that
        /// size with a depth buffer of that many bits.
        /// </summary>
        public RenderTexture(int width, int height, int depth)
        {
        }
    }

    public class MovieTexture : Texture
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    /// <summary>
    /// As in Unity, the first use of material (or materials) gives this renderer its own copy of the shared one.
    /// </summary>
    public class Renderer : Component
    {
        Material[] _ownMaterials;

        public bool enabled = true;
        public Material[] sharedMaterials = new Material[0];
        public Transform probeAnchor;
        public bool useLightProbes = true;

        public Material sharedMaterial
        {
            get { return sharedMaterials.Length > 0 ? sharedMaterials[0] : null; }
            set { sharedMaterials = new[] { value }; }
        }

        public Material material
        {
            get { return materials.Length > 0 ? materials[0] : null; }
            set { materials = new[] { value }; }
        }

        public Material[] materials
        {
            get
            {
                if (_ownMaterials != sharedMaterials)
                {
                    if (sharedMaterials.Length == 0) sharedMaterials = new[] { new Material((Shader)null) };
                    sharedMaterials = _ownMaterials = System.Array.ConvertAll(sharedMaterials, m => m == null ? null : new Material(m));
                }
                return _ownMaterials;
            }
            set { sharedMaterials = _ownMaterials = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class ParticleSystemRenderer : Renderer
    {
    }

    public struct BoneWeight
    {
        public int boneIndex0;
        public int boneIndex1;
        public int boneIndex2;
        public int boneIndex3;
        public float weight0;
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Vector3[] normals = new Vector3[0];
        public Vector4[] tangents = new Vector4[0];
        public Vector2[] uv = new Vector2[0];
        public int[] triangles = new int[0];
        public BoneWeight[] boneWeights = new BoneWeight[0];
        public Matrix4x4[] bindposes = new Matrix4x4[0];

        public void Clear()
        {
            vertices = new Vector3[0];
            normals = new Vector3[0];
            tangents = new Vector4[0];
            uv = new Vector2[0];
            triangles = new int[0];
            boneWeights = new BoneWeight[0];
        }

        /// <summary>
        /// Nothing reads a mesh's bounds here, so there is nothing to recalculate.
        /// </summary>
        public void RecalculateBounds()
        {
        }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Transform[] bones = new Transform[0];
        public Transform rootBone;
        public Mesh sharedMesh;

        /// <summary>
        /// Copies the shared mesh into the given one; with no animation the pose is the mesh's own.
        /// </summary>
        public void BakeMesh(Mesh mesh)
        {
            mesh.Clear();
            if (sharedMesh == null) return;
            mesh.vertices = (Vector3[])sharedMesh.vertices.Clone();
            mesh.normals = (Vector3[])sharedMesh.normals.Clone();
            mesh.tangents = (Vector4[])sharedMesh.tangents.Clone();
            mesh.uv = (Vector2[])sharedMesh.uv.Clone();
            mesh.triangles = (int[])sharedMesh.triangles.Clone();
        }
    }

    public enum LightShadows { None, Hard }

    public class Light : Behaviour
    {
        public Color color = Color.white;
        public float intensity = 1;
        public float range = 10;
        public float spotAngle = 30;
        public LightShadows shadows;
    }

    public class Projector : Behaviour
    {
        public Material material;
        public float fieldOfView = 60;
    }

    public class ReflectionProbe : Behaviour
    {
        public float intensity = 1;
    }

    public class TextMesh : Component
    {
        public string text;
        public Color color = Color.white;
    }

    public static class RenderSettings
    {
        public static float fogDensity;
    }

    public static class QualitySettings
    {
        static int _level;

        public static void SetQualityLevel(int index, bool applyExpensiveChanges)
        {
            _level = index;
        }

        public static int GetQualityLevel()
        {
            return _level;
        }
    }

    public static class SystemInfo
    {
        public static bool supportsImageEffects
        {
            get { return true; }
        }
    }

    /// <summary>
    /// Editor drawing: does nothing.
    /// </summary>
    public static class Gizmos
    {
        public static Color color;
        public static Matrix4x4 matrix = Matrix4x4.identity;

        public static void DrawCube(Vector3 center, Vector3 size)
        {
        }

        public static void DrawSphere(Vector3 center, float radius)
        {
        }

        public static void DrawRay(Vector3 from, Vector3 direction)
        {
        }
    }

    /// <summary>
    /// Drawing: does nothing.
    /// </summary>
    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest)
        {
        }

        public static void Blit(Texture source, RenderTexture dest, Material mat)
        {
        }
    }

    /// <summary>
    /// Immediate-mode GUI: nothing is drawn; a button is pressed only when the host names its label (Press).
    /// </summary>
    public static class GUI
    {
        internal static string _pressed;

        /// <summary>Not Unity API: the button with this label answers true during the next Step's OnGUI.</summary>
        public static void Press(string text)
        {
            _pressed = text;
        }

        public static bool Button(Rect position, string text)
        {
            return text == _pressed;
        }
    }
}
