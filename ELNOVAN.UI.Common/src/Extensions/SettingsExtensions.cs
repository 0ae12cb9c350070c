/*
 * Reads typed values from lists of mandant and user settings, and switches the application's WPF
 * and Telerik theme. Each lookup helper finds the first entry whose Key matches and converts its
 * string Value to the requested type. When the list is null or no entry matches, it returns
 * default or a caller-supplied value. SetTheme first rebuilds
 * Application.Current.Resources.MergedDictionaries from the per-theme templates in dictionaries
 * through MergeResourceDictionaries. It then sets StyleManager.ApplicationTheme and appends a
 * theme-specific and a global resource dictionary, so it needs Application.Current to exist and
 * must run on its UI thread.
 */
using ELNOVAN.Common;
using ELNOVAN.Common.Management;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using Telerik.Windows.Controls;

namespace ELNOVAN.UI.Common.Extensions
{
    public static class SettingsExtensions
    {
        /// <summary>
        /// Converts through Convert.ChangeType, so the value must be IConvertible toward the
        /// target: "42" with T=int yields 42, and "true" with T=bool yields true. A null value
        /// gives null for reference types and throws for value types. Unconvertible text throws
        /// rather than returning default, and number parsing follows the current culture.
        /// </summary>
        public static T ChangeType<T>(this object obj)
        {
            return (T)Convert.ChangeType(obj, typeof(T));
        }
        /// <summary>
        /// With a year, only an entry whose Jahr equals it matches; without one, the first entry
        /// with the key wins whatever its Jahr. For T=int a missing key yields 0, which cannot be
        /// told apart from a stored "0".
        /// </summary>
        public static T GetMandantSetting<T>(this List<MandantSetting> mandantSettings, string key, int? year = null)
        {
            MandantSetting setting;

            if (year != null && year.HasValue)
                setting = mandantSettings?.Find(u => u.Key == key && u.Jahr == year);
            else
                setting = mandantSettings?.Find(u => u.Key == key);

            // Only absence maps to default; conversion errors from ChangeType reach the caller.
            if (setting != null)
                return setting.Value.ChangeType<T>();

            return default;

        }

        /// <summary>
        /// Enum.Parse is case-sensitive here and also accepts numeric strings, so "2" maps to the
        /// value 2 even when no member has it, while an unknown name throws ArgumentException. No
        /// year filter is applied, so the first entry with the key is used.
        /// </summary>
        public static T GetMandantSettingAsEnum<T>(this List<MandantSetting> mandantSettings, string key) where T : struct
        {
            MandantSetting setting = mandantSettings?.Find(u => u.Key == key);

            if (setting != null)
                return (T)Enum.Parse(typeof(T), setting.Value);

            return default;

        }
        /// <summary>
        /// Same lookup as the mandant version without a year; a missing key or a null list gives
        /// default(T).
        /// </summary>
        public static T GetUserSetting<T>(this List<UserSetting> userSettings, string key)
        {
            UserSetting setting = userSettings?.Find(u => u.Key == key);

            if (setting != null)
                return setting.Value.ChangeType<T>();

            return default;

        }
        
        /// <summary>
        /// defaultValue only covers a missing entry or a null list; a present entry whose Value
        /// fails conversion still throws.
        /// </summary>
        public static T GetUserSetting<T>(this List<UserSetting> userSettings, string key, T defaultValue)
        {
            UserSetting setting = userSettings?.Find(u => u.Key == key);

            if (setting != null)
                return setting.Value.ChangeType<T>();

            return defaultValue;
        }

        /// <summary>
        /// Convert.ChangeType cannot target Guid, so this goes through Guid.TryParse; a missing
        /// entry and an unparsable value both return Guid.Empty.
        /// </summary>
        public static Guid GetUserSettingAsGuid(this List<UserSetting> userSettings, string key)
        {
            UserSetting setting = userSettings?.Find(u => u.Key == key);

            if (setting != null)
            {
                if (Guid.TryParse(setting.Value, out Guid result))
                {
                    return result;
                }
            }

            return default;
        }
        /// <summary>
        /// Same parsing rules as GetMandantSettingAsEnum; an unmatched key returns default(T), the
        /// enum's zero value.
        /// </summary>
        public static T GetUserSettingAsEnum<T>(this List<UserSetting> userSettings, string key) where T : struct
        {
            UserSetting setting = userSettings?.Find(u => u.Key == key);

            if (setting != null)
                return (T)Enum.Parse(typeof(T), setting.Value);

            return default;

        }

