// Converts SrcTexture from HSV (as RGBtoHSV writes it) back to RGB, after adding hueShift to the
// hue (wrapping round the circle) and satShift and valShift to saturation and value (kept in
// 0..1). Alpha is kept.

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

float hueShift;
float satShift;
float valShift;

float4 PS(float2 uv : TEXCOORD0) : COLOR0
{
    float4 hsv = tex2D(SrcSampler, uv);
    float hue = frac(hsv.r + hueShift);
    float saturation = saturate(hsv.g + satShift);
    float value = saturate(hsv.b + valShift);

    // Each channel is full within a sixth of its own hue, falls off over the next, and is empty
    // on the opposite half of the circle.
    float3 rgb = saturate(abs(frac(hue + float3(0, 2.0 / 3, 1.0 / 3)) * 6 - 3) - 1);
    return float4(value * lerp(1, rgb, saturation), hsv.a);
}

technique HSVtoRGB
{
    pass P0
    {
        VertexShader = compile vs_2_0 VS();
        PixelShader = compile ps_2_0 PS();
    }
}
