/*
 * Turns a press and the release that follows it into at most one of four direction events. A press
 * stores the pointer position. The release measures the vector to the current position, clears the
 * stored point, and tests the longer axis against a threshold read from the option ini on every
 * release. Both handlers are public so that other controls can forward their presses and releases
 * here.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ApplicationCommon;
using LaunChanger.Properties;

namespace LaunChanger
{
    /// <summary>
    /// 押してから離すまでの移動量でフリックの方向を判定するコントロール
    /// </summary>
    public partial class FlickControl : UserControl
    {
        /// <summary>
        /// [LAUNCHER] Flick が読めないときのフリックとみなす移動量
        /// </summary>
        private const double DEFAULT_FLICK_DISTANCE = 100;

        /// <summary>
        /// 押した位置（押していないときは null）
        /// </summary>
        private Point? _downPoint;

        public event RoutedEventHandler OnFlickUp;
        public event RoutedEventHandler OnFlickDown;
        public event RoutedEventHandler OnFlickLeft;
        public event RoutedEventHandler OnFlickRight;

        public FlickControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 押下時の処理（他のコントロールからの転送では引数が null）
        /// </summary>
        public void controlBase_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The position comes from Mouse rather than from e, so forwarded calls with null
            // arguments still work.
            _downPoint = Mouse.GetPosition(this);
        }

        /// <summary>
        /// 離したときの処理（他のコントロールからの転送では引数が null）
        /// </summary>
        public void controlBase_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (_downPoint == null)
            {
                return;
            }

            Vector move = Mouse.GetPosition(this) - _downPoint.Value;
            // Cleared at once, so a second release without a new press is ignored.
            _downPoint = null;

            double distance = IniFileUtility.GetDoubleFromIniFile(App.OptionIniPath, IniFileResource.INI_SECTION_LAUNCHER, IniFileResource.INI_KEY_FLICK, DEFAULT_FLICK_DISTANCE);
            // A tie goes to the horizontal branch. WPF's Y grows downward, so a negative Y means
            // up. With a threshold of 100, a move of (-150, 40) raises left and a move of (30,
            // -20) raises nothing.
            if (Math.Abs(move.X) >= Math.Abs(move.Y))
            {
                if (move.X <= -distance)
                {
                    OnFlickLeft(this, new RoutedEventArgs());
                }
                else if (move.X >= distance)
                {
                    OnFlickRight(this, new RoutedEventArgs());
                }
            }
            else if (move.Y <= -distance)
            {
                OnFlickUp(this, new RoutedEventArgs());
            }
            else if (move.Y >= distance)
            {
                OnFlickDown(this, new RoutedEventArgs());
            }
        }
    }
}
