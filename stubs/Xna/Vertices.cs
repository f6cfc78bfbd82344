// Stand-in for the XNA Framework 4.0 (Microsoft.Xna.Framework.Graphics vertex and index data): XNA
// has no build that runs under Mono on Linux, so this plain replacement holds only the members the
// two programs call. Vertex and index buffers keep their data as bytes and read it back with
// offset and stride, as XNA does.
using System;
using System.Runtime.InteropServices;

namespace Microsoft.Xna.Framework.Graphics
{
    public enum VertexElementFormat
    {
        Vector2,
        Vector3,
        Vector4,
        Color
    }

    /// <summary>
    /// Position comes first, as in XNA; a default VertexElement is (Position, Vector2), so it is
    /// not taken for a Vector3 position.
    /// </summary>
    public enum VertexElementUsage
    {
        Position,
        Color,
        TextureCoordinate,
        Normal,
        Tangent
    }

    public enum BufferUsage
    {
        WriteOnly
    }

    public enum IndexElementSize
    {
        SixteenBits
    }

    public interface IVertexType
    {
        VertexDeclaration VertexDeclaration { get; }
    }

    public struct VertexElement
    {
        public VertexElement(int offset, VertexElementFormat elementFormat, VertexElementUsage elementUsage, int usageIndex)
        {
            Offset = offset;
            VertexElementFormat = elementFormat;
            VertexElementUsage = elementUsage;
            UsageIndex = usageIndex;
        }

        public int Offset { get; }
        public VertexElementFormat VertexElementFormat { get; }
        public VertexElementUsage VertexElementUsage { get; }
        public int UsageIndex { get; }

        internal int Size
        {
            get
            {
                switch (VertexElementFormat)
                {
                    case VertexElementFormat.Vector2: return 8;
                    case VertexElementFormat.Vector3: return 12;
                    case VertexElementFormat.Vector4: return 16;
                    default: return 4;
                }
            }
        }
    }

    public class VertexDeclaration
    {
        private readonly VertexElement[] elements;

        /// <summary>
        /// The stride is the end of the furthest element.
        /// </summary>
        public VertexDeclaration(params VertexElement[] elements)
        {
            if (elements == null || elements.Length == 0)
                throw new ArgumentNullException("elements");
            this.elements = (VertexElement[])elements.Clone();
            foreach (VertexElement element in elements)
                VertexStride = Math.Max(VertexStride, element.Offset + element.Size);
        }

        public int VertexStride { get; }

        public VertexElement[] GetVertexElements()
        {
            return (VertexElement[])elements.Clone();
        }
    }

    public struct VertexPositionColor : IVertexType
    {
        public static readonly VertexDeclaration VertexDeclaration = new VertexDeclaration(
            new VertexElement(0, VertexElementFormat.Vector3, VertexElementUsage.Position, 0),
            new VertexElement(12, VertexElementFormat.Color, VertexElementUsage.Color, 0));

        public Vector3 Position;
        public Color Color;

        VertexDeclaration IVertexType.VertexDeclaration
        {
            get { return VertexDeclaration; }
        }
    }

    public struct VertexPositionNormalTexture : IVertexType
    {
        public static readonly VertexDeclaration VertexDeclaration = new VertexDeclaration(
            new VertexElement(0, VertexElementFormat.Vector3, VertexElementUsage.Position, 0),
            new VertexElement(12, VertexElementFormat.Vector3, VertexElementUsage.Normal, 0),
            new VertexElement(24, VertexElementFormat.Vector2, VertexElementUsage.TextureCoordinate, 0));

        public Vector3 Position;
        public Vector3 Normal;
        public Vector2 TextureCoordinate;

        VertexDeclaration IVertexType.VertexDeclaration
        {
            get { return VertexDeclaration; }
        }
    }

    public class VertexBuffer
    {
        private readonly byte[] bytes;

