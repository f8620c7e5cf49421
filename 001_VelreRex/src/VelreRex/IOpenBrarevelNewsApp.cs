/*
 * Single-method contract in the VelreRex.Interfaces namespace exposing one parameterless action.
 */
namespace VelreRex.Interfaces
{
    public interface IOpenBrarevelNewsApp
    {
        void OpenVelreRex();
    }
}
