/*
 * Common contract for effects: transform a texture and report a name.
 */
using Microsoft.Xna.Framework.Graphics;

namespace NormalMaker
{
    public interface IEffectWrapper
    {
        Texture2D ApplyEffectOnTexture(Texture2D srcTexture);
        string GetName();
    }
}