        /// <summary>
        /// vertexType must be a struct implementing IVertexType; its declaration gives the layout.
        /// </summary>
        public VertexBuffer(GraphicsDevice graphicsDevice, Type vertexType, int vertexCount, BufferUsage usage)
        {
            if (vertexType == null)
                throw new ArgumentNullException("vertexType");
            // graphicsDevice and usage are ignored in this stub; XNA throws ArgumentNullException
            // for a null graphicsDevice, and there a WriteOnly buffer cannot be read back, while
            // this stub's GetData reads any buffer.
            IVertexType vertex = vertexType.IsValueType ? Activator.CreateInstance(vertexType) as IVertexType : null;
            if (vertex == null)
                throw new ArgumentException("The vertex type must be a struct that implements IVertexType.", "vertexType");
            if (vertexCount < 0)
                throw new ArgumentOutOfRangeException("vertexCount");
            VertexDeclaration = vertex.VertexDeclaration;
            bytes = new byte[vertexCount * VertexDeclaration.VertexStride];
        }

        public VertexDeclaration VertexDeclaration { get; }

        public void SetData<T>(T[] data) where T : struct
        {
            if (data == null)
                throw new ArgumentNullException("data");
            int size = Marshal.SizeOf(typeof(T));
            BufferBytes.Write(data, bytes, 0, size);
        }

        /// <summary>
        /// Element i is read from offsetInBytes + i * vertexStride into data[startIndex + i].
        /// </summary>
        public void GetData<T>(int offsetInBytes, T[] data, int startIndex, int elementCount, int vertexStride) where T : struct
        {
            BufferBytes.Read(bytes, offsetInBytes, vertexStride, data, startIndex, elementCount);
        }
    }

    public class IndexBuffer
    {
        private readonly byte[] bytes;

        internal IndexBuffer(short[] indices)
        {
            bytes = new byte[indices.Length * 2];
            BufferBytes.Write(indices, bytes, 0, 2);
        }

        public IndexElementSize IndexElementSize
        {
            // Fixed at SixteenBits because this stub is built only from short indices, whereas
            // XNA's IndexBuffer reports the size it was created with.
            get { return IndexElementSize.SixteenBits; }
        }

        public void GetData<T>(int offsetInBytes, T[] data, int startIndex, int elementCount) where T : struct
        {
            BufferBytes.Read(bytes, offsetInBytes, Marshal.SizeOf(typeof(T)), data, startIndex, elementCount);
        }
    }

    /// <summary>
    /// Copies structs to and from a byte array, one element every stride bytes.
    /// </summary>
    internal static class BufferBytes
    {
        public static void Write<T>(T[] data, byte[] bytes, int offsetInBytes, int stride) where T : struct
        {
            int size = Marshal.SizeOf(typeof(T));
            if (data.Length > 0 && offsetInBytes + (long)(data.Length - 1) * stride + size > bytes.Length)
                throw new ArgumentOutOfRangeException("data", "The data does not fit in the buffer.");
            GCHandle handle = GCHandle.Alloc(data, GCHandleType.Pinned);
            try
            {
                for (int i = 0; i < data.Length; i++)
                    Marshal.Copy(Marshal.UnsafeAddrOfPinnedArrayElement(data, i), bytes, offsetInBytes + i * stride, size);
            }
            finally
            {
                handle.Free();
            }
        }

        public static void Read<T>(byte[] bytes, int offsetInBytes, int stride, T[] data, int startIndex, int elementCount) where T : struct
        {
            if (data == null)
                throw new ArgumentNullException("data");
            int size = Marshal.SizeOf(typeof(T));
            if (startIndex < 0 || elementCount < 0 || startIndex + elementCount > data.Length)
                throw new ArgumentOutOfRangeException("elementCount", "The elements do not fit in the array.");
            if (stride < size)
                throw new ArgumentOutOfRangeException("vertexStride", "The stride is smaller than the element size.");
            if (elementCount > 0 && (offsetInBytes < 0 || offsetInBytes + (long)(elementCount - 1) * stride + size > bytes.Length))
                throw new ArgumentOutOfRangeException("offsetInBytes", "The data would be read past the end of the buffer.");
            GCHandle handle = GCHandle.Alloc(data, GCHandleType.Pinned);
            try
            {
                for (int i = 0; i < elementCount; i++)
                    Marshal.Copy(bytes, offsetInBytes + i * stride, Marshal.UnsafeAddrOfPinnedArrayElement(data, startIndex + i), size);
            }
            finally
            {
                handle.Free();
            }
        }
    }
}