        /// <summary>
        /// Empty or whitespace names become Office2016. themeName is reassigned if the fallback
        /// runs, so the branch chain below picks the theme whose dictionaries actually loaded.
        /// </summary>
        public static void SetTheme(string themeName)
        {
            Application.Current.Resources.MergedDictionaries.Clear();
            if (string.IsNullOrWhiteSpace(themeName))
                themeName = ThemeNames.Office2016.ToString();

            // Setting a ResourceDictionary Source loads the XAML at once, so a theme without a
            // Themes/{name} folder throws IOException here. The retry uses Windows8Touch, and
            // MergeResourceDictionaries clears again first, so dictionaries added before the
            // failure do not linger.
            try
            {
                MergeResourceDictionaries(themeName);
            }
            catch (System.IO.IOException)
            {
                themeName = ThemeNames.Windows8Touch.ToString();
                MergeResourceDictionaries(themeName);
            }


            // Built now but added last, so its styles win over both the theme resources and the
            // per-theme dictionaries for any duplicate key, since WPF resolves merged dictionaries
            // from the last one added.
            ResourceDictionary rdGlobal = new ResourceDictionary
            {
                Source = new Uri("pack://application:,,,/ELNOVAN.UI.Common;component/Resources/NorroriaDefaultStyles.xaml", UriKind.RelativeOrAbsolute)
            };

            ResourceDictionary rdTheme = new ResourceDictionary();
            // Each branch pairs a Telerik theme object with a matching resource file.
            // Office2016Touch reuses the Office2016 resource file, and DorsaTo uses the Fluent
            // theme with its own file plus palette colors.
            if (string.IsNullOrWhiteSpace(themeName) || themeName == ThemeNames.Windows8Touch.ToString())
            {
                StyleManager.ApplicationTheme = new Windows8TouchTheme();
                rdTheme.Source = new Uri("pack://application:,,,/ELNOVAN.UI.Common;component/Resources/NorroriaResourcesWindows8Touch.xaml", UriKind.RelativeOrAbsolute);
            }
            else if (string.IsNullOrWhiteSpace(themeName) || themeName == ThemeNames.Office2016.ToString())
            {
                StyleManager.ApplicationTheme = new Office2016Theme();
                rdTheme.Source = new Uri("pack://application:,,,/ELNOVAN.UI.Common;component/Resources/NorroriaResourcesWindowsOffice2016.xaml", UriKind.RelativeOrAbsolute);
            }
            else if (themeName == ThemeNames.Office2016Touch.ToString())
            {
                StyleManager.ApplicationTheme = new Office2016TouchTheme();
                rdTheme.Source = new Uri("pack://application:,,,/ELNOVAN.UI.Common;component/Resources/NorroriaResourcesWindowsOffice2016.xaml", UriKind.RelativeOrAbsolute);
            }
            else if (themeName == ThemeNames.Windows8.ToString())
            {
                StyleManager.ApplicationTheme = new Windows8Theme();
                rdTheme.Source = new Uri("pack://application:,,,/ELNOVAN.UI.Common;component/Resources/NorroriaResourcesWindows8.xaml", UriKind.RelativeOrAbsolute);
            }
            else if (themeName == ThemeNames.Fluent.ToString())
            {
                StyleManager.ApplicationTheme = new FluentTheme();
                rdTheme.Source = new Uri("pack://application:,,,/ELNOVAN.UI.Common;component/Resources/NorroriaResourcesWindowsFluent.xaml", UriKind.RelativeOrAbsolute);
            }
            else if (themeName == ThemeNames.DorsaTo.ToString())
            {
                // The colors below go into FluentPalette.Palette, the static palette the Fluent
                // theme reads, not into rdTheme. Each string is ARGB hex parsed by ColorConverter
                // and cast to Color.
                StyleManager.ApplicationTheme = new FluentTheme();
                rdTheme.Source = new Uri("pack://application:,,,/ELNOVAN.UI.Common;component/Resources/NorroriaResourcesWindowsFluentJalleroTwin.xaml", UriKind.RelativeOrAbsolute);
                FluentPalette.Palette.AccentColor = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#FF51AA67");
                FluentPalette.Palette.AccentFocusedColor = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#FF51AA67");
                FluentPalette.Palette.AccentMouseOverColor = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#FFD7E8DC");
                FluentPalette.Palette.AccentPressedColor = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#FF51AA67");
                FluentPalette.Palette.AlternativeColor = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#FFF2F2F2");
                FluentPalette.Palette.BasicColor = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#33000000");
                FluentPalette.Palette.BasicSolidColor = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#FFCDCDCD");
                FluentPalette.Palette.ComplementaryColor = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#FFCCCCCC");
                FluentPalette.Palette.IconColor = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#CC000000");
                FluentPalette.Palette.MainColor = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#1A000000");
                FluentPalette.Palette.MarkerColor = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#FF000000");
                FluentPalette.Palette.MarkerInvertedColor = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#FFFFFFFF");
                FluentPalette.Palette.MarkerMouseOverColor = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#FF000000");
                FluentPalette.Palette.MouseOverColor = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#33000000");
                FluentPalette.Palette.PressedColor = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#4C000000");
                FluentPalette.Palette.PrimaryBackgroundColor = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#FFFFFFFF");
                FluentPalette.Palette.PrimaryColor = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#FFFFFFFF");
                FluentPalette.Palette.PrimaryMouseOverColor = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#FFFFFFFF");
                FluentPalette.Palette.ReadOnlyBackgroundColor = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#00FFFFFF");
                FluentPalette.Palette.ReadOnlyBorderColor = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#FFCDCDCD");
                FluentPalette.Palette.ValidationColor = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#FFE81123");
            }   
            else if (themeName == ThemeNames.Green.ToString())
            {
                StyleManager.ApplicationTheme = new GreenTheme();
                rdTheme.Source = new Uri("pack://application:,,,/ELNOVAN.UI.Common;component/Resources/NorroriaResourcesWindowsGreen.xaml", UriKind.RelativeOrAbsolute);
            }
            else if (themeName == ThemeNames.Material.ToString())
            {
                StyleManager.ApplicationTheme = new MaterialTheme();
                rdTheme.Source = new Uri("pack://application:,,,/ELNOVAN.UI.Common;component/Resources/NorroriaResourcesWindowsMaterial.xaml", UriKind.RelativeOrAbsolute);
            }
            else if (themeName == ThemeNames.Windows7.ToString())
            {
                StyleManager.ApplicationTheme = new Windows7Theme();
                rdTheme.Source = new Uri("pack://application:,,,/ELNOVAN.UI.Common;component/Resources/NorroriaResourcesWindows7.xaml", UriKind.RelativeOrAbsolute);
            }
            else if (themeName == ThemeNames.Vista.ToString())
            {
                StyleManager.ApplicationTheme = new VistaTheme();
                rdTheme.Source = new Uri("pack://application:,,,/ELNOVAN.UI.Common;component/Resources/NorroriaResourcesVista.xaml", UriKind.RelativeOrAbsolute);
            }
            else if (themeName == ThemeNames.Summer.ToString())
            {
                StyleManager.ApplicationTheme = new SummerTheme();
                rdTheme.Source = new Uri("pack://application:,,,/ELNOVAN.UI.Common;component/Resources/NorroriaResourcesSummer.xaml", UriKind.RelativeOrAbsolute);
            }
            else if (themeName == ThemeNames.OfficeSilver.ToString())
            {
                StyleManager.ApplicationTheme = new Office_SilverTheme();
                rdTheme.Source = new Uri("pack://application:,,,/ELNOVAN.UI.Common;component/Resources/NorroriaResourcesOfficeSilver.xaml", UriKind.RelativeOrAbsolute);
            }
            else if (themeName == ThemeNames.OfficeBlue.ToString())
            {
                StyleManager.ApplicationTheme = new Office_BlueTheme();
                rdTheme.Source = new Uri("pack://application:,,,/ELNOVAN.UI.Common;component/Resources/NorroriaResourcesOfficeBlue.xaml", UriKind.RelativeOrAbsolute);
            }
            else if (themeName == ThemeNames.OfficeBlack.ToString())
            {
                StyleManager.ApplicationTheme = new Office_BlackTheme();
                rdTheme.Source = new Uri("pack://application:,,,/ELNOVAN.UI.Common;component/Resources/NorroriaResourcesOfficeBlack.xaml", UriKind.RelativeOrAbsolute);
            }
            else
            {
                // Any name no branch matches, including one whose Themes folder loaded without
                // error, ends up with Windows8Touch styling.
                StyleManager.ApplicationTheme = new Windows8TouchTheme();
                rdTheme.Source = new Uri("pack://application:,,,/ELNOVAN.UI.Common;component/Resources/NorroriaResourcesWindows8Touch.xaml", UriKind.RelativeOrAbsolute);
            }

            // Order sets precedence: rdTheme follows the five per-theme dictionaries, and rdGlobal
            // follows rdTheme.
            Application.Current.Resources.MergedDictionaries.Add(rdTheme);
            Application.Current.Resources.MergedDictionaries.Add(rdGlobal);
        }

