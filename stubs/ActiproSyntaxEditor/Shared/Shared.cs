// Stand-in for ActiproSoftware.Shared.Net20 (commercial, not served). 007 loads it from its
// resources beside the other three stand-in assemblies; none of its members are called, so it holds
// no types.
