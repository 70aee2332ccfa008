// Stand-in for the DevZest split-container control, which is not to be had: Child1 on the
// left, Child2 on the right, and a splitter between them that the user can drag.
using System.Windows;
using System.Windows.Controls;

namespace DevZest.Windows
{
    public class SplitContainer : Grid
    {
        private UIElement child1;
        private UIElement child2;

        public SplitContainer()
        {
            ColumnDefinitions.Add(new ColumnDefinition());
            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            GridSplitter splitter = new GridSplitter
            {
                Width = 5,
                HorizontalAlignment = HorizontalAlignment.Stretch,
                ResizeBehavior = GridResizeBehavior.PreviousAndNext,
                Background = SystemColors.ControlDarkBrush
            };
            SetColumn(splitter, 1);
            Children.Add(splitter);
        }

        public UIElement Child1
        {
            get { return child1; }
            set { child1 = Place(child1, value, 0); }
        }

        public UIElement Child2
        {
            get { return child2; }
            set { child2 = Place(child2, value, 2); }
        }

        private UIElement Place(UIElement old, UIElement value, int column)
        {
            if (old != null)
            {
                Children.Remove(old);
            }
            if (value != null)
            {
                SetColumn(value, column);
                Children.Add(value);
            }
            return value;
        }
    }
}
