using System;
using System.Windows.Input;

namespace ELNOVAN.UI.Common.Interfaces
{
    /// <summary>
    /// A command of a dialog that closes the dialog through CloseAction once its work succeeded.
    /// </summary>
    public interface ICloseActionCommand : ICommand
    {
        Action CloseAction { get; set; }
    }
}
