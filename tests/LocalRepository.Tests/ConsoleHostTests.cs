/*
 * Each test starts ConsoleHostApplication.exe under mono, since xUnit makes a new instance per
 * test and the field builds a HostProcess that waits for "Press any key". The test posts a SOAP
 * 1.1 envelope carrying a Note element to one of two local endpoints and waits for the program to
 * print that Note. Dispose kills the process.
 */
using System;
using Xunit;

namespace LocalRepository.Tests
{
    /// <summary>
    /// ConsoleHostApplication.exe with its own .config.
    /// </summary>
    public class ConsoleHostTests : IDisposable
    {
        private readonly HostProcess _host = new HostProcess("ConsoleHostApplication.exe", Environment.CurrentDirectory, "Press any key");

        public void Dispose()
        {
            _host.Dispose();
        }

        private static string Send(string url, string text)
        {
            return HostProcess.Post(url, "text/xml", "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body><Note xmlns=\"urn:test\">" + text + "</Note></s:Body></s:Envelope>");
        }

        [Fact]
        public void J3_RequestReplyEndpointPrintsTheMessageAndFaults()
        {
            // The fault text is checked first, from the HTTP reply; only then does the test wait
            // for the printed request.
            Assert.Contains("<faultstring xml:lang=\"\">The response message is not supported</faultstring>", Send("http://localhost:8101/Tester", "request"));
            _host.WaitFor("<Note xmlns=\"urn:test\">request</Note>");
        }

        [Fact]
        public void J4_OneWayEndpointPrintsTheMessage()
        {
            // The reply's text is ignored here, since only the program's output shows that the
            // one-way message arrived.
            Send("http://localhost:8102/Tester2", "one-way");
            _host.WaitFor("<Note xmlns=\"urn:test\">one-way</Note>");
        }
    }
}
