using System;

namespace ELNOVAN.Common.Events
{
    /// <summary>
    /// Progress of a running import: percent done and the text to show.
    /// </summary>
    public class StatusChangedEventArgs : EventArgs
    {
        public int Progress { get; set; }

        public string StatusText { get; set; }
    }

    /// <summary>
    /// End of an import; ErrorText is empty when it succeeded.
    /// </summary>
    public class ActionFinishedEventArgs : EventArgs
    {
        public string ErrorText { get; set; }
    }
}
