// Converts SrcTexture from RGB to HSV (hue, saturation and value in red, green and blue, all
// in 0..1); HSVtoRGB converts it back. Alpha is kept.

float4x4 MatrixTransform;

texture SrcTexture;
sampler SrcSampler = sampler_state
{
    Texture = <SrcTexture>;
    MinFilter = Point;
    MagFilter = Point;
    MipFilter = None;
    AddressU = Clamp;
    AddressV = Clamp;
};

struct VertexOut
{
    float4 Position : POSITION0;
    float2 TexCoord : TEXCOORD0;
};

// Places the quad with MatrixTransform and hands on its texture coordinate.
VertexOut VS(float4 position : POSITION0, float2 texCoord : TEXCOORD0)
{
    VertexOut output;
    output.Position = mul(position, MatrixTransform);
    output.TexCoord = texCoord;
    return output;
}

float4 PS(float2 uv : TEXCOORD0) : COLOR0
{
    float4 color = tex2D(SrcSampler, uv);
    float maxC = max(color.r, max(color.g, color.b));
    float minC = min(color.r, min(color.g, color.b));
    float delta = maxC - minC;
    float safeDelta = max(delta, 0.00001);

    // Hue in sixths of the circle: from red (0) over green (2) and blue (4) back to red (6).
    float hue;
    if (maxC == color.r)
        hue = (color.g - color.b) / safeDelta;
    else if (maxC == color.g)
        hue = 2 + (color.b - color.r) / safeDelta;
    else
        hue = 4 + (color.r - color.g) / safeDelta;
    hue = delta > 0 ? frac(hue / 6) : 0;

    float saturation = maxC > 0 ? delta / maxC : 0;
    return float4(hue, saturation, maxC, color.a);
}

technique RGBtoHSV
{
    pass P0
    {
        VertexShader = compile vs_2_0 VS();
        PixelShader = compile ps_2_0 PS();
    }
}
