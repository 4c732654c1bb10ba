/*
 * Sets the startup order: environment, then table loading, then module creation, then login, each
 * appended as its own node.
 */
using Ixberex;

namespace SydaTia.Game
{
    public class StartProcessModule : AbstractStartProcess
    {
        protected override void InitExechuteContainer()
        {

            Append(new InitEnvironmentNode());
            Append(new LoadTableNode());
            Append(new InitModuleNode());
            Append(new LoginNode());

        }
    }

}
