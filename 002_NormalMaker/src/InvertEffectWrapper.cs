/*
 * Wraps one shader that takes only the source texture; applying sets SrcTexture and returns the
 * output rendered by the shared EffectRenderer.
 */
using Microsoft.Xna.Framework.Graphics;

namespace NormalMaker
{
    internal class InvertEffectWrapper : IEffectWrapper
    {
        public Effect customEffect;
        public string name;

        public InvertEffectWrapper(string name, Effect effect)
        {
            this.name = name;
            this.customEffect = effect;
        }

        public string GetName()
        {
            return name;
        }

        public Texture2D ApplyEffectOnTexture(Texture2D srcTexture)
        {
            customEffect.Parameters["SrcTexture"].SetValue(srcTexture);

            return EffectRenderer.Instance.RenderWithEffect(customEffect, srcTexture);
        }
    }
}
