/*
 * Supplies a left indent for tree items in proportion to their nesting depth, found by walking up
 * the visual tree; the conversion is one-way.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Controls;

namespace JalroRa.Control
{
    public class TreeViewMarginConverter : IValueConverter 
    {
        public double Length { get; set; }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var item = value as TreeViewItem;

            if (item == null)
                return new Thickness(0);

            // Non-item values get a zero margin above; with Length 19, an item two levels deep
            // gets a left margin of 38.
            return new Thickness(Length * item.GetDepth(), 0, 0, 0);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return DependencyProperty.UnsetValue;
        }
    }

    public static class TreeViewItemExtensions
    {
        public static int GetDepth(this TreeViewItem item)
        {
            TreeViewItem parent;
            // The loop body returns on its first pass, so it acts as an if: depth is one more than
            // the parent item's, and 0 when there is none.
            while ((parent = GetParent(item)) != null)
            {
                return GetDepth(parent) + 1;
            }
            return 0;
        }

        private static TreeViewItem GetParent(TreeViewItem item)
        {
            var parent = item != null ? VisualTreeHelper.GetParent(item) : null;

            // Climbs visual parents until a TreeViewItem or TreeView; reaching the TreeView yields
            // null through the as cast, so top-level items have depth 0.
            while (!(parent is TreeViewItem || parent is TreeView))
            {
                if (parent == null)
                    return null;

                parent = VisualTreeHelper.GetParent(parent);
            }

            return parent as TreeViewItem;
        }
    }

}
