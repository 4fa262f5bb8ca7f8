using System;
using System.Collections.Generic;
using System.ServiceModel;
using Skeleton.Contracts;
using Skeleton.Service;
using Xunit;

namespace Skeleton.Tests
{
    /// <summary>
    /// The service as the console program joins it: built against the database, its events heard, hosted on loopback.
    /// </summary>
    public sealed class ServiceFixture : IDisposable
    {
        public const string Address = "http://localhost:8734/SkeletonService";

        public ServiceFixture()
        {
            Service = new SkeletonService();
            Service.RequestSent += (s, e) => Sent.Add(e.Envelope);
            Host = new ServiceHost(Service);
            Host.Open();
            Channel = new ChannelFactory<ISkeletonService>(new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue }, Address).CreateChannel();
        }

        public SkeletonService Service { get; private set; }
        public ServiceHost Host { get; private set; }
        public ISkeletonService Channel { get; private set; }
        public List<SkeletonEnvelope> Sent = new List<SkeletonEnvelope>();

        public SkeletonEnvelope Send(string path, object argument, Guid session, bool compress = true, Trace trace = null)
        {
            SkeletonCrate data = argument == null ? null : new SkeletonCrate(ContractSerializer.Serialize(argument.GetType(), argument)) { Compressed = compress };
            return Channel.Request(new SkeletonEnvelope
            {
                Header = new SkeletonEnvelopeHeader { Path = path, Session = session, CompressData = compress },
                Data = data,
                Trace = trace
            });
        }

        public T Call<T>(string path, object argument, Guid session)
        {
            SkeletonEnvelope reply = Send(path, argument, session);
            Assert.False(reply.IsError, reply.IsError ? reply.Error.DetailedMessage : null);
            return ContractSerializer.Deserialize<T>(reply.Data);
        }

        public Guid Login(string userName, string password)
        {
            LoginResult result = Call<LoginResult>("Service.Login", new LoginRequisites { UserName = userName, Password = password }, Guid.Empty);
            Assert.True(result.Success, result.Message);
            return result.Session;
        }

        public void Dispose()
        {
            Host.Close();
        }
    }

    /// <summary>
    /// Mono looks a client endpoint's contract up by scanning the types of every loaded assembly, and cannot scan
    /// Skeleton.UI.Core, whose views derive from WPF types that Mono lacks. This contract of the same configuration
    /// name, in the earlier loaded test assembly, is found first; its operations are those of ISkeletonClient.
    /// </summary>
    [ServiceContract(Namespace = "http://skeleton.service.example", Name = "SkeletonService", ConfigurationName = "SkeletonService")]
    public interface IMonoSkeletonClient : ISkeletonClient
    {
    }

    [CollectionDefinition("Service")]
    public sealed class ServiceCollection : ICollectionFixture<ServiceFixture>
    {
    }
}
