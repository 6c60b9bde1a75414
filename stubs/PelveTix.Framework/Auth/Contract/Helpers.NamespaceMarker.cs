// Part of the stand-in for the PelveTix platform, which is not here: the module imports this
// namespace without using a type from it; this marker only makes the namespace exist.
namespace PelveTix.Auth.Contract.Helpers;

public static class AuthContractHelpersNamespaceMarker { }
