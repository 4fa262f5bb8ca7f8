/*
 * Hosts a single service instance in a console window and logs its received requests, sent
 * responses and errors with UTC timestamps until a key is pressed. Handlers are attached before
 * the host opens, so events from the first request are logged. A failure during setup or opening
 * prints the message and stack trace, then waits for a key.
 */
using System;
using System.Linq;
using Skeleton.Service;
using System.ServiceModel;

namespace SkeletonServiceConsole
{
    class Program
    {
        static void Main(string[] args)
        {
            try
            {
                SkeletonService service = new SkeletonService();
                service.RequestReceived += new SkeletonService.RequestEventHandler(skeletonService_RequestReceived);
                service.RequestSent += new SkeletonService.RequestEventHandler(skeletonService_RequestSent);
                service.Error += new SkeletonService.ServiceErrorEventHandler(skeletonService_Error);

                // Passing the instance rather than a type makes the host serve calls with this one
                // object, so the handlers attached above apply to every request.
                ServiceHost host = new ServiceHost(service);
                host.Open();
                Console.Write("Service is up and running\n");
                // Blocks until any key is pressed; the host stays open only during this wait.
                Console.ReadKey();

                host.Close();
            }
            catch (Exception ex)
            {
                Console.WriteLine("Service is not running.\nError: {0}\nStackTrace: {1}", ex.Message, ex.StackTrace);
                Console.ReadKey();
            }
        }

        static void skeletonService_Error(object sender, ServiceErrorEventArgs e)
        {
            Console.WriteLine("{0} An error occurred in running service. Error: {1}", DateTime.UtcNow.ToString("HH:mm:ss.ffff"), e.Exception);
        }

        static void skeletonService_RequestReceived(object sender, RequestEventArgs e)
        {
            Console.WriteLine("{0} {1} Received request node '{2}'", DateTime.UtcNow.ToString("HH:mm:ss.ffff"), e.Order, e.Envelope.Header.Path);
        }

        static void skeletonService_RequestSent(object sender, RequestEventArgs e)
        {
            // Error responses also log the envelope's error message; otherwise only timestamp,
            // order and path are printed.
            if (e.Envelope.IsError)
            {
                Console.WriteLine("{0} {1}  Sent response node '{2}' with an error. Error: {3}", DateTime.UtcNow.ToString("HH:mm:ss.ffff"), e.Order, e.Envelope.Header.Path, e.Envelope.Error.Message);
            }
            else
            {
                Console.WriteLine("{0} {1} Sent response node '{2}'", DateTime.UtcNow.ToString("HH:mm:ss.ffff"), e.Order, e.Envelope.Header.Path);
            }
        }
    }
}
