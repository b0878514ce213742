using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.ServiceProcess;
using Enterprise.Common.Aop;
using Enterprise.Common.ExtensionAlgorithms;
using Enterprise.Common.Resources;
using Enterprise.Common.Utilities;

namespace Enterprise.Common
{
	/// <summary>
	/// Controls one Windows service by name.
	/// </summary>
	public sealed class ServiceManager
	{
		public ServiceManager([NotEmpty] string serviceName)
		{
			_serviceName = serviceName;
		}

		public void StartService()
		{
			// Pending state is StartPending. If the service is already pending toward running, no
			// second start command is sent.
			SwitchServiceState(
				ServiceControllerStatus.Running, ServiceControllerStatus.StartPending, service => service.Start());
		}

		public void StopService()
		{
			SwitchServiceState(
				ServiceControllerStatus.Stopped, ServiceControllerStatus.StopPending, service => service.Stop());
		}

		/// <summary>
		/// Attempts to start the service.
		/// </summary>
		/// <returns>True if was started; False if start taken more than 10 minutes.</returns>
		public bool TryStartService()
		{
			// Only System.ServiceProcess.TimeoutException becomes false. Other errors, such as an
			// unknown service name, propagate.
			return TrySwitchServiceState(StartService);
		}

		/// <summary>
		/// Attempts to stop the service.
		/// </summary>
		/// <returns>True if was stopped; False if stop taken more than 10 minutes.</returns>
		public bool TryStopService()
		{
			return TrySwitchServiceState(StopService);
		}

		public void ChangeServiceStartupType(ServiceStartupType startupType)
		{
			// Double quotes are escaped because the name is placed inside quotes on the sc command
			// line.
			var escapedServiceName = _serviceName == null ? null : _serviceName.Replace("\"", "\\\"");
			using (var sc = new Process
			{
				StartInfo = { FileName = "sc", Arguments = "config \"" + escapedServiceName + "\" start= " + EnumDescription.TryGet(startupType), CreateNoWindow = true, UseShellExecute = false}
			})
			{
				sc.Start();
				// Blocks until sc exits.
				sc.WaitForExit();
			}
		}

		/// <summary>
		/// Looks up the service through WMI Win32_Service. StartName is the account the service
		/// runs under.
		/// </summary>
		public bool TryGetServiceAccountLogin(out string serviceAccountLogin)
		{
			//Cycle: http://stackoverflow.com/a/9865782/997273
			var serviceClass = new System.Management.ManagementClass("Win32_Service") { Options = { UseAmendedQualifiers = true } };
			IEnumerable<System.Management.ManagementObject> services = Algorithm
				.ConvertAll(serviceClass.GetInstances(), item => (System.Management.ManagementObject)item);
			// Name comparison is exact and case-sensitive.
			var productService = services.FirstOrDefault(service => service.GetPropertyValue("Name").ToString() == _serviceName);
			Guard.CheckTrue(productService != null, "productServiceObject");
			if (Equals(productService, null))
			{
				serviceAccountLogin = string.Empty;
				return false;
			}
			serviceAccountLogin = productService.GetPropertyValue("StartName").ToString();
			return true;
		}

		private void SwitchServiceState(ServiceControllerStatus targetState, ServiceControllerStatus preTargetState,
			Action<ServiceController> switchAction)
		{
			// Status is read when first accessed. The two checks below each read the property.
			using (var service = new ServiceController(_serviceName))
			{
				// Already in the target state, so nothing is sent and nothing is waited on.
				if (service.Status == targetState)
				{
					return;
				}

				//MSDN: "Windows Server 2003 and Windows XP/2000:  If a service is in a pending state,
				//you cannot control it. Therefore, do not send a control message to a service if its current state is a
				//"Pending" value (StartPending, StopPending, ContinuePending, or PausePending)."
				if (service.Status != preTargetState)
				{
					switchAction.Invoke(service);
				}
				// Throws System.ServiceProcess.TimeoutException if the target state is not reached
				// within ten minutes.
				service.WaitForStatus(targetState, TimeSpan.FromMinutes(10));
			}
		}

		private static bool TrySwitchServiceState(Action switchAction)
		{
			try
			{
				switchAction.Invoke();
			}
			catch (System.ServiceProcess.TimeoutException)
			{
				return false;
			}
			return true;
		}

		private readonly string _serviceName;
	}
}
