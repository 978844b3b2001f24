namespace Jalvirio.WATSON
{
  /// <summary>
  /// Digital I/O lab device. The ulong overloads cover at most 64 channels, so wider banks need the
  /// byte[] forms.
  /// </summary>
  public interface IDigitalIO : ILabMeter
  {
    #region Properties

    /// <summary>
    /// The number of available input channels
    /// </summary>
    ushort NumberOfInputChannels { get; }


    /// <summary>
    /// The number of available output channels
    /// </summary>
    ushort NumberOfOutputChannels { get; }

    #endregion

    #region Methods

     byte[] GetInput();

     /// <summary>
     /// Only inputs whose bits are set in the mask are selected.
     /// </summary>
     byte[] GetInput( byte[] mask );

     ulong GetInput( ulong mask );

     bool GetInputChannel( ushort channel );

     void SetOutput( byte[] value );

     void SetOutput( ulong value );

     void SetOutput( byte[] mask, byte[] value );

     /// <summary>
     /// Only outputs whose mask bits are set are changed to the matching bits of value. For
     /// example, mask 0x0F with value 0x05 drives the low four outputs to 0101.
     /// </summary>
     void SetOutput( ulong mask, ulong value );

     /// <summary>
     /// Sets one output line to the given state without touching the others.
     /// </summary>
     void SetOutputChannel( ushort channel, bool state );

    #endregion
  }
}
