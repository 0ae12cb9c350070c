/*
 * Bindable pair of a button caption and its command; the constructor and both setters assign
 * through BindableBase.Set.
 */
using System.Windows.Input;

using ELNOVAN.Common;

namespace ELNOVAN.UI.Banking.Model.ClxNova
{
  public class ButtonModel : BindableBase
  {
    public ButtonModel(string text, ICommand command)
    {
      Command = command;
      Text = text;
    }

    private ICommand command;
    public ICommand Command
    {
      get
      {
        return command;
      }
      set
      {
        Set(ref command, value);
      }
    }

    private string text;
    public string Text
    {
      get
      {
        return text;
      }
      set
      {
        Set(ref text, value);
      }
    }
  }
}
