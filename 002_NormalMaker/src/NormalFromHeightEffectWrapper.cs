/*
 * Builds a normal map from a height image on the GPU, passing an intensity, a sampling shift in
 * pixels and the size of one texel to the shader.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace NormalMaker
{
    class NormalFromHeightEffectWrapper : IEffectWrapper
    {
        public Effect customEffect;
        public string name;

        /// <summary>
        /// Passed as "shift"; both components start at 1 and are exposed separately for binding.
        /// </summary>
        private Vector2 deltaPixelDistance = new Vector2(1, 1);
        private float normalIntensity = 255.0f;

        public float DeltaPixelDistanceX {
            get => deltaPixelDistance.X;
            set => deltaPixelDistance.X = value; }
        public float DeltaPixelDistanceY {
            get => deltaPixelDistance.Y;
            set => deltaPixelDistance.Y = value; }
        /// <summary>
        /// Clamped to the range from -255 to 255, e.g. 300 is stored as 255 and -400 as -255.
        /// </summary>
        public float NormalIntensity
        {
            get => normalIntensity;
            set => normalIntensity = value > 255.0 ? 255.0f : value < -255 ? -255 : value;
        }


        public NormalFromHeightEffectWrapper(string name, Effect effect)
        {
            this.name = name;
            customEffect = effect;
        }
        public string GetName()
        {    
            return name;
        }

        public Texture2D ApplyEffectOnTexture(Texture2D srcTexture)
        {
            customEffect.Parameters["intensity"].SetValue(normalIntensity);
            customEffect.Parameters["shift"].SetValue(deltaPixelDistance);
            // One texel in texture coordinates, e.g. 1 / 1024 for a 1024-pixel-wide image; the
            // shader receives both the shift and this texel size.
            customEffect.Parameters["onePerWidth"].SetValue(1.0f / srcTexture.Width);
            customEffect.Parameters["onePerHeight"].SetValue(1.0f / srcTexture.Height);
            customEffect.Parameters["SrcTexture"].SetValue(srcTexture);
            return EffectRenderer.Instance.RenderWithEffect(customEffect, srcTexture);
        }
    }
}