        /// <summary>
        /// Five pack URI templates in which {0} is replaced by the theme name, so "Fluent" gives
        /// .../Themes/Fluent/System.Windows.xaml. Their order sets precedence, with later entries
        /// overriding earlier ones for the same key.
        /// </summary>
        private static readonly string[] dictionaries =
        {
            "pack://application:,,,/ELNOVAN.UI.Common;component/Themes/{0}/System.Windows.xaml",
            "pack://application:,,,/ELNOVAN.UI.Common;component/Themes/{0}/Telerik.Windows.Controls.xaml",
            "pack://application:,,,/ELNOVAN.UI.Common;component/Themes/{0}/Telerik.Windows.Controls.Input.xaml",
            "pack://application:,,,/ELNOVAN.UI.Common;component/Themes/{0}/Telerik.Windows.Controls.Navigation.xaml",
            "pack://application:,,,/ELNOVAN.UI.Common;component/Themes/{0}/Telerik.ReportViewer.Wpf.xaml",
        };

        /// <summary>
        /// Replaces all merged dictionaries rather than appending, so repeated theme switches do
        /// not stack old themes; any dictionary merged elsewhere is dropped as well.
        /// </summary>
        private static void MergeResourceDictionaries(string theme)
        {
            Collection<ResourceDictionary> mergedDictionaries = Application.Current.Resources.MergedDictionaries;
            mergedDictionaries.Clear();

            foreach (var dictionary in dictionaries)
            {
                string dictSource = string.Format(dictionary, theme);
                mergedDictionaries.Add(new ResourceDictionary { Source = new Uri(dictSource, UriKind.RelativeOrAbsolute) });
            }
        }
    }
}
