using System.Collections.Generic;

namespace Jalvirio.WATSON
{
    /// <summary>
    /// Some parameters are mapped via enumeration lists.
    /// E.g. STANDBY(2) or ON(3) for Output_relais_mode. ConditionalValue maps e.g. output vlotage 0 from
    /// low power comm. interface to "STANDBY(2)" and "ON(3)".
    /// </summary>
    public class ConditionalValue
    {
        /// <summary>
        /// Conditions must be keyed by the enum names of the reference parameter for GetValue to
        /// find an entry.
        /// </summary>
        public ConditionalValue(IParameter refParam, Dictionary<string, object> conditions)
        {
            ReferenceParameter = refParam;
            Conditions = conditions;
        }

        public IParameter ReferenceParameter { get; set; }
        public Dictionary<string, object> Conditions { get; }

        public object GetValue(ICommInterface commInterface)
        {
            // Reads the live reference value through the supplied interface and maps its enum name
            // to the configured value.
            object referenceValue = commInterface.Read(ReferenceParameter);
            // A null read throws here, and so does a text value that is not a non-negative
            // integer.
            uint referenceEnumValue = System.Convert.ToUInt32(referenceValue.ToString());
            // If no enum entry has this value, the lookup result is null or default, and reading
            // .name throws.
            string key = ReferenceParameter.EnumList.Find(entry => entry.value == referenceEnumValue).name;
            // Throws KeyNotFoundException when no condition is configured for the current enum
            // name.
            return Conditions[key];
        }

    }
}
