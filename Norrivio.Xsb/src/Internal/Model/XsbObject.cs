/*
 * Base for XSB model items, holding a Name and a Value that the debugger displays as "Name:
 * Value".
 */
using System.Diagnostics;

namespace Norrivio.Xsb.Internal.Model
{
    [DebuggerDisplay("{Name}: {Value}")]
    public abstract class XsbObject
    {
        protected XsbObject() { }

        public string Name {get;set;}
        public string Value {get;set;}
    }
}
