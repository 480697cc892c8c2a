/*
 * Picks a WPF data template by using the bound item itself as a resource key.
 */
using System.Windows;
using System.Windows.Controls;

namespace valvivex.eneschopenka.etransaction.gui
{
    internal class DataTemplateByStringSelector : DataTemplateSelector
    {
        /// <summary>
        /// Looks the item up as a key from the container upward through the resource scopes. A
        /// string item "X" finds the DataTemplate keyed "X". Returns null for a null item, a
        /// missing resource or a non-template resource, so WPF falls back to its default.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            DataTemplate dataTemplate = null;
            if (item != null)
            {
                dataTemplate = ((FrameworkElement)container).TryFindResource(item) as DataTemplate;
            }

            return dataTemplate;
        }
    }
}
