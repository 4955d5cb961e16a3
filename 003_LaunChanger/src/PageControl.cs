/*
 * Serves as the base for the page-icon controls. A subclass fills _pageIconList and _isLocked, and
 * then callers mark the current page and subscribe to per-page push events. Seven Push handlers
 * forward a page icon's click to the matching public event, passing on the original sender and
 * arguments. The number of events is fixed at seven, whatever number of icons a subclass creates.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace LaunChanger
{
    public abstract class PageControl : UserControl
    {
        /// <summary>
        /// Subclasses must fill this before SetCurrentPage or InitializeTransform is called.
        /// </summary>
        protected PageIconButtonControl[] _pageIconList;
        protected bool[] _isLocked;

        public abstract void InitializeTransform();

        public PageIconButtonControl[] PageIconList
        {
            // The getter returns the array itself, so callers see and can change the same
            // instances.
            get { return _pageIconList; }
        }

        public bool[] IsLocked
        {
            get { return _isLocked; }
        }

        /// <summary>
        /// Exactly one icon is marked current when index is in range. For example, with two icons
        /// and index 1, icon 0 gets false and icon 1 gets true. An out-of-range index clears them
        /// all.
        /// </summary>
        public void SetCurrentPage(int index)
        {
            for (int i = 0; i < _pageIconList.Count(); i++)
            {
                _pageIconList[i].SetCurrent(i == index);
            }
        }
        ///----------------------------------------------------------------
        /// PAGE1

        public event RoutedEventHandler OnPageIconButton1Push;
        /// <summary>
        /// The event is raised directly with the sender and arguments of the icon that was clicked.
        /// </summary>
        protected void PageIconButton1_Push(object sender, RoutedEventArgs e)
        {
            OnPageIconButton1Push(sender, e);
        }

        ///----------------------------------------------------------------
        /// PAGE2

        public event RoutedEventHandler OnPageIconButton2Push;
        protected void PageIconButton2_Push(object sender, RoutedEventArgs e)
        {
            OnPageIconButton2Push(sender, e);
        }

        ///----------------------------------------------------------------
        /// PAGE3

        public event RoutedEventHandler OnPageIconButton3Push;
        protected void PageIconButton3_Push(object sender, RoutedEventArgs e)
        {
            OnPageIconButton3Push(sender, e);
        }

        ///----------------------------------------------------------------
        /// PAGE4

        public event RoutedEventHandler OnPageIconButton4Push;
        protected void PageIconButton4_Push(object sender, RoutedEventArgs e)
        {
            OnPageIconButton4Push(sender, e);
        }

        ///----------------------------------------------------------------
        /// PAGE5

        public event RoutedEventHandler OnPageIconButton5Push;
        protected void PageIconButton5_Push(object sender, RoutedEventArgs e)
        {
            OnPageIconButton5Push(sender, e);
        }

        ///----------------------------------------------------------------
        /// PAGE6

        public event RoutedEventHandler OnPageIconButton6Push;
        protected void PageIconButton6_Push(object sender, RoutedEventArgs e)
        {
            OnPageIconButton6Push(sender, e);
        }

        ///----------------------------------------------------------------
        /// PAGE7

        public event RoutedEventHandler OnPageIconButton7Push;
        protected void PageIconButton7_Push(object sender, RoutedEventArgs e)
        {
            OnPageIconButton7Push(sender, e);
        }
    }
}
