/*
 * Applies a median filter to the source image through one of two shader techniques, with a
 * sampling offset and the size of one texel passed in as parameters.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace NormalMaker
{
    class MedianEffectWrapper : IEffectWrapper
    {
        public Effect customEffect;
        public string name;

        /// <summary>
        /// Passed to the shader unchanged as "offset"; it starts at one unit in each direction.
        /// </summary>
        Vector2 offset = new Vector2(1,1);
        /// <summary>
        /// 1 selects the color-caring technique and 0 the invariant one; any other value keeps
        /// whichever technique the effect last used.
        /// </summary>
        public int TechniqueChoice = 1;

        public MedianEffectWrapper(string name, Effect effect)
        {
            this.name = name;
            customEffect = effect;
        }

        public string GetName()
        {
            return name;
        }

        public Vector2 Offset
        {
            get
            {
                return offset;
            }set
            {
                offset = value;
            }
        }

        public Texture2D ApplyEffectOnTexture(Texture2D srcTexture)
        {
            customEffect.Parameters["SrcTexture"].SetValue(srcTexture);
            // One texel in texture coordinates, e.g. 1 / 512 = 0.00195 for a 512-pixel-wide image.
            customEffect.Parameters["onePerWidth"].SetValue(1.0f / srcTexture.Width);
            customEffect.Parameters["onePerHeight"].SetValue(1.0f / srcTexture.Height);
            customEffect.Parameters["offset"].SetValue(offset);

            if (TechniqueChoice == 1) customEffect.CurrentTechnique = customEffect.Techniques["Median3TechniqueColorCaring"];
            if (TechniqueChoice == 0) customEffect.CurrentTechnique = customEffect.Techniques["Median3TechniqueInvariant"];


            return EffectRenderer.Instance.RenderWithEffect(customEffect, srcTexture);
        }




    }
}
