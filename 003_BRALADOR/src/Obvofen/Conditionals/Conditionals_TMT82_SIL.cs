/*
 * Decides a set of yes/no rules from a name-keyed dictionary of ParameterViewModel entries. Each
 * simple rule looks up one key, converts its Value with Convert.ToByte or Convert.ToUInt16, and
 * compares it with fixed codes. Composite rules call the simple ones and combine them with and/or
 * logic built from nested ifs, so a later key is read only when earlier tests leave the answer
 * open. Nothing is kept between calls: every result depends only on the dictionary passed in. A
 * missing key throws KeyNotFoundException at the first lookup that needs it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using BRALADOR.ViewModels.Project;

#pragma warning disable CS1030, CS1591, CS1571, CS0419, CS0104

namespace Obvofen.Conditionals
{
    /// <summary>
    /// Every rule has the same shape. A bool named decCustConditional starts false and is
    /// overwritten by the first comparison. Each nested if then runs the next comparison only while
    /// the result is still undecided: while false for or-chains, while true for and-chains.
    /// NoInlining stops the JIT from inlining a rule into its caller, so each rule keeps its own
    /// stack frame, for example in the trace of a conversion exception. Convert.ToByte throws
    /// OverflowException outside 0–255 and FormatException for non-numeric strings. A null Value
    /// converts to 0.
    /// </summary>
    public static class Conditionals_TMT82_SIL
    {
        /// <summary>
        /// True when ActualDiagCode converts to a non-zero value. Convert.ToUInt16 is used here
        /// rather than ToByte, so codes up to 65535 are accepted. A negative or larger value throws
        /// OverflowException instead of returning false. A null Value converts to 0 and so gives
        /// false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsActualDiagnostics_NOT_OK(Dictionary<string, ParameterViewModel> parameters)
        {
            bool decCustConditional = false;

            decCustConditional = (((Convert.ToUInt16(parameters["ActualDiagCode"].Value))) != 0);
            
            return decCustConditional;
        }

        /// <summary>
        /// True only when DevLocked converts to exactly 0; any value from 1 to 65535 gives false.
        /// It uses UInt16, so the same overflow rule as the diagnostics check applies.
        /// IsSILWizardAvailable calls this first, so a non-zero DevLocked ends that rule before
        /// SILAvailable or SILResponse is read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsDeviceNotLocked(Dictionary<string, ParameterViewModel> parameters)
        {
            bool decCustConditional = false;

            decCustConditional = (((Convert.ToUInt16(parameters["DevLocked"].Value))) == 0);
            
            return decCustConditional;
        }

        /// <summary>
        /// True when HardwareRevision converts to 1. A value outside 0–255 throws OverflowException
        /// rather than giving false, and a non-numeric string throws FormatException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsDevRev1(Dictionary<string, ParameterViewModel> parameters)
        {
            bool decCustConditional = false;

            decCustConditional = ((Convert.ToByte(parameters["HardwareRevision"].Value)) == 1);
            
            return decCustConditional;
        }

        /// <summary>
        /// Inverted equality: every Channel2EUType except 12 gives true, including the 0 a null
        /// Value converts to. The channel-3 rule below has the same shape on its own key, so the
        /// two results are independent.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsDisplayChannel2Valid(Dictionary<string, ParameterViewModel> parameters)
        {
            bool decCustConditional = false;

            decCustConditional = !((Convert.ToByte(parameters["Channel2EUType"].Value)) == 12);
            
            return decCustConditional;
        }

        /// <summary>
        /// Same test as the channel-2 rule but on Channel3EUType: true for every byte value except
        /// 12.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsDisplayChannel3Valid(Dictionary<string, ParameterViewModel> parameters)
        {
            bool decCustConditional = false;

            decCustConditional = !((Convert.ToByte(parameters["Channel3EUType"].Value)) == 12);
            
            return decCustConditional;
        }

        /// <summary>
        /// True when Dev_Status_Global is 0 or 100. The second comparison runs only if the first
        /// fails, so for 100 the key is looked up and converted twice, for 0 only once. Every other
        /// value, for example 50, gives false after both comparisons.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsDisplayPossible(Dictionary<string, ParameterViewModel> parameters)
        {
            bool decCustConditional = false;

            decCustConditional = ((Convert.ToByte(parameters["Dev_Status_Global"].Value)) == 0);
            if (decCustConditional == false)
            {
                decCustConditional = ((Convert.ToByte(parameters["Dev_Status_Global"].Value)) == 100);
            }
            
            return decCustConditional;
        }

        /// <summary>
        /// True for any DriftMode except 12. IsSILActive_OR_DriftMode_Enabled checks this before it
        /// looks at SIL_Mode.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsDriftMode_Enabled(Dictionary<string, ParameterViewModel> parameters)
        {
            bool decCustConditional = false;

            decCustConditional = !((Convert.ToByte(parameters["DriftMode"].Value)) == 12);
            
            return decCustConditional;
        }

        /// <summary>
        /// True unless QVAssignment equals 250. IsThreshold_Valid reads the same key looking for 6,
        /// so a QVAssignment of 6 satisfies both rules at once.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsQVAssign_NOT_NotUsed(Dictionary<string, ParameterViewModel> parameters)
        {
            bool decCustConditional = false;

            decCustConditional = !((Convert.ToByte(parameters["QVAssignment"].Value)) == 250);
            
            return decCustConditional;
        }

        /// <summary>
        /// True only for CJ_CVSensorType 3. The sensor-1 rules all read CJ_CVSensorType while the
        /// sensor-2 rules read SensorType, so renaming either key touches a whole group of rules.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsSensorType1_CVD(Dictionary<string, ParameterViewModel> parameters)
        {
            bool decCustConditional = false;

            decCustConditional = ((Convert.ToByte(parameters["CJ_CVSensorType"].Value)) == 3);
            
            return decCustConditional;
        }

        /// <summary>
        /// Tests whether CJ_CVSensorType is 247, 3 or 240, in that order, and stops at the first
        /// hit. For 240 all three comparisons run, each with its own lookup and conversion. The set
        /// holds the code of IsSensorType1_CVD and both codes of
        /// IsSensorType1_PolyNi_OR_PolyCopper, so either of those being true implies this one is.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsSensorType1_CVD_OR_Poly(Dictionary<string, ParameterViewModel> parameters)
        {
            bool decCustConditional = false;

            decCustConditional = ((Convert.ToByte(parameters["CJ_CVSensorType"].Value)) == 247);
            if (decCustConditional == false)
            {
                decCustConditional = ((Convert.ToByte(parameters["CJ_CVSensorType"].Value)) == 3);
                if (decCustConditional == false)
                {
                    decCustConditional = ((Convert.ToByte(parameters["CJ_CVSensorType"].Value)) == 240);
                }
            }
            
            return decCustConditional;
        }

        /// <summary>
        /// True when CJ_Unit is 36. It tests the unit key, not the sensor-1 type key.
        /// IsSensorType2_mVValid makes the identical comparison, so both always return the same
        /// result for one dictionary.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsSensorType1_mVValid(Dictionary<string, ParameterViewModel> parameters)
        {
            bool decCustConditional = false;

            decCustConditional = ((Convert.ToByte(parameters["CJ_Unit"].Value)) == 36);
            
            return decCustConditional;
        }

        /// <summary>
        /// True for every CJ_CVSensorType except 251. A null Value converts to 0 and so gives true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsSensorType1_NOT_NoSensor(Dictionary<string, ParameterViewModel> parameters)
        {
            bool decCustConditional = false;

            decCustConditional = !((Convert.ToByte(parameters["CJ_CVSensorType"].Value)) == 251);
            
            return decCustConditional;
        }

        /// <summary>
        /// True when CJ_Unit is 37, the same comparison IsUnit_Ohm makes. Unlike
        /// IsSensorType2_OhmValid, no Sensor_Type_Sel condition comes first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsSensorType1_OhmValid(Dictionary<string, ParameterViewModel> parameters)
        {
            bool decCustConditional = false;

            decCustConditional = ((Convert.ToByte(parameters["CJ_Unit"].Value)) == 37);
            
            return decCustConditional;
        }

        /// <summary>
        /// Checks CJ_CVSensorType for 247 first and for 240 only when that fails.
        /// IsSILActive_OR_SensorType1_PolyNi_OR_PolyCu wraps this and falls back to SIL_Mode when
        /// neither code matches.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsSensorType1_PolyNi_OR_PolyCopper(Dictionary<string, ParameterViewModel> parameters)
        {
            bool decCustConditional = false;

            decCustConditional = ((Convert.ToByte(parameters["CJ_CVSensorType"].Value)) == 247);
            if (decCustConditional == false)
            {
                decCustConditional = ((Convert.ToByte(parameters["CJ_CVSensorType"].Value)) == 240);
            }
            
            return decCustConditional;
        }

        /// <summary>
        /// Long or-chain over CJ_CVSensorType. The accepted set is 12, 13, 14, 15, 22, 72, 73, 248,
        /// 249, 241 to 245, 3, 240, 247, 1, 2 and 105, twenty codes in all. Each nested if runs
        /// only while nothing has matched. A value outside the set, for example 100, costs all
        /// twenty lookups and conversions before false, while 12 returns after one.
        /// IsWireCompensation1Valid reaches this only when Sensor_Type_Sel is 2.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsSensorType1_RTD_OR_Ohm(Dictionary<string, ParameterViewModel> parameters)
        {
            bool decCustConditional = false;

            decCustConditional = ((Convert.ToByte(parameters["CJ_CVSensorType"].Value)) == 12);
            if (decCustConditional == false)
            {
                decCustConditional = ((Convert.ToByte(parameters["CJ_CVSensorType"].Value)) == 13);
                if (decCustConditional == false)
                {
                    decCustConditional = ((Convert.ToByte(parameters["CJ_CVSensorType"].Value)) == 14);
                    if (decCustConditional == false)
                    {
                        decCustConditional = ((Convert.ToByte(parameters["CJ_CVSensorType"].Value)) == 15);
                        if (decCustConditional == false)
                        {
                            decCustConditional = ((Convert.ToByte(parameters["CJ_CVSensorType"].Value)) == 22);
                            if (decCustConditional == false)
                            {
                                decCustConditional = ((Convert.ToByte(parameters["CJ_CVSensorType"].Value)) == 72);
                                if (decCustConditional == false)
                                {
                                    decCustConditional = ((Convert.ToByte(parameters["CJ_CVSensorType"].Value)) == 73);
                                    if (decCustConditional == false)
                                    {
                                        decCustConditional = ((Convert.ToByte(parameters["CJ_CVSensorType"].Value)) == 248);
                                        if (decCustConditional == false)
                                        {
                                            decCustConditional = ((Convert.ToByte(parameters["CJ_CVSensorType"].Value)) == 249);
                                            if (decCustConditional == false)
                                            {
                                                decCustConditional = ((Convert.ToByte(parameters["CJ_CVSensorType"].Value)) == 241);
                                                if (decCustConditional == false)
                                                {
                                                    decCustConditional = ((Convert.ToByte(parameters["CJ_CVSensorType"].Value)) == 242);
                                                    if (decCustConditional == false)
                                                    {
                                                        decCustConditional = ((Convert.ToByte(parameters["CJ_CVSensorType"].Value)) == 243);
                                                        if (decCustConditional == false)
                                                        {
                                                            decCustConditional = ((Convert.ToByte(parameters["CJ_CVSensorType"].Value)) == 244);
                                                            if (decCustConditional == false)
                                                            {
                                                                decCustConditional = ((Convert.ToByte(parameters["CJ_CVSensorType"].Value)) == 245);
                                                                if (decCustConditional == false)
                                                                {
                                                                    // From here the chain also accepts 3, 240 and 247,
                                                                    // so every type IsSensorType1_CVD_OR_Poly accepts
                                                                    // passes here too.
                                                                    decCustConditional = ((Convert.ToByte(parameters["CJ_CVSensorType"].Value)) == 3);
                                                                    if (decCustConditional == false)
                                                                    {
                                                                        decCustConditional = ((Convert.ToByte(parameters["CJ_CVSensorType"].Value)) == 240);
                                                                        if (decCustConditional == false)
                                                                        {
                                                                            decCustConditional = ((Convert.ToByte(parameters["CJ_CVSensorType"].Value)) == 247);
                                                                            if (decCustConditional == false)
                                                                            {
                                                                                // Codes 1 and 2 are accepted here.
                                                                                // IsSensorType2_RTD, which otherwise has the same
                                                                                // list, goes straight from 247 to 105.
                                                                                decCustConditional = ((Convert.ToByte(parameters["CJ_CVSensorType"].Value)) == 1);
                                                                                if (decCustConditional == false)
                                                                                {
                                                                                    decCustConditional = ((Convert.ToByte(parameters["CJ_CVSensorType"].Value)) == 2);
                                                                                    if (decCustConditional == false)
                                                                                    {
                                                                                        decCustConditional = ((Convert.ToByte(parameters["CJ_CVSensorType"].Value)) == 105);
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            
            return decCustConditional;
        }

        /// <summary>
        /// Ignores the sensor type and returns IsUnit_Temperature, so the result is true exactly
        /// for CJ_Unit 32 to 35. IsSensorType1_TCValid and IsSensorType2_TCValid delegate the same
        /// way, while the sensor-2 RTD rule adds a Sensor_Type_Sel gate.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsSensorType1_RTDValid(Dictionary<string, ParameterViewModel> parameters)
        {
            bool decCustConditional = false;

            decCustConditional = IsUnit_Temperature(parameters);
            
            return decCustConditional;
        }

        /// <summary>
        /// Tests CJ_CVSensorType against 131, 132, 133, 134, 136, 137, 142, 138, 139, 140, 141,
        /// 143, 246 and 148, in that order. That is fourteen codes, so a value such as 135 walks
        /// all fourteen comparisons and returns false. IsSensorType1_TC_AND_RjType_Fixed and
        /// IsSILActive_OR_SensorType1_TC build on this set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsSensorType1_TC(Dictionary<string, ParameterViewModel> parameters)
        {
            bool decCustConditional = false;

            decCustConditional = ((Convert.ToByte(parameters["CJ_CVSensorType"].Value)) == 131);
            if (decCustConditional == false)
            {
                decCustConditional = ((Convert.ToByte(parameters["CJ_CVSensorType"].Value)) == 132);
                if (decCustConditional == false)
                {
                    decCustConditional = ((Convert.ToByte(parameters["CJ_CVSensorType"].Value)) == 133);
                    if (decCustConditional == false)
                    {
                        decCustConditional = ((Convert.ToByte(parameters["CJ_CVSensorType"].Value)) == 134);
                        if (decCustConditional == false)
                        {
                            decCustConditional = ((Convert.ToByte(parameters["CJ_CVSensorType"].Value)) == 136);
                            if (decCustConditional == false)
                            {
                                decCustConditional = ((Convert.ToByte(parameters["CJ_CVSensorType"].Value)) == 137);
                                if (decCustConditional == false)
                                {
                                    decCustConditional = ((Convert.ToByte(parameters["CJ_CVSensorType"].Value)) == 142);
                                    if (decCustConditional == false)
                                    {
                                        decCustConditional = ((Convert.ToByte(parameters["CJ_CVSensorType"].Value)) == 138);
                                        if (decCustConditional == false)
                                        {
                                            decCustConditional = ((Convert.ToByte(parameters["CJ_CVSensorType"].Value)) == 139);
                                            if (decCustConditional == false)
                                            {
                                                decCustConditional = ((Convert.ToByte(parameters["CJ_CVSensorType"].Value)) == 140);
                                                if (decCustConditional == false)
                                                {
                                                    decCustConditional = ((Convert.ToByte(parameters["CJ_CVSensorType"].Value)) == 141);
                                                    if (decCustConditional == false)
                                                    {
                                                        decCustConditional = ((Convert.ToByte(parameters["CJ_CVSensorType"].Value)) == 143);
                                                        if (decCustConditional == false)
                                                        {
                                                            decCustConditional = ((Convert.ToByte(parameters["CJ_CVSensorType"].Value)) == 246);
                                                            if (decCustConditional == false)
                                                            {
                                                                decCustConditional = ((Convert.ToByte(parameters["CJ_CVSensorType"].Value)) == 148);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            
            return decCustConditional;
        }

        /// <summary>
        /// And-chain: Rj_Type must be 3, and only then is the sensor-1 type checked against the TC
        /// set. When Rj_Type is anything else, CJ_CVSensorType is not read at all, so a bad value
        /// there cannot throw on that path. Example: Rj_Type 3 with CJ_CVSensorType 131 gives true;
        /// Rj_Type 3 with 12 gives false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsSensorType1_TC_AND_RjType_Fixed(Dictionary<string, ParameterViewModel> parameters)
        {
            bool decCustConditional = false;

            decCustConditional = ((Convert.ToByte(parameters["Rj_Type"].Value)) == 3);
            if (decCustConditional == true)
            {
                decCustConditional = IsSensorType1_TC(parameters);
            }
            
            return decCustConditional;
        }

        /// <summary>
        /// Same delegation as IsSensorType1_RTDValid. The result equals IsUnit_Temperature, so the
        /// TC and RTD validity rules for sensor 1 always agree.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsSensorType1_TCValid(Dictionary<string, ParameterViewModel> parameters)
        {
            bool decCustConditional = false;

            decCustConditional = IsUnit_Temperature(parameters);
            
            return decCustConditional;
        }

        /// <summary>
        /// True only for SensorType 3. It is the sensor-2 counterpart of IsSensorType1_CVD and
        /// reads SensorType instead of CJ_CVSensorType.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsSensorType2_CVD(Dictionary<string, ParameterViewModel> parameters)
        {
            bool decCustConditional = false;

            decCustConditional = ((Convert.ToByte(parameters["SensorType"].Value)) == 3);
            
            return decCustConditional;
        }

        /// <summary>
        /// Tests SensorType for 3, 247 and 240. The set matches the sensor-1 version, but 3 is
        /// tried first, so the order of reads differs while the result does not.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsSensorType2_CVD_OR_Poly(Dictionary<string, ParameterViewModel> parameters)
        {
            bool decCustConditional = false;

            decCustConditional = ((Convert.ToByte(parameters["SensorType"].Value)) == 3);
            if (decCustConditional == false)
            {
                decCustConditional = ((Convert.ToByte(parameters["SensorType"].Value)) == 247);
                if (decCustConditional == false)
                {
                    decCustConditional = ((Convert.ToByte(parameters["SensorType"].Value)) == 240);
                }
            }
            
            return decCustConditional;
        }

        /// <summary>
        /// Compares CJ_Unit, not SensorType, against 36. It uses the same key and code as
        /// IsSensorType1_mVValid, so the two always agree for a given dictionary.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsSensorType2_mVValid(Dictionary<string, ParameterViewModel> parameters)
        {
            bool decCustConditional = false;

            decCustConditional = ((Convert.ToByte(parameters["CJ_Unit"].Value)) == 36);
            
            return decCustConditional;
        }

        /// <summary>
        /// True for every SensorType except 251. IsSILActive_OR_SensorType2_NOT_NoSensor and
        /// IsSILNotActive_AND_SensorType2_NOT_NoSensor both use it and combine it with SIL_Mode in
        /// opposite ways.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsSensorType2_NOT_NoSensor(Dictionary<string, ParameterViewModel> parameters)
        {
            bool decCustConditional = false;

            decCustConditional = !((Convert.ToByte(parameters["SensorType"].Value)) == 251);
            
            return decCustConditional;
        }

        /// <summary>
        /// And-chain: Sensor_Type_Sel2 must differ from 4, then IsUnit_Ohm requires CJ_Unit 37. With
        /// Sensor_Type_Sel2 4 the unit is never read and the result is false. Example:
        /// Sensor_Type_Sel2 2 with CJ_Unit 37 gives true; Sensor_Type_Sel2 4 with CJ_Unit 37 gives
        /// false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsSensorType2_OhmValid(Dictionary<string, ParameterViewModel> parameters)
        {
            bool decCustConditional = false;

            decCustConditional = !((Convert.ToByte(parameters["Sensor_Type_Sel2"].Value)) == 4);
            if (decCustConditional == true)
            {
                decCustConditional = IsUnit_Ohm(parameters);
            }
            
            return decCustConditional;
        }

        /// <summary>
        /// Tests SensorType for 247, then 240; it is the sensor-2 twin of
        /// IsSensorType1_PolyNi_OR_PolyCopper.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsSensorType2_PolyNi_OR_PolyCopper(Dictionary<string, ParameterViewModel> parameters)
        {
            bool decCustConditional = false;

            decCustConditional = ((Convert.ToByte(parameters["SensorType"].Value)) == 247);
            if (decCustConditional == false)
            {
                decCustConditional = ((Convert.ToByte(parameters["SensorType"].Value)) == 240);
            }
            
            return decCustConditional;
        }

        /// <summary>
        /// Or-chain over SensorType accepting 12, 13, 14, 15, 22, 72, 73, 248, 249, 241 to 245, 3,
        /// 240, 247 and 105, eighteen codes. It differs from IsSensorType2_RTD_OR_Ohm only by
        /// lacking 1 and 2, so SensorType 1 gives false here but true there. A value outside the
        /// set costs all eighteen lookups.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsSensorType2_RTD(Dictionary<string, ParameterViewModel> parameters)
        {
            bool decCustConditional = false;

            decCustConditional = ((Convert.ToByte(parameters["SensorType"].Value)) == 12);
            if (decCustConditional == false)
            {
                decCustConditional = ((Convert.ToByte(parameters["SensorType"].Value)) == 13);
                if (decCustConditional == false)
                {
                    decCustConditional = ((Convert.ToByte(parameters["SensorType"].Value)) == 14);
                    if (decCustConditional == false)
                    {
                        decCustConditional = ((Convert.ToByte(parameters["SensorType"].Value)) == 15);
                        if (decCustConditional == false)
                        {
                            decCustConditional = ((Convert.ToByte(parameters["SensorType"].Value)) == 22);
                            if (decCustConditional == false)
                            {
                                decCustConditional = ((Convert.ToByte(parameters["SensorType"].Value)) == 72);
                                if (decCustConditional == false)
                                {
                                    decCustConditional = ((Convert.ToByte(parameters["SensorType"].Value)) == 73);
                                    if (decCustConditional == false)
                                    {
                                        decCustConditional = ((Convert.ToByte(parameters["SensorType"].Value)) == 248);
                                        if (decCustConditional == false)
                                        {
                                            decCustConditional = ((Convert.ToByte(parameters["SensorType"].Value)) == 249);
                                            if (decCustConditional == false)
                                            {
                                                decCustConditional = ((Convert.ToByte(parameters["SensorType"].Value)) == 241);
                                                if (decCustConditional == false)
                                                {
                                                    decCustConditional = ((Convert.ToByte(parameters["SensorType"].Value)) == 242);
                                                    if (decCustConditional == false)
                                                    {
                                                        decCustConditional = ((Convert.ToByte(parameters["SensorType"].Value)) == 243);
                                                        if (decCustConditional == false)
                                                        {
                                                            decCustConditional = ((Convert.ToByte(parameters["SensorType"].Value)) == 244);
                                                            if (decCustConditional == false)
                                                            {
                                                                decCustConditional = ((Convert.ToByte(parameters["SensorType"].Value)) == 245);
                                                                if (decCustConditional == false)
                                                                {
                                                                    // The last four codes add 3, 240, 247 and 105, so
                                                                    // every type IsSensorType2_CVD_OR_Poly accepts also
                                                                    // passes here.
                                                                    decCustConditional = ((Convert.ToByte(parameters["SensorType"].Value)) == 3);
                                                                    if (decCustConditional == false)
                                                                    {
                                                                        decCustConditional = ((Convert.ToByte(parameters["SensorType"].Value)) == 240);
                                                                        if (decCustConditional == false)
                                                                        {
                                                                            decCustConditional = ((Convert.ToByte(parameters["SensorType"].Value)) == 247);
                                                                            if (decCustConditional == false)
                                                                            {
                                                                                decCustConditional = ((Convert.ToByte(parameters["SensorType"].Value)) == 105);
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            
            return decCustConditional;
        }

        /// <summary>
        /// Applies the same twenty-code set as IsSensorType1_RTD_OR_Ohm to SensorType. That is the
        /// eighteen codes of IsSensorType2_RTD plus 1 and 2, which are tried just before 105.
        /// IsWireCompensation2Valid calls this only after Sensor_Type_Sel2 is 2.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsSensorType2_RTD_OR_Ohm(Dictionary<string, ParameterViewModel> parameters)
        {
            bool decCustConditional = false;

            decCustConditional = ((Convert.ToByte(parameters["SensorType"].Value)) == 12);
            if (decCustConditional == false)
            {
                decCustConditional = ((Convert.ToByte(parameters["SensorType"].Value)) == 13);
                if (decCustConditional == false)
                {
                    decCustConditional = ((Convert.ToByte(parameters["SensorType"].Value)) == 14);
                    if (decCustConditional == false)
                    {
                        decCustConditional = ((Convert.ToByte(parameters["SensorType"].Value)) == 15);
                        if (decCustConditional == false)
                        {
                            decCustConditional = ((Convert.ToByte(parameters["SensorType"].Value)) == 22);
                            if (decCustConditional == false)
                            {
                                decCustConditional = ((Convert.ToByte(parameters["SensorType"].Value)) == 72);
                                if (decCustConditional == false)
                                {
                                    decCustConditional = ((Convert.ToByte(parameters["SensorType"].Value)) == 73);
                                    if (decCustConditional == false)
                                    {
                                        decCustConditional = ((Convert.ToByte(parameters["SensorType"].Value)) == 248);
                                        if (decCustConditional == false)
                                        {
                                            decCustConditional = ((Convert.ToByte(parameters["SensorType"].Value)) == 249);
                                            if (decCustConditional == false)
                                            {
                                                decCustConditional = ((Convert.ToByte(parameters["SensorType"].Value)) == 241);
                                                if (decCustConditional == false)
                                                {
                                                    decCustConditional = ((Convert.ToByte(parameters["SensorType"].Value)) == 242);
                                                    if (decCustConditional == false)
                                                    {
                                                        decCustConditional = ((Convert.ToByte(parameters["SensorType"].Value)) == 243);
                                                        if (decCustConditional == false)
                                                        {
                                                            decCustConditional = ((Convert.ToByte(parameters["SensorType"].Value)) == 244);
                                                            if (decCustConditional == false)
                                                            {
                                                                decCustConditional = ((Convert.ToByte(parameters["SensorType"].Value)) == 245);
                                                                if (decCustConditional == false)
                                                                {
                                                                    decCustConditional = ((Convert.ToByte(parameters["SensorType"].Value)) == 3);
                                                                    if (decCustConditional == false)
                                                                    {
                                                                        decCustConditional = ((Convert.ToByte(parameters["SensorType"].Value)) == 240);
                                                                        if (decCustConditional == false)
                                                                        {
                                                                            decCustConditional = ((Convert.ToByte(parameters["SensorType"].Value)) == 247);
                                                                            if (decCustConditional == false)
                                                                            {
                                                                                decCustConditional = ((Convert.ToByte(parameters["SensorType"].Value)) == 1);
                                                                                if (decCustConditional == false)
                                                                                {
                                                                                    decCustConditional = ((Convert.ToByte(parameters["SensorType"].Value)) == 2);
                                                                                    if (decCustConditional == false)
                                                                                    {
                                                                                        decCustConditional = ((Convert.ToByte(parameters["SensorType"].Value)) == 105);
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            
            return decCustConditional;
        }

        /// <summary>
        /// And-chain: Sensor_Type_Sel2 must not be 4, then CJ_Unit must be 32 to 35 through
        /// IsUnit_Temperature. Unlike IsSensorType1_RTDValid and the two TCValid rules, this can be
        /// false for a temperature unit when Sensor_Type_Sel2 is 4. It reads Sensor_Type_Sel2, the
        /// same gate key IsSensorType2_OhmValid uses.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsSensorType2_RTDValid(Dictionary<string, ParameterViewModel> parameters)
        {
            bool decCustConditional = false;

            decCustConditional = !((Convert.ToByte(parameters["Sensor_Type_Sel2"].Value)) == 4);
            if (decCustConditional == true)
            {
                decCustConditional = IsUnit_Temperature(parameters);
            }
            
            return decCustConditional;
        }

        /// <summary>
        /// Tests SensorType against the same fourteen TC codes as IsSensorType1_TC, in the same
        /// order: 131 returns after one comparison, 148 after fourteen.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsSensorType2_TC(Dictionary<string, ParameterViewModel> parameters)
        {
            bool decCustConditional = false;

            decCustConditional = ((Convert.ToByte(parameters["SensorType"].Value)) == 131);
            if (decCustConditional == false)
            {
                decCustConditional = ((Convert.ToByte(parameters["SensorType"].Value)) == 132);
                if (decCustConditional == false)
                {
                    decCustConditional = ((Convert.ToByte(parameters["SensorType"].Value)) == 133);
                    if (decCustConditional == false)
                    {
                        decCustConditional = ((Convert.ToByte(parameters["SensorType"].Value)) == 134);
                        if (decCustConditional == false)
                        {
                            decCustConditional = ((Convert.ToByte(parameters["SensorType"].Value)) == 136);
                            if (decCustConditional == false)
                            {
                                decCustConditional = ((Convert.ToByte(parameters["SensorType"].Value)) == 137);
                                if (decCustConditional == false)
                                {
                                    decCustConditional = ((Convert.ToByte(parameters["SensorType"].Value)) == 142);
                                    if (decCustConditional == false)
                                    {
                                        decCustConditional = ((Convert.ToByte(parameters["SensorType"].Value)) == 138);
                                        if (decCustConditional == false)
                                        {
                                            decCustConditional = ((Convert.ToByte(parameters["SensorType"].Value)) == 139);
                                            if (decCustConditional == false)
                                            {
                                                decCustConditional = ((Convert.ToByte(parameters["SensorType"].Value)) == 140);
                                                if (decCustConditional == false)
                                                {
                                                    decCustConditional = ((Convert.ToByte(parameters["SensorType"].Value)) == 141);
                                                    if (decCustConditional == false)
                                                    {
                                                        decCustConditional = ((Convert.ToByte(parameters["SensorType"].Value)) == 143);
                                                        if (decCustConditional == false)
                                                        {
                                                            decCustConditional = ((Convert.ToByte(parameters["SensorType"].Value)) == 246);
                                                            if (decCustConditional == false)
                                                            {
                                                                decCustConditional = ((Convert.ToByte(parameters["SensorType"].Value)) == 148);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            
            return decCustConditional;
        }

        /// <summary>
        /// Rj2_Type must be 3 before SensorType is tested against the TC set; otherwise the result
        /// is false and SensorType is never read. IsSILActive_OR_FixedRjValue2Valid builds on this.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsSensorType2_TC_AND_RjType_Fixed(Dictionary<string, ParameterViewModel> parameters)
        {
            bool decCustConditional = false;

            decCustConditional = ((Convert.ToByte(parameters["Rj2_Type"].Value)) == 3);
            if (decCustConditional == true)
            {
                decCustConditional = IsSensorType2_TC(parameters);
            }
            
            return decCustConditional;
        }

        /// <summary>
        /// Returns IsUnit_Temperature unchanged, with no Sensor_Type_Sel gate, unlike the sensor-2
        /// RTD rule.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsSensorType2_TCValid(Dictionary<string, ParameterViewModel> parameters)
        {
            bool decCustConditional = false;

            decCustConditional = IsUnit_Temperature(parameters);
            
            return decCustConditional;
        }

        /// <summary>
        /// True when TrimMemCalMode is 1. Every other byte value, including the 0 a null Value
        /// converts to, gives false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsSensTrim1_UserTrim(Dictionary<string, ParameterViewModel> parameters)
        {
            bool decCustConditional = false;

            decCustConditional = ((Convert.ToByte(parameters["TrimMemCalMode"].Value)) == 1);
            
            return decCustConditional;
        }

        /// <summary>
        /// Same test on SensTrimMemCalMode_Dup. The two trim rules read different keys, so they are
        /// independent and can differ.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsSensTrim2_UserTrim(Dictionary<string, ParameterViewModel> parameters)
        {
            bool decCustConditional = false;

            decCustConditional = ((Convert.ToByte(parameters["SensTrimMemCalMode_Dup"].Value)) == 1);
            
            return decCustConditional;
        }

        /// <summary>
        /// True for any non-zero SIL_Mode. IsSILNotActive tests the same key for 0, so when
        /// conversion succeeds exactly one of the two is true. Most composite rules below fall back
        /// to this one. IsSILWizardActive2 and IsSILChecksumTimestampWritable can be true only when
        /// this is, since all their SIL_Mode codes are non-zero.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsSILActive(Dictionary<string, ParameterViewModel> parameters)
        {
            bool decCustConditional = false;

            decCustConditional = ((Convert.ToByte(parameters["SIL_Mode"].Value)) != 0);
            
            return decCustConditional;
        }

        /// <summary>
        /// True when DriftMode is not 12 or SIL_Mode is not 0, tested in that order. SIL_Mode is
        /// read only when DriftMode is exactly 12. Example: DriftMode 12 with SIL_Mode 0 gives
        /// false; DriftMode 12 with SIL_Mode 5 gives true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsSILActive_OR_DriftMode_Enabled(Dictionary<string, ParameterViewModel> parameters)
        {
            bool decCustConditional = false;

            decCustConditional = IsDriftMode_Enabled(parameters);
            if (decCustConditional == false)
            {
                decCustConditional = IsSILActive(parameters);
            }
            
            return decCustConditional;
        }

        /// <summary>
        /// True when the fixed-reference check for sensor 1 passes (Rj_Type 3 and a TC type), or
        /// else when SIL_Mode is non-zero. With SIL_Mode non-zero the result is true whatever
        /// Rj_Type holds, so a caller cannot tell from this result which condition held.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsSILActive_OR_FixedRjValue1Valid(Dictionary<string, ParameterViewModel> parameters)
        {
            bool decCustConditional = false;

            decCustConditional = IsSensorType1_TC_AND_RjType_Fixed(parameters);
            if (decCustConditional == false)
            {
                decCustConditional = IsSILActive(parameters);
            }
            
            return decCustConditional;
        }

        /// <summary>
        /// Sensor-2 version: true for Rj2_Type 3 with a SensorType in the TC set, or else for any
        /// non-zero SIL_Mode. Up to three keys are read: Rj2_Type, then SensorType only if Rj2_Type
        /// is 3, then SIL_Mode only if the first part is false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsSILActive_OR_FixedRjValue2Valid(Dictionary<string, ParameterViewModel> parameters)
        {
            bool decCustConditional = false;

            decCustConditional = IsSensorType2_TC_AND_RjType_Fixed(parameters);
            if (decCustConditional == false)
            {
                decCustConditional = IsSILActive(parameters);
            }
            
            return decCustConditional;
        }

        /// <summary>
        /// True for CJ_CVSensorType 3, or else for non-zero SIL_Mode. With SIL_Mode 0 this reduces
        /// to IsSensorType1_CVD; with any other SIL_Mode it is always true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsSILActive_OR_SensorType1_CVD(Dictionary<string, ParameterViewModel> parameters)
        {
            bool decCustConditional = false;

            decCustConditional = IsSensorType1_CVD(parameters);
            if (decCustConditional == false)
            {
                decCustConditional = IsSILActive(parameters);
            }
            
            return decCustConditional;
        }

        /// <summary>
        /// True for CJ_CVSensorType 247 or 240, or else for non-zero SIL_Mode, the same fallback
        /// pattern as the other IsSILActive_OR rules.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsSILActive_OR_SensorType1_PolyNi_OR_PolyCu(Dictionary<string, ParameterViewModel> parameters)
        {
            bool decCustConditional = false;

            decCustConditional = IsSensorType1_PolyNi_OR_PolyCopper(parameters);
            if (decCustConditional == false)
            {
                decCustConditional = IsSILActive(parameters);
            }
            
            return decCustConditional;
        }

        /// <summary>
        /// True for a CJ_CVSensorType in the TC set, or else for non-zero SIL_Mode. For a type
        /// outside the set, the full fourteen-comparison chain runs before SIL_Mode is read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsSILActive_OR_SensorType1_TC(Dictionary<string, ParameterViewModel> parameters)
        {
            bool decCustConditional = false;

            decCustConditional = IsSensorType1_TC(parameters);
            if (decCustConditional == false)
            {
                decCustConditional = IsSILActive(parameters);
            }
            
            return decCustConditional;
        }

        /// <summary>
        /// True for SensorType 3, or else for non-zero SIL_Mode; the sensor-2 mirror of
        /// IsSILActive_OR_SensorType1_CVD.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsSILActive_OR_SensorType2_CVDValid(Dictionary<string, ParameterViewModel> parameters)
        {
            bool decCustConditional = false;

            decCustConditional = IsSensorType2_CVD(parameters);
            if (decCustConditional == false)
            {
                decCustConditional = IsSILActive(parameters);
            }
            
            return decCustConditional;
        }

        /// <summary>
        /// False only for SensorType 251 together with SIL_Mode 0; every other combination gives
        /// true. SIL_Mode is read only when SensorType is 251.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsSILActive_OR_SensorType2_NOT_NoSensor(Dictionary<string, ParameterViewModel> parameters)
        {
            bool decCustConditional = false;

            decCustConditional = IsSensorType2_NOT_NoSensor(parameters);
            if (decCustConditional == false)
            {
                decCustConditional = IsSILActive(parameters);
            }
            
            return decCustConditional;
        }

        /// <summary>
        /// True for SensorType 247 or 240, or else for non-zero SIL_Mode.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsSILActive_OR_SensorType2_PolyNi_OR_PolyCu(Dictionary<string, ParameterViewModel> parameters)
        {
            bool decCustConditional = false;

            decCustConditional = IsSensorType2_PolyNi_OR_PolyCopper(parameters);
            if (decCustConditional == false)
            {
                decCustConditional = IsSILActive(parameters);
            }
            
            return decCustConditional;
        }

        /// <summary>
        /// True for a SensorType in the fourteen-code TC set, or else for non-zero SIL_Mode.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsSILActive_OR_SensorType2_TC(Dictionary<string, ParameterViewModel> parameters)
        {
            bool decCustConditional = false;

            decCustConditional = IsSensorType2_TC(parameters);
            if (decCustConditional == false)
            {
                decCustConditional = IsSILActive(parameters);
            }
            
            return decCustConditional;
        }

        /// <summary>
        /// True only when SILAvailable is exactly 1; 0 and any other byte such as 2 give false. It
        /// is the second gate of IsSILWizardAvailable.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsSILAvailable(Dictionary<string, ParameterViewModel> parameters)
        {
            bool decCustConditional = false;

            decCustConditional = ((Convert.ToByte(parameters["SILAvailable"].Value)) == 1);
            
            return decCustConditional;
        }

        /// <summary>
        /// True when SILResponse is 9 and SIL_Mode is 25. Unlike the other rules, both keys are
        /// read and converted before the &amp;&amp; is applied. A missing or unconvertible SIL_Mode
        /// therefore throws even when SILResponse is not 9. A true result implies IsSILActive,
        /// IsSILWizardActive2 and IsSILWizardActive, since 25 and 9 lie in their sets.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsSILChecksumTimestampWritable(Dictionary<string, ParameterViewModel> parameters)
        {
            bool decCustConditional = false;
            bool decCustConditional2 = false;

            decCustConditional = ((Convert.ToByte(parameters["SILResponse"].Value)) == 9);
            decCustConditional2 = ((Convert.ToByte(parameters["SIL_Mode"].Value)) == 25);
            
            return decCustConditional && decCustConditional2;
        }

        /// <summary>
        /// Or of three tests across two keys: SILResponse 2, then SILResponse 3, then SIL_Mode 25.
        /// SIL_Mode is read only when SILResponse is neither 2 nor 3. Example: SILResponse 0 with
        /// SIL_Mode 25 gives true; SILResponse 9 with SIL_Mode 20 gives false. Any dictionary that
        /// makes IsSILChecksumTimestampWritable true makes this true as well, through SIL_Mode 25.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsSILEnterCRC_Writeable(Dictionary<string, ParameterViewModel> parameters)
        {
            bool decCustConditional = false;

            decCustConditional = ((Convert.ToByte(parameters["SILResponse"].Value)) == 2);
            if (decCustConditional == false)
            {
                decCustConditional = ((Convert.ToByte(parameters["SILResponse"].Value)) == 3);
                if (decCustConditional == false)
                {
                    decCustConditional = ((Convert.ToByte(parameters["SIL_Mode"].Value)) == 25);
                }
            }
            
            return decCustConditional;
        }

        /// <summary>
        /// True for FailureMode 1, or else for non-zero SIL_Mode; with SIL_Mode non-zero any
        /// FailureMode passes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsSILFailureCurrentValid(Dictionary<string, ParameterViewModel> parameters)
        {
            bool decCustConditional = false;

            decCustConditional = ((Convert.ToByte(parameters["FailureMode"].Value)) == 1);
            if (decCustConditional == false)
            {
                decCustConditional = IsSILActive(parameters);
            }
            
            return decCustConditional;
        }

        /// <summary>
        /// True only for SILResponse 7. Code 7 is not in the IsSILWizardActive set, so this and
        /// IsSILWizardActive are never true together for the same dictionary.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsSILModeActive(Dictionary<string, ParameterViewModel> parameters)
        {
            bool decCustConditional = false;

            decCustConditional = ((Convert.ToByte(parameters["SILResponse"].Value)) == 7);
            
            return decCustConditional;
        }

        /// <summary>
        /// True only for SILResponse 5, which is also the first code IsSILWizardActive accepts, so
        /// a true result here implies that one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsSILNormalMode(Dictionary<string, ParameterViewModel> parameters)
        {
            bool decCustConditional = false;

            decCustConditional = ((Convert.ToByte(parameters["SILResponse"].Value)) == 5);
            
            return decCustConditional;
        }

        /// <summary>
        /// True only for SIL_Mode 0, the exact complement of IsSILActive on the same key.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsSILNotActive(Dictionary<string, ParameterViewModel> parameters)
        {
            bool decCustConditional = false;

            decCustConditional = ((Convert.ToByte(parameters["SIL_Mode"].Value)) == 0);
            
            return decCustConditional;
        }

        /// <summary>
        /// True when SensorType is not 251 and SIL_Mode is 0, tested in that order, so SIL_Mode is
        /// read only when SensorType is not 251. It is true exactly when
        /// IsSILActive_OR_SensorType2_NOT_NoSensor is true and SIL_Mode is 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsSILNotActive_AND_SensorType2_NOT_NoSensor(Dictionary<string, ParameterViewModel> parameters)
        {
            bool decCustConditional = false;

            decCustConditional = IsSensorType2_NOT_NoSensor(parameters);
            if (decCustConditional == true)
            {
                decCustConditional = IsSILNotActive(parameters);
            }
            
            return decCustConditional;
        }

        /// <summary>
        /// Tests SILResponse for 5, 9, 10, 8 and 11, in that order. 7 is not in the set, nor are 2
        /// and 3, which IsSILEnterCRC_Writeable checks. Example: SILResponse 11 needs all five
        /// comparisons to return true; 6 walks all five and returns false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsSILWizardActive(Dictionary<string, ParameterViewModel> parameters)
        {
            bool decCustConditional = false;

            decCustConditional = ((Convert.ToByte(parameters["SILResponse"].Value)) == 5);
            if (decCustConditional == false)
            {
                decCustConditional = ((Convert.ToByte(parameters["SILResponse"].Value)) == 9);
                if (decCustConditional == false)
                {
                    decCustConditional = ((Convert.ToByte(parameters["SILResponse"].Value)) == 10);
                    if (decCustConditional == false)
                    {
                        decCustConditional = ((Convert.ToByte(parameters["SILResponse"].Value)) == 8);
                        if (decCustConditional == false)
                        {
                            decCustConditional = ((Convert.ToByte(parameters["SILResponse"].Value)) == 11);
                        }
                    }
                }
            }
            
            return decCustConditional;
        }

        /// <summary>
        /// Tests SIL_Mode for 5, 10, 15, 20, 25, 35, 40, 45 and 50: steps of five from 5 to 50
        /// without 30, and never 0. A value of 30 or 55 walks all nine comparisons and returns
        /// false. Unlike IsSILWizardActive, this reads SIL_Mode rather than SILResponse.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsSILWizardActive2(Dictionary<string, ParameterViewModel> parameters)
        {
            bool decCustConditional = false;

            decCustConditional = ((Convert.ToByte(parameters["SIL_Mode"].Value)) == 5);
            if (decCustConditional == false)
            {
                decCustConditional = ((Convert.ToByte(parameters["SIL_Mode"].Value)) == 10);
                if (decCustConditional == false)
                {
                    decCustConditional = ((Convert.ToByte(parameters["SIL_Mode"].Value)) == 15);
                    if (decCustConditional == false)
                    {
                        decCustConditional = ((Convert.ToByte(parameters["SIL_Mode"].Value)) == 20);
                        if (decCustConditional == false)
                        {
                            decCustConditional = ((Convert.ToByte(parameters["SIL_Mode"].Value)) == 25);
                            if (decCustConditional == false)
                            {
                                decCustConditional = ((Convert.ToByte(parameters["SIL_Mode"].Value)) == 35);
                                if (decCustConditional == false)
                                {
                                    decCustConditional = ((Convert.ToByte(parameters["SIL_Mode"].Value)) == 40);
                                    if (decCustConditional == false)
                                    {
                                        decCustConditional = ((Convert.ToByte(parameters["SIL_Mode"].Value)) == 45);
                                        if (decCustConditional == false)
                                        {
                                            decCustConditional = ((Convert.ToByte(parameters["SIL_Mode"].Value)) == 50);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            
            return decCustConditional;
        }

        /// <summary>
        /// And-chain over three rules in a fixed order: DevLocked must be 0, then SILAvailable must
        /// be 1, then SILResponse must be in the wizard set. Each later key is read only if the
        /// earlier rules passed, so a non-zero DevLocked gives false without touching SILAvailable
        /// or SILResponse. Example: DevLocked 0, SILAvailable 1 and SILResponse 7 give false,
        /// because 7 is outside the wizard set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsSILWizardAvailable(Dictionary<string, ParameterViewModel> parameters)
        {
            bool decCustConditional = false;

            decCustConditional = IsDeviceNotLocked(parameters);
            if (decCustConditional == true)
            {
                decCustConditional = IsSILAvailable(parameters);
                if (decCustConditional == true)
                {
                    // Reaching this line means DevLocked is 0 and SILAvailable is 1, so
                    // SILResponse alone decides the result.
                    decCustConditional = IsSILWizardActive(parameters);
                }
            }
            
            return decCustConditional;
        }

        /// <summary>
        /// True unless SVAssignment is 250, the same shape as the QV and TV assignment rules.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsSVAssign_NOT_NotUsed(Dictionary<string, ParameterViewModel> parameters)
        {
            bool decCustConditional = false;

            decCustConditional = !((Convert.ToByte(parameters["SVAssignment"].Value)) == 250);
            
            return decCustConditional;
        }

        /// <summary>
        /// Or across four keys for the code 6: CalibrationType, then QVAssignment, SVAssignment and
        /// TVAssignment. The first key equal to 6 ends the chain, so a later key is read only when
        /// every earlier one differs from 6. Example: CalibrationType 0, QVAssignment 250 and
        /// SVAssignment 6 give true without reading TVAssignment.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsThreshold_Valid(Dictionary<string, ParameterViewModel> parameters)
        {
            bool decCustConditional = false;

            decCustConditional = ((Convert.ToByte(parameters["CalibrationType"].Value)) == 6);
            if (decCustConditional == false)
            {
                decCustConditional = ((Convert.ToByte(parameters["QVAssignment"].Value)) == 6);
                if (decCustConditional == false)
                {
                    decCustConditional = ((Convert.ToByte(parameters["SVAssignment"].Value)) == 6);
                    if (decCustConditional == false)
                    {
                        decCustConditional = ((Convert.ToByte(parameters["TVAssignment"].Value)) == 6);
                    }
                }
            }
            
            return decCustConditional;
        }

        /// <summary>
        /// True unless TVAssignment is 250; a null Value converts to 0 and gives true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsTVAssign_NOT_NotUsed(Dictionary<string, ParameterViewModel> parameters)
        {
            bool decCustConditional = false;

            decCustConditional = !((Convert.ToByte(parameters["TVAssignment"].Value)) == 250);
            
            return decCustConditional;
        }

        /// <summary>
        /// True when CJ_Unit equals 37. IsSensorType2_OhmValid calls this, while
        /// IsSensorType1_OhmValid repeats the same comparison inline.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsUnit_Ohm(Dictionary<string, ParameterViewModel> parameters)
        {
            bool decCustConditional = false;

            decCustConditional = ((Convert.ToByte(parameters["CJ_Unit"].Value)) == 37);
            
            return decCustConditional;
        }

        /// <summary>
        /// Tests CJ_Unit for 35, 32, 33 and 34, in that order, so the accepted range is 32 to 35
        /// inclusive; four rules delegate here. Example: CJ_Unit 36 fails all four comparisons and
        /// gives false. Since 36 is the only value the mV rules accept and 37 the only one the Ohm
        /// rules accept, neither can hold together with this.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsUnit_Temperature(Dictionary<string, ParameterViewModel> parameters)
        {
            bool decCustConditional = false;

            decCustConditional = ((Convert.ToByte(parameters["CJ_Unit"].Value)) == 35);
            if (decCustConditional == false)
            {
                decCustConditional = ((Convert.ToByte(parameters["CJ_Unit"].Value)) == 32);
                if (decCustConditional == false)
                {
                    decCustConditional = ((Convert.ToByte(parameters["CJ_Unit"].Value)) == 33);
                    if (decCustConditional == false)
                    {
                        decCustConditional = ((Convert.ToByte(parameters["CJ_Unit"].Value)) == 34);
                    }
                }
            }
            
            return decCustConditional;
        }

        /// <summary>
        /// Sensor_Type_Sel must be 2, and only then is CJ_CVSensorType tested against the
        /// twenty-code set of IsSensorType1_RTD_OR_Ohm. Example: Sensor_Type_Sel 2 with type 12
        /// gives true; Sensor_Type_Sel 3 gives false without reading the sensor type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsWireCompensation1Valid(Dictionary<string, ParameterViewModel> parameters)
        {
            bool decCustConditional = false;

            decCustConditional = ((Convert.ToByte(parameters["Sensor_Type_Sel"].Value)) == 2);
            if (decCustConditional == true)
            {
                decCustConditional = IsSensorType1_RTD_OR_Ohm(parameters);
            }
            
            return decCustConditional;
        }

        /// <summary>
        /// Same structure on the sensor-2 keys: Sensor_Type_Sel2 must be 2, and only then must
        /// SensorType be in the twenty-code set of IsSensorType2_RTD_OR_Ohm.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsWireCompensation2Valid(Dictionary<string, ParameterViewModel> parameters)
        {
            bool decCustConditional = false;

            decCustConditional = ((Convert.ToByte(parameters["Sensor_Type_Sel2"].Value)) == 2);
            if (decCustConditional == true)
            {
                decCustConditional = IsSensorType2_RTD_OR_Ohm(parameters);
            }
            
            return decCustConditional;
        }
    }
}
