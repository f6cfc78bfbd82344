using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Linq;

namespace NormalMaker
{
    class GaussianBlurEffectWrapper : IEffectWrapper
    {
        public Effect customEffect;
        public string name;
        float blurRadius = 0;

        public GaussianBlurEffectWrapper(string name, Effect effect)
        {
            this.name = name;
            customEffect = effect;
        }
        public string GetName()
        {
            return name;
        }

        public float BlurRadius
        {
            get
            {
                return blurRadius;
            }
            set
            {
                blurRadius = value;
            }
        }

        public Texture2D ApplyEffectOnTexture(Texture2D srcTexture)
        {
            float sqrtTwo = (float)Math.Sqrt(2);
            // The radius is divided by the square root of two, since the blur below runs twice in
            // each direction.
            float finalBlurWeight = blurRadius / sqrtTwo;

            // Copies the source into a render target first so every later pass reads from a render
            // target other than the one it writes.
            Texture2D resultTexture = EffectRenderer.Instance.CopyTexture(srcTexture);

            customEffect.Parameters["SrcTexture"].SetValue(resultTexture);
            // Horizontal and vertical passes alternate; each pass takes the previous pass's result
            // as input.
            SetEffectGaussianBlur(srcTexture, finalBlurWeight, true);
            resultTexture = EffectRenderer.Instance.RenderWithEffect(customEffect, resultTexture);

            customEffect.Parameters["SrcTexture"].SetValue(resultTexture);
            SetEffectGaussianBlur(srcTexture, finalBlurWeight, false);
            resultTexture = EffectRenderer.Instance.RenderWithEffect(customEffect, resultTexture);

            customEffect.Parameters["SrcTexture"].SetValue(resultTexture);
            SetEffectGaussianBlur(srcTexture, finalBlurWeight, true);
            resultTexture = EffectRenderer.Instance.RenderWithEffect(customEffect, resultTexture);

            customEffect.Parameters["SrcTexture"].SetValue(resultTexture);
            SetEffectGaussianBlur(srcTexture, finalBlurWeight, false);
            resultTexture = EffectRenderer.Instance.RenderWithEffect(customEffect, resultTexture);

            return resultTexture;
        }

        public void SetEffectGaussianBlur(Texture2D srcTexture, float blurRadius, bool horizontal)
        {
            // Step size is one pixel of the current render target, e.g. 1/1024 along X for a 1024
            // pixel wide image.
            if (horizontal)
                SetUpGaussianParameters(1.0f / EffectRenderer.Instance._currentRenderTargetSize.X, 0, blurRadius);
            else
                SetUpGaussianParameters(0, 1.0f / EffectRenderer.Instance._currentRenderTargetSize.Y, blurRadius);
        }

        //BloomComponent
        private void SetUpGaussianParameters(float dx, float dy, float blurRadius)
        {
            EffectParameter weightsParameter = customEffect.Parameters["SampleWeights"];
            EffectParameter offsetsParameter = customEffect.Parameters["SampleOffsets"];

         
            // Look up how many samples our gaussian blur effect supports.
            int sampleCount = weightsParameter.Elements.Count;

            // Create temporary arrays for computing our filter settings.
            float[] sampleWeights = new float[sampleCount];
            Vector2[] sampleOffsets = new Vector2[sampleCount];

            // The first sample always has a zero offset.
            sampleWeights[0] = ComputeGaussian(0, blurRadius);
            sampleOffsets[0] = new Vector2(0);

            // With zero radius ComputeGaussian returns 1 and every other weight and offset stays
            // zero, so the pass copies the image.
            if (blurRadius == 0)
            {
                weightsParameter.SetValue(sampleWeights);
                offsetsParameter.SetValue(sampleOffsets);
                return;
            }


            // Add pairs of additional sample taps, positioned
            // along a line in both directions from the center.

            float totalWeights = sampleWeights[0];

            for (int i = 0; i < sampleCount - 1; i++)
            {
                // Store weights for the positive and negative taps.
                float weight = ComputeGaussian(i + 1, blurRadius);

                sampleWeights[i + 1] = weight;
                
                totalWeights += weight * 2;

                // Offsets grow one step per tap; the effect samples each at +delta and -delta.
                Vector2 delta = new Vector2(dx, dy) * (i + 1);

                // Store texture coordinate offsets for the positive and negative taps.
                sampleOffsets[i + 1] = delta;
            }

            for (int i = 0; i < sampleWeights.Length; i++)
            {
                // Normalises by the summed weights so overall brightness stays about the same.
                sampleWeights[i] = sampleWeights[i] / totalWeights;
            }

            weightsParameter.SetValue(sampleWeights);
            offsetsParameter.SetValue(sampleOffsets);
        }

        //BloomComponent
        private void SetUpGaussianParameters2(float dx, float dy, float blurRadius)
        {
            EffectParameter weightsParameter = customEffect.Parameters["SampleWeights"];
            EffectParameter offsetsParameter = customEffect.Parameters["SampleOffsets"];

            // Look up how many samples our gaussian blur effect supports.
            int sampleCount = weightsParameter.Elements.Count;

            // Create temporary arrays for computing our filter settings.
            float[] sampleWeights = new float[sampleCount];
            Vector2[] sampleOffsets = new Vector2[sampleCount];

            // The first sample always has a zero offset.
            sampleWeights[0] = ComputeGaussian(0, blurRadius);
            sampleOffsets[0] = new Vector2(0);

            if (blurRadius == 0)
            {
                weightsParameter.SetValue(sampleWeights);
                offsetsParameter.SetValue(sampleOffsets);
                return;
            }

            // Add pairs of additional sample taps, positioned
            // along a line in both directions from the center.

            float totalWeights = sampleWeights[0];

            // Fills taps in mirrored pairs, a positive and a negative offset sharing one weight.
            for (int i = 0; i < sampleCount / 2; i++)
            {
                // Store weights for the positive and negative taps.
                float weight = ComputeGaussian(i + 1, blurRadius);

                sampleWeights[i * 2 + 1] = weight;
                sampleWeights[i * 2 + 2] = weight;

                totalWeights += weight * 2;

                Vector2 delta = new Vector2(dx, dy) * (i + 1);

                // Store texture coordinate offsets for the positive and negative taps.
                sampleOffsets[i * 2 + 1] = delta;
                sampleOffsets[i * 2 + 2] = -delta;
            }

            for (int i = 0; i < sampleWeights.Length; i++)
            {
                sampleWeights[i] = sampleWeights[i] / totalWeights;
            }

            weightsParameter.SetValue(sampleWeights);
            offsetsParameter.SetValue(sampleOffsets);
        }

        // Computes a 1D Gaussian distribution. BloomComponent
        float ComputeGaussian(float n, float theta)
        {
            // A non-positive theta returns weight 1 for every tap instead of dividing by zero.
            if (theta <= 0)
                return 1;
            // Gaussian shape in n; the leading factor cancels out when the weights are normalised.
            return (float)((1.0 / Math.Sqrt(2 * Math.PI)) * theta * Math.Exp(-(n * n) / (2 * theta * theta)));
        }

    }
}
