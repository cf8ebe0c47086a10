/*
 * Builds the ContractModel branch of the console tree, adding six category nodes beneath it and
 * enabling the standard Refresh verb on this node.
 */
using Microsoft.ManagementConsole;
using LocalRepositoryConsole.ContractModel;

namespace LocalRepositoryConsole
{
    public class ContractModelNode : ScopeNode
    {
        public ContractModelNode()
        {
            this.DisplayName = @"ContractModel";

            this.Children.Add(new EndpointsNode());
            // Index 0 is the EndpointsNode added just above, so WsdlNode nests under it.
            this.Children[0].Children.Add(new WsdlNode());
            this.Children.Add(new BindingsNode());
            this.Children.Add(new ContractsNode());
            this.Children.Add(new OperationsNode());
            this.Children.Add(new MessagesNode());
            this.Children.Add(new SchemasNode());
            this.EnabledStandardVerbs = StandardVerbs.Refresh;
        }
    }
}
