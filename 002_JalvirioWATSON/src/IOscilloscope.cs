/*
 * Controls an oscilloscope: run, stop, and screenshots with optional file path.
 */
namespace Jalvirio.WATSON
{
  public interface IOscilloscope : ILabMeter
  {
    #region Methods

    void Run();

    void Stop();

    void TakeScreenshot();
    void TakeScreenshot( string filePath );

    #endregion
  }
}
