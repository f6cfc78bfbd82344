// Grey from SrcTexture: grayChoice 1 takes the plain average of red, green and blue,
// 0 weights them for the eye (Rec. 601 luma). Alpha is kept.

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

int grayChoice;

float4 PS(float2 uv : TEXCOORD0) : COLOR0
{
    float4 color = tex2D(SrcSampler, uv);
    float gray;
    if (grayChoice == 1)
        gray = (color.r + color.g + color.b) / 3;
    else
        gray = dot(color.rgb, float3(0.299, 0.587, 0.114));
    return float4(gray, gray, gray, color.a);
}

technique Grayscale
{
    pass P0
    {
        VertexShader = compile vs_2_0 VS();
        PixelShader = compile ps_2_0 PS();
    }
}
