/*
 * Hosts a WCF service on the loopback address for tests. The constructor picks a free port by
 * briefly binding a TcpListener to port 0. It then chooses an unsecured NetTcpBinding or a
 * BasicHttpBinding, builds an address ending in the contract's name, and opens a ServiceHost
 * there. The describer methods return that same binding and address whatever service type is
 * passed, so clients built from this describer reach this host. Close aborts the host, and Open
 * can build and open a fresh one on the same address.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using Enterprise.Common.Services.Wcf;

namespace Enterprise.Common.Tests.Wcf
{
	[ServiceContract]
	public interface IEchoService
	{
		[OperationContract]
		string Echo(string text);
	}

	/// <summary>
	/// Single instancing lets one EchoService object be handed to ServiceHost(object), and Multiple
	/// concurrency lets that object serve calls in parallel.
	/// </summary>
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
	public sealed class EchoService : IEchoService
	{
		public string Echo(string text) => text;
	}

	/// <summary>A real ServiceHost on 127.0.0.1 and the endpoint describer that names it.</summary>
	internal sealed class WcfTestHost : IWcfServiceEndpointDescriber, IDisposable
	{
		private readonly object _service;
		private readonly Type _contract;
		private readonly IEndpointBehavior[] _behaviors;
		private ServiceHost _host;

		public WcfTestHost(Type contract, object service, bool tcp, params IEndpointBehavior[] behaviors)
		{
			_contract = contract;
			_service = service;
			_behaviors = behaviors;
			// Port 0 makes the OS pick a free port; the listener is stopped so the ServiceHost can
			// bind that port itself.
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			var port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			Binding = tcp ? (Binding)new NetTcpBinding(SecurityMode.None) : new BasicHttpBinding();
			Address = (tcp ? "net.tcp" : "http") + "://127.0.0.1:" + port + "/" + contract.Name;
			Open();
		}

		public Binding Binding { get; }

		public string Address { get; }

		public ServiceHost Host => _host;

		public void Open()
		{
			// Given a Type, the host creates service instances itself; any other object is hosted
			// as a singleton, which needs InstanceContextMode.Single.
			_host = _service is Type serviceType ? new ServiceHost(serviceType) : new ServiceHost(_service);
			var endpoint = _host.AddServiceEndpoint(_contract, Binding, Address);
			foreach (var behavior in _behaviors)
			{
				endpoint.Behaviors.Add(behavior);
			}
			_host.Open();
		}

		/// <summary>
		/// Abort tears the host down at once instead of waiting for calls in progress.
		/// </summary>
		public void Close() => _host.Abort();

		public Binding GetBinding(Type serviceType) => Binding;

		public string GetEndpointAddress(Type serviceType) => Address;

		public void Dispose() => Close();
	}
}
