/*
 * One field's validation failure: the field's name, a message name and the message.
 */
namespace PelriRia.Rest.Models
{
    public class FieldValidationError
    {
        public string FieldName { get; set; }

        public string MessageName { get; set; }

        public string Message { get; set; }
    }
}
