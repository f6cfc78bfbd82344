/*
 * Runs a Sobel operator on the source image, turning it into either a normal map or an edge image
 * depending on TechniqueChoice, scaled by Intensity.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace NormalMaker
{
    class SobelEffectWrapper : IEffectWrapper
    {
        public Effect customEffect;
        public string name;

        float intensity = 1.0f;
        /// <summary>
        /// 1 selects SobelToNormal and 0 selects SobelToEdge; any other value keeps whichever
        /// technique the effect last used.
        /// </summary>
        public int TechniqueChoice = 1;

        public SobelEffectWrapper(string name, Effect effect)
        {
            this.name = name;
            customEffect = effect;
        }

        public string GetName()
        {
            return name;
        }

        public float Intensity
        {
            get
            {
                return intensity;
            }
            set
            {
                intensity = value;
            }
        }

        public Texture2D ApplyEffectOnTexture(Texture2D srcTexture)
        {
            customEffect.Parameters["SrcTexture"].SetValue(srcTexture);
            // One texel in texture coordinates, e.g. 1 / 256 for a 256-pixel-wide image.
            customEffect.Parameters["onePerWidth"].SetValue(1.0f / srcTexture.Width);
            customEffect.Parameters["onePerHeight"].SetValue(1.0f / srcTexture.Height);
            customEffect.Parameters["Intensity"].SetValue(intensity);

            if (TechniqueChoice == 1) customEffect.CurrentTechnique = customEffect.Techniques["SobelToNormal"];
            if (TechniqueChoice == 0) customEffect.CurrentTechnique = customEffect.Techniques["SobelToEdge"];

            return EffectRenderer.Instance.RenderWithEffect(customEffect, srcTexture);
        }
    }
}
