using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.FormatProviders.Html;

namespace ELNOVAN.UI.Common.DialogService
{
    /// <summary>
    /// The message part of the confirm dialogs: plain text, or HTML shown in a read-only rich text
    /// box as Alert and Confirm show it.
    /// </summary>
    internal static class DialogMessage
    {
        public static FrameworkElement Create(string message, bool isHtml)
        {
            if (!isHtml)
            {
                return new TextBlock { Text = message, TextWrapping = TextWrapping.Wrap, Width = 400 };
            }

            var richTextBox = new RadRichTextBox
            {
                IsReadOnly = true,
                BorderThickness = new Thickness(0, 0, 0, 0),
                Width = 350,
                IsSpellCheckingEnabled = false,
                DocumentInheritsDefaultStyleSettings = true
            };

            var stackPanel = new StackPanel();
            stackPanel.Children.Add(new HtmlDataProvider { RichTextBox = richTextBox, Html = "<html><body>" + message + "</body></html>" });
            stackPanel.Children.Add(richTextBox);
            return stackPanel;
        }
    }
}
