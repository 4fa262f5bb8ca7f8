/*
 * Declares the WCF contract for the SkeletonService endpoint. Its one Request operation sends and
 * returns a SkeletonEnvelope. It is offered both synchronously and as a Begin/End pair that shares
 * the same action.
 */
using System.ServiceModel;
using Skeleton.Contracts;

namespace Skeleton.Service
{
    [ServiceContractAttribute(Namespace="http://skeleton.service.example", ConfigurationName="SkeletonService")]
    public interface ISkeletonClient {
        [OperationContractAttribute(Action="http://skeleton.service.example/SkeletonService/Request", ReplyAction="http://skeleton.service.example/SkeletonService/RequestResponse")]
        SkeletonEnvelope Request([MessageParameterAttribute(Name="request")] SkeletonEnvelope request);
        
        [OperationContractAttribute(AsyncPattern=true, Action="http://skeleton.service.example/SkeletonService/Request", ReplyAction="http://skeleton.service.example/SkeletonService/RequestResponse")]
        System.IAsyncResult BeginRequest(SkeletonEnvelope request, System.AsyncCallback callback, object asyncState);
        
        /// <summary>
        /// Takes the IAsyncResult from BeginRequest and returns the reply envelope. It needs no
        /// attribute of its own because WCF pairs it with BeginRequest.
        /// </summary>
        SkeletonEnvelope EndRequest(System.IAsyncResult result);
    }
}
