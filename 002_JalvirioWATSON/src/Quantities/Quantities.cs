/*
 * Physical quantities: a number in a unit given as type argument. They are classes, so a quantity
 * that is not known is null. A number becomes a quantity through the constructor or an explicit
 * cast; a temperature in kelvin converts explicitly into one in another temperature unit.
 */
namespace Jalvirio.WATSON.Quantities
{
    public abstract class Quantity<U> where U : Unit, new()
    {
        protected static readonly U Unit = new U();

        protected Quantity(double value)
        {
            Value = value;
        }

        /// <summary>
        /// The number, counted in the unit U.
        /// </summary>
        public double Value { get; }

        /// <summary>
        /// The number in the SI unit of the quantity.
        /// </summary>
        public double SiValue => Value * Unit.Factor + Unit.Offset;

        protected static double FromSi(double siValue) => (siValue - Unit.Offset) / Unit.Factor;
    }

    public class Voltage<U> : Quantity<U> where U : Volt, new()
    {
        public Voltage(double value) : base(value)
        {
        }

        public static explicit operator Voltage<U>(double value) => new Voltage<U>(value);
    }

    public class Current<U> : Quantity<U> where U : Ampere, new()
    {
        public Current(double value) : base(value)
        {
        }

        public static explicit operator Current<U>(double value) => new Current<U>(value);
    }

    public class Resistance<U> : Quantity<U> where U : Ohm, new()
    {
        public Resistance(double value) : base(value)
        {
        }

        public static explicit operator Resistance<U>(double value) => new Resistance<U>(value);
    }

    public class Temperature<U> : Quantity<U> where U : TemperatureUnit, new()
    {
        public Temperature(double value) : base(value)
        {
        }

        public static explicit operator Temperature<U>(Temperature<Kelvin> kelvin) => new Temperature<U>(FromSi(kelvin.SiValue));
    }

    public class HeatingRate<U> : Quantity<U> where U : KelvinPerSecond, new()
    {
        public HeatingRate(double value) : base(value)
        {
        }
    }

    public class Frequency<U> : Quantity<U> where U : Hertz, new()
    {
        public Frequency(double value) : base(value)
        {
        }
    }
}
