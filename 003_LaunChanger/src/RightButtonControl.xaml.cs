/*
 * A button that raises Push when it is pressed by mouse, touch or the Return key. Each handler
 * first moves focus to buttonBody and calls App.DisableWindow, then raises Push. Push is raised
 * with no null check, so a handler must be attached before any input arrives.
 */
using LaunChanger.Properties;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows;
using System.Windows.Media.Effects;

namespace LaunChanger
{
    public partial class RightButtonControl : UserControl
    {
        public event RoutedEventHandler Push;

        public RightButtonControl()
        {
            InitializeComponent();
            InitializeTransform();
        }

        public void InitializeTransform()
        {
            // Scales the button by 10% about (35, 70) on keyboard focus or mouse-over.
            this.Resources["keyboardFocusTransform"] = new ScaleTransform(1.1, 1.1, 35d, 70d);
            this.Resources["mouseOverTransform"] = new ScaleTransform(1.1, 1.1, 35d, 70d);
        }

        private void RightButton_MouseDown(object sender, MouseButtonEventArgs e)
        {
            buttonBody.Focus();

            App.DisableWindow();
            Push(sender, e);
        }

        private void RightButton_TouchDown(object sender, TouchEventArgs e)
        {
            buttonBody.Focus();

            App.DisableWindow();
            Push(sender, e);
            // Marking the touch handled stops WPF from promoting it to a mouse press, so Push
            // fires only once per tap.
            e.Handled = true;
        }

        private void RightButton_KeyDown(object sender, KeyEventArgs e)
        {
            // Other keys are ignored and do not disable the window.
            if (e.Key == Key.Return)
            {
                buttonBody.Focus();

                App.DisableWindow();
                Push(sender, e);
            }
        }
    }
}
