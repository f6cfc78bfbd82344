// Gamma correction of SrcTexture: colour^(1/gamma), so gamma above 1 brightens and 1 changes nothing.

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

float gamma;

float4 PS(float2 uv : TEXCOORD0) : COLOR0
{
    float4 color = tex2D(SrcSampler, uv);
    return float4(pow(color.rgb, 1 / max(gamma, 0.0001)), color.a);
}

technique Gamma
{
    pass P0
    {
        VertexShader = compile vs_2_0 VS();
        PixelShader = compile ps_2_0 PS();
    }
}
