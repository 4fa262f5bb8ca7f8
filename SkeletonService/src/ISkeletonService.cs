/*
 * Declares the single WCF operation, Request, which takes one envelope and returns another as its
 * reply.
 */
namespace Skeleton.Service
{
	using System.ServiceModel;
	using Skeleton.Contracts;

	[ServiceContract(Namespace = "http://skeleton.service.example", Name = "SkeletonService")]
	public interface ISkeletonService
	{
		[OperationContract(Name = "Request")]
		SkeletonEnvelope Request(SkeletonEnvelope request);
	}
}
