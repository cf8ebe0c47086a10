using System;
using System.ServiceModel;

namespace LocalRepositoryService.ExampleHost
{
    /// <summary>
    /// Example host of the repository's mex service: its endpoint, binding, address filter and
    /// repository file come from ExampleHost.exe.config. Enter ends it.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            using (ServiceHost host = new ServiceHost(typeof(ServiceMex)))
            {
                host.Open();
                Console.WriteLine("Listening on {0}; press Enter to end.", host.Description.Endpoints[0].Address);
                Console.ReadLine();
            }
        }
    }
}
