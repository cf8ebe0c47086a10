using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LocalRepository.Tests
{
    /// <summary>
    /// One of the project's programs run by mono from the test's output folder with its own .config; killed on Dispose.
    /// </summary>
    sealed class HostProcess : IDisposable
    {
        private readonly Process _process;
        private readonly StringBuilder _output = new StringBuilder();

        public HostProcess(string exe, string workingDirectory, string ready)
        {
            var info = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, exe) + "\"")
            {
                WorkingDirectory = workingDirectory,
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            };
            _process = Process.Start(info);
            _process.OutputDataReceived += (sender, e) => { lock (_output) _output.AppendLine(e.Data); };
            _process.BeginOutputReadLine();
            try
            {
                WaitFor(ready);
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        /// <summary>
        /// Waits at most 30 s for the text in the program's output.
        /// </summary>
        public void WaitFor(string text)
        {
            for (DateTime end = DateTime.Now.AddSeconds(30); DateTime.Now < end; Thread.Sleep(100))
                lock (_output)
                    if (_output.ToString().Contains(text))
                        return;
            lock (_output)
                Assert.Fail("'" + text + "' not printed; output: " + _output);
        }

        public void Dispose()
        {
            if (!_process.HasExited)
                _process.Kill();
            _process.WaitForExit(5000);
            _process.Dispose();
        }

        /// <summary>
        /// Posts a SOAP envelope as curl would; the response's text, also for a fault.
        /// </summary>
        public static string Post(string url, string mediaType, string envelope)
        {
            using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) })
            {
                client.DefaultRequestHeaders.Add("SOAPAction", "\"urn:test\"");
                return client.PostAsync(url, new StringContent(envelope, Encoding.UTF8, mediaType)).Result.Content.ReadAsStringAsync().Result;
            }
        }
    }
}
