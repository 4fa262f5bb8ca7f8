/*
 * Writes one event record to the database per call, stamped with a new ID, the UTC time, the
 * severity as a byte and, inside a WCF operation, the caller's address and port. Each call uses
 * its own context and saves at once; any exception is caught and passed to the service's OnError
 * inside a SkeletonException instead of reaching the caller.
 */
using System;
using System.ServiceModel;

namespace Skeleton.Service.Loging
{
    public class SkeletonEventLog : ISkeletonEventLog
    {
        public void Write(EventSeverity severity, string message)
        {
            try
            {
                // Stays empty when there is no current OperationContext, as for calls made outside
                // a service request.
                String host = "";

                if (System.ServiceModel.OperationContext.Current != null)
                {
                    System.ServiceModel.Channels.MessageProperties messageProperties = OperationContext.Current.IncomingMessageProperties;
                    // If the incoming message carries no remote endpoint property, the cast gives
                    // null and the next line throws, which lands in the catch below with no row
                    // written.
                    System.ServiceModel.Channels.RemoteEndpointMessageProperty endpointProperty = messageProperties[System.ServiceModel.Channels.RemoteEndpointMessageProperty.Name] as System.ServiceModel.Channels.RemoteEndpointMessageProperty;
                    host = String.Format("{0}:{1}", endpointProperty.Address, endpointProperty.Port);                    
                }

                using (Data.SkeletonEntities skeletonEntities = new Data.SkeletonEntities())
                {
                    skeletonEntities.AddToEventLogs(new Data.EventLog()
                        {
                            EventLogID   = Guid.NewGuid(),
                            TimeStamp    = DateTime.UtcNow,
                            Severity     = Convert.ToByte(severity),
                            Message      = message,
                            Host = host
                        }
                    );

                    skeletonEntities.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                SkeletonService.SingletonInstance.OnError(new SkeletonException("An error occurred when writing to the system log!" , Skeleton.EventSeverity.Error, ex));
            }
        }
    }
}
