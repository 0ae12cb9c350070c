/*
 * One entry of an RSS feed: its title, link, summary, a shortened summary and its publish date.
 * The entry also offers a command that opens the link. The link is opened only when it is an
 * absolute http or https address, and the same check decides whether the command can run.
 */
using System;
using System.Diagnostics;
using System.Windows.Input;

using ELNOVAN.Common;
using ELNOVAN.UI.Common.Base;

namespace ELNOVAN.UI.Banking.Model
{
    public class RssItem : BindableBase
    {
        private string link;
        private string title;
        private string summary;
        private string shortSummary;
        private DateTime publishDate;
        private ICommand executeLinkCommand;

        public RssItem(string title, string link, string summary, DateTime publishDate)
        {
            Title = title;
            Link = link;
            Summary = summary;
            // ShortSummary is filled only for summaries longer than 10 characters and then holds
            // their first 10. A 25-character summary gives its first 10 characters, while a
            // summary of 10 characters or fewer leaves ShortSummary null.
            if (!string.IsNullOrWhiteSpace(summary) && summary.Length > 10)
            {
                ShortSummary = summary.Substring(0, 10);
            }
            PublishDate = publishDate;

            // The CanExecute predicate rejects a blank Link and any Link that is not an absolute
            // http or https address. The execute action checks the address again before passing
            // its absolute form to Process.Start.
            ExecuteLinkCommand = new RelayCommand(
                p =>
                {
                    if (TryGetWebUri(Link, out var uri))
                    {
                        Process.Start(uri.AbsoluteUri);
                    }
                },
                p => !string.IsNullOrWhiteSpace(Link) && TryGetWebUri(Link, out _));
        }

        /// <summary>
        /// The address must parse as an absolute URI with an http or https scheme. A relative text
        /// such as "news/item" fails to parse, and an ftp or file address parses but is rejected by
        /// the scheme test.
        /// </summary>
        private static bool TryGetWebUri(string value, out Uri uri)
        {
            return Uri.TryCreate(value, UriKind.Absolute, out uri)
                   && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }

        public string Link
        {
            get => link;
            private set => Set(() => Link, ref link, value);
        }

        public string Title
        {
            get => title;
            private set => Set(() => Title, ref title, value);
        }

        public string Summary
        {
            get => summary;
            private set => Set(() => Summary, ref summary, value);
        }

        public string ShortSummary
        {
            get => shortSummary;
            private set => Set(() => ShortSummary, ref shortSummary, value);
        }

        public DateTime PublishDate
        {
            get => publishDate;
            private set => Set(() => PublishDate, ref publishDate, value);
        }

        public ICommand ExecuteLinkCommand
        {
            get => executeLinkCommand;
            private set => Set(() => ExecuteLinkCommand, ref executeLinkCommand, value);
        }
    }
}
