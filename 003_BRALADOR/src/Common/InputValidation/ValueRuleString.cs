/*
 * Checks text typed for a string or binary parameter before WPF accepts it. Only the
 * three-argument Validate does the work: it reads the ParameterViewModel from the binding's
 * DataItem, rejects empty text, then applies a length limit derived from the model's ByteSize, and
 * for binary parameters also a pattern match. Each exit sets the model's HasError to match its
 * result, and error texts come from the resource file through GetStringFromResources.
 */
using DeviceModel_WS_FDC;
using System;
using System.Globalization;
using System.Resources;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Controls;
using System.Windows.Data;
using BRALADOR.ViewModels.Project;


namespace BRALADOR.Common.InputValidation
{
    /// <summary>
    /// Validates all configuration parameters of a String type.
    /// All String parameters are assigned a ValueRule of this type, which checks if the value
    /// entered by a user is valid within the necessary min/max range.
    /// </summary>
    class ValueRuleString : ValidationRule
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
        /// Validates the value passed from the Parameter view against the Config object which
        /// contains the minimum maximum range to validate against.
        /// </summary>
        /// <param name="value">Value passed by the UI to be validated (Object).</param>
        /// <param name="cultureInfo">culture passed by the UI (CultureInfo).</param>
        /// <param name="owner">Binding any parent UI element structure, contains data from config object.</param>
        /// <returns>Error or no error, if error then includes error message provided</returns>
        public override ValidationResult Validate(object value, CultureInfo cultureInfo, BindingExpressionBase owner)
        {
            // The binding's DataItem must be a ParameterViewModel, and owner must be a
            // BindingExpression, or this cast throws InvalidCastException; the model is then
            // written to on every return path below.
            ParameterViewModel config = (ParameterViewModel) ((BindingExpression)owner).DataItem;

            cultureInfo = CultureHandler.UpdateDefinedCulture(false);
            
            //Check for empty string
            if( ((String)value).Length < 1)
            {
                // Empty text fails before any length check, so a zero-length value is never
                // accepted for either parameter kind.
                config.HasError = true;
                return new ValidationResult(false, GetStringFromResources("Strings_NotValidString"));
            }
            
            //only run this check on non-binary types
            if(config.Type != ParameterType.Binary)
            {
                //Check the byte size of the value (use trimend to exclude transmission '\n')
                int byteSize = ((String)value).TrimEnd().Length;
                // The limit is inclusive: with ByteSize 8, an 8-character value passes and a
                // 9-character one fails, and the message inserts ByteSize into the resource format
                // string.
                if (byteSize > config.ByteSize)
                {
                    config.HasError = true;
                    return new ValidationResult(false, string.Format(GetStringFromResources("Strings_InvalidStringLength"), config.ByteSize ));
                }
            }
            //special case this check for binary type
            else
            {
                //Check the byte size of the value (use trimend to exclude transmission '\n') dividing by 4/3 to account for ASCII representation of bytes.
                int byteSize = ((String)value).TrimEnd().Length;
                // The allowed character count is ByteSize * 4 / 3 in integer arithmetic,
                // multiplied first so the fraction is not lost early: ByteSize 6 allows 8
                // characters, ByteSize 10 allows 40 / 3 = 13. The error text here is built in
                // code, not taken from the resources.
                if (byteSize > (config.ByteSize * 4) / 3 )
                {
                    config.HasError = true;
                    return new ValidationResult(false, "Length of binary string is greater than: " + ((config.ByteSize * 4) / 3).ToString());
                }
                //Check if the value is the correct format
                string pattern = "^[0-9A-Fa-f\n]+$";
                Match result = Regex.Match((string)value, pattern);
                if (!result.Success)
                {
                    config.HasError = true;
                    return new ValidationResult(false, GetStringFromResources( "Strings_InvalidBinaryData"));
                }
                
            }
            
            // Reached only when every check that applies has passed; clearing HasError lets the
            // view model drop an error left by an earlier invalid entry.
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
            // A new ResourceManager is built on every call, and the string is looked up for the
            // thread's current UI culture, so the message language follows that culture rather
            // than the cultureInfo argument of Validate.
            return resourceManager.GetString(resourceKey, Thread.CurrentThread.CurrentUICulture);
        }
    }
}
