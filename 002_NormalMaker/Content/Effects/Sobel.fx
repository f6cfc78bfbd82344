// Sobel filter over the luminance of SrcTexture (onePerWidth and onePerHeight are one pixel in
// texture coordinates). SobelToNormal makes a normal map (x right, y up, packed into 0..1) with
// the gradient scaled by Intensity; SobelToEdge makes the gradient's size, times Intensity, grey.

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
float Intensity;

float Luminance(float2 uv, float x, float y)
{
    return dot(tex2D(SrcSampler, uv + float2(x * onePerWidth, y * onePerHeight)).rgb, float3(0.299, 0.587, 0.114));
}

// Sobel gradient: x to the right, y downwards (as texture coordinates run).
float2 Gradient(float2 uv)
{
    float topLeft = Luminance(uv, -1, -1);
    float top = Luminance(uv, 0, -1);
    float topRight = Luminance(uv, 1, -1);
    float left = Luminance(uv, -1, 0);
    float right = Luminance(uv, 1, 0);
    float bottomLeft = Luminance(uv, -1, 1);
    float bottom = Luminance(uv, 0, 1);
    float bottomRight = Luminance(uv, 1, 1);

    float x = (topRight + 2 * right + bottomRight) - (topLeft + 2 * left + bottomLeft);
    float y = (bottomLeft + 2 * bottom + bottomRight) - (topLeft + 2 * top + topRight);
    return float2(x, y);
}

float4 NormalPS(float2 uv : TEXCOORD0) : COLOR0
{
    float2 gradient = Gradient(uv) * Intensity;
    // Height rises along the gradient, so the normal leans against it; y is flipped to point up.
    float3 normal = normalize(float3(-gradient.x, gradient.y, 1));
    return float4(normal * 0.5 + 0.5, 1);
}

float4 EdgePS(float2 uv : TEXCOORD0) : COLOR0
{
    float edge = saturate(length(Gradient(uv)) * Intensity);
    return float4(edge, edge, edge, 1);
}

technique SobelToNormal
{
    pass P0
    {
        VertexShader = compile vs_2_0 VS();
        PixelShader = compile ps_2_0 NormalPS();
    }
}

technique SobelToEdge
{
    pass P0
    {
        VertexShader = compile vs_2_0 VS();
        PixelShader = compile ps_2_0 EdgePS();
    }
}
