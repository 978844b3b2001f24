/*
 * Abstract string key/value configuration whose storage is left to subclasses; only the text
 * rendering is implemented here.
 */
using System.Collections.Generic;
using System.Linq;

namespace Jalvirio.WATSON
{
    public abstract class ConfigurationBase : IConfiguration
    {
        public abstract Dictionary<string, string> GetAllProperties();

        public abstract void SetProperty(string key, string value);

        public abstract void SetProperties(Dictionary<string, string> properties);

        public override string ToString()
        {
            // Joins each property as key=value with semicolons, e.g. entries a=1 and b=2 give
            // "a=1;b=2".
            return string.Join(";", GetAllProperties().Select(x => x.Key + "=" + x.Value));
        }
    }
}
