namespace Jalvevo.Data
{
    /// <summary>
    /// Class used to track information about an IRuleEntity instance's validation rules.
    /// </summary>
    public class RuleViolation
    {
        #region Properties

        public string PropertyName { get; private set; }

        public object PropertyValue { get; private set; }

        public string ErrorMessage { get; private set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Values are set only here, so a violation is fixed once built. PropertyValue is an object
        /// so it can hold any property's value.
        /// </summary>
        public RuleViolation(string propertyName, object propertyValue, string errorMessage)
        {
            PropertyName = propertyName;
            PropertyValue = propertyValue;
            ErrorMessage = errorMessage;
        }
        #endregion
    } // End RuleViolation class
}
