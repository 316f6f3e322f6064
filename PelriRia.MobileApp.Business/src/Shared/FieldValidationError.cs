/*
 * Data holder pairing a field name with a MessageName and a message text.
 */
namespace PelriRia.MobileApp.Business.Shared
{
    public class FieldValidationError
    {
        public string FieldName { get; set; }

        public string MessageName { get; set; }

        public string Message { get; set; }
    }
}
