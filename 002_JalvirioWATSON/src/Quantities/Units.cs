/*
 * Units and prefixes of the quantities. A unit knows how its numbers relate to the SI unit:
 * si = value * Factor + Offset. A prefix scales its unit, so Volt<Milli> counts thousandths of a volt.
 */
namespace Jalvirio.WATSON.Quantities
{
    public abstract class Prefix
    {
        public abstract double Factor { get; }
    }

    public sealed class Micro : Prefix
    {
        public override double Factor => 1e-6;
    }

    public sealed class Milli : Prefix
    {
        public override double Factor => 1e-3;
    }

    public abstract class Unit
    {
        public virtual double Factor => 1;

        public virtual double Offset => 0;
    }

    public class Volt : Unit
    {
    }

    public sealed class Volt<P> : Volt where P : Prefix, new()
    {
        public override double Factor => new P().Factor;
    }

    public class Ampere : Unit
    {
    }

    public sealed class Ampere<P> : Ampere where P : Prefix, new()
    {
        public override double Factor => new P().Factor;
    }

    public class Ohm : Unit
    {
    }

    public sealed class Ohm<P> : Ohm where P : Prefix, new()
    {
        public override double Factor => new P().Factor;
    }

    public abstract class TemperatureUnit : Unit
    {
    }

    public sealed class Kelvin : TemperatureUnit
    {
    }

    public sealed class Celsius : TemperatureUnit
    {
        public override double Offset => 273.15;
    }

    public class KelvinPerSecond : Unit
    {
    }

    public class Hertz : Unit
    {
    }
}
