// VulcanRTFuncs.Functions.VulcanLoadLibrary loads only assemblies that carry this attribute; the
// version is the runtime's own.
[assembly: Vulcan.Internal.VulcanCompilerVersion("1.1.212.0")]
