/*
 * Declares a lab meter that applies sinusoid, square, ramp and pulse waveforms and switches its
 * output on or off. Square, ramp and pulse can be given either as a frequency with amplitude and
 * offset, or as a period with high and low levels.
 */
using System;
using Jalvirio.WATSON.Quantities;

namespace Jalvirio.WATSON
{
    public interface IWaveformGenerator : ILabMeter
    {
        void ApplySinusoid(Frequency<Hertz> frequency, Voltage<Volt> amplitude);
        void ApplySinusoid(Frequency<Hertz> frequency, Voltage<Volt> amplitude, Voltage<Volt> offset);
        /// <summary>
        /// The dutyCycle and symmetry bytes default to 50 and 100, so callers that omit them get
        /// those values.
        /// </summary>
        void ApplySquare(Frequency<Hertz> frequency, Voltage<Volt> amplitude, byte dutyCycle = 50);
        void ApplySquare(Frequency<Hertz> frequency, Voltage<Volt> amplitude, Voltage<Volt> offset, byte dutyCycle = 50);
        void ApplySquare(TimeSpan period, Voltage<Volt> highLevel, Voltage<Volt> lowLevel, byte dutyCycle = 50);
        void ApplyRamp(Frequency<Hertz> frequency, Voltage<Volt> amplitude, Voltage<Volt> offset, byte symmetry = 100);
        void ApplyRamp(TimeSpan period, Voltage<Volt> highLevel, Voltage<Volt> lowLevel, byte symmetry = 100);
        /// <summary>
        /// The nullable edgeTime defaults to null, so callers may leave it out.
        /// </summary>
        void ApplyPulse(Frequency<Hertz> frequency, Voltage<Volt> amplitude, Voltage<Volt> offset, TimeSpan width, TimeSpan? edgeTime = null);
        void ApplyPulse(TimeSpan period, Voltage<Volt> highLevel, Voltage<Volt> lowLevel, TimeSpan width, TimeSpan? edgeTime = null);
        void TurnOutputOn();
        void TurnOutputOff();
    }
}
