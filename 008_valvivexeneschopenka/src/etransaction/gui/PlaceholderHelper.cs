/*
 * Replaces %PRODUCT% and %SYSTEM_NAME% tokens in the text of WPF elements, either on demand for a
 * whole tree or automatically through the AutoReplace attached property. ReplacePlaceholders walks
 * the visual and logical trees from a root. ApplyToElement rewrites window titles, TextBlock text
 * or inline runs, headers, content and tooltips. Only plain strings that were set locally are
 * rewritten, so bound or styled values stay as they are. Setting AutoReplace to true substitutes
 * the system name from the element's IIntegrationSystemAware DataContext when the element is
 * loaded.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using valvivex.etransaction.Integration;

namespace valvivex.eneschopenka.etransaction.gui
{
    public static class PlaceholderHelper
    {
        public const string PRODUCT_PLACEHOLDER = "%PRODUCT%";
        public const string SYSTEM_NAME_PLACEHOLDER = "%SYSTEM_NAME%";

        /// <summary>
        /// Defaults to false. Only a change to true triggers any work, in OnAutoReplaceChanged.
        /// </summary>
        public static readonly DependencyProperty AutoReplaceProperty = DependencyProperty.RegisterAttached(
            "AutoReplace", typeof(bool), typeof(PlaceholderHelper),
            new PropertyMetadata(false, OnAutoReplaceChanged));

        public static bool GetAutoReplace(DependencyObject element)
        {
            return (bool)element.GetValue(AutoReplaceProperty);
        }

        /// <summary>
        /// Null text returns null, and a null replacement leaves its token in place. Example:
        /// "%SYSTEM_NAME% export" with systemName "Meddi" gives "Meddi export".
        /// </summary>
        public static string Replace(string text, string product, string systemName)
        {
            var result = text;
            if (result != null)
            {
                if (product != null && result.Contains(PRODUCT_PLACEHOLDER))
                {
                    result = result.Replace(PRODUCT_PLACEHOLDER, product);
                }
                if (systemName != null && result.Contains(SYSTEM_NAME_PLACEHOLDER))
                {
                    result = result.Replace(SYSTEM_NAME_PLACEHOLDER, systemName);
                }
            }
            return result;
        }

        public static void ReplacePlaceholders(DependencyObject root, string product, string systemName)
        {
            // With neither value there is nothing to substitute, so the walk is skipped.
            if (root == null || (product == null && systemName == null)) return;

            // The shared visited set stops an element reachable through both trees from being
            // processed twice.
            var visited = new HashSet<DependencyObject>();
            Walk(root, product, systemName, visited);
        }

        public static void SetAutoReplace(DependencyObject element, bool value)
        {
            element.SetValue(AutoReplaceProperty, value);
        }

        private static void ApplyToElement(DependencyObject element, string product, string systemName)
        {
            if (element is Window)
            {
                ApplyToProperty(element, Window.TitleProperty, product, systemName);
            }

            if (element is TextBlock textBlock)
            {
                // Editing the runs one by one keeps inline formatting, which setting Text as a
                // whole would replace.
                if (textBlock.Inlines.Count > 0)
                {
                    ApplyToInlines(textBlock.Inlines, product, systemName);
                }
                else
                {
                    ApplyToProperty(element, TextBlock.TextProperty, product, systemName);
                }
            }

            // Headers and content are rewritten only when they hold a string. Elements placed
            // inside them are reached by the walk instead.
            if (element is HeaderedContentControl)
            {
                ApplyToProperty(element, HeaderedContentControl.HeaderProperty, product, systemName);
            }
            else if (element is HeaderedItemsControl)
            {
                ApplyToProperty(element, HeaderedItemsControl.HeaderProperty, product, systemName);
            }

            // A HeaderedContentControl is also a ContentControl, so both its header and its
            // content are checked.
            if (element is ContentControl)
            {
                ApplyToProperty(element, ContentControl.ContentProperty, product, systemName);
            }

            if (element is FrameworkElement)
            {
                ApplyToProperty(element, ToolTipService.ToolTipProperty, product, systemName);
            }
        }

        private static void ApplyToInlines(InlineCollection inlines, string product, string systemName)
        {
            foreach (var inline in inlines)
            {
                if (inline is Run run)
                {
                    run.Text = Replace(run.Text, product, systemName);
                }
                else if (inline is Span span)
                {
                    ApplyToInlines(span.Inlines, product, systemName);
                }
            }
        }

        private static void ApplyToProperty(DependencyObject element, DependencyProperty property, string product, string systemName)
        {
            // A bound property is skipped so the binding is not replaced by a local value.
            if (BindingOperations.GetBindingBase(element, property) != null) return;
            // Values from styles, templates or defaults are skipped too. Only locally set values
            // are rewritten.
            if (DependencyPropertyHelper.GetValueSource(element, property).BaseValueSource != BaseValueSource.Local) return;

            var text = element.GetValue(property) as string;
            if (text == null) return;

            var replaced = Replace(text, product, systemName);
            // The value is written back only when a token was actually replaced.
            if (!string.Equals(replaced, text))
            {
                element.SetValue(property, replaced);
            }
        }

        private static void OnAutoReplaceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Only a change to true on a FrameworkElement is handled.
            if (!(d is FrameworkElement element) || !true.Equals(e.NewValue)) return;

            // The Loaded handler covers elements that are not loaded yet. An element that is
            // already loaded is processed at once. Each change to true adds another handler.
            element.Loaded += (s, args) => ReplaceFromDataContext(element);
            if (element.IsLoaded) ReplaceFromDataContext(element);
        }

        private static void ReplaceFromDataContext(FrameworkElement element)
        {
            if (element.DataContext is IIntegrationSystemAware integrationSystemAware)
            {
                // Only the system name is substituted here, so %PRODUCT% tokens stay as they are.
                ReplacePlaceholders(element, null, integrationSystemAware.SystemName);
            }
        }

        private static void Walk(DependencyObject element, string product, string systemName, HashSet<DependencyObject> visited)
        {
            if (element == null || !visited.Add(element)) return;

            ApplyToElement(element, product, systemName);

            // VisualTreeHelper accepts only visuals, so other objects, such as inlines, go
            // straight to their logical children.
            var visualCount = (element is Visual || element is Visual3D) ? VisualTreeHelper.GetChildrenCount(element) : 0;
            for (int i = 0; i < visualCount; i++)
            {
                Walk(VisualTreeHelper.GetChild(element, i), product, systemName, visited);
            }

            foreach (var logicalChild in LogicalTreeHelper.GetChildren(element))
            {
                // Logical children that are not DependencyObjects, such as plain strings, become
                // null and stop at the first check.
                Walk(logicalChild as DependencyObject, product, systemName, visited);
            }
        }
    }
}
