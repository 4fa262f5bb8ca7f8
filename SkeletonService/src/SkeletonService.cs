/*
 * Implements the service as one shared instance that serves concurrent calls, and creates the
 * event log and the module, node, user and session managers in its constructor. Each Request gets
 * a sequence number and stamps trace points on the way in and out. It hands the header's session
 * and path and the data to the session manager, and turns any exception into an error envelope
 * instead of throwing. Subscribers see each request through RequestReceived and RequestSent, which
 * carry the same order number.
 */
using System;
using System.ServiceModel;
using System.Reflection;
using System.Threading;

using Skeleton.Contracts;
using Skeleton.Service.Loging;
using Skeleton.Service.Tracing;
using Skeleton.Service.User;

namespace Skeleton.Service
{
	/// <summary>
	/// Single instance with Multiple concurrency means every call runs on this one object in
	/// parallel, so shared fields are updated through Interlocked or a lock.
	/// </summary>
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
	public class SkeletonService : ISkeletonService
	{
		private Skeleton.Service.Loging.SkeletonEventLog serviceEventLog;

		private ModuleManager moduleManager;
		private Node.NodeManager nodeManager;
		private UserManager userManager;
		private Session.SessionManager sessionManager;

		long requestCounter = 0;
		
		#region Tracing

		/// <summary>
		/// Starts at MaxValue so that the first measured difference always replaces it; after that
		/// it only shrinks.
		/// </summary>
		TimeSpan traceTimeCorrection = TimeSpan.MaxValue;

		#endregion Tracing


		public static SkeletonService SingletonInstance { get; private set; }

		public SkeletonService()
		{
			// The static SingletonInstance is set at the start of the constructor, before any
			// manager exists.
			SingletonInstance = this;

			serviceEventLog = new Skeleton.Service.Loging.SkeletonEventLog();
			ServiceEventLog.Write(EventSeverity.Information, "Služba je vytvořena.");

			moduleManager = new ModuleManager();
			nodeManager = new Node.NodeManager();
			userManager = new UserManager();
			sessionManager = new Session.SessionManager();

			Initialize();

			ServiceEventLog.Write(EventSeverity.Information, "Služba je inicializovaná.");
		}

		void Initialize()
		{
			moduleManager.Initialize();
			moduleManager.Modules.Add(Assembly.GetExecutingAssembly());

			nodeManager.Initialize();
			userManager.Initialize();
			sessionManager.Initialize();
		}

		public SkeletonEnvelope Request(SkeletonEnvelope request)
		{
			// Increment returns the new value, so subtracting one numbers requests from 0: the
			// first call gets 0 and the second gets 1.
			ulong requestOrder = (ulong)Interlocked.Increment(ref requestCounter) - 1;
			
			#region Tracing
			
			Trace trace = request.Trace;
			if (trace != null)
			{
				//Correction of Time
				TimeSpan diff = DateTime.UtcNow - trace[0].TimeStamp;
				//Komentář: je to jediný čas, o kterém víme, že je nastavený na klientu. Je o trocha méně, než je skutečná korekce. Měřím proto každý čas a nastavuju nejmenší
				lock (this)
				{
					// Holding the lock keeps this compare-and-assign atomic across concurrent
					// requests.
					if (diff.TotalMilliseconds < traceTimeCorrection.TotalMilliseconds)
					{
						traceTimeCorrection = diff;
					}
				}

				//Set Time to Service
				trace.Add(new TracePoint { Layer = TraceLayer.Server, Direction = TraceDirection.In, TimeStamp = DateTime.UtcNow - traceTimeCorrection });
			}
			
			#endregion Tracing

			OnRequestReceived(requestOrder, request);
			
			ServiceEventLog.Write(EventSeverity.Information, string.Format("Žádost o uzel '{0}'", request.Header.Path));

			SkeletonEnvelope envelope = new SkeletonEnvelope()
				{
					Header = request.Header
				};

			try
			{
				// Any exception thrown while executing is caught below and sent back in the
				// envelope rather than propagated to the caller.
				envelope.Data = SessionManager.ExecuteNode(request.Header.Session, request.Header.Path, request.Data);
			}
			catch (Exception exc)
			{
				envelope.IsError = true;
				envelope.Error = new SkeletonError(exc);

				// Failures with Error severity log the detailed message, and other severities log
				// only the short message.
				ServiceEventLog.Write(envelope.Error.Severity, envelope.Error.Severity == EventSeverity.Error ? envelope.Error.DetailedMessage : envelope.Error.Message);
			}

			#region Tracing
			
			envelope.Trace = request.Trace;
			
			if (envelope.Trace != null)
			{
				// Both server timestamps subtract the correction, so server time T with a 5 s
				// correction is recorded as T minus 5 s.
				envelope.Trace.Add(new TracePoint { Layer = TraceLayer.Server, Direction = TraceDirection.Out, TimeStamp = DateTime.UtcNow - traceTimeCorrection });
			}

			#endregion Tracing

			if (envelope.Data != null)
			{
				// The response data is marked compressed exactly when the request header asked for
				// compression; this step is skipped when there is no data.
				envelope.Data.Compressed = request.Header.CompressData;
			}

			OnRequestSent(requestOrder, envelope);

			return envelope;
		}

		#region Properties

		public Skeleton.Service.Loging.SkeletonEventLog ServiceEventLog
		{
			get { return serviceEventLog; }
		}

		public ModuleManager ModuleManager
		{
			get { return moduleManager; }
		}

		public Node.NodeManager NodeManager
		{
			get { return nodeManager; }
		}

		public UserManager UserManager
		{
			get { return userManager; }
		}

		public Session.SessionManager SessionManager
		{
			get { return sessionManager; }
		}
		#endregion Properties

		#region Events
		public delegate void RequestEventHandler(object sender, RequestEventArgs e);
		public delegate void ServiceErrorEventHandler(object sender, ServiceErrorEventArgs e);

		void OnRequestReceived(ulong order, SkeletonEnvelope envelope)
		{
			// Copying the delegate to a local first means that an unsubscribe on another thread
			// between the null check and the call cannot lead to invoking null.
			RequestEventHandler requestReceived = RequestReceived;
			if (requestReceived != null)
			{
				requestReceived(this, new RequestEventArgs(order, envelope));
			}
		}

		void OnRequestSent(ulong order, SkeletonEnvelope envelope)
		{
			RequestEventHandler requestSent = RequestSent;
			if (requestSent != null)
			{
				requestSent(this, new RequestEventArgs(order, envelope));
			}
		}

		/// <summary>
		/// Raises Error for subscribers with the given exception; nothing is logged here.
		/// </summary>
		internal void OnError(Exception exception)
		{
			ServiceErrorEventHandler error = Error;
			if (error != null)
			{
				error(this, new ServiceErrorEventArgs(exception));
			}
		}

		public event RequestEventHandler RequestReceived;
		public event RequestEventHandler RequestSent;

		public event ServiceErrorEventHandler Error;

		#endregion Events
	}

	public sealed class RequestEventArgs
	{
		public RequestEventArgs(ulong order, SkeletonEnvelope envelope)
		{
			Order = order;
			Envelope = envelope;
		}

		/// <summary>
		/// Holds the same value for the received and sent events of one request, so the two events
		/// can be matched.
		/// </summary>
		public ulong Order { get; private set; }
		public SkeletonEnvelope Envelope { get; private set; }
	}

	public sealed class ServiceErrorEventArgs
	{

		public ServiceErrorEventArgs(Exception exception)
		{
			Exception = exception;
		}

		public Exception Exception { get; private set; }
	}
}
