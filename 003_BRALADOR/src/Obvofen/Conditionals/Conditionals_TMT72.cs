/*
 * Answers yes-or-no questions about a device's current settings by looking up named entries in a
 * dictionary of ParameterViewModel objects and comparing each converted Value with fixed numeric
 * codes. Every predicate is private, static and stateless, takes the same dictionary and only
 * reads it, so the predicates may be called in any order. Simple predicates test one entry.
 * Composite ones combine those tests, for example a sensor-type list joined with a wiring or
 * reference-junction check, or one unit check reused under two names. A missing key throws
 * KeyNotFoundException and a Value outside the converter's range throws OverflowException, so
 * callers need a fully populated dictionary.
 */
using BRALADOR.ViewModels.Project;
using System.Collections.Generic;
using System.Runtime.CompilerServices;


namespace Obvofen.Conditionals
{
    /// <summary>
    /// NoInlining on every method keeps each predicate a distinct method at run time, rather than
    /// letting the JIT fold it into its caller.
    /// </summary>
    public static class Conditionals_TMT72
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsBluetoothAvailable(Dictionary<string, ParameterViewModel> parameters)
        {
            // The value is converted with ToUInt16, so it must lie between 0 and 65535. 33138 is
            // the same literal that IsPasswordDefined tests for.
            return System.Convert.ToUInt16(parameters["BluetoothAvailable"].Value) == 33138;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsDisplayChannel2Valid(Dictionary<string, ParameterViewModel> parameters)
        {
            // Any code except 12 counts as valid, so 0 and 255 both pass. A value outside 0 to 255
            // throws instead of returning false.
            return System.Convert.ToByte(parameters["SelectDisplayInfo2Info"].Value) != 12;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsDisplayChannel3Valid(Dictionary<string, ParameterViewModel> parameters)
        {
            // The rule is the same as for channel 2 but reads its own key, so the two channels are
            // judged independently.
            return System.Convert.ToByte(parameters["SelectDisplayInfo3Info"].Value) != 12;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsDisplayPossible(Dictionary<string, ParameterViewModel> parameters)
        {
            bool display = false;
            // The dot in flags.DisplayTask is part of the key string, since the dictionary does no
            // path lookup.
            display = System.Convert.ToByte(parameters["flags.DisplayTask"].Value) == 0;

            bool failSafeDisplay = false;
            failSafeDisplay = System.Convert.ToByte(parameters["flags.DisplayTask"].Value) == 100;

            // Exactly two codes give true: 0 or 100 returns true, while 50 returns false. A null
            // Value converts to 0 and so also returns true.
            return display || failSafeDisplay;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsHiAlarmOutCurrentValid(Dictionary<string, ParameterViewModel> parameters)
        {
            // Only limit type ID 2 enables this field. Like flags.DisplayTask, the key is one flat
            // string.
            return System.Convert.ToByte(parameters["AlarmATypeLimits.ID"].Value) == 2;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsLoopCurrentModeValid(Dictionary<string, ParameterViewModel> parameters)
        {
            // Zero is the only code that makes this false, and a null Value converts to 0 with the
            // same result.
            return System.Convert.ToByte(parameters["LoopCurrentModeInfo"].Value) != 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsPasswordActionNOTIdle(Dictionary<string, ParameterViewModel> parameters)
        {
            // Every code except 33296 counts as not idle, including 0.
            return System.Convert.ToUInt16(parameters["PasswordActionValue"].Value) != 33296;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsPasswordDefined(Dictionary<string, ParameterViewModel> parameters)
        {
            // PasswordDefined is tested against two different literals here and in
            // IsPasswortNOTDefined. Any third value, such as 0, makes both methods false, so they
            // are not complements.
            return System.Convert.ToUInt16(parameters["PasswordDefined"].Value) == 33138;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsPasswortNOTDefined(Dictionary<string, ParameterViewModel> parameters)
        {
            return System.Convert.ToUInt16(parameters["PasswordDefined"].Value) == 32979;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsSensorType1_CVD(Dictionary<string, ParameterViewModel> parameters)
        {
            // Matches code 3 alone. IsSensorType1_CVD_OR_Poly and IsSensorType1_RTD_OR_Ohm also
            // accept 3, so a sensor passing this check passes both of those too.
            return System.Convert.ToByte(parameters["Sensor1SensorTypeInfo"].Value) == 3;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsSensorType1_CVD_OR_Poly(Dictionary<string, ParameterViewModel> parameters)
        {
            bool isPolyNi = false;
            isPolyNi = System.Convert.ToByte(parameters["Sensor1SensorTypeInfo"].Value) == 247;

            bool isCVD = false;
            isCVD = System.Convert.ToByte(parameters["Sensor1SensorTypeInfo"].Value) == 3;

            bool isPolyCu = false;
            isPolyCu = System.Convert.ToByte(parameters["Sensor1SensorTypeInfo"].Value) == 240;

            // Accepts 247, 3 and 240: the PolyNi_OR_PolyCopper pair plus code 3. All three codes
            // also appear in IsSensorType1_RTD_OR_Ohm.
            return isPolyNi || isCVD || isPolyCu;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsSensorType1_mVValid(Dictionary<string, ParameterViewModel> parameters)
        {
            // Codes 36 and 37 come from the same Sensor1UnitInfo entry, so at most one of the mV
            // and Ohm checks is true. Neither overlaps the 35, 32 and 33 of IsUnit_Temperature.
            return System.Convert.ToByte(parameters["Sensor1UnitInfo"].Value) == 36;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsSensorType1_OhmValid(Dictionary<string, ParameterViewModel> parameters)
        {
            return System.Convert.ToByte(parameters["Sensor1UnitInfo"].Value) == 37;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsSensorType1_PolyNi_OR_PolyCopper(Dictionary<string, ParameterViewModel> parameters)
        {
            bool isPolyNi = false;
            isPolyNi = System.Convert.ToByte(parameters["Sensor1SensorTypeInfo"].Value) == 247;

            bool isPolyCopper = false;
            isPolyCopper = System.Convert.ToByte(parameters["Sensor1SensorTypeInfo"].Value) == 240;

            // Only codes 247 and 240 pass here; code 3 is left out, unlike in
            // IsSensorType1_CVD_OR_Poly.
            return isPolyNi || isPolyCopper;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsSensorType1_RTD_AND_4wire(Dictionary<string, ParameterViewModel> parameters)
        {
            bool threeWire = false;
            // This requires wiring code 4, while IsWireCompensation1Valid requires 2. Because both
            // use the same sensor-type list, the two methods are never true together.
            threeWire = System.Convert.ToByte(parameters["Wire1WireCompensationModeInfo"].Value) == 4;

            // Short-circuit evaluation means the sensor-type list is read only when the wiring
            // code is 4.
            return threeWire && IsSensorType1_RTD_OR_Ohm(parameters);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsSensorType1_RTD_OR_Ohm(Dictionary<string, ParameterViewModel> parameters)
        {
            // Each flag re-reads the same entry and converts it again. The result equals one read
            // compared against twenty codes: 12 to 15, 22, 72, 73, 248, 249, 241 to 245, 3, 240,
            // 247, 1, 2 and 105.
            bool isCustomRTD1 = false;
            isCustomRTD1 = System.Convert.ToByte(parameters["Sensor1SensorTypeInfo"].Value) == 12;

            bool isCustomRTD2 = false;
            isCustomRTD2 = System.Convert.ToByte(parameters["Sensor1SensorTypeInfo"].Value) == 13;

            bool isCustomRTD3 = false;
            isCustomRTD3 = System.Convert.ToByte(parameters["Sensor1SensorTypeInfo"].Value) == 14;

            bool isCustomRTD4 = false;
            isCustomRTD4 = System.Convert.ToByte(parameters["Sensor1SensorTypeInfo"].Value) == 15;

            bool isCustomRTD5 = false;
            isCustomRTD5 = System.Convert.ToByte(parameters["Sensor1SensorTypeInfo"].Value) == 22;

            bool isRTD100_1 = false;
            isRTD100_1 = System.Convert.ToByte(parameters["Sensor1SensorTypeInfo"].Value) == 72;
            
            bool isRTD100_2 = false;
            isRTD100_2 = System.Convert.ToByte(parameters["Sensor1SensorTypeInfo"].Value) == 73;
            
            bool isRTD500_1 = false;
            isRTD500_1 = System.Convert.ToByte(parameters["Sensor1SensorTypeInfo"].Value) == 248;

            bool isRTD500_2 = false;
            isRTD500_2 = System.Convert.ToByte(parameters["Sensor1SensorTypeInfo"].Value) == 249;

            bool isRTD1000_1 = false;
            isRTD1000_1 = System.Convert.ToByte(parameters["Sensor1SensorTypeInfo"].Value) == 241;

            bool isRTD1000_2 = false;
            isRTD1000_2 = System.Convert.ToByte(parameters["Sensor1SensorTypeInfo"].Value) == 242;

            bool isRTD2000 = false;
            isRTD2000 = System.Convert.ToByte(parameters["Sensor1SensorTypeInfo"].Value) == 243;

            bool isU_RTD100 = false;
            isU_RTD100 = System.Convert.ToByte(parameters["Sensor1SensorTypeInfo"].Value) == 244;

            bool isU_RTD500 = false;
            isU_RTD500 = System.Convert.ToByte(parameters["Sensor1SensorTypeInfo"].Value) == 245;

            bool isU_RTD1000 = false;
            isU_RTD1000 = System.Convert.ToByte(parameters["Sensor1SensorTypeInfo"].Value) == 3;

            bool isCVD = false;
            isCVD = System.Convert.ToByte(parameters["Sensor1SensorTypeInfo"].Value) == 240;

            bool isPolyNi = false;
            isPolyNi = System.Convert.ToByte(parameters["Sensor1SensorTypeInfo"].Value) == 247;

            bool isOhmLin = false;
            isOhmLin = System.Convert.ToByte(parameters["Sensor1SensorTypeInfo"].Value) == 1;

            bool isOhmSqrt = false;
            isOhmSqrt = System.Convert.ToByte(parameters["Sensor1SensorTypeInfo"].Value) == 2;

            bool isLWT3 = false;
            isLWT3 = System.Convert.ToByte(parameters["Sensor1SensorTypeInfo"].Value) == 105;

            // Any single match makes the result true, while a code such as 0 or 100 matches none
            // and returns false. With code 72 the result is true, so IsWireCompensation1Valid then
            // depends only on the wiring code.
            return isCustomRTD1 || isCustomRTD2 || isCustomRTD3 || isCustomRTD4 || isCustomRTD5 || 
                   isRTD100_1 || isRTD100_2 || isRTD500_1 || isRTD500_2 || isRTD1000_1 || isRTD1000_2 || isRTD2000 || 
                   isU_RTD100 || isU_RTD500 || isU_RTD1000 || isCVD || isPolyNi || isOhmLin || isOhmSqrt || isLWT3;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsSensorType1_RTDValid(Dictionary<string, ParameterViewModel> parameters)
        {
            // The sensor type is ignored and only the unit check is returned, so this always gives
            // the same answer as IsSensorType1_TCValid.
            return IsUnit_Temperature(parameters);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsSensorType1_TC(Dictionary<string, ParameterViewModel> parameters)
        {
            // There are fourteen accepted codes: 131 to 134, 136 to 143, 148 and 246. None of them
            // is in the IsSensorType1_RTD_OR_Ohm list, so the two classifications never overlap.
            bool isCustomTC1 = false;
            isCustomTC1 = System.Convert.ToByte(parameters["Sensor1SensorTypeInfo"].Value) == 131;

            bool isCustomTC2 = false;
            isCustomTC2 = System.Convert.ToByte(parameters["Sensor1SensorTypeInfo"].Value) == 132;

            bool isCustomTC3 = false;
            isCustomTC3 = System.Convert.ToByte(parameters["Sensor1SensorTypeInfo"].Value) == 133;

            bool isCustomTC4 = false;
            isCustomTC4 = System.Convert.ToByte(parameters["Sensor1SensorTypeInfo"].Value) == 134;

            bool isLit_B = false;
            isLit_B = System.Convert.ToByte(parameters["Sensor1SensorTypeInfo"].Value) == 136;

            bool isLit_C = false;
            isLit_C = System.Convert.ToByte(parameters["Sensor1SensorTypeInfo"].Value) == 137;

            bool isWRe3Re25_NBS = false;
            isWRe3Re25_NBS = System.Convert.ToByte(parameters["Sensor1SensorTypeInfo"].Value) == 142;

            bool isLit_K_N = false;
            isLit_K_N = System.Convert.ToByte(parameters["Sensor1SensorTypeInfo"].Value) == 138;

            bool isLit_L = false;
            isLit_L = System.Convert.ToByte(parameters["Sensor1SensorTypeInfo"].Value) == 139;

            bool isLit_M = false;
            isLit_M = System.Convert.ToByte(parameters["Sensor1SensorTypeInfo"].Value) == 140;

            bool isLit_R_S = false;
            isLit_R_S = System.Convert.ToByte(parameters["Sensor1SensorTypeInfo"].Value) == 141;

            bool isLit_U = false;
            isLit_U = System.Convert.ToByte(parameters["Sensor1SensorTypeInfo"].Value) == 143;

            bool isU_TC_C = false;
            isU_TC_C = System.Convert.ToByte(parameters["Sensor1SensorTypeInfo"].Value) == 246;

            bool isDIN_L = false;
            isDIN_L = System.Convert.ToByte(parameters["Sensor1SensorTypeInfo"].Value) == 148;

            return isCustomTC1 || isCustomTC2  || isCustomTC3  || isCustomTC4  || isLit_B || isLit_C || isWRe3Re25_NBS ||
                isLit_K_N || isLit_L || isLit_M || isLit_R_S || isLit_U || isU_TC_C || isDIN_L;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsSensorType1_TC_AND_RjType_Fixed(Dictionary<string, ParameterViewModel> parameters)
        {
            bool fixedRj = false;
            // Sensor1RjTypeInfo 3 with sensor code 136 gives true. The same reference type with
            // code 129 gives false, because 129 is only added by IsSensorType1_TC_OR_mV.
            fixedRj = System.Convert.ToByte(parameters["Sensor1RjTypeInfo"].Value) == 3;

            return fixedRj && IsSensorType1_TC(parameters);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsSensorType1_TC_OR_mV(Dictionary<string, ParameterViewModel> parameters)
        {
            bool isCustom_mV = false;
            // Code 129 is the only one added, so the result is the IsSensorType1_TC list plus one
            // code.
            isCustom_mV = System.Convert.ToByte(parameters["Sensor1SensorTypeInfo"].Value) == 129;

            return isCustom_mV || IsSensorType1_TC(parameters);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsSensorType1_TCValid(Dictionary<string, ParameterViewModel> parameters)
        {
            // This delegates to the same unit check as IsSensorType1_RTDValid, so the two results
            // always agree.
            return IsUnit_Temperature(parameters);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsSensorType1TCmV_OR_RTDOhmAND4wire(Dictionary<string, ParameterViewModel> parameters)
        {
            // Code 129 returns true whatever the wiring, and code 72 with wiring 4 returns true.
            // Code 72 with wiring 2 returns false here, although IsWireCompensation1Valid is true.
            // The left operand runs first, so Wire1WireCompensationModeInfo must exist even for a
            // 129 sensor.
            return IsSensorType1_RTD_AND_4wire(parameters) || IsSensorType1_TC_OR_mV(parameters);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsTMT72(Dictionary<string, ParameterViewModel> parameters)
        {
            // DevIDInfo is converted as an unsigned 16-bit value and must equal exactly 42.
            return System.Convert.ToUInt16(parameters["DevIDInfo"].Value) == 42;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsUnit_Temperature(Dictionary<string, ParameterViewModel> parameters)
        {
            bool isCelsius = false;
            isCelsius = System.Convert.ToByte(parameters["Sensor1UnitInfo"].Value) == 35;

            bool isFahrenheit = false;
            isFahrenheit = System.Convert.ToByte(parameters["Sensor1UnitInfo"].Value) == 32;

            bool isKelvin = false;
            isKelvin = System.Convert.ToByte(parameters["Sensor1UnitInfo"].Value) == 33;

            // Only 35, 32 and 33 pass, and IsSensorType1_RTDValid and IsSensorType1_TCValid both
            // rely on this set.
            return isCelsius || isFahrenheit || isKelvin;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsWireCompensation1Valid(Dictionary<string, ParameterViewModel> parameters)
        {
            bool twoWire = false;
            twoWire = System.Convert.ToByte(parameters["Wire1WireCompensationModeInfo"].Value) == 2;

            // Needs wiring code 2 together with any code from the IsSensorType1_RTD_OR_Ohm list.
            // The wiring entry is read first, so a missing Wire1WireCompensationModeInfo throws
            // even when the sensor would not match.
            return twoWire && IsSensorType1_RTD_OR_Ohm(parameters);
        }
    }
}
