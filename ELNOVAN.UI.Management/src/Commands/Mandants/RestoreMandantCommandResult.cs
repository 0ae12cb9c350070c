/*
 * Carries the outcome of a restore from its background work to the step that updates the session
 * and client list. Success is set only after every reload finished, and Message holds the server's
 * error text or an exception message.
 */
using ELNOVAN.Common;
using ELNOVAN.Common.Localization;
using ELNOVAN.Common.Management;
using ELNOVAN.CP.Management;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Common.Extensions;
using ELNOVAN.UI.Management.ViewModels.Mandants;
using log4net;
using System.Collections.Generic;
using System.IO.Compression;
using System.Windows;

namespace ELNOVAN.UI.Management.Commands.Mandants
{
    public class RestoreMandantCommandResult
    {
        /// <summary>
        /// Stays false on any server error or exception; the command then only shows Message.
        /// </summary>
        public bool Success { get; set; }
        public string Message { get; set; }
        public long AccountCount { get; set; }
        public List<Mandant> MandantList { get; set; }
        public Mandant Mandant { get; set; }
    }
}
