// Stand-in for the XNA Framework 4.0 (Microsoft.Xna.Framework.Graphics models): XNA has no build
// that runs under Mono on Linux, so this plain replacement holds only the members the two programs
// call. A model holds real bones and vertex and index data; drawing it draws nothing.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Microsoft.Xna.Framework.Graphics
{
    public class Model
    {
        /// <summary>
        /// Bones must come parent first, each bone's Index being its place in the list.
        /// </summary>
        internal Model(IList<ModelBone> bones, IList<ModelMesh> meshes)
        {
            Bones = new ReadOnlyCollection<ModelBone>(bones);
            Meshes = new ReadOnlyCollection<ModelMesh>(meshes);
        }

        public ReadOnlyCollection<ModelBone> Bones { get; }
        public ReadOnlyCollection<ModelMesh> Meshes { get; }

        /// <summary>
        /// Fills each bone's transform combined with all its ancestors' (bone first, root last).
        /// </summary>
        public void CopyAbsoluteBoneTransformsTo(Matrix[] destinationBoneTransforms)
        {
            if (destinationBoneTransforms == null)
                throw new ArgumentNullException("destinationBoneTransforms");
            if (destinationBoneTransforms.Length < Bones.Count)
                throw new ArgumentOutOfRangeException("destinationBoneTransforms");
            foreach (ModelBone bone in Bones)
            {
                destinationBoneTransforms[bone.Index] = bone.Parent == null
                    ? bone.Transform
                    : bone.Transform * destinationBoneTransforms[bone.Parent.Index];
            }
        }
    }

    public class ModelBone
    {
        internal ModelBone(int index, Matrix transform, ModelBone parent)
        {
            Index = index;
            Transform = transform;
            Parent = parent;
        }

        public int Index { get; }
        public Matrix Transform { get; }
        public ModelBone Parent { get; }
    }

    public class ModelMesh
    {
        internal ModelMesh(ModelBone parentBone, IList<ModelMeshPart> meshParts, IList<Effect> effects)
        {
            ParentBone = parentBone;
            MeshParts = new ReadOnlyCollection<ModelMeshPart>(meshParts);
            Effects = new ReadOnlyCollection<Effect>(effects);
        }

        public ModelBone ParentBone { get; }
        public ReadOnlyCollection<ModelMeshPart> MeshParts { get; }
        public ReadOnlyCollection<Effect> Effects { get; }

        /// <summary>
        /// Draws nothing: this stand-in runs no shaders.
        /// </summary>
        public void Draw()
        {
        }
    }

    public class ModelMeshPart
    {
        internal ModelMeshPart(VertexBuffer vertexBuffer, IndexBuffer indexBuffer, int numVertices, int primitiveCount)
        {
            VertexBuffer = vertexBuffer;
            IndexBuffer = indexBuffer;
            NumVertices = numVertices;
            PrimitiveCount = primitiveCount;
        }

        public VertexBuffer VertexBuffer { get; }
        public IndexBuffer IndexBuffer { get; }
        public int NumVertices { get; }
        public int PrimitiveCount { get; }

        /// <summary>
        /// The part's indices start at the beginning of the index buffer.
        /// </summary>
        public int StartIndex
        {
            get { return 0; }
        }

        /// <summary>
        /// The part's vertices start at the beginning of the vertex buffer.
        /// </summary>
        public int VertexOffset
        {
            get { return 0; }
        }
    }
}
