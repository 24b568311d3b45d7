// Stands in for the style and colour enums of the DevComponents DotNetBar controls; the stand-in
// controls keep these values as plain properties.
namespace DevComponents.DotNetBar
{
    public enum eDotNetBarStyle
    {
        VS2005,
        Office2007,
        StyleManagerControlled
    }

    public enum eButtonColor
    {
        Flat,
        BlueWithBackground,
        OrangeWithBackground
    }

    public enum eImagePosition
    {
        Right,
        Bottom
    }

    public enum eColorSchemePart
    {
        PanelBackground,
        PanelBackground2,
        PanelBorder,
        PanelText,
        ItemText,
        BarDockedBorder,
        BarDockedText
    }

    public enum eBorderType
    {
        SingleLine
    }

    public enum eStyleBorderType
    {
        Solid
    }

    public enum eCornerType
    {
        Square,
        Rounded
    }

    public enum eStyleTextAlignment
    {
        Near,
        Center
    }

    public enum eTooltipColor
    {
        Office2003,
        Office2007,
        Gray,
        Fuchsia
    }

    public enum eProgressBarItemColor
    {
        Error
    }
}
