/*
 * Wraps one shader with a settable gamma value; each apply copies the source texture and the
 * current gamma into the effect and returns the output rendered by the shared EffectRenderer.
 */
using Microsoft.Xna.Framework.Graphics;
namespace NormalMaker
{
    internal class GammaEffectWrapper : IEffectWrapper
    {
        public Effect customEffect;
        public string name;
        private float gamma = 1f;

        public GammaEffectWrapper(string name, Effect effect)
        {
            this.name = name;
            this.customEffect = effect;
        }

        public string GetName()
        {
            return name;
        }

        public float Gamma
        {
            set { gamma = value; }
            get { return gamma; }
        }

        public Texture2D ApplyEffectOnTexture(Texture2D srcTexture)
        {
            // Parameters are set again on every call, so a gamma change takes effect on the next
            // apply.
            customEffect.Parameters["SrcTexture"].SetValue(srcTexture);
            customEffect.Parameters["gamma"].SetValue(gamma);

            return EffectRenderer.Instance.RenderWithEffect(customEffect, srcTexture);
        }
    }
}
