namespace LocalRepositoryConsole.Views
{
    /// <summary>
    /// MMC form view of the operations scope node; the hosted control does the work. It is a
    /// ContractsFormView under the name the operations views ask for.
    /// </summary>
    public class OperationsFormView : ContractsFormView
    {
    }
}
