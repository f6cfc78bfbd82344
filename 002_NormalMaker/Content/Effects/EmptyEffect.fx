// Copies SrcTexture unchanged (used to copy a texture into a render target).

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
    return tex2D(SrcSampler, uv);
}

technique Copy
{
    pass P0
    {
        VertexShader = compile vs_2_0 VS();
        PixelShader = compile ps_2_0 PS();
    }
}
