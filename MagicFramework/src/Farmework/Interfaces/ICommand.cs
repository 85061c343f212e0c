/*
 * Command contract: Execute acts on the IMessage it is given.
 */
namespace MagicFramework.Farmework.Interfaces
{
    public interface ICommand
    {
        void Execute(IMessage message);
    }
}
