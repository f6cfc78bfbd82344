// One direction of a Gaussian blur of SrcTexture. Tap 0 is the centre; every other tap i is
// sampled at +SampleOffsets[i] and -SampleOffsets[i] with weight SampleWeights[i] (the wrapper
// normalises the weights counting those taps twice).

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

// The wrapper reads the tap count from the arrays' size.
float SampleWeights[15];
float2 SampleOffsets[15];

float4 PS(float2 uv : TEXCOORD0) : COLOR0
{
    float4 color = SampleWeights[0] * tex2D(SrcSampler, uv);
    for (int i = 1; i < 15; i++)
    {
        color += SampleWeights[i] * (tex2D(SrcSampler, uv + SampleOffsets[i]) + tex2D(SrcSampler, uv - SampleOffsets[i]));
    }
    return color;
}

technique GaussianBlur
{
    pass P0
    {
        VertexShader = compile vs_3_0 VS();
        PixelShader = compile ps_3_0 PS();
    }
}
