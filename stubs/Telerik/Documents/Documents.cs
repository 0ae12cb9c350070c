// Stand-in for the document controls of Telerik UI for WPF (Telerik.Windows.Controls, Telerik.Windows.Documents.*,
// not served by any registry): the rich text box with its HTML provider, and the PDF viewer with its document
// source. The stand-in viewer keeps the PDF it is given; it does not render it.
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Telerik.Windows.Controls
{
    public class RadRichTextBox : RichTextBox
    {
        public bool IsSpellCheckingEnabled
        {
            get => SpellCheck.IsEnabled;
            set => SpellCheck.IsEnabled = value;
        }

        public bool DocumentInheritsDefaultStyleSettings { get; set; }
    }

    public class RadPdfViewer : Control
    {
        public static readonly DependencyProperty DocumentSourceProperty = DependencyProperty.Register(
            nameof(DocumentSource), typeof(Telerik.Windows.Documents.Fixed.PdfDocumentSource), typeof(RadPdfViewer));

        public Telerik.Windows.Documents.Fixed.PdfDocumentSource DocumentSource
        {
            get => (Telerik.Windows.Documents.Fixed.PdfDocumentSource)GetValue(DocumentSourceProperty);
            set => SetValue(DocumentSourceProperty, value);
        }
    }
}

namespace Telerik.Windows.Documents.Fixed
{
    /// <summary>
    /// A PDF document read from a stream.
    /// </summary>
    public class PdfDocumentSource
    {
        public PdfDocumentSource(Stream stream)
        {
            Stream = stream;
        }

        public Stream Stream { get; }
    }
}

namespace Telerik.Windows.Documents.FormatProviders.Html
{
    /// <summary>
    /// Shows the text of an HTML string in its rich text box, one paragraph per block.
    /// </summary>
    public class HtmlDataProvider : FrameworkElement
    {
        private RichTextBox richTextBox;
        private string html;

        public RichTextBox RichTextBox
        {
            get => richTextBox;
            set
            {
                richTextBox = value;
                Show();
            }
        }

        public string Html
        {
            get => html;
            set
            {
                html = value;
                Show();
            }
        }

        private void Show()
        {
            if (richTextBox == null)
            {
                return;
            }

            string text = Regex.Replace(html ?? string.Empty, "<(head|style|script)[^>]*>.*?</\\1>", string.Empty, RegexOptions.Singleline | RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "<br\\s*/?>|</p>|</div>|</li>|</tr>|</h[1-6]>", "\n", RegexOptions.IgnoreCase);
            text = WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]+>", string.Empty));
            var document = new FlowDocument();
            foreach (string line in text.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0))
            {
                document.Blocks.Add(new Paragraph(new Run(line)));
            }

            richTextBox.Document = document;
        }
    }
}
