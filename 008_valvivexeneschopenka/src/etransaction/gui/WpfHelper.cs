/*
 * Static lookups that climb the visual tree from a given element. They find the nearest Expander,
 * the enclosing EnrollUserAndWorkspaceWindow, or a Button named "Uložit" among the children of a
 * surrounding StackPanel. Each returns null if the root is reached without a match.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace valvivex.eneschopenka.etransaction.gui
{
    public class WpfHelper
    {
        public static Expander FindParentExpander(FrameworkElement element)
        {
            while (element != null)
            {
                if (element is Expander e) return e;
                // The climb also stops at the first parent that is not a FrameworkElement, because
                // the cast yields null.
                element = VisualTreeHelper.GetParent(element) as FrameworkElement;
            }

            return null;
        }

        public static DependencyObject FindParentWindow(DependencyObject child)
        {
            DependencyObject parent = child;
            // Returns the child itself if it is that window.
            while (parent != null && !(parent is EnrollUserAndWorkspaceWindow))
            {
                parent = VisualTreeHelper.GetParent(parent);
            }

            return parent;
        }

        public static Button FindSaveButtonInStackPanel(TextBox textBox)
        {
            var parent = VisualTreeHelper.GetParent(textBox);
            while (parent != null)
            {
                // Only direct children of each StackPanel are checked, nearest panel first, and
                // the first matching button is returned.
                if (parent is StackPanel stackPanel)
                {
                    foreach (var child in stackPanel.Children)
                    {
                        // The match is on the element's Name, not its displayed content.
                        if (child is Button button && button.Name == "Uložit")
                        {
                            return button;
                        }
                    }
                }

                parent = VisualTreeHelper.GetParent(parent);
            }

            return null;
        }
    }
}
