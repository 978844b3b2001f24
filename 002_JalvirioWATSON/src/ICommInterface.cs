using System;

namespace Jalvirio.WATSON
{
  /// <summary>
  /// Common communication stack interface
  /// </summary>
  public interface ICommInterface : IDevice
  {
    #region Connection Information (Read-Only Proprties)

    /// <summary>
    /// true if an open connection exists
    /// </summary>
    bool IsConnected { get; }

    #endregion

    #region Methods

    /// <summary>
    /// Unlike TryOpenConnection, this returns nothing, so a failure can only be reported by
    /// throwing.
    /// </summary>
    void OpenConnection();
    
    /// <summary>
    /// Reports whether opening the connection succeeded through its bool result.
    /// </summary>
    bool TryOpenConnection();

    /// <summary>
    /// Closes the CDI connection and releases all underlaying resources.
    /// </summary>
    void CloseConnection();
    
    /// <summary>
    /// <code>
    /// Usage Example:
    ///
    /// IParameter aiirData = TestController.CdiArnesModel.Blocks.AIIR.Parameters[0];
    ///    WATSON.CommInterface.Read(aiirData);
    /// </code>
    /// </summary>
    /// <exception cref="ArrayTypeMismatchException">Returned Array would Result in an ArrayTypeMismatchException at the caller</exception>
    object Read(IParameter parameter);

    /// <summary>
    ///
    /// Busy monitoring e.g. for ESO on DUT initialization
    /// Checks intermediate values until the required value is reached (may be time-critical)
    ///
    /// arnesInterface.Poll("Coeff_Cmp1_Nr1", 16383u, new TimeSpan(0, 0, 0, 0, 100), 150f);
    /// </summary>
    bool Poll(IParameter parameter, object value, TimeSpan timeout, float tolerance = 0.0f);

    /// <summary>
    /// Write parameter value to DUT.
    ///
    /// <code>
    /// Usage Example:
    ///
    /// IParameter aiirData = TestController.CdiArnesModel.Blocks.AIIR.Parameters[0];
    ///    WATSON.CommInterface.Write(aiirData);
    /// </code>
    /// <code>
    /// ---- OR ----
    /// </code>
    /// <code>
    /// aiirData.Value = 8u;
    ///    WATSON.CommInterface.Write(aiirData);
    ///    aiirData.Value = null;
    ///  WATSON.CommInterface.Read(aiirData);          // newly read data from DUT
    ///  Assert.Equal(8u, (uint)aiirData.Value);
    /// </code>
    /// </summary>
    void Write(IParameter parameter);

    /// <summary>
    /// Write parameter value to DUT.
    ///
    /// <code>
    /// Usage Example:
    ///
    /// IParameter aiirData = TestController.CdiArnesModel.Blocks.AIIR.Parameters[0];
    ///    WATSON.CommInterface.Write(aiirData);
    /// </code>
    /// <code>
    /// ---- OR ----
    /// </code>
    /// <code>
    /// aiirData.Value = 8u;
    ///    WATSON.CommInterface.Write(aiirData);
    ///    aiirData.Value = null;
    ///  WATSON.CommInterface.Read(aiirData);          // newly read data from DUT
    ///  Assert.Equal(8u, (uint)aiirData.Value);
    /// </code>
    /// </summary>
    void Write(IParameter parameter, Object value);

    /// <summary>
    /// Returns the Configuration of the CommInterface
    /// </summary>
    IConfiguration GetConfiguration();

    /// <summary>
    /// Sets the Configuration of the CommInterface
    /// </summary>
    void SetConfiguration(IConfiguration config);

    #endregion
  }
}
