/*
 * Adapts an MVC ModelStateDictionary to IValidationDictionary, so services can record errors that
 * the MVC model state then reports.
 */
using System.Web.Mvc;

namespace Jalvevo.Service
{
    public class ModelStateWrapper : IValidationDictionary
    {
        private ModelStateDictionary _modelState;
        public ModelStateWrapper(ModelStateDictionary modelState)
        {
            _modelState = modelState;
        }

        #region IValidationDictionary Members

        public void AddError(string key, string errorMessage)
        {
            _modelState.AddModelError(key, errorMessage);
        }

        /// <summary>
        /// Reads the wrapped state, so it turns false once AddError has recorded any error.
        /// </summary>
        public bool IsValid
        {
            get { return _modelState.IsValid; }
        }
        #endregion
    }
}
