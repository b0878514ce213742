/*
 * Runs a full duplex WCF round trip. The host serves one PingService instance; the wrapper factory
 * builds a client carrying a PongCallback, and Ping makes the service answer on that caller's
 * callback channel with "!" appended. Pong is one-way and arrives on another thread. Because of
 * that, the test blocks on the callback's event for up to 10 seconds before it reads the text.
 */
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Threading;
using Enterprise.Common.Services.Wcf;
using Xunit;

namespace Enterprise.Common.Tests.Wcf
{
	[ServiceContract]
	public interface IPongCallback
	{
		[OperationContract(IsOneWay = true)]
		void Pong(string text);
	}

	[ServiceContract(CallbackContract = typeof(IPongCallback))]
	public interface IPingService
	{
		[OperationContract]
		void Ping(string text);
	}

	/// <summary>
	/// Single instance mode lets the host use the PingService object passed to it.
	/// </summary>
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
	public sealed class PingService : IPingService
	{
		public void Ping(string text) => OperationContext.Current.GetCallbackChannel<IPongCallback>().Pong(text + "!");
	}

	[CallbackBehavior(ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
	public sealed class PongCallback : IPongCallback
	{
		/// <summary>
		/// Set by Pong only after Text is stored, so a successful Wait means Text is already
		/// written.
		/// </summary>
		public readonly ManualResetEventSlim Received = new ManualResetEventSlim();
		public string Text;

		public void Pong(string text)
		{
			Text = text;
			Received.Set();
		}
	}

	public sealed class DuplexWcfServiceWrapperTests
	{
		[Fact]
		public void TheServiceCallsTheCallbackBack()
		{
			using (var host = new WcfTestHost(typeof(IPingService), new PingService(), true))
			{
				var callback = new PongCallback();
				var factory = new DuplexWcfServiceWrapperFactory(host, Enumerable.Empty<IEndpointBehavior>());

				using (var wrapper = factory.GetWrapper<IPingService>(callback))
				{
					wrapper.GetService().Ping("ping");

					Assert.True(callback.Received.Wait(10000));
					Assert.Equal("ping!", callback.Text);
				}
			}
		}
	}
}
