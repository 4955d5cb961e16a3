/*
 * A user control with no behavior of its own beyond loading its XAML-defined content through
 * InitializeComponent.
 */
using System.Windows.Controls;
using TaskChanger.Properties;

namespace TaskChanger
{
    public partial class DummyControl : UserControl
    {
        #region Constructor

        public DummyControl()
        {
            InitializeComponent();
        }

        #endregion
    }
}
