using System.Windows;
using System.Windows.Controls;

namespace ELNOVAN.UI.Banking.Views.ClxNova
{
    /// <summary>
    /// A password field whose Password can be bound: WPF's PasswordBox keeps its password out of
    /// the binding system, so this control hosts one and copies the text both ways.
    /// </summary>
    public class ClxPasswordBox : ContentControl
    {
        public static readonly DependencyProperty PasswordProperty = DependencyProperty.Register(
            "Password", typeof(string), typeof(ClxPasswordBox),
            new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnPasswordChanged));

        private readonly PasswordBox passwordBox = new PasswordBox();
        private bool isUpdating;

        public ClxPasswordBox()
        {
            Content = passwordBox;
            passwordBox.PasswordChanged += (sender, args) =>
            {
                if (!isUpdating)
                {
                    isUpdating = true;
                    Password = passwordBox.Password;
                    isUpdating = false;
                }
            };
        }

        public string Password
        {
            get => (string)GetValue(PasswordProperty);
            set => SetValue(PasswordProperty, value);
        }

        private static void OnPasswordChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var box = (ClxPasswordBox)d;
            if (!box.isUpdating)
            {
                box.isUpdating = true;
                box.passwordBox.Password = (string)e.NewValue ?? string.Empty;
                box.isUpdating = false;
            }
        }
    }
}
