// Stand-in for the XNA Framework 4.0 (Microsoft.Xna.Framework.Graphics effects): XNA has no build
// that runs under Mono on Linux, so this plain replacement holds only the members the two programs
// call. An effect keeps the parameters (with array sizes) and techniques its content declares;
// parameter values are only stored and passes run no shader code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Xna.Framework.Graphics
{
    public class Effect
    {
        internal Effect(IEnumerable<EffectParameter> parameters, IEnumerable<EffectTechnique> techniques)
        {
            Parameters = new EffectParameterCollection(parameters);
            Techniques = new EffectTechniqueCollection(techniques);
            CurrentTechnique = Techniques.First;
        }

        public EffectParameterCollection Parameters { get; }
        public EffectTechniqueCollection Techniques { get; }

        /// <summary>
        /// Starts as the first declared technique.
        /// </summary>
        public EffectTechnique CurrentTechnique { get; set; }
    }

    public class EffectParameter
    {
        /// <summary>
        /// elementCount is the declared array size, 0 when the parameter is not an array; the
        /// elements have no name.
        /// </summary>
        internal EffectParameter(string name, int elementCount)
        {
            Name = name;
            Elements = new EffectParameterCollection(Enumerable.Range(0, elementCount).Select(i => new EffectParameter(null, 0)));
        }

        internal string Name { get; }

        public EffectParameterCollection Elements { get; }

        internal object Value { get; private set; }

        public void SetValue(Texture2D value)
        {
            Value = value;
        }

        public void SetValue(float value)
        {
            Value = value;
        }

        public void SetValue(int value)
        {
            Value = value;
        }

        public void SetValue(Vector2 value)
        {
            Value = value;
        }

        public void SetValue(Matrix value)
        {
            Value = value;
        }

        public void SetValue(float[] value)
        {
            Value = value == null ? null : (float[])value.Clone();
        }

        public void SetValue(Vector2[] value)
        {
            Value = value == null ? null : (Vector2[])value.Clone();
        }
    }

    public class EffectParameterCollection
    {
        private readonly List<EffectParameter> parameters;

        internal EffectParameterCollection(IEnumerable<EffectParameter> parameters)
        {
            this.parameters = parameters.ToList();
        }

        public int Count
        {
            get { return parameters.Count; }
        }

        /// <summary>
        /// The named parameter, or null when the effect does not declare it.
        /// </summary>
        public EffectParameter this[string name]
        {
            get { return parameters.FirstOrDefault(p => p.Name != null && p.Name == name); }
        }
    }

    public class EffectTechnique
    {
        internal EffectTechnique(string name, int passCount)
        {
            Name = name;
            Passes = new EffectPassCollection(Enumerable.Range(0, passCount).Select(i => new EffectPass()));
        }

        public string Name { get; }
        public EffectPassCollection Passes { get; }
    }

    public class EffectTechniqueCollection
    {
        private readonly List<EffectTechnique> techniques;

        internal EffectTechniqueCollection(IEnumerable<EffectTechnique> techniques)
        {
            this.techniques = techniques.ToList();
        }

        internal EffectTechnique First
        {
            get { return techniques.FirstOrDefault(); }
        }

        /// <summary>
        /// The named technique, or null when the effect does not declare it.
        /// </summary>
        public EffectTechnique this[string name]
        {
            get { return techniques.FirstOrDefault(t => t.Name == name); }
        }
    }

    public class EffectPass
    {
        internal EffectPass()
        {
        }

        /// <summary>
        /// Does nothing: this stand-in runs no shader code.
        /// </summary>
        public void Apply()
        {
        }
    }

    public class EffectPassCollection : IEnumerable<EffectPass>
    {
        private readonly List<EffectPass> passes;

        internal EffectPassCollection(IEnumerable<EffectPass> passes)
        {
            this.passes = passes.ToList();
        }

        public EffectPass this[int index]
        {
            get { return passes[index]; }
        }

        public IEnumerator<EffectPass> GetEnumerator()
        {
            return passes.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// One technique with one pass and no declared parameters; its settings are only stored.
    /// </summary>
    public class BasicEffect : Effect
    {
        public BasicEffect(GraphicsDevice device)
            : base(new EffectParameter[0], new[] { new EffectTechnique("BasicEffect", 1) })
        {
            World = Matrix.Identity;
            View = Matrix.Identity;
            Projection = Matrix.Identity;
        }

        public Matrix World { get; set; }
        public Matrix View { get; set; }
        public Matrix Projection { get; set; }
        public bool VertexColorEnabled { get; set; }
        public bool PreferPerPixelLighting { get; set; }

        /// <summary>
        /// Nothing is lit in this stand-in, so there is nothing to set up.
        /// </summary>
        public void EnableDefaultLighting()
        {
        }
    }
}
