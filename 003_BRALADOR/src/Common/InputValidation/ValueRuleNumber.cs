/*
 * Checks text typed for a numeric parameter before WPF accepts it. The three-argument Validate
 * reads the ParameterViewModel from the binding, then runs checks in a fixed order: parse as a
 * float in the defined culture, reject a separator that does not suit fr-FR or en-US, reject empty
 * text, compare against the model's Minimum and Maximum, and last reject a comma for UInt8. The
 * first failing check sets HasError and returns its resource message; passing all of them clears
 * HasError.
 */
using DeviceModel_WS_FDC;
using System;
using System.Globalization;
using System.Resources;
using System.Threading;
using System.Windows.Controls;
using System.Windows.Data;
using BRALADOR.ViewModels.Project;


namespace BRALADOR.Common.InputValidation
{
    /// <summary>
    /// Validates all configuration parameters of any numeric type (ie: Int8 - Double).
    /// All numeric parameters are assigned a ValueRule of this type, which checks if the value
    /// entered by a user is valid within the necessary min/max range.
    /// </summary>
    class ValueRuleNumber : ValidationRule
    {
        /// <summary>
        /// Validates the value passed as a parameter against a specific min/max constraint in 
        /// the ValueRule object that it receives to confirm that the value is valid. Overload 
        /// is unusued.
        /// </summary>
        /// <param name="value">Value passed by the UI to be validated (Object).</param>
        /// <param name="cultureInfo">culture passed by the UI (CultureInfo).</param>
        /// <returns>Error or no error, if error then includes error message provided</returns>
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Validates the value passed from the Parameter view against the config object which
        /// contains the minimum maximum range to validate against.
        /// </summary>
        /// <param name="value">Value passed by the UI to be validated (Object).</param>
        /// <param name="cultureInfo">culture passed by the UI (CultureInfo).</param>
        /// <param name="owner">Binding any parent UI element structure, contains data from config object.</param>
        /// <returns>Error or no error, if error then includes error message provided</returns>
        public override ValidationResult Validate(object value, CultureInfo cultureInfo, BindingExpressionBase owner)
        {
            // DataItem must be a ParameterViewModel or the cast throws; its HasError is set on
            // every return path.
            ParameterViewModel config = (ParameterViewModel)((BindingExpression)owner).DataItem;

            // ensure using correct culture before referencing error strings
            cultureInfo = CultureHandler.UpdateDefinedCulture(false);
            
            try
            {
                // Empty text skips parsing and also passes the separator checks, so it is caught
                // by the length check further down. Text that does not parse, such as "abc", gets
                // the not-a-number message before any other check runs.
                if (((String)value).Length > 0)
                    Convert.ToSingle(value, cultureInfo);
            }
            catch (Exception)
            {
                config.HasError = true;
                return new ValidationResult(false, GetStringFromResources("Strings_NotNumber"));
            }

            // Culture names are compared exactly, so these two separator rules apply only to fr-FR
            // and en-US; any other culture skips both.
            if (((String)value).Contains(".") && cultureInfo.Name == "fr-FR")
            {
                config.HasError = true;
                return new ValidationResult(false, GetStringFromResources("Strings_InvalidDecimalValue"));
            }

            // In en-US a comma would otherwise be read as a group separator, so "1,000" parses as
            // 1000 above and is rejected only here.
            if (((String)value).Contains(",") && cultureInfo.Name == "en-US")
            {
                config.HasError = true;
                return new ValidationResult(false, GetStringFromResources("Strings_InvalidCommaValue"));
            }

            if (((String)value).Length < 1)
            {
                config.HasError = true;
                return new ValidationResult(false, GetStringFromResources("Strings_NotValidString"));
            }

            // The bounds are inclusive and compared as float: with Minimum 0 and Maximum 255,
            // "255" passes and "256" fails.
            if (Convert.ToSingle(value, cultureInfo) > config.Maximum.Value || 
                Convert.ToSingle(value, cultureInfo) < config.Minimum.Value)
            {
                config.HasError = true;
                return new ValidationResult(false, string.Format(GetStringFromResources("Strings_InvalidValueRange"), config.Minimum.Value, config.Maximum.Value));
            }

            // This runs after the range check, so it only catches values already in range: in
            // fr-FR, "1,5" for a UInt8 with range 0 to 255 parses as 1.5, passes every check above
            // and fails here.
            if (config.Type == ParameterType.UInt8 && ((String)value).Contains(","))
            {
                config.HasError = true;
                return new ValidationResult(false, GetStringFromResources("Strings_InvalidUnsignedValue"));
            }



            // Clearing HasError resets a flag left by a previous invalid entry.
            config.HasError = false;
            return ValidationResult.ValidResult;
        }
        /// <summary>
        /// Extracts appropriate UI Element string from BRALADOR.Properties.Resources file.
        /// </summary>
        /// <param name="resourceKey">Key for corresponding UI Element string in BRALADOR.Properties.Resources.</param>
        /// <returns></returns>
        private string GetStringFromResources(string resourceKey)
        {
            // force the locaization to reference the installed culture before anything so we do not
            // get default strings from resources file on first load.
            CultureHandler.UpdateDefinedCulture(false);
            // obtain the string from resources
            ResourceManager resourceManager = new ResourceManager("BRALADOR.Properties.Resources", this.GetType().Assembly);
            // Same lookup as in the string rule: a fresh ResourceManager per call, resolved
            // against the thread's current UI culture.
            return resourceManager.GetString(resourceKey, Thread.CurrentThread.CurrentUICulture);
        }
    }
}
