// 3x3 median of SrcTexture; the taps lie offset pixels apart (onePerWidth and onePerHeight are
// one pixel in texture coordinates). Median3TechniqueColorCaring takes the median of each channel
// on its own; Median3TechniqueInvariant takes the tap of median luminance, keeping its colour.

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

float onePerWidth;
float onePerHeight;
float2 offset;

// Orders two values channel by channel: a gets the smaller, b the larger.
void Sort2(inout float4 a, inout float4 b)
{
    float4 smaller = min(a, b);
    b = max(a, b);
    a = smaller;
}

// Median of nine values per channel, with a sorting network of 19 exchanges.
float4 Median9(float4 v[9])
{
    Sort2(v[1], v[2]); Sort2(v[4], v[5]); Sort2(v[7], v[8]);
    Sort2(v[0], v[1]); Sort2(v[3], v[4]); Sort2(v[6], v[7]);
    Sort2(v[1], v[2]); Sort2(v[4], v[5]); Sort2(v[7], v[8]);
    Sort2(v[0], v[3]); Sort2(v[5], v[8]); Sort2(v[4], v[7]);
    Sort2(v[3], v[6]); Sort2(v[1], v[4]); Sort2(v[2], v[5]);
    Sort2(v[4], v[7]); Sort2(v[4], v[2]); Sort2(v[6], v[4]);
    Sort2(v[4], v[2]);
    return v[4];
}

void Gather(float2 uv, out float4 v[9])
{
    float2 spacing = float2(onePerWidth, onePerHeight) * offset;
    [unroll] for (int i = 0; i < 9; i++)
    {
        v[i] = tex2D(SrcSampler, uv + spacing * float2(i % 3 - 1, i / 3 - 1));
    }
}

float4 ColorCaringPS(float2 uv : TEXCOORD0) : COLOR0
{
    float4 v[9];
    Gather(uv, v);
    return Median9(v);
}

float4 InvariantPS(float2 uv : TEXCOORD0) : COLOR0
{
    float4 v[9];
    float4 luminance[9];
    Gather(uv, v);
    [unroll] for (int i = 0; i < 9; i++)
    {
        luminance[i] = dot(v[i].rgb, float3(0.299, 0.587, 0.114));
    }
    float median = Median9(luminance).x;

    float4 result = v[4];
    [unroll] for (int j = 0; j < 9; j++)
    {
        if (luminance[j].x == median)
            result = v[j];
    }
    return result;
}

technique Median3TechniqueColorCaring
{
    pass P0
    {
        VertexShader = compile vs_3_0 VS();
        PixelShader = compile ps_3_0 ColorCaringPS();
    }
}

technique Median3TechniqueInvariant
{
    pass P0
    {
        VertexShader = compile vs_3_0 VS();
        PixelShader = compile ps_3_0 InvariantPS();
    }
}
