// Stand-in for the Windows service manager behind System.ServiceProcess.ServiceController, which
// Mono does not implement. It is no part of the product: the local machine "." holds one service,
// "TALVEVIK-PCHK Service", whose status Start and Stop switch in this process.
namespace System.ServiceProcess
{
	public enum ServiceControllerStatus
	{
		Stopped = 1,
		StartPending = 2,
		StopPending = 3,
		Running = 4,
	}

	public class ServiceController
	{
		private static ServiceControllerStatus localServiceStatus = ServiceControllerStatus.Running;

		public ServiceController()
		{
			MachineName = ".";
		}

		public string ServiceName { get; set; }

		public string MachineName { get; set; }

		public ServiceControllerStatus Status
		{
			get { CheckReachable(); return localServiceStatus; }
		}

		public void Refresh()
		{
			CheckReachable();
		}

		public void Start()
		{
			if(Status == ServiceControllerStatus.Running)
				throw new InvalidOperationException("Service " + ServiceName + " is already running.");
			localServiceStatus = ServiceControllerStatus.Running;
		}

		public void Stop()
		{
			if(Status == ServiceControllerStatus.Stopped)
				throw new InvalidOperationException("Service " + ServiceName + " is not running.");
			localServiceStatus = ServiceControllerStatus.Stopped;
		}

		private void CheckReachable()
		{
			if(MachineName != "." || ServiceName != "TALVEVIK-PCHK Service")
				throw new InvalidOperationException("Cannot open service " + ServiceName + " on computer '" + MachineName + "'.");
		}
	}
}
