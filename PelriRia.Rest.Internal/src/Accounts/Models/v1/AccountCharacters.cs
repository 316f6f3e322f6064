/*
 * A flag set of character classes. Each value is one bit, so Alpha_Uppercase | Numeric is 5.
 */
using System;

namespace PelriRia.Rest.Internal.Accounts.Models.v1
{
    [Flags]
    public enum AccountCharacters
    {
        Alpha_Uppercase = 0x01,
        Alpha_Lowercase = 0x02,
        Numeric = 0x04
    }
}
