// Stand-in of MMC 3.0 (the console host mmc.exe) for this project; not the original program.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.ManagementConsole;
using Microsoft.ManagementConsole.StandIn;

namespace MmcHost
{
    /// <summary>
    /// MmcHost.exe &lt;snap-in dll&gt;: loads the snap-in assembly, creates its SnapIn class marked with
    /// [SnapInSettings] and shows it in the console window.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: mono MmcHost.exe <snap-in dll>");
                return 1;
            }
            string path = Path.GetFullPath(args[0]);
            string folder = Path.GetDirectoryName(path);
            // The snap-in's references are found beside it.
            AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
            {
                string file = Path.Combine(folder, new AssemblyName(e.Name).Name + ".dll");
                return File.Exists(file) ? Assembly.LoadFrom(file) : null;
            };
            Type snapInType = Assembly.LoadFrom(path).GetTypes().First(
                t => typeof(SnapIn).IsAssignableFrom(t) && t.IsDefined(typeof(SnapInSettingsAttribute), false));

            Application.EnableVisualStyles();
            Application.Run(new ConsoleWindow((SnapIn)Activator.CreateInstance(snapInType)));
            return 0;
        }
    }
}
