// Stand-in for the SmartAssembly obfuscator's attributes (not served by any registry). They only mark
// methods for the obfuscator and do nothing here: no encoding or decoding is done.
using System;

namespace SmartAssembly.Attributes
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor)]
    public sealed class EncodeStringsAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor)]
    public sealed class ObfuscateControlFlowAttribute : Attribute { }
}
