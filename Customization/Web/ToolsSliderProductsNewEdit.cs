namespace Customization.Web
{
    /// <summary>The shadow that the Shadow dialog hands back for source "ToolsSliderProductsNewEdit" (offsets, blur and hex colour).</summary>
    public static class ToolsSliderProductsNewEdit
    {
        public static long shadowRight = 0;
        public static long shadowDown = 0;
        public static long shadowBlur = 0;
        public static string shadowColor = string.Empty;
    }
}
