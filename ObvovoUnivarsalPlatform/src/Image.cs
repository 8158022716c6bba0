namespace Obvovo.UnivarsalPlatform
{
    /// <summary>
    /// Pixels as the platform gives them: four bytes, RGBA, a pixel.
    /// </summary>
    public sealed class Image
    {
        public uint Width { get; }
        public uint Height { get; }
        public byte[] Data { get; }

        public Image(uint parWidth, uint parHeight, byte[] parData)
        {
            Width = parWidth;
            Height = parHeight;
            Data = parData;
        }
    }
}
