namespace HeightMaker
{
    using System.Collections.Generic;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;

    // Contains necessary functions to wrap a model with it's settings, rotation, position etc.
    internal class ModelWrapper
    {
        private string name; // Loaded local name, not path
        private Model _model; // Get reference from here to access current model actions/members            
        
        // Three vectors and one matrix these are derived from, if modified, it's best to use the function to update the worldMatrix
        public Matrix worldMatrix = Matrix.Identity;
        public Vector3 position = Vector3.Zero;
        public Vector3 scale = Vector3.One;
        public Vector3 rotation = Vector3.Zero; 

        public Vector3 ExtremeMin; // The farthest located point with the smallest value, on all axes.
        public Vector3 ExtremeMax; // The farthest located point with the biggest value, on all axes.

        public List<Vector3> vertices;
        public List<VertexHelper.TriangleVertexIndices> indices;
        public List<Color> colors;
        public VertexPositionColor[] vertexPositionColors;
        public List<Vector3> verticesWithoutDuplicates = new List<Vector3>();

        public string Name
        {
            get { return this.name; }
        }

        public float PositionX
        {
            get { return this.position.X; } 
            set { this.position.X = value;} 
        }
        
        public float PositionY
        {
            get { return this.position.Y; } 
            set { this.position.Y = value;} 
        }
        
        public float PositionZ
        {
            get { return this.position.Z; } 
            set { this.position.Z = value;} 
        }

        public float ScaleX
        {
            get { return this.scale.X; } 
            set { this.scale.X = value;} 
        }
        
        public float ScaleY
        {
            get { return this.scale.Y; } 
            set { this.scale.Y = value;} 
        }
        
        public float ScaleZ
        {
            get { return this.scale.Z; } 
            set { this.scale.Z = value;} 
        }

        public float RotationX
        {
            get { return MathHelper.ToDegrees(this.rotation.X); } 
            set { this.rotation.X = MathHelper.ToRadians(value);} 
        }
        
        public float RotationY
        {
            get { return MathHelper.ToDegrees(this.rotation.Y); } 
            set { this.rotation.Y = MathHelper.ToRadians(value);} 
        }
        
        public float RotationZ
        {
            get { return MathHelper.ToDegrees(this.rotation.Z); } 
            set { this.rotation.Z = MathHelper.ToRadians(value);} 
        }

        public Model Model
        {
            get { return this._model; }
        }

        /// <summary>
        /// The world matrix is built before extraction because it is passed to
        /// ExtractTrianglesFrom. Extremes are found before the colours, since the colouring divides
        /// by their range.
        /// </summary>
        public ModelWrapper(string name, Model model, Vector3 rotation, Vector3 position, Vector3 scale)
        {
            this.name = name;
            this._model = model;
            this.rotation = rotation;
            this.position = position;
            this.scale = scale;
            this.Update();                       

            vertices = new List<Vector3>();
            indices = new List<VertexHelper.TriangleVertexIndices>();

            VertexHelper.ExtractTrianglesFrom(_model, vertices, indices, worldMatrix);
            FindExtremes();
           
            SetUpDepthColorsYposWhite(vertices, out colors);
            SetUpVertexPositionColors();
        }        

        // Finds the smallest and biggest vertex values on all axes
        private void FindExtremes()
        {
            ExtremeMin = vertices[0];
            ExtremeMax = ExtremeMin;

            for (int i = 0; i < vertices.Count; i++ )
            {
                if (vertices[i].X > ExtremeMax.X)
                {
                    ExtremeMax.X = vertices[i].X;
                }

                if (vertices[i].X < ExtremeMin.X)
                {
                    ExtremeMin.X = vertices[i].X;
                }

                if (vertices[i].Y > ExtremeMax.Y)
                {
                    ExtremeMax.Y = vertices[i].Y;
                }

                if (vertices[i].Y < ExtremeMin.Y)
                {
                    ExtremeMin.Y = vertices[i].Y;
                }

                if (vertices[i].Z > ExtremeMax.Z)
                {
                    ExtremeMax.Z = vertices[i].Z;
                }

                if (vertices[i].Z < ExtremeMin.Z)
                {
                    ExtremeMin.Z = vertices[i].Z;
                }
            }
        }

