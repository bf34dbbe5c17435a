using System;

namespace JetBrains.Annotations {

    [Flags]
    public enum ImplicitUseKindFlags {
        Access = 1,
        Assign = 2,
        InstantiatedWithFixedConstructorSignature = 4,
        InstantiatedNoFixedConstructorSignature = 8,
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,
    }

    [Flags]
    public enum ImplicitUseTargetFlags {
        Itself = 1,
        Members = 2,
        WithMembers = Itself | Members,
        Default = Itself,
    }
}
