/*
 * Process entry point that hands a single ServiceTransfer instance to the service control manager
 * through ServiceBase.Run.
 */
using System.ServiceProcess;
using OBVOVO.EZVTransfer.Core;

namespace OBVOVO.EZVTransfer.Service
{
    static class Program
    {
        static void Main()
        {
            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[] { 
                new ServiceTransfer() 
            };

            ServiceBase.Run(ServicesToRun);
        }
    }
}
