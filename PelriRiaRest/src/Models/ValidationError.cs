using System.Collections.Generic;

namespace PelriRia.Rest.Models
{
    /// <summary>
    /// Error body of a refused account creation: one entry per field in error.
    /// </summary>
    public class ValidationError
    {
        public IEnumerable<FieldValidationError> Fields { get; set; }
    }
}
