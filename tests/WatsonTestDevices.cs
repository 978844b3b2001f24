/*
 * Provides a fake communication interface and a minimal parameter so polling code can be tested
 * without hardware. PolledDevice.Read takes the next queued value, stores it on the
 * PolledParameter it is given and counts the read. Once one value is left in the queue, that value
 * is returned on every later read. OpenConnection succeeds only while Connects is true, and writes
 * and configuration calls throw NotSupportedException. PolledParameter carries a type, a value and
 * an enum list, and returns fixed values or throws for everything else.
 */
using System;
using System.Collections.Generic;
using Jalvirio.WATSON;

namespace Tests
{
    /// <summary>A communication interface whose reads return queued values, for Poll and ConditionalValue.</summary>
    internal class PolledDevice : CommInterfaceBase
    {
        public PolledDevice() : base("Polled") { }
        /// <summary>
        /// Set to false before OpenConnection to make it throw ConnectionException, which exercises
        /// a failed-connection path.
        /// </summary>
        public bool Connects = true;
        /// <summary>
        /// Must hold at least one item before Read is called, because Peek on an empty Queue throws
        /// InvalidOperationException.
        /// </summary>
        public Queue<object> Values = new Queue<object>();
        /// <summary>
        /// Counts every Read call, so a test can check how many times a poll re-read the device.
        /// </summary>
        public int Reads;
        /// <summary>
        /// Changed only by OpenConnection and CloseConnection, and reported through IsConnected.
        /// </summary>
        private bool connected;

        public override bool IsConnected => connected;
        public override void OpenConnection() { if (!Connects) throw new ConnectionException("no device"); connected = true; }
        public override void CloseConnection() => connected = false;

        public override object Read(IParameter parameter)
        {
            Reads++;
            // Dequeues while more than one value remains, then peeks so the last value repeats:
            // with {1, 2, 3} the reads return 1, 2, 3, 3, 3 and so on.
            var value = Values.Count > 1 ? Values.Dequeue() : Values.Peek();
            ((PolledParameter)parameter).SetValue(value);
            return value;
        }

        public override void Write(IParameter parameter) => throw new NotSupportedException();
        public override void Write(IParameter parameter, object value) => throw new NotSupportedException();
        public override IConfiguration GetConfiguration() => throw new NotSupportedException();
        public override void SetConfiguration(IConfiguration config) => throw new NotSupportedException();
    }

    /// <summary>A parameter that only holds its type, value and enumeration.</summary>
    internal class PolledParameter : IParameter
    {
        public PolledParameter(ParameterTypes type) { Type = type; }
        public ParameterTypes Type { get; }
        public object Value { get; private set; }
        public List<Entry> EnumList { get; set; }
        public void SetValue(object val) => Value = val;
        /// <summary>
        /// These conversions go through Convert, so a stored int or byte converts to the requested
        /// type; a null Value gives 0 for the numeric ones.
        /// </summary>
        public float ValueAsFloat() => Convert.ToSingle(Value);

        /// <summary>
        /// From here on, members return fixed values or throw NotSupportedException; only Value and
        /// EnumList vary between instances.
        /// </summary>
        public string Name => "Polled";
        public string NameWithPrefix => Name;
        public ushort BlockIndex => 0;
        public ushort ParameterIndex => 0;
        public byte ArrayIndex => 0;
        public byte Instance => 0;
        public byte Size => 4;
        public uint Address => 0;
        public object MinValue => null;
        public object MaxValue => null;
        public object SwDefault => null;
        public object SilDefault => null;
        public bool AffectsConfigChangeCounter => false;
        public string SafetyRelevance => null;
        public UpdateBehavior UpdateBehavior => default(UpdateBehavior);
        public string Label => Name;
        public WriteProtectionLocks WriteProtectionLocks => default(WriteProtectionLocks);
        public ResetLevels ResetLevels => default(ResetLevels);
        public Dictionary<string, string> FieldbusSpecifics => null;
        public UserLevelAccessCodes ReadAccessLevel => UserLevelAccessCodes.Always;
        public UserLevelAccessCodes WriteAccessLevel => UserLevelAccessCodes.Always;
        public byte[] GetByteValue() => throw new NotSupportedException();
        public void SetByteValue(byte[] val) => throw new NotSupportedException();
        public void ChangeValue() => throw new NotSupportedException();
        public byte ValueAsByte() => Convert.ToByte(Value);
        public ushort ValueAsUInt16() => Convert.ToUInt16(Value);
        public uint ValueAsUInt32() => Convert.ToUInt32(Value);
        public sbyte ValueAsSByte() => Convert.ToSByte(Value);
        public short ValueAsInt16() => Convert.ToInt16(Value);
        public int ValueAsInt32() => Convert.ToInt32(Value);
        public double ValueAsDouble() => Convert.ToDouble(Value);
        public string ValueAsString() => Convert.ToString(Value);
        public byte[] ValueAsPackedString() => throw new NotSupportedException();
        public byte[] ValueAsByteArray() => throw new NotSupportedException();
        public uint[] ValueAsUInt32Array() => throw new NotSupportedException();
        public Entry ValueAsEnumEntry() => throw new NotSupportedException();
        public List<Entry> ValueAsBitEnum() => throw new NotSupportedException();
        /// <summary>
        /// Equality is by reference, so two parameters with the same type and value still compare
        /// unequal.
        /// </summary>
        public bool Equals(IParameter other) => ReferenceEquals(this, other);
    }
}
