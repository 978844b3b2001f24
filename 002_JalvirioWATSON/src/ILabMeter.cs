/*
 * Base for lab instruments: device identity and ports plus connection control.
 */
namespace Jalvirio.WATSON
{
  public interface ILabMeter : IDevice
  {
    #region Methods

    void OpenConnection();
    bool TryOpenConnection();
    void CloseConnection();

    #endregion
  }
}
