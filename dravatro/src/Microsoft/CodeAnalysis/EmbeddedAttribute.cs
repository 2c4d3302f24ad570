/*
 * Declares an empty internal sealed attribute type with no members.
 */
namespace Microsoft.CodeAnalysis
{
    using System;

    internal sealed class EmbeddedAttribute : Attribute { }
}
