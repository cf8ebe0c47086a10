// Stand-in of MMC 3.0 (Microsoft.ManagementConsole) for this project; not the original library.

namespace Microsoft.ManagementConsole
{
    /// <summary>Feedback of a call to the console: title, progress and completion (shown in the status bar).</summary>
    public abstract class Status
    {
        internal System.Action<string> report;

        public string Title { get; set; }

        /// <summary>The success given to Complete; true while Complete has not been called.</summary>
        internal bool Success = true;

        public void ReportProgress(int workProcessed, int totalWork, string statusText)
        {
            this.Show(string.Format("{0} ({1}/{2})", statusText, workProcessed, totalWork));
        }

        public void Complete(string statusText, bool succeeded)
        {
            this.Success = succeeded;
            this.Show(statusText);
        }

        private void Show(string text)
        {
            if (this.report != null)
                this.report(string.IsNullOrEmpty(this.Title) ? text : this.Title + ": " + text);
        }
    }

    public class AsyncStatus : Status
    {
        /// <summary>Keeps the operation pending until Complete; here every call runs synchronously.</summary>
        public void EnableManualCompletion() { }
    }

    public class SyncStatus : Status
    {
    }
}
