/*
 * Pulls triangle geometry out of an XNA Model and turns it into a vertex buffer for normal
 * mapping. ExtractTrianglesFrom and its WNORMALS twin walk meshes and mesh parts. They move
 * positions, and in the twin also normals, into world space using each mesh's bone chain times a
 * world matrix. The results are appended to caller-owned lists, with triangle indices shifted to
 * point into those shared lists. ExtractModelDataTBN runs the WNORMALS path, computes one tangent
 * per triangle in CalcTangent and writes an unindexed buffer of NormalMappedVertex, while two
 * helpers drop repeated Vector3 values from a list.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace HeightMaker
{
    public static class VertexHelper
    {
        /// <summary>
        /// Vertex layout of 48 bytes: position at 0, texture coordinate at 12, normal at 20 and
        /// tangent at 32. The declaration's offsets must keep matching the order and sizes of the
        /// fields, because SetData copies the structs as they lie in memory.
        /// </summary>
        public struct NormalMappedVertex : IVertexType
        {
            #region VertexDeclarations

            public static readonly VertexDeclaration VertexDeclaration;

            #endregion

            public Vector3 Position;
            public Vector2 TexCoord;
            public Vector3 Normal;

            // The tangent of a vertex, where .w holds the handedness of the coordinate system.
            public Vector4 Tangent;

            public NormalMappedVertex(Vector3 position, Vector2 texCoord, Vector3 normal, Vector4 tangent)
            {
                this.Position = position;
                this.TexCoord = texCoord;
                this.Normal = normal;
                this.Tangent = tangent;
            }

            #region IVertexType Members

            /// <summary>
            /// Explicit interface member that hands the graphics API the single declaration built
            /// in the static constructor.
            /// </summary>
            VertexDeclaration IVertexType.VertexDeclaration
            {
                get { return VertexDeclaration; }
            }

            #endregion

            static NormalMappedVertex()
            {
                // Create the vertex declaration just once
                VertexDeclaration = new VertexDeclaration(new VertexElement[] {
                    new VertexElement(0, VertexElementFormat.Vector3, VertexElementUsage.Position, 0),
                    new VertexElement(12, VertexElementFormat.Vector2, VertexElementUsage.TextureCoordinate, 0),
                    new VertexElement(20, VertexElementFormat.Vector3, VertexElementUsage.Normal, 0),
                    new VertexElement(32, VertexElementFormat.Vector4, VertexElementUsage.Tangent, 0)
                });
            }
        }

        /// <summary>
        /// The three corners of one triangle as indices into the shared vertices list filled by the
        /// extract methods, not into a mesh part's own buffer.
        /// </summary>
        public struct TriangleVertexIndices
        {
            public int A, B, C;
        }

        /// <summary>
        /// Keeps the first copy of each value in its original order and rewrites the caller's list
        /// in place, using exact float equality with a cost quadratic in list length. Later entries
        /// move down when duplicates go, so indices taken into the list before the call no longer
        /// match it.
        /// </summary>
        public static void RemoveV3DuplicatesFrom(List<Vector3> vertices)
        {
           List<Vector3> tempList=new List<Vector3>();
           bool added;
            
            foreach (Vector3 vertex in vertices)
            {
                added = false;
                foreach (Vector3 storedVert in tempList)
                {
                    if (storedVert == vertex)
                    {
                        added = true;
                    }
                }

                if (!added)
                {
                    tempList.Add(vertex);
                }
            }

            vertices.Clear();

            foreach (Vector3 vertex in tempList)
            {
                vertices.Add(vertex);
            }
        }

        /// <summary>
        /// Same filtering as RemoveV3DuplicatesFrom, but returns a new list and leaves the input
        /// untouched, e.g. [a, b, a, c] gives [a, b, c].
        /// </summary>
        public static List<Vector3> ReturnWithoutDuplicates(List<Vector3> vertices)
        {
            List<Vector3> tempList = new List<Vector3>();
            bool added;

            foreach (Vector3 vertex in vertices)
            {
                added = false;
                foreach (Vector3 storedVert in tempList)
                {
                    if (storedVert == vertex)
                    {
                        added = true;
                    }
                }

                if (!added)
                {
                    tempList.Add(vertex);
                }
            }

            return tempList;
        }

        /// <summary>
        /// The lists are only appended to, so the results add to whatever the caller already put in
        /// them.
        /// </summary>
        public static void ExtractTrianglesFrom(Model modelToUse,
            List<Vector3> vertices, List<TriangleVertexIndices> indices,Matrix worldPosition)
        {
            Matrix absoluteTransform=Matrix.Identity;

            foreach (ModelMesh mesh in modelToUse.Meshes)
            {
                 // Bone chain first and world matrix last, following XNA's row-vector order; the
                 // product is passed by ref only to avoid copying it.
                 absoluteTransform = Matrix.Multiply(GetAbsoluteTransform(mesh.ParentBone),worldPosition);
                ExtractModelMeshData(mesh,ref absoluteTransform, vertices, indices);
            }
        }

        public static Matrix GetAbsoluteTransform(ModelBone bone)
        {
            if (bone == null) return Matrix.Identity;
            // Climbs to the root, multiplying the bone's own transform before each ancestor's. For
            // example, bone B under A under root R gives B * A * R * Identity, and the root's null
            // parent ends the recursion.
            return bone.Transform * GetAbsoluteTransform(bone.Parent);
        }

        public static void ExtractModelMeshData(ModelMesh mesh, ref Matrix transform,
            List<Vector3> vertices, List<TriangleVertexIndices> indices)
        {
            foreach (ModelMeshPart meshPart in mesh.MeshParts)
            {
                ExtractModelMeshPartData(meshPart,ref transform, vertices, indices);
            }
        }

        public static void ExtractModelMeshPartData(ModelMeshPart meshPart, ref Matrix transform,
            List<Vector3> vertices, List<TriangleVertexIndices> indices)
        {
            // Vertices already in the list before this part. This count is added to every index
            // below so that part-local indices point at this part's entries.
            int verticeCountPriorToAdding = vertices.Count;


            VertexDeclaration declaration = meshPart.VertexBuffer.VertexDeclaration;
            VertexElement[] elements = declaration.GetVertexElements();
            VertexElement vertexPositionElement = new VertexElement();

            foreach (VertexElement element in elements)
            {
                if (element.VertexElementUsage == VertexElementUsage.Position
                    && element.VertexElementFormat == VertexElementFormat.Vector3)
                {

                    vertexPositionElement = element;
                    break;
                }
            }



            // If the search found nothing, the element still holds its default value and fails
            // here, so models without a three-float position are rejected.
            if (vertexPositionElement.VertexElementUsage != VertexElementUsage.Position
                || vertexPositionElement.VertexElementFormat != VertexElementFormat.Vector3)
            {
                throw new Exception("Model uses unsupported vertex format!");
            }


            Vector3[] verts = new Vector3[meshPart.NumVertices];
            // Reads only the position field of each vertex. It starts at the part's first vertex
            // plus the field offset, then steps by the stride; e.g. stride 32, VertexOffset 10 and
            // field offset 0 start at byte 320.
            meshPart.VertexBuffer.GetData(
                (meshPart.VertexOffset * declaration.VertexStride)
                + vertexPositionElement.Offset, verts, 0, meshPart.NumVertices,
                declaration.VertexStride);

            for (int i = 0; i != verts.Length; ++i)
                Vector3.Transform(ref verts[i], ref transform, out verts[i]);

            vertices.AddRange(verts);

            if (meshPart.IndexBuffer.IndexElementSize != IndexElementSize.SixteenBits)
            {
                throw new Exception("Model uses 32-bit indices, which are not supported.");
            }

            // Treats the part as a triangle list with three 16-bit indices per primitive.
            // StartIndex is multiplied by 2 because each index takes two bytes.
            ushort[] indicesDefinition = new ushort[meshPart.PrimitiveCount * 3];
            meshPart.IndexBuffer.GetData(
                meshPart.StartIndex * 2, indicesDefinition, 0, meshPart.PrimitiveCount * 3);

            TriangleVertexIndices[] triangleIndices = new TriangleVertexIndices[meshPart.PrimitiveCount];
            for (int i = 0; i != triangleIndices.Length; ++i)
            {
                // verts begins at VertexOffset, so part index 0 is the first vertex read above.
                // With 100 vertices already stored, index 5 becomes 105.
                triangleIndices[i].A = indicesDefinition[(i * 3)] + verticeCountPriorToAdding;
                triangleIndices[i].B = indicesDefinition[(i * 3) + 1] + verticeCountPriorToAdding;
                triangleIndices[i].C = indicesDefinition[(i * 3) + 2] + verticeCountPriorToAdding;
            }

            indices.AddRange(triangleIndices);
        }

        /// <summary>
        /// Same steps as ExtractModelMeshPartData, but also reads a normal and a texture coordinate
        /// per vertex. As a result normals and texCoords grow in step with vertices, and one index
        /// addresses all three lists.
        /// </summary>
        public static void ExtractModelMeshPartDataWNORMALS(ModelMeshPart meshPart, 
            ref Matrix transform,
            List<Vector3> vertices, List<TriangleVertexIndices> indices,List<Vector3> normals,List<Vector2>texCoords)
        {
            int verticeCountPriorToAdding = vertices.Count;


            VertexDeclaration declaration = meshPart.VertexBuffer.VertexDeclaration;
            VertexElement[] elements = declaration.GetVertexElements();
            VertexElement vertexPositionElement = new VertexElement();

            foreach (VertexElement element in elements)
            {
                if (element.VertexElementUsage == VertexElementUsage.Position
                    && element.VertexElementFormat == VertexElementFormat.Vector3)
                {

                    vertexPositionElement = element;
                    break;
                }
            }

            // Normals and texture coordinates are checked with the position after the search.
            VertexElement normalElement = new VertexElement();

            foreach (VertexElement element in elements)
            {
                if (element.VertexElementUsage == VertexElementUsage.Normal
                    && element.VertexElementFormat == VertexElementFormat.Vector3)
                {

                    normalElement = element;
                    break;
                }
            }

            VertexElement texCoordElement=new VertexElement();

            foreach (VertexElement element in elements)
            {
                if (element.VertexElementUsage == VertexElementUsage.TextureCoordinate
                    && element.VertexElementFormat == VertexElementFormat.Vector2)
                {

                    texCoordElement = element;
                    break;
                }
            }

            // A normal or texture coordinate element that was never found keeps its default usage
            // and fails these tests.
            if (vertexPositionElement.VertexElementUsage != VertexElementUsage.Position
                || vertexPositionElement.VertexElementFormat != VertexElementFormat.Vector3
                || normalElement.VertexElementUsage != VertexElementUsage.Normal
                || texCoordElement.VertexElementUsage != VertexElementUsage.TextureCoordinate)
            {
                throw new Exception("Model uses unsupported vertex format!");
            }


            Vector3[] verts = new Vector3[meshPart.NumVertices];
            meshPart.VertexBuffer.GetData(
                (meshPart.VertexOffset * declaration.VertexStride)
                + vertexPositionElement.Offset, verts, 0, meshPart.NumVertices,
                declaration.VertexStride);

            for (int i = 0; i != verts.Length; ++i)
                Vector3.Transform(ref verts[i], ref transform, out verts[i]);

            vertices.AddRange(verts);

            Vector3[] normalsArray = new Vector3[meshPart.NumVertices];
            // Normals are turned into world space like the positions, and kept unit length.
            meshPart.VertexBuffer.GetData(
                (meshPart.VertexOffset * declaration.VertexStride)
                + normalElement.Offset, normalsArray, 0, meshPart.NumVertices,
                declaration.VertexStride);

            for (int i = 0; i != normalsArray.Length; ++i)
            {
                Vector3.TransformNormal(ref normalsArray[i], ref transform, out normalsArray[i]);
                normalsArray[i].Normalize();
            }

            normals.AddRange(normalsArray);

            Vector2[] texCoordsArray = new Vector2[meshPart.NumVertices];

            // Texture coordinates are copied as stored; the world transform is not applied to
            // them.
            meshPart.VertexBuffer.GetData(
                (meshPart.VertexOffset * declaration.VertexStride)
                + texCoordElement.Offset, texCoordsArray, 0, meshPart.NumVertices,
                declaration.VertexStride);
            texCoords.AddRange(texCoordsArray);

            if (meshPart.IndexBuffer.IndexElementSize != IndexElementSize.SixteenBits)
            {
                throw new Exception("Model uses 32-bit indices, which are not supported.");
            }

            ushort[] indicesDefinition = new ushort[meshPart.PrimitiveCount * 3];
            meshPart.IndexBuffer.GetData(
                meshPart.StartIndex * 2, indicesDefinition, 0, meshPart.PrimitiveCount * 3);

            TriangleVertexIndices[] triangleIndices = new TriangleVertexIndices[meshPart.PrimitiveCount];
            for (int i = 0; i != triangleIndices.Length; ++i)
            {
                triangleIndices[i].A = indicesDefinition[(i * 3)] + verticeCountPriorToAdding;
                triangleIndices[i].B = indicesDefinition[(i * 3) + 1] + verticeCountPriorToAdding;
                triangleIndices[i].C = indicesDefinition[(i * 3) + 2] + verticeCountPriorToAdding;
            }

            indices.AddRange(triangleIndices);
        }

        /// <summary>
        /// Calls ExtractModelMeshDataWNORMALS for each mesh with the same bone-times-world matrix
        /// that ExtractTrianglesFrom builds.
        /// </summary>
        public static void ExtractTrianglesFromWNORMALS(Model modelToUse,
        List<Vector3> vertices, List<TriangleVertexIndices> indices, Matrix worldPosition,List<Vector3>normals,
            List<Vector2> texCoords)
        {
            Matrix absoluteTransform = Matrix.Identity;

            foreach (ModelMesh mesh in modelToUse.Meshes)
            {
                absoluteTransform = Matrix.Multiply(GetAbsoluteTransform(mesh.ParentBone), worldPosition);
                ExtractModelMeshDataWNORMALS(mesh, ref absoluteTransform, vertices, indices,normals,texCoords);
            }
        }

        public static void ExtractModelMeshDataWNORMALS(ModelMesh mesh, ref Matrix transform,
          List<Vector3> vertices, List<TriangleVertexIndices> indices,List<Vector3>normals,List<Vector2> texCoords)
        {
            foreach (ModelMeshPart meshPart in mesh.MeshParts)
            {
                ExtractModelMeshPartDataWNORMALS(meshPart, ref transform, vertices, indices,normals,texCoords);
            }
        }

        public static void ExtractModelDataTBN(GraphicsDevice graphicsDevice,
           Model modelToUse ,ref Matrix transform, 
            Matrix worldPosition, out VertexBuffer vertexBuffer)
        {

            // Fresh lists, so the buffer holds only this model's geometry.
            List<Vector3> vertices = new List<Vector3>();
            List<TriangleVertexIndices> indices = new List<TriangleVertexIndices>();
            List<Vector3> normals = new List<Vector3>();
            List<Vector2> texCoords = new List<Vector2>();

            ExtractTrianglesFromWNORMALS(modelToUse, vertices, indices, worldPosition,normals,texCoords);

            // No index buffer is built: each triangle gets its own three vertices. A vertex shared
            // by two triangles is therefore written twice and can carry each triangle's tangent,
            // so a model of 2 triangles yields 6 vertices.
            NormalMappedVertex[] normalMappedVertices = new NormalMappedVertex[indices.Count * 3];

           for (int i = 0;i < indices.Count;i++)
	       {
               TriangleVertexIndices ind=indices[i];
               Vector4 tangent = new Vector4();

               Vector3 p0 = vertices[ind.A];
               Vector3 p1 = vertices[ind.B];
               Vector3 p2 = vertices[ind.C];
               Vector3 n0 = normals[ind.A];
               Vector3 n1 = normals[ind.B];
               Vector3 n2 = normals[ind.C];
               Vector2 tc0 = texCoords[ind.A];
               Vector2 tc1 = texCoords[ind.B];
               Vector2 tc2 = texCoords[ind.C];

               // All three corners share one tangent, and its handedness is judged against the
               // first corner's normal only.
               CalcTangent(ref p0, ref p1, ref p2, ref tc0, ref tc1, ref tc2, ref n0, out tangent);

               int index = 3 * i;
               normalMappedVertices[index] = new NormalMappedVertex(p0, tc0, n0, tangent);
               normalMappedVertices[index + 1] = new NormalMappedVertex(p1, tc1, n1, tangent);
               normalMappedVertices[index + 2] = new NormalMappedVertex(p2, tc2, n2, tangent);
           }

           // WriteOnly: the data is set once here and not read back.
           vertexBuffer = new VertexBuffer(graphicsDevice,
               typeof(NormalMappedVertex), normalMappedVertices.Length,
               BufferUsage.WriteOnly);
           vertexBuffer.SetData(normalMappedVertices);

           
        }

        /// <summary>
        /// Finds the world-space directions in which the texture's U and V grow across a triangle,
        /// plus a sign for their handedness.
        /// </summary>
        public static void CalcTangent(
           ref Vector3 pos1, ref Vector3 pos2, ref Vector3 pos3,
           ref Vector2 texCoord1, ref Vector2 texCoord2, ref Vector2 texCoord3,
           ref Vector3 normal,
           out Vector4 tangent)
        {
            // Both edges start at pos1 and pair with texture edges that start at texCoord1, so
            // edge1 = du1*T + dv1*B and edge2 = du2*T + dv2*B can be solved for T and B.
            Vector3 edge1 = pos3 - pos1;
            Vector3 edge2 = pos2 - pos1;

            edge1.Normalize();
            edge2.Normalize();

            Vector2 texEdge1 = texCoord3 - texCoord1;
            Vector2 texEdge2 = texCoord2 - texCoord1;

            texEdge1.Normalize();
            texEdge2.Normalize();

            Vector3 tan;
            Vector3 bitangent;
            // Determinant of the 2x2 texture-edge matrix. Cramer's rule below gives T = (dv2*edge1
            // - dv1*edge2)/den and B = (du1*edge2 - du2*edge1)/den; e.g. texEdge1 = (1,0) and
            // texEdge2 = (0,1) give den = 1, T = edge1 and B = edge2.
            float den = (texEdge1.X * texEdge2.Y) - (texEdge1.Y * texEdge2.X);
            // A near-zero determinant means the texture coordinates are degenerate, e.g. all three
            // equal or in one line, so fixed axes are used to avoid dividing by zero. Two equal
            // corners give a zero edge, which normalizes to NaN, so NaN counts as degenerate too.
            if (Math.Abs(den) < 0.000001f || float.IsNaN(den))
            {
                // The fallback axes are fixed world X and Y, whatever the triangle's orientation.
                tan = Vector3.UnitX;
                bitangent = Vector3.UnitY;
            }
            else
            {
                den = 1 / den;
                tan.X = (texEdge2.Y * edge1.X - texEdge1.Y * edge2.X) * den;
                tan.Y = (texEdge2.Y * edge1.Y - texEdge1.Y * edge2.Y) * den;
                tan.Z = (texEdge2.Y * edge1.Z - texEdge1.Y * edge2.Z) * den;
                bitangent.X = (-texEdge2.X * edge1.X + texEdge1.X * edge2.X) * den;
                bitangent.Y = (-texEdge2.X * edge1.Y + texEdge1.X * edge2.Y) * den;
                bitangent.Z = (-texEdge2.X * edge1.Z + texEdge1.X * edge2.Z) * den;
                tan.Normalize();
                bitangent.Normalize();
            }

            Vector3 norm = Vector3.Cross(normal, tan);
            // w is -1 when the bitangent points against normal x tangent, as with mirrored texture
            // coordinates, so cross(normal, tangent.xyz) * w points along the bitangent. For
            // example, normal +Z and tan +X give +Y, so a +Y bitangent yields 1 and a -Y one
            // yields -1.
            float w = (Vector3.Dot(norm, bitangent) < 0.0f) ? -1.0f : 1.0f;

            tangent.X = tan.X;
            tangent.Y = tan.Y;
            tangent.Z = tan.Z;
            tangent.W = w;
        }
    }
}
