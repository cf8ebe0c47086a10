namespace LocalRepositoryConsole.Views
{
    /// <summary>
    /// MMC form view of the endpoints scope node; the hosted control does the work. It is a
    /// ContractsFormView under the name the endpoints views ask for.
    /// </summary>
    public class EndpointsFormView : ContractsFormView
    {
    }
}
