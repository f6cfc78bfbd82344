// A normal map from SrcTexture read as a height map (brightness is height).
// The height is compared shift pixels left and right, up and down (onePerWidth and onePerHeight
// are one pixel in texture coordinates); intensity scales the slope, 255 turning one grey level
// a pixel into 45 degrees. The normal (x right, y up, z out of the image) is packed into 0..1.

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

float intensity;
float2 shift;
float onePerWidth;
float onePerHeight;

float Height(float2 uv)
{
    float3 color = tex2D(SrcSampler, uv).rgb;
    return (color.r + color.g + color.b) / 3;
}

float4 PS(float2 uv : TEXCOORD0) : COLOR0
{
    float2 dx = float2(shift.x * onePerWidth, 0);
    float2 dy = float2(0, shift.y * onePerHeight);
    float left = Height(uv - dx);
    float right = Height(uv + dx);
    float up = Height(uv - dy);
    float down = Height(uv + dy);

    // Pixels between the two samples; a zero shift has no height difference, so any non-zero
    // distance will do.
    float2 span = 2 * (shift == 0 ? 1 : shift);
    float slopeX = (right - left) * intensity / span.x;
    float slopeUp = (up - down) * intensity / span.y;

    float3 normal = normalize(float3(-slopeX, -slopeUp, 1));
    return float4(normal * 0.5 + 0.5, 1);
}

technique NormalFromHeight
{
    pass P0
    {
        VertexShader = compile vs_2_0 VS();
        PixelShader = compile ps_2_0 PS();
    }
}
