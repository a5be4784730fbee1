/*
 * Declares one parameterless callback that implementing classes must provide.
 */
namespace Assets.Scripts.Interfaces
{
    public interface IOnMined
    {
        void OnMined();
    }
}
