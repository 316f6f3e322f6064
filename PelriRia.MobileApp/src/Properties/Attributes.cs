/*
 * Flag enums for implicit-use kinds and targets; each base member is a single bit, so members
 * combine with bitwise OR.
 */
namespace PelriRia.MobileApp.Properties
{
    using System;

    [Flags]
    public enum ImplicitUseKindFlags
    {
        /// <summary>
        /// Default is Access | Assign | InstantiatedWithFixedConstructorSignature, which is 1 | 2 |
        /// 4 = 7.
        /// </summary>
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,
        Access = 1,
        Assign = 2,
        InstantiatedWithFixedConstructorSignature = 4,

        InstantiatedNoFixedConstructorSignature = 8
    }

    [Flags]
    public enum ImplicitUseTargetFlags
    {
        Default = Itself,
        Itself = 1,
        Members = 2,
        /// <summary>
        /// Itself | Members gives 1 | 2 = 3.
        /// </summary>
        WithMembers = Itself | Members
    }
}
