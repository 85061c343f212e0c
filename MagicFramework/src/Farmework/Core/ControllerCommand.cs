/*
 * Base command with an empty Execute; Controller creates subclasses through their public
 * parameterless constructor.
 */
using MagicFramework.Farmework.Interfaces;

namespace MagicFramework.Farmework.Core
{
    public class ControllerCommand:ICommand
    {
        public ControllerCommand()
        {
        }

        public virtual void Execute(IMessage message)
        {
        }
    }
}
