// Stand-in for the themes of Telerik UI for WPF (Telerik.Windows.Controls, not served by any registry): the theme the
// application picks and the colours of the Fluent palette. The stand-in controls draw with the WPF default look, so
// the theme is kept, not applied.
using System.Windows.Media;

namespace Telerik.Windows.Controls
{
    public abstract class Theme
    {
    }

    public static class StyleManager
    {
        public static Theme ApplicationTheme { get; set; }
    }

    public class FluentTheme : Theme
    {
    }

    public class GreenTheme : Theme
    {
    }

    public class MaterialTheme : Theme
    {
    }

    public class Office2016Theme : Theme
    {
    }

    public class Office2016TouchTheme : Theme
    {
    }

    public class Office_BlackTheme : Theme
    {
    }

    public class Office_BlueTheme : Theme
    {
    }

    public class Office_SilverTheme : Theme
    {
    }

    public class SummerTheme : Theme
    {
    }

    public class VistaTheme : Theme
    {
    }

    public class Windows7Theme : Theme
    {
    }

    public class Windows8Theme : Theme
    {
    }

    public class Windows8TouchTheme : Theme
    {
    }

    /// <summary>
    /// The colours of the Fluent theme.
    /// </summary>
    public class FluentPalette
    {
        public static FluentPalette Palette { get; } = new FluentPalette();

        public Color AccentColor { get; set; }

        public Color AccentFocusedColor { get; set; }

        public Color AccentMouseOverColor { get; set; }

        public Color AccentPressedColor { get; set; }

        public Color AlternativeColor { get; set; }

        public Color BasicColor { get; set; }

        public Color BasicSolidColor { get; set; }

        public Color ComplementaryColor { get; set; }

        public Color IconColor { get; set; }

        public Color MainColor { get; set; }

        public Color MarkerColor { get; set; }

        public Color MarkerInvertedColor { get; set; }

        public Color MarkerMouseOverColor { get; set; }

        public Color MouseOverColor { get; set; }

        public Color PressedColor { get; set; }

        public Color PrimaryBackgroundColor { get; set; }

        public Color PrimaryColor { get; set; }

        public Color PrimaryMouseOverColor { get; set; }

        public Color ReadOnlyBackgroundColor { get; set; }

        public Color ReadOnlyBorderColor { get; set; }

        public Color ValidationColor { get; set; }
    }
}
