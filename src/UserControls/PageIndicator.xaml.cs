/*
 * A WPF user control that keeps one boolean flag per page in a collection, with the current page's
 * flag set true. The Loaded handler builds the list from Pages and marks CurrentPage. After that,
 * the CurrentPage change callback moves the single true flag from the old index to the new one.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Windows.Controls;

namespace CallaTro.UserControls
{
    /// <summary>
    /// Interaction logic for PageIndicator.xaml
    /// </summary>
    public partial class PageIndicator : UserControl
    {
        public static readonly DependencyProperty PagesProperty = DependencyProperty.Register("Pages", typeof(int), typeof(PageIndicator), new PropertyMetadata(0));
        /// <summary>
        /// Only CurrentPage has a change callback, so setting Pages after load does not resize the
        /// flag list.
        /// </summary>
        public static readonly DependencyProperty CurrentPageProperty = DependencyProperty.Register("CurrentPage", typeof(int), typeof(PageIndicator), new PropertyMetadata(0, currentPageChanged));

        public int Pages
        {
            get { return (int)GetValue(PagesProperty); }
            set { SetValue(PagesProperty, value); }
        }

        public int CurrentPage
        {
            get { return (int)GetValue(CurrentPageProperty); }
            set { SetValue(CurrentPageProperty, value); }
        }

        private static void currentPageChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PageIndicator pi = (PageIndicator)d;

            int oldPage = (int)e.OldValue;
            int newPage = (int)e.NewValue;

            // Out-of-range indices are skipped, including any change made before Loaded fills the
            // list; with 3 pages, moving from 1 to 5 only clears index 1.
            if (oldPage >= 0 && oldPage < pi._pageStates.Count)
                pi._pageStates[oldPage] = false;
            if (newPage >= 0 && newPage < pi._pageStates.Count)
                pi._pageStates[newPage] = true;
        }

        public ObservableCollection<bool> _pageStates { get; set; } = new ObservableCollection<bool>();

        public PageIndicator()
        {
            InitializeComponent();

            (Content as FrameworkElement).DataContext = this;
            Loaded += PageIndicator_Loaded;
        }

        private void PageIndicator_Loaded(object sender, RoutedEventArgs e)
        {
            // Clearing first stops the list from growing if Loaded fires again.
            _pageStates.Clear();

            for (int i = 0; i < Pages; i++)
            {
                _pageStates.Add(false);
            }

            // When Pages is 0, the list stays empty and nothing is marked.
            if (CurrentPage >= 0 && CurrentPage < _pageStates.Count)
                _pageStates[CurrentPage] = true;
        }
    }
}
