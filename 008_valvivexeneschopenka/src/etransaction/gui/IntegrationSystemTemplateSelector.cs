/*
 * Chooses a DataTemplate from resources by integration-system code, so one control can show
 * layouts specific to each system.
 */
using System.Windows;
using System.Windows.Controls;
using valvivex.etransaction.Integration;

namespace valvivex.eneschopenka.etransaction.gui
{
    public class IntegrationSystemTemplateSelector : DataTemplateSelector
    {
        public string DefaultKey { get; set; }
        public string KeyPrefix { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            DataTemplate result = null;

            if (container is FrameworkElement element)
            {
                var integrationSystemAware = item as IIntegrationSystemAware;
                // The code comes from an IIntegrationSystemAware item if it has one, else from the
                // item itself when it is a string, else from the default system. For example,
                // KeyPrefix "Tpl_" and code "meddi" look up "Tpl_meddi". A null KeyPrefix uses the
                // bare code.
                var integrationSystemCode = integrationSystemAware?.IntegrationSystemCode ?? item as string ?? IntegrationSystemInfo.Default.IntegrationSystemCode;
                result = element.TryFindResource(BuildKey(integrationSystemCode)) as DataTemplate;
                // A missing key falls back to DefaultKey. If both lookups miss, or the container
                // is not a FrameworkElement, null is returned.
                if (result == null && DefaultKey != null)
                {
                    result = element.TryFindResource(DefaultKey) as DataTemplate;
                }
            }

            return result;
        }

        private string BuildKey(string code)
        {
            if (KeyPrefix == null) return code;
            return $"{KeyPrefix}{code}";
        }
    }
}
