using System.Collections.Generic;

namespace Jalvirio.WATSON
{
  /// <summary>
  /// Configuration properties are held as string key/value pairs, and both keys and values are
  /// strings.
  /// </summary>
  public interface IConfiguration
  {
    /// <summary>
    /// Returns all properties as Dictionary<string,string>
    /// </summary>
    Dictionary<string, string> GetAllProperties();
    
    /// <summary>
    /// Adds a single Property to the Configuration.
    /// </summary>
    void SetProperty(string key, string value);

    /// <summary>
    ///  Adds a list of Properties to the Configuration
    /// </summary>
    void SetProperties(Dictionary<string, string> properties);
  }
}
