using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;

namespace Jalvevo.Data
{
    /// <summary>
    /// Asset record that is checked through OnValidate before an insert or update.
    /// </summary>
    public class Asset : IRuleEntity
    {
        #region Properties

        [DisplayName("Id")]
        public int Id { get; set; }

        /// <summary>
        /// OnValidate never reads these attributes, so only violations returned by
        /// GetRuleViolations can stop a save.
        /// </summary>
        [StringLength(50,ErrorMessage="Maximum length is 50 characters")]
        [Required(ErrorMessage="Name is required")]
        [DisplayName("Name")]
        [DataType(DataType.Text)]
        public string Name { get; set; }

        [StringLength(510,ErrorMessage="Maximum length is 510 characters")]
        [Required(ErrorMessage="Definition is required")]
        [DisplayName("Description")]
        [DataType(DataType.Text)]
        public string Description { get; set; }

        #endregion

        #region IRuleEntity Members

        public List<RuleViolation> GetRuleViolations()
        {
            // A new list on each call, never null, so callers can read Count without checking.
            List<RuleViolation> ruleViolations = new List<RuleViolation>();
            
            
            return ruleViolations;
        }

        /// <summary>
        /// Called when the application is provided the opportunity to perform validation before a database insert/update
        /// occurs.  If there are any failed validations, a RuleViolationException is thrown.
        /// </summary>
        /// <exception cref="RuleViolationException">Thrown when there are failed validations.</exception>
        public void OnValidate()
        {
            List<RuleViolation> ruleViolations = GetRuleViolations();
            // An empty list lets the insert or update go ahead.
            if (ruleViolations.Count > 0)
                throw new RuleViolationException("Business Rule Violations", ruleViolations);
        }

        #endregion
    }   // End Asset class
}
