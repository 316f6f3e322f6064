/*
 * Holds either the account or the field errors from a create or sign-in call.
 */
using System.Collections.Generic;
using System.Linq;
using PelriRia.Rest.Models;

namespace PelriRia.Rest.MobileApp.Models
{
    public class CreateAccountResult
    {
        public MobileAccountModel Account { get; set; }
        public List<FieldValidationError> Errors { get; set; }

        /// <summary>
        /// True when Errors is null or empty.
        /// </summary>
        public bool Success { get { return Errors == null || !Errors.Any(); } }

    }
}
