/*
 * Converts the source image to grayscale on the GPU, with an integer choice passed to the shader's
 * grayChoice parameter to select how gray values are formed.
 */
using Microsoft.Xna.Framework.Graphics;

namespace NormalMaker
{
    class GrayScaleEffectWrapper : IEffectWrapper
    {
        public Effect customEffect;
        public string name;

        int grayChoice = 1;

        public GrayScaleEffectWrapper(string name, Effect effect)
        {
            this.name = name;
            customEffect = effect;
        }

        public string GetName()
        {
            return name;
        }

        public int GrayChoice
        {
            get
            {
                return grayChoice;
            }
            set
            {
                grayChoice = value;
            }
        }

        public Texture2D ApplyEffectOnTexture(Texture2D srcTexture)
        {
            // Both parameters are set on each call, so a changed GrayChoice takes effect the next
            // time the effect is rendered.
            customEffect.Parameters["SrcTexture"].SetValue(srcTexture);
            customEffect.Parameters["grayChoice"].SetValue(grayChoice);
            return EffectRenderer.Instance.RenderWithEffect(customEffect, srcTexture);
        }
    }
}
