/*
 * Adjusts a texture's colours in HSV space with two shader passes: RGBtoHSV converts the source,
 * and its rendered output becomes the input of HSVtoRGB, which also receives the three shift
 * values and converts back. The shifts start at zero and are read from the fields on each apply,
 * so property changes affect only later calls.
 */
using Microsoft.Xna.Framework.Graphics;
namespace NormalMaker
{
    internal class HSVEffectWrapper : IEffectWrapper
    {
        public Effect HSVtoRGB;
        public Effect RGBtoHSV;
        public string name;
        private float hueShift = 0f;
        private float saturationShift = 0f;
        private float valueShift = 0f;



        public HSVEffectWrapper(string name, Effect HSVtoRGB, Effect RGBtoHSV)
        {
            this.name = name;
            this.HSVtoRGB = HSVtoRGB;
            this.RGBtoHSV = RGBtoHSV;
        }

        public string GetName()
        {
            return name;
        }

        public float HueShift
        {
            set { hueShift = value; }
            get { return hueShift; }
        }

        public float SaturationShift
        {
            set { saturationShift = value; }
            get { return saturationShift; }
        }

        public float ValueShift
        {
            set { valueShift = value; }
            get { return valueShift; }
        }
        
        public Texture2D ApplyEffectOnTexture(Texture2D srcTexture)
        {
            /*
			Convert RGB to HSV
			*/
            RGBtoHSV.Parameters["SrcTexture"].SetValue(srcTexture);
            // srcTexture is reassigned here, so the second pass reads the converted texture, not
            // the caller's.
            srcTexture = EffectRenderer.Instance.RenderWithEffect(RGBtoHSV, srcTexture);

            /*
			Apply HSV corrections
			*/
            HSVtoRGB.Parameters["SrcTexture"].SetValue(srcTexture);
            // Shader parameter names differ from the property names: satShift and valShift.
            HSVtoRGB.Parameters["hueShift"].SetValue(hueShift);
            HSVtoRGB.Parameters["satShift"].SetValue(saturationShift);
            HSVtoRGB.Parameters["valShift"].SetValue(valueShift);

            /*
			Convert HSV to RGB
			*/
            return EffectRenderer.Instance.RenderWithEffect(HSVtoRGB, srcTexture);
        }
    }
}