        // Recalculates the world matrix with the current members        
        public void Update()
        {
            // The order is scale, then Y, X, Z rotation, then translation. XNA uses row vectors,
            // so the leftmost matrix applies first.
            worldMatrix = Matrix.CreateScale(scale) * Matrix.CreateRotationY(rotation.Y) * Matrix.CreateRotationX(rotation.X) * Matrix.CreateRotationZ(rotation.Z) * Matrix.CreateTranslation(position);
        }
        
        // Basic function used within projecting verticals
        public List<Vector3> changedWorldVertsWithoutDuplicates()
        {
            List<Vector3> movedVertices = new List<Vector3>();
            foreach (Vector3 vect in this.verticesWithoutDuplicates)
            {
                movedVertices.Add(vect + position);
            }
            return movedVertices;
        }

        // Normalizes vertices by scaling them down, for instance if you want to convert from feet to meters
        public void ScaleDownVertices(ref List<Vector3> vertices, Vector3 scale)
        {
            for (int i = 0; i < vertices.Count; i++)
            {
                vertices[i] = new Vector3(vertices[i].X * scale.X, vertices[i].Y * scale.Y, vertices[i].Z * scale.Z);
            }
        }

        /// <summary>
        /// Expands the indexed triangles into a flat array of three entries per triangle, for
        /// DrawUserPrimitives. colors must be index-aligned with vertices.
        /// </summary>
        public void SetUpVertexPositionColors()
        {
            vertexPositionColors = new VertexPositionColor[indices.Count * 3];

            for (int i = 0; i < indices.Count; i++)
            {
                vertexPositionColors[3 * i].Position = vertices[indices[i].A];
                vertexPositionColors[3 * i].Color = colors[indices[i].A]; 
                vertexPositionColors[3 * i + 1].Position = vertices[indices[i].B];
                vertexPositionColors[3 * i + 1].Color = colors[indices[i].B]; 
                vertexPositionColors[3 * i + 2].Position = vertices[indices[i].C];
                vertexPositionColors[3 * i + 2].Color = colors[indices[i].C]; 
            }
        }

        // colors an incoming vector into an outgoing plain color white with a depth scale
        public void SetUpDepthColorsYposWhite(List<Vector3> vertices, out List<Color> colors)
        {
            /// Setup depth coloring
            colors = new List<Color>();
            Vector3 white;            

            float depth = this.ExtremeMax.Y - this.ExtremeMin.Y;
            // A flat model has no range to divide by; all its vertices take the lowest colour.
            if (depth == 0)
                depth = 1;

            /// Setup width height gradient gray
            for (int i = 0; i < vertices.Count; i++)
            {
                float z = (vertices[i].Y - ExtremeMin.Y) / depth;
                white = new Vector3(z);
                colors.Add(new Color(white));
            }   
        }

        /// <summary>
        /// Same as the Y version, along Z.
        /// </summary>
        public void SetUpDepthColorsZposWhite(List<Vector3> vertices, out List<Color> colors)
        {
            /// Setup depth coloring
            colors = new List<Color>();
            Vector3 white;            

            float depth = this.ExtremeMax.Z - this.ExtremeMin.Z;
            // A flat model has no range to divide by; all its vertices take the lowest colour.
            if (depth == 0)
                depth = 1;

            /// Setup width height gradient gray
            for (int i = 0; i < vertices.Count; i++)
            {
                float z = (vertices[i].Z - ExtremeMin.Z) / depth;
                white = new Vector3(z);
                colors.Add(new Color(white));
            }   
        }
    }
}
