/*
 * WCF service behavior that writes every exception thrown by the service's operations to Trace and
 * leaves the fault sent to the client unchanged. When the host opens, ApplyDispatchBehavior
 * registers this instance as an error handler on each channel dispatcher, and WCF then calls
 * HandleError for each error.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace VALVIVEX.Tools.Wcf
{
    /// <summary>
    /// Chování služby WCF: každou výjimku, kterou operace služby vyhodí, zapíše do trasování; odpověď (fault) nemění.
    /// </summary>
    public class ExceptionLoggingServiceBehavior : IServiceBehavior, IErrorHandler
    {
        public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase, Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            // Entries that are not ChannelDispatcher have no ErrorHandlers collection and are
            // skipped.
            foreach (ChannelDispatcherBase dispatcher in serviceHostBase.ChannelDispatchers)
            {
                ChannelDispatcher channelDispatcher = dispatcher as ChannelDispatcher;
                if (channelDispatcher != null)
                    channelDispatcher.ErrorHandlers.Add(this);
            }
        }

        public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
        }

        public bool HandleError(Exception error)
        {
            // The "o" format writes local time in round-trip ISO 8601 form, followed by the
            // exception's full text with its stack trace.
            Trace.WriteLine(string.Format("[ExceptionLoggingServiceBehavior]|{0:o}|{1}", DateTime.Now, error));
            // False tells WCF the error was not handled, so its default error handling still
            // applies.
            return false;
        }

        public void ProvideFault(Exception error, MessageVersion version, ref Message fault)
        {
        }
    }
}
